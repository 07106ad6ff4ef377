using System;
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    /// <summary>
    /// A visit recorded on the device; Exported marks the ones already sent back.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ClientVisit
    {
        [PrimaryKey, AutoIncrement]
        public int VisitId { get; set; }
        public int ClientID { get; set; }
        public string ClientGUID { get; set; }
        public double? ClientLAT { get; set; }
        public double? ClientLONG { get; set; }
        public double? UserLAT { get; set; }
        public double? UserLONG { get; set; }
        public bool IsValid { get; set; }
        public DateTime VisitDate { get; set; }
        public bool Exported { get; set; }
    }

    /// <summary>
    /// Archive of exported operations: PPC_Operation's columns under the original ids, filled when
    /// an import clears them from the live table.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class A_PPC_Operation : PPC_Operation
    {
        [PrimaryKey]
        public new int PPC_OperationID { get; set; }
    }

    /// <summary>
    /// Archive of the exported operations' lines, under the original ids.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class A_PPC_OperationData : PPC_OperationData
    {
        [PrimaryKey]
        public new int PPC_OperationDataID { get; set; }
    }

    /// <summary>
    /// Archive of exported payments, under the original ids.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class A_PPC_Payments : PPC_Payments
    {
        [PrimaryKey]
        public new int PPC_PaymentsID { get; set; }
    }

    [Preserve(AllMembers = true)]
    public class AnalyseGoodsTotal
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
    }

    [Preserve(AllMembers = true)]
    public class SAP_CommodityAtProjects
    {
        [PrimaryKey]
        public int SAP_CommodityAtProjectsID { get; set; }
        public int? GJ_CommodityID { get; set; }
        public int? ProjectsID { get; set; }
    }
}
