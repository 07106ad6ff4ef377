using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SQLite;
using Environment = System.Environment;
using Ixvatec.Core.Models.DTOs;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    /// <summary>
    /// The app's SQLite connection. Constructing it creates or updates every table and seeds the
    /// default Config rows.
    /// </summary>
    public class IxvatecDatabase : SQLiteConnection
    {
        static object locker = new object();

        /// <summary>
        /// Set this before DatabaseFilePath is first read. If it is not set, the fixed folder from
        /// FixDirectory is used.
        /// </summary>
        public static string DirectoryPath { get; set; }

        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "IxvatecDb.db3";

                if(DirectoryPath.IsNull())
                {
                    FixDirectory();
                }

                string path = Path.Combine(DirectoryPath, sqliteFilename);
                
                return path;
            }
        }

        private static void FixDirectory()
        {
            // This folder is on shared external storage, so the app needs storage access to open
            // the database there.
            DirectoryPath = "/storage/emulated/0/Dorvotro";
        }

        /// <summary>
        /// FullMutex lets several threads use this one connection, with calls serialised. Passing
        /// false as the last argument makes SQLite-net store DateTime values as text, not ticks.
        /// </summary>
        public IxvatecDatabase(string path)
            : base(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, false)
        {
            // create the tables
            CreateTables();

            // The LastInvoiceWaybillStatus row serves as a marker that seeding already ran. It is
            // seeded after most other items, so a run interrupted before it will seed again on the
            // next start. That is harmless because each item is inserted only when it is missing.
            if (CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name='Config'").ExecuteScalar<string>() != null)
            {
                var sql = string.Format("SELECT Code FROM Config WHERE Code = 'LastInvoiceWaybillStatus'");

                if (System.Linq.Enumerable.FirstOrDefault<Ixvatec.Core.Db.Config>(this.Query<Ixvatec.Core.Db.Config>(sql)) != null)
                {
                    return;
                }
            }

            InitializeData();
        }

        /// <summary>
        /// Default settings. Every value is stored as a string, and DataType tells readers how to
        /// parse it. A row that already exists is never overwritten, so changes made by the user
        /// survive a restart. Rows with IsUserEditable false are meant to be controlled by the app,
        /// not edited in settings.
        /// </summary>
        private void InitializeData()
        {
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "SaveInvoiceJson",
                DataType = "Boolean",
                Description = "საგადასახადო დოკუმენტის ექსპორტი Json-ში",
                Value = "false",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "RSUploadType",
                DataType = "Int32",
                Description = "RS-ზე ასატვირთი დოკუმენტის ტიპი",
                Value = "0",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastWaybillStatus",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastWaybillType",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastWaybillTransportMode",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastWaybillOtherTransport",
                DataType = "String",
                Description = "ბოლოს შენახული ზედნადების სხვა ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRMAWaybillType",
                DataType = "String",
                Description = "ბოლო მობრუნების ზედნადების ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastInvoiceWaybillType",
                DataType = "String",
                Description = "ბოლო მიწოდების ზედნადების ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRMAWaybillStatus",
                DataType = "String",
                Description = "ბოლო მობრუნების ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastInvoiceWaybillStatus",
                DataType = "String",
                Description = "ბოლო მიწოდების ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceStatus",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceType",
                DataType = "Int32",
                Description = "ბოლოს შენახული საგადასახადო დოკუმენტის ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceTransportMode",
                DataType = "Int32",
                Description = "ბოლოს შენახული საგადასახადო დოკუმენტის ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceOtherTransport",
                DataType = "String",
                Description = "ბოლოს შენახული საგადასახადო დოკუმენტის სხვა ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRMARSInvoiceType",
                DataType = "String",
                Description = "ბოლო მობრუნების საგადასახადო დოკუმენტის ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastInvoiceRSInvoiceType",
                DataType = "String",
                Description = "ბოლო მიწოდების საგადასახადო დოკუმენტის ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastRMARSInvoiceStatus",
                DataType = "String",
                Description = "ბოლო მობრუნების საგადასახადო დოკუმენტის სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "LastInvoiceRSInvoiceStatus",
                DataType = "String",
                Description = "ბოლო მიწოდების საგადასახადო დოკუმენტის სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ImportFilePath",
                DataType = "String",
                Description = "იმპორტის ფოლდერი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "SecondaryExportFilePath",
                DataType = "String",
                Description = "ექსპორტის ფოლდერი",
                Value = "",
                IsUserEditable = true
            });

            // The Boolean defaults use both "true" and "False". Readers must therefore parse them
            // case-insensitively.
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ShouldAddPayment",
                DataType = "Boolean",
                Description = "უნდა გადავიდეს თუ არა ანგარიშსწორების დამატების ეკრანზე ოპერაციების დასრულების შემდეგ",
                Value = "true",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ShouldUploadWaybill",
                DataType = "Boolean",
                Description = "უნდა გადავიდეს თუ არა ზედნადების ატვირთვის ეკრანზე მიწოდების ოპერაციის დასრულების შემდეგ",
                Value = "true",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "AllowImportWithoutExport",
                DataType = "Boolean",
                Description = "შესაძლებელია თუ არა ახალი ფაილის იმპორტი მონაცემების ექპოსრტის გარეშე",
                Value = "False",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "CheckDocNoIsRequired",
                DataType = "Boolean",
                Description = "ჩეკთან განთავსებული დოკუმენტის ნომერი აუცილებელია",
                Value = "False",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "DefaultDriverName",
                DataType = "String",
                Description = "მძღოლის სახელი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "DefaultDriverPersonalId",
                DataType = "String",
                Description = "მძღოლის პირადი ნომერი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "DefaultVehicleNumber",
                DataType = "String",
                Description = "სატრ. საშუალების ნომერი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "DefaultVehicleModel",
                DataType = "String",
                Description = "სატრ. საშუალების ნომერი",
                Value = "",
                IsUserEditable = true
            });

            // Default address of the waybill service. It stays editable so it can be repointed
            // without a new build.
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "WaybillServiceEndPointAddress",
                DataType = "String",
                Description = "ზედნადებების სერვისის მისამართი",
                Value = "http://services.rs.ge/WayBillService/WayBillService.asmx",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "WaybillServiceUser",
                DataType = "String",
                Description = "ზედნადებების სერვისის მომხმარებლის სახელი",
                Value = "",
                IsUserEditable = true
            });

            // The waybill service credentials are stored as plain Config values.
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "WaybillServicePassword",
                DataType = "String",
                Description = "ზედნადებების სერვისის მომხმარებლის პაროლი",
                Value = "",
                IsUserEditable = true
            });

            // Addresses of the e-invoice service and of Google's token and API hosts; runs against
            // the replacement servers point them at 127.0.0.1.
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "InvoiceServiceEndPointAddress",
                DataType = "String",
                Description = "საგადასახადო დოკუმენტების სერვისის მისამართი",
                Value = "https://eapi.rs.ge//",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "GoogleTokenEndPointAddress",
                DataType = "String",
                Description = "Google-ის ტოკენის მისამართი",
                Value = "https://oauth2.googleapis.com/token",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "GoogleApisEndPointAddress",
                DataType = "String",
                Description = "Google API-ების მისამართი",
                Value = "https://www.googleapis.com/",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "SetSingleCommodityPriceMode",
                DataType = "Boolean",
                Description = "SetSingleCommodityPriceMode",
                Value = "False",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "PriceRoundGrade",
                DataType = "Int32",
                Description = "PriceRoundGrade",
                Value = "2",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "AmountRoundGrade",
                DataType = "Int32",
                Description = "AmountRoundGrade",
                Value = "2",
                IsUserEditable = false
            });

            // A radius in meters, with a default of 50.
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ValidRadiusMeters",
                DataType = "Int32",
                Description = "ValidRadiusMeters",
                Value = "50",
                IsUserEditable = false
            });

            // This is an SQL column expression with the alias c. Any query that uses it must alias
            // its table as c.
            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ClientListSortField",
                DataType = "String",
                Description = "ClientListSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ClientSelectorSortField",
                DataType = "String",
                Description = "ClientSelectorSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ProductListSortField",
                DataType = "String",
                Description = "ProductListSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "ProductSelectorSortField",
                DataType = "String",
                Description = "ProductSelectorSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "SellerName",
                DataType = "String",
                Description = "SellerName",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "SellerCode",
                DataType = "String",
                Description = "SellerCode",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Ixvatec.Core.Db.Config
            {
                ConfigId = 0,
                Code = "SellerAddress",
                DataType = "String",
                Description = "SellerAddress",
                Value = "",
                IsUserEditable = true
            });
        }

        /// <summary>
        /// Inserts the item only when no row with the same Code exists, compared without regard to
        /// case. That makes repeated seeding idempotent.
        /// </summary>
        private void InitializeConfigItem(Ixvatec.Core.Db.Config config)
        {
            var configInDb = GetConfig(config.Code);

            if (configInDb == null)
            {
                Insert(config);
            }
        }

        /// <summary>
        /// Every table type must be listed here. Both fresh databases and existing ones get their
        /// schema only from this method.
        /// </summary>
        private void CreateTables()
        {
            CreateTable<Ixvatec.Core.Models.DTOs.Invoice>();
            CreateTable<Ixvatec.Core.Db.Config>();
            CreateTable<Ixvatec.Core.Db.TMP_Distributors>();
            CreateTable<ClientVisit>();
            CreateTable<Ixvatec.Core.Db.A_PPC_Operation>();
            CreateTable<Ixvatec.Core.Db.A_PPC_OperationData>();
            CreateTable<Ixvatec.Core.Db.A_PPC_Payments>();
            CreateTable<Ixvatec.Core.Db.AnalyseGoodsTotal>();
            CreateTable<Ixvatec.Core.Db.CheckGood>();
            CreateTable<Ixvatec.Core.Db.DBInfo>();
            CreateTable<Ixvatec.Core.Db.GJ_Classifier>();
            CreateTable<Ixvatec.Core.Db.GJ_Commodity>();
            CreateTable<Ixvatec.Core.Db.GJ_CommodityForImport>();
            CreateTable<Ixvatec.Core.Db.GJ_CommodityTypes>();
            CreateTable<Ixvatec.Core.Db.GJ_Groups>();
            CreateTable<Ixvatec.Core.Db.GJ_Manufacturers>();
            CreateTable<Ixvatec.Core.Db.GJ_PFParameters>();
            CreateTable<Ixvatec.Core.Db.InputOrder>();
            CreateTable<Ixvatec.Core.Db.L_Database>();
            CreateTable<Ixvatec.Core.Db.Log>();
            CreateTable<Ixvatec.Core.Db.OM_Parameters>();
            CreateTable<Ixvatec.Core.Db.OM_StockRelations>();
            CreateTable<Ixvatec.Core.Db.OM_StockUnits>();
            CreateTable<Ixvatec.Core.Db.OM_StockUnitsForImport>();
            CreateTable<Ixvatec.Core.Db.OM_StockUnitSystems>();
            CreateTable<Ixvatec.Core.Db.OM_StockUnitSystemsForImport>();
            CreateTable<Ixvatec.Core.Db.OM_Users>();
            CreateTable<Ixvatec.Core.Db.OM_Versions>();
            CreateTable<Ixvatec.Core.Db.OM_Warehouses>();
            CreateTable<Ixvatec.Core.Db.OMPCity>();
            CreateTable<Ixvatec.Core.Db.OMPClient>();
            CreateTable<Ixvatec.Core.Db.OMPClientAccount>();
            CreateTable<Ixvatec.Core.Db.OMPClientsForImport>();
            CreateTable<Ixvatec.Core.Db.OMPClientsParameter>();
            CreateTable<Ixvatec.Core.Db.OMPCountry>();
            CreateTable<Ixvatec.Core.Db.OMPVatType>();
            CreateTable<Ixvatec.Core.Db.PPC_Balances>();
            CreateTable<Ixvatec.Core.Db.PPC_BalancesForImport>();
            CreateTable<Ixvatec.Core.Db.PPC_Counters>();
            CreateTable<Ixvatec.Core.Db.PPC_DistrClientDebt>();
            CreateTable<Ixvatec.Core.Db.PPC_DistrClientDebtForImport>();
            CreateTable<Ixvatec.Core.Db.PPC_NewOrgz>();
            CreateTable<Ixvatec.Core.Db.PPC_NonDynamicSalePrices>();
            CreateTable<Ixvatec.Core.Db.PPC_NonDynamicSalePricesForImport>();
            CreateTable<Ixvatec.Core.Db.PPC_Operation>();
            CreateTable<Ixvatec.Core.Db.PPC_OperationData>();
            CreateTable<Ixvatec.Core.Db.PPC_Parameters>();
            CreateTable<Ixvatec.Core.Db.PPC_Payments>();
            CreateTable<Ixvatec.Core.Db.PPC_SynchronizationCheck>();
            CreateTable<SAP_CommodityAtProjects>();
            CreateTable<Ixvatec.Core.Db.SAP_Parameters>();
            CreateTable<Ixvatec.Core.Db.SAP_SalePriceTypes>();
            CreateTable<Ixvatec.Core.Db.SentOperation>();
            CreateTable<Ixvatec.Core.Db.SentOperationsLog>();
            CreateTable<Ixvatec.Core.Db.SentPayment>();
            CreateTable<Ixvatec.Core.Db.Setting>();
            CreateTable<Ixvatec.Core.Db.TMP_DistributorsCommodity>();
            CreateTable<Ixvatec.Core.Db.TMP_DistributorsCommodityGroups>();
            CreateTable<Ixvatec.Core.Db.TMP_DistributorsOrganizations>();
            CreateTable<Ixvatec.Core.Db.TMP_Forwarders>();
            CreateTable<Ixvatec.Core.Db.TMP_Vehicles>();
            CreateTable<Ixvatec.Core.Db.TransPayer>();
            CreateTable<Ixvatec.Core.Db.TransType>();
            CreateTable<Ixvatec.Core.Db.UsersOnline>();
            CreateTable<Ixvatec.Core.Db.WaybillType>();
            
        }

        #region Public Methods

        /// <summary>
        /// Returns all Config rows in no defined order.
        /// </summary>
        public IEnumerable<Ixvatec.Core.Db.Config> GetConfigs()
        {
            return Query<Ixvatec.Core.Db.Config>("select * from Config");
        }

        /// <summary>
        /// The lookup ignores case and uses the invariant culture, so "ImportFilePath" and
        /// "importfilepath" match in any locale. Returns null when no row matches. A null code
        /// throws.
        /// </summary>
        public Ixvatec.Core.Db.Config GetConfig(string code)
        {
            return System.Linq.Enumerable.FirstOrDefault<Ixvatec.Core.Db.Config>(Query<Ixvatec.Core.Db.Config>("select * from Config where lower(Code) = ?", code.ToLower(CultureInfo.InvariantCulture)));
        }

        #endregion
    }
}
