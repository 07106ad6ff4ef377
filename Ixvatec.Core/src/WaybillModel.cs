/*
 * Holds the fields of one waybill: start and end addresses, transport type, driver and vehicle,
 * cost, people involved, dates, status and note. Nullable members such as TransportationCost,
 * DeliveryDate, BeginDate and RS_WAYBILL_ID stay null while unset. The model has no behavior of
 * its own.
 */
using System;
using System.Collections.Generic;
using Ixvatec.Core.WBS;

namespace Ixvatec.Core
{
    public class WaybillModel
    {
        public string Address_Start { get; set; }
        public string Address_End { get; set; }
        public TransportationType TransportationType { get; set; }
        public string OtherTransportationType { get; set; }
        public WayBillType WaybillType { get; set; }
        public string WaybillStatusId { get; set; }
        /// <summary>
        /// Status choices kept as a string-to-string map, alongside the selected WaybillStatusId.
        /// </summary>
        public Dictionary<String, String> AvailableWaybillStatuses { get; set; }
        public string ParentWaybillId { get; set; }
        public string DriverName { get; set; }
        public string DriverPersonalId { get; set; }
        public bool DriverIsForeigner { get; set; }
        public string CarNumber { get; set; }
        public string CarTrailerNumber { get; set; }
        public decimal? TransportationCost { get; set; }
        public string DeliveryPersonName { get; set; }
        public string ReceiverName { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public DateTime? BeginDate { get; set; }
        public string Note { get; set; }
        public bool WaybillAlreadyUploaded { get; set; }

        public int? RS_WAYBILL_ID { get; set; }
        public string WaybillNumber { get; set; }
    }
}
