/*
 * Opens the app's SQLite database, gives it its schema from the model classes, seeds default
 * settings and reads those settings back by code. The constructor first calls CreateTables. It
 * then looks for one marker row in Config and, only when that row is absent, runs InitializeData.
 * InitializeData passes each default setting to InitializeConfigItem, which uses GetConfig to skip
 * codes that are already stored. The only shared static state is DirectoryPath, which
 * DatabaseFilePath reads and may fill in. The constructor takes its path as an argument, so the
 * file it opens is whatever the caller passes.
 */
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

        /// <summary>
        /// Builds the full path from the folder and the fixed file name. With the default folder it
        /// returns "/storage/emulated/0/Dorvotro/IxvatecDb.db3".
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "IxvatecDb.db3";

                // Reading this property can assign DirectoryPath as a side effect. After the first
                // read, later reads reuse the stored folder until something sets DirectoryPath
                // again.
                if(DirectoryPath.IsNull())
                {
                    FixDirectory();
                }

                // Path.Combine inserts the directory separator, so DirectoryPath may end with or
                // without a slash.
                return Path.Combine(DirectoryPath, sqliteFilename);
            }
        }

        /// <summary>
        /// Overwrites the shared static DirectoryPath, so the fallback folder stays in effect for
        /// all later reads of DatabaseFilePath in the process.
        /// </summary>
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
            // seeded tenth, before most other items, so a run interrupted before it will seed again
            // on the next start. That is harmless because each item is inserted only when it is missing.
            if (CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name='Config'").ExecuteScalar<string>() != null)
            {
                // Only the Code column is selected. Query<Config> still maps each row to a Config
                // object with its other members left at their defaults, and just the presence of a
                // row is used below.
                var sql = "SELECT Code FROM Config WHERE Code = 'LastInvoiceWaybillStatus'";

                // A single matching row counts as proof of seeding, whatever its value.
                if (Query<Config>(sql).FirstOrDefault() != null)
                {
                    // This early return skips InitializeData completely. A setting appended to
                    // InitializeData therefore reaches an existing database only if that database
                    // lacks the marker row.
                    return;
                }
            }

            // Runs on a new database, and on one where the marker row is missing. Rows already
            // present are left as they are.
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
            // The seeds are inserted in the order listed, and that order matters only for the
            // marker described in the constructor. ConfigId is set to 0 in every item.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "SaveInvoiceJson",
                DataType = "Boolean",
                Description = "საგადასახადო დოკუმენტის ექსპორტი Json-ში",
                Value = "false",
                IsUserEditable = true
            });

            // Int32 setting stored as the text "0". Readers convert it according to DataType.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "RSUploadType",
                DataType = "Int32",
                Description = "RS-ზე ასატვირთი დოკუმენტის ტიპი",
                Value = "0",
                IsUserEditable = true
            });

            // The value starts empty even though DataType is Int32, so a reader has to treat an
            // empty value as not yet saved before it tries to parse a number.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastWaybillStatus",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastWaybillType",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastWaybillTransportMode",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            // Free text, so DataType is String, unlike the Int32 status, type and mode settings
            // before it.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastWaybillOtherTransport",
                DataType = "String",
                Description = "ბოლოს შენახული ზედნადების სხვა ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            // The returned-goods and delivery variants store their type and status as String,
            // whereas LastWaybillType and LastWaybillStatus use Int32. Readers must use the
            // DataType of each row.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRMAWaybillType",
                DataType = "String",
                Description = "ბოლო მობრუნების ზედნადების ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastInvoiceWaybillType",
                DataType = "String",
                Description = "ბოლო მიწოდების ზედნადების ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRMAWaybillStatus",
                DataType = "String",
                Description = "ბოლო მობრუნების ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastInvoiceWaybillStatus",
                DataType = "String",
                Description = "ბოლო მიწოდების ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            // Start of the invoice settings, which mirror the waybill group above: Int32 status,
            // type and mode, then String for other transport and for the returned-goods and
            // delivery variants.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceStatus",
                DataType = "Int32",
                Description = "ბოლოს შენახული ზედნადების სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceType",
                DataType = "Int32",
                Description = "ბოლოს შენახული საგადასახადო დოკუმენტის ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceTransportMode",
                DataType = "Int32",
                Description = "ბოლოს შენახული საგადასახადო დოკუმენტის ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRSInvoiceOtherTransport",
                DataType = "String",
                Description = "ბოლოს შენახული საგადასახადო დოკუმენტის სხვა ტრანსპორტი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRMARSInvoiceType",
                DataType = "String",
                Description = "ბოლო მობრუნების საგადასახადო დოკუმენტის ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastInvoiceRSInvoiceType",
                DataType = "String",
                Description = "ბოლო მიწოდების საგადასახადო დოკუმენტის ტიპი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastRMARSInvoiceStatus",
                DataType = "String",
                Description = "ბოლო მობრუნების საგადასახადო დოკუმენტის სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "LastInvoiceRSInvoiceStatus",
                DataType = "String",
                Description = "ბოლო მიწოდების საგადასახადო დოკუმენტის სტატუსი",
                Value = "",
                IsUserEditable = true
            });

            // Folder path, empty until the user sets it, so code that reads it has to cope with no
            // folder being chosen.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ImportFilePath",
                DataType = "String",
                Description = "იმპორტის ფოლდერი",
                Value = "",
                IsUserEditable = true
            });

            // Same rules as ImportFilePath, but for the export folder.
            InitializeConfigItem(new Config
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
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ShouldAddPayment",
                DataType = "Boolean",
                Description = "უნდა გადავიდეს თუ არა ანგარიშსწორების დამატების ეკრანზე ოპერაციების დასრულების შემდეგ",
                Value = "true",
                IsUserEditable = true
            });

            // Boolean stored as the text "true". It is editable, so the stored value may differ
            // from this default after the user changes it.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ShouldUploadWaybill",
                DataType = "Boolean",
                Description = "უნდა გადავიდეს თუ არა ზედნადების ატვირთვის ეკრანზე მიწოდების ოპერაციის დასრულების შემდეგ",
                Value = "true",
                IsUserEditable = true
            });

            // IsUserEditable is false, so this flag is meant to change only through the app, not
            // through the settings screen.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "AllowImportWithoutExport",
                DataType = "Boolean",
                Description = "შესაძლებელია თუ არა ახალი ფაილის იმპორტი მონაცემების ექპოსრტის გარეშე",
                Value = "False",
                IsUserEditable = false
            });

            // Another fixed Boolean, written as "False" with a capital F.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "CheckDocNoIsRequired",
                DataType = "Boolean",
                Description = "ჩეკთან განთავსებული დოკუმენტის ნომერი აუცილებელია",
                Value = "False",
                IsUserEditable = false
            });

            // The driver and vehicle defaults are empty strings until the user fills them in.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "DefaultDriverName",
                DataType = "String",
                Description = "მძღოლის სახელი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "DefaultDriverPersonalId",
                DataType = "String",
                Description = "მძღოლის პირადი ნომერი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "DefaultVehicleNumber",
                DataType = "String",
                Description = "სატრ. საშუალების ნომერი",
                Value = "",
                IsUserEditable = true
            });

            InitializeConfigItem(new Config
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
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "WaybillServiceEndPointAddress",
                DataType = "String",
                Description = "ზედნადებების სერვისის მისამართი",
                Value = "http://services.rs.ge/WayBillService/WayBillService.asmx",
                IsUserEditable = true
            });

            // Empty by default. It is stored next to the password below and sent to the waybill
            // service.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "WaybillServiceUser",
                DataType = "String",
                Description = "ზედნადებების სერვისის მომხმარებლის სახელი",
                Value = "",
                IsUserEditable = true
            });

            // The waybill service credentials are stored as plain Config values.
            InitializeConfigItem(new Config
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
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "InvoiceServiceEndPointAddress",
                DataType = "String",
                Description = "საგადასახადო დოკუმენტების სერვისის მისამართი",
                Value = "https://eapi.rs.ge//",
                IsUserEditable = false
            });

            // Token endpoint address, not editable by the user. Because existing rows are never
            // overwritten, changing this default affects only databases that do not yet have the
            // row.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "GoogleTokenEndPointAddress",
                DataType = "String",
                Description = "Google-ის ტოკენის მისამართი",
                Value = "https://oauth2.googleapis.com/token",
                IsUserEditable = false
            });

            // The base address ends with a slash, so relative API paths can be appended to it.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "GoogleApisEndPointAddress",
                DataType = "String",
                Description = "Google API-ების მისამართი",
                Value = "https://www.googleapis.com/",
                IsUserEditable = false
            });

            // Boolean flag, stored as the text "False" and not editable by the user.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "SetSingleCommodityPriceMode",
                DataType = "Boolean",
                Description = "SetSingleCommodityPriceMode",
                Value = "False",
                IsUserEditable = false
            });

            // Int32 stored as the text "2". It is read through DataType like every other numeric
            // setting.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "PriceRoundGrade",
                DataType = "Int32",
                Description = "PriceRoundGrade",
                Value = "2",
                IsUserEditable = false
            });

            // Same type and default as PriceRoundGrade, but kept as a separate row so each can be
            // changed on its own.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "AmountRoundGrade",
                DataType = "Int32",
                Description = "AmountRoundGrade",
                Value = "2",
                IsUserEditable = false
            });

            // A radius in meters, with a default of 50.
            InitializeConfigItem(new Config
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
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ClientListSortField",
                DataType = "String",
                Description = "ClientListSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            // Same alias rule as ClientListSortField. The client selector query must also name its
            // table c.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ClientSelectorSortField",
                DataType = "String",
                Description = "ClientSelectorSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            // Product list sort expression. Its default is the same "c.UCode" column expression as
            // the client settings.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ProductListSortField",
                DataType = "String",
                Description = "ProductListSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            // The product selector uses the same expression form and needs the same table alias,
            // c.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "ProductSelectorSortField",
                DataType = "String",
                Description = "ProductSelectorSortField",
                Value = "c.UCode",
                IsUserEditable = false
            });

            // The seller details start empty and can be edited by the user.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "SellerName",
                DataType = "String",
                Description = "SellerName",
                Value = "",
                IsUserEditable = true
            });

            // Seller code, editable and empty by default.
            InitializeConfigItem(new Config
            {
                ConfigId = 0,
                Code = "SellerCode",
                DataType = "String",
                Description = "SellerCode",
                Value = "",
                IsUserEditable = true
            });

            // Last seed item. Anything added after it is inserted only when the database is
            // seeded, as the constructor explains.
            InitializeConfigItem(new Config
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
        private void InitializeConfigItem(Config config)
        {
            // Matches on the lowercase form of the code, so an existing "importfilepath" row
            // blocks the seeding of "ImportFilePath". A null Code would throw here.
            var configInDb = GetConfig(config.Code);

            // A row that already exists is left untouched, including its Value, DataType and
            // Description.
            if (configInDb == null)
            {
                // Inserts one row through SQLite-net's mapping of the Config class.
                Insert(config);
            }
        }

        /// <summary>
        /// Every table type must be listed here. Both fresh databases and existing ones get their
        /// schema only from this method.
        /// </summary>
        private void CreateTables()
        {
            // SQLite-net's CreateTable creates a missing table, and adds any missing columns to a
            // table that already exists. It does not drop or change existing columns, so renaming
            // a property leaves the old column in place.
            CreateTable<Ixvatec.Core.Models.DTOs.Invoice>();
            // Config must be created here, because the constructor queries it and InitializeData
            // inserts into it right after CreateTables returns.
            CreateTable<Config>();
            CreateTable<TMP_Distributors>();
            CreateTable<ClientVisit>();
            CreateTable<A_PPC_Operation>();
            CreateTable<A_PPC_OperationData>();
            CreateTable<A_PPC_Payments>();
            CreateTable<AnalyseGoodsTotal>();
            CreateTable<CheckGood>();
            // Each CreateTable call stands alone, so the order of this list does not matter to
            // SQLite-net. A type left out of the list gets no table and no new columns.
            CreateTable<DBInfo>();
            CreateTable<GJ_Classifier>();
            CreateTable<GJ_Commodity>();
            CreateTable<GJ_CommodityForImport>();
            CreateTable<GJ_CommodityTypes>();
            CreateTable<GJ_Groups>();
            CreateTable<GJ_Manufacturers>();
            CreateTable<GJ_PFParameters>();
            CreateTable<InputOrder>();
            CreateTable<L_Database>();
            CreateTable<Log>();
            CreateTable<OM_Parameters>();
            CreateTable<OM_StockRelations>();
            CreateTable<OM_StockUnits>();
            CreateTable<OM_StockUnitsForImport>();
            CreateTable<OM_StockUnitSystems>();
            CreateTable<OM_StockUnitSystemsForImport>();
            CreateTable<OM_Users>();
            CreateTable<OM_Versions>();
            CreateTable<OM_Warehouses>();
            CreateTable<OMPCity>();
            CreateTable<OMPClient>();
            CreateTable<OMPClientAccount>();
            CreateTable<OMPClientsForImport>();
            CreateTable<OMPClientsParameter>();
            CreateTable<OMPCountry>();
            CreateTable<OMPVatType>();
            CreateTable<PPC_Balances>();
            CreateTable<PPC_BalancesForImport>();
            CreateTable<PPC_Counters>();
            CreateTable<PPC_DistrClientDebt>();
            CreateTable<PPC_DistrClientDebtForImport>();
            CreateTable<PPC_NewOrgz>();
            CreateTable<PPC_NonDynamicSalePrices>();
            CreateTable<PPC_NonDynamicSalePricesForImport>();
            CreateTable<PPC_Operation>();
            CreateTable<PPC_OperationData>();
            CreateTable<PPC_Parameters>();
            CreateTable<PPC_Payments>();
            CreateTable<PPC_SynchronizationCheck>();
            CreateTable<SAP_CommodityAtProjects>();
            CreateTable<SAP_Parameters>();
            CreateTable<SAP_SalePriceTypes>();
            CreateTable<SentOperation>();
            CreateTable<SentOperationsLog>();
            CreateTable<SentPayment>();
            CreateTable<Setting>();
            CreateTable<TMP_DistributorsCommodity>();
            CreateTable<TMP_DistributorsCommodityGroups>();
            CreateTable<TMP_DistributorsOrganizations>();
            CreateTable<TMP_Forwarders>();
            CreateTable<TMP_Vehicles>();
            CreateTable<TransPayer>();
            CreateTable<TransType>();
            CreateTable<UsersOnline>();
            // Last table type. New model types are added by appending another CreateTable call
            // here.
            CreateTable<WaybillType>();
            
        }

        #region Public Methods

        /// <summary>
        /// Returns all Config rows in no defined order.
        /// </summary>
        public IEnumerable<Config> GetConfigs()
        {
            // SQLite-net runs the query at once and returns the rows it read as a list. No ORDER
            // BY is given, so callers that need a stable order must sort the result themselves.
            return Query<Config>("select * from Config");
        }

        /// <summary>
        /// The lookup ignores case and uses the invariant culture, so "ImportFilePath" and
        /// "importfilepath" match in any locale. Returns null when no row matches. A null code
        /// throws.
        /// </summary>
        public Config GetConfig(string code)
        {
            // The code is bound as a parameter, not concatenated into the SQL. SQLite's built-in
            // lower() folds only ASCII letters, while ToLower(InvariantCulture) folds all letters,
            // so only ASCII codes, like every seeded one, are sure to match. For example,
            // "ImportFilePath" is sent as "importfilepath". If two rows differ only in case,
            // FirstOrDefault returns whichever row SQLite yields first.
            return Query<Config>("select * from Config where lower(Code) = ?", code.ToLower(CultureInfo.InvariantCulture)).FirstOrDefault();
        }

        #endregion
    }
}
