/*
 * Moves data between the device's database and DataSet XML files. ImportXML reads a file and
 * checks its distributor against the one held. In one transaction it then archives exported
 * operations and payments, empties the replaceable tables, inserts each row of a known table (plus
 * a converted row for staged tables) and copies parameters into Config. ExportXML collects
 * unexported rows into a DataSet, writes the file, then marks and logs the rows in a transaction
 * and copies the file to a secondary folder. ReadRow/Parse and AddTable are the two directions of
 * the row-to-XML mapping, both driven by the database's table mappings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using SQLite;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    /// <summary>
    /// Passed to Exported handlers after an export attempt.
    /// </summary>
    public class ExportResultModel
    {
        /// <summary>
        /// Set only at the end of the try in ExportXML, after the file is written and its rows are
        /// marked; it stays false on any exception.
        /// </summary>
        public bool Exported { get; set; }
        /// <summary>
        /// Null on success; otherwise the exception's message after a fixed prefix.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Exchanges data with the back office as DataSet XML: one element per row, named after its
    /// table, with one child element per column. Tables with an import twin arrive under the
    /// twin's name without "ForImport" (OMPClients for OMPClientsForImport) and are staged there.
    /// </summary>
    public class ImportExportService : IImportExportService
    {
        /// <summary>
        /// Tables the device writes itself; an import leaves them, all others are replaced.
        /// </summary>
        static readonly HashSet<Type> DeviceTables = new HashSet<Type>
        {
            typeof(Config), typeof(ClientVisit), typeof(PPC_Operation), typeof(PPC_OperationData), typeof(PPC_Payments),
            typeof(A_PPC_Operation), typeof(A_PPC_OperationData), typeof(A_PPC_Payments),
            typeof(SentOperation), typeof(SentOperationsLog), typeof(SentPayment)
        };

        /// <summary>
        /// Keyed by staging type. Each function turns a row read into that staging table into the
        /// entity that is inserted next to it.
        /// </summary>
        static readonly Dictionary<Type, Func<object, object>> ImportTwins = new Dictionary<Type, Func<object, object>>
        {
            [typeof(GJ_CommodityForImport)] = row => ((GJ_CommodityForImport)row).GetGJ_Commodity(),
            [typeof(OM_StockUnitsForImport)] = row => ((OM_StockUnitsForImport)row).GetOMStockUnits(),
            [typeof(OM_StockUnitSystemsForImport)] = row => ((OM_StockUnitSystemsForImport)row).GetOMStockUnitSystems(),
            [typeof(OMPClientsForImport)] = row => ((OMPClientsForImport)row).GetOMPClient(),
            [typeof(PPC_BalancesForImport)] = row => ((PPC_BalancesForImport)row).GetPPC_Balance(),
            [typeof(PPC_NonDynamicSalePricesForImport)] = row => ((PPC_NonDynamicSalePricesForImport)row).GetPPC_NonDynamicSalePrices(),
            [typeof(PPC_DistrClientDebtForImport)] = row =>
            {
                // Converted by hand: only the id, the client, the distributor and the debt are
                // copied, and the other properties of the new PPC_DistrClientDebt keep their
                // defaults.
                var debt = (PPC_DistrClientDebtForImport)row;
                return new PPC_DistrClientDebt
                {
                    PPC_DistrClientDebtID = debt.PPC_DistrClientDebtID,
                    OMPClientsID = debt.OMPClientsID,
                    TMP_DistributorsID = debt.TMP_DistributorsID,
                    Debt = debt.Debt
                };
            }
        };

        private IxvatecDatabase _db;

        public ImportExportService()
        {
            // The shared database is taken once, at construction.
            _db = Injection.Database;
        }

        /// <summary>
        /// Replaces the back office's data with the file's. A file of another distributor than the
        /// one held asks Question1 and Question2 first, unless forceImport is set. Operations,
        /// payments and visits already exported move to the archive.
        /// </summary>
        public ImportResultModel ImportXML(string path, bool forceImport)
        {
            var result = new ImportResultModel();
            var data = new DataSet();

            try
            {
                // ReadXml infers the tables and columns from the file. A read failure returns with
                // only ErrorMessage set and leaves the database untouched.
                data.ReadXml(path);
            }
            catch (Exception e)
            {
                result.ErrorMessage = $"ფაილის წაკითხვა ვერ მოხერხდა: {e.Message}";
                return result;
            }

            // The distributor table is read from the file before anything is deleted. A missing
            // table (the indexer gives null) or an empty one stops the import.
            var distributorTable = data.Tables[nameof(TMP_Distributors)];
            if (distributorTable == null || distributorTable.Rows.Count == 0)
            {
                result.ErrorMessage = "ფაილში დისტრიბუტორის მონაცემები არ არის.";
                return result;
            }

            // Only the file's first distributor row is used, and it is compared with the first row
            // held.
            var fileDistributor = (TMP_Distributors)ReadRow(_db.GetMapping<TMP_Distributors>(), distributorTable.Rows[0]);
            var distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault();

            // The questions are asked only when a distributor is held and its id differs: an empty
            // database imports at once, and forceImport skips the check. In that case the result
            // has Imported false and both questions set, so the caller can confirm and call again
            // with forceImport.
            if (!forceImport && distributor != null && distributor.TMP_DistributorsID != fileDistributor.TMP_DistributorsID)
            {
                result.Question1 = $"ფაილი სხვა დისტრიბუტორის მონაცემებს შეიცავს ({fileDistributor.UName}). გსურთ იმპორტი?";
                result.Question2 = $"ბაზაში არსებული დისტრიბუტორის ({distributor.UName}) მონაცემები ჩანაცვლდება. ნამდვილად გსურთ გაგრძელება?";
                return result;
            }

            try
            {
                // Everything from here on runs in one transaction. An exception anywhere rolls
                // back the archiving, the deletions and the inserts together, and is reported as
                // ErrorMessage below.
                _db.RunInTransaction(() =>
                {
                    // Lines are archived first because their condition reads PPC_Operation. Once
                    // the exported operations are moved out, the subquery would find none and
                    // their lines would stay behind.
                    Archive<PPC_OperationData, A_PPC_OperationData>("PPC_OperationID in (select PPC_OperationID from PPC_Operation where Exported = 1)");
                    Archive<PPC_Operation, A_PPC_Operation>("Exported = 1");
                    Archive<PPC_Payments, A_PPC_Payments>("Exported = 1");
                    // Exported visits are dropped, not archived. Unexported visits, operations and
                    // payments stay, because DeviceTables keeps these tables out of the wipe
                    // below.
                    _db.Execute("delete from ClientVisit where Exported = 1");

                    // The tables to replace are the mapped types in Config's namespace, minus
                    // DeviceTables. Each one is emptied even when the file has no rows for it.
                    var imported = _db.TableMappings.Where(m => m.MappedType.Namespace == typeof(Config).Namespace && !DeviceTables.Contains(m.MappedType)).ToList();
                    foreach (var mapping in imported)
                    {
                        _db.Execute($"delete from [{mapping.TableName}]");
                    }

                    foreach (DataTable table in data.Tables)
                    {
                        // A file table named OMPClients finds the key OMPClientsForImport. Tables
                        // with no such key get a null twin.
                        var twin = ImportTwins.Keys.FirstOrDefault(t => t.Name == table.TableName + "ForImport");
                        // With a twin, rows go to the staging table's mapping; otherwise they go
                        // to the table whose name equals the file's. A file table matching
                        // neither, or naming a device table, is skipped.
                        var mapping = imported.FirstOrDefault(m => m.MappedType == twin || (twin == null && m.TableName == table.TableName));
                        if (mapping == null)
                        {
                            continue;
                        }

                        foreach (DataRow row in table.Rows)
                        {
                            // Each row is stored in its mapped table. For staged tables it is then
                            // converted through the twin function and stored a second time.
                            var item = ReadRow(mapping, row);
                            _db.Insert(item);
                            if (twin != null)
                            {
                                _db.Insert(ImportTwins[twin](item));
                            }
                        }
                    }

                    // Runs last, inside the transaction, so it reads the parameters that were just
                    // imported.
                    CopyParameters();
                });
            }
            catch (Exception e)
            {
                result.ErrorMessage = $"იმპორტი ვერ მოხერხდა: {e.Message}";
                return result;
            }

            result.Imported = true;
            return result;
        }

        /// <summary>
        /// Writes the operations with their lines, the payments, the clients added on the device
        /// and the visits not yet exported (all of them with reExport), with the counters; then
        /// marks them exported and logs what was sent. A local secondary export folder gets a copy.
        /// </summary>
        public ExportResultModel ExportXML(string path, bool reExport)
        {
            var result = new ExportResultModel();

            try
            {
                // With reExport the condition is empty, which selects every row of the table,
                // already exported ones included.
                var notExported = reExport ? "" : " where Exported = 0";
                var operations = _db.Query<PPC_Operation>("select * from PPC_Operation" + notExported);
                var operationIds = new HashSet<int>(operations.Select(o => o.PPC_OperationID));
                // Lines are filtered in memory to the selected operations; a line with no
                // operation id counts as id 0.
                var lines = _db.Query<PPC_OperationData>("select * from PPC_OperationData").Where(l => operationIds.Contains(l.PPC_OperationID.GetValueOrDefault())).ToList();
                var payments = _db.Query<PPC_Payments>("select * from PPC_Payments" + notExported);
                // Only clients created on the device are sent. Without reExport, only those whose
                // IsSynchronized is 0 or null are sent.
                var clients = _db.Query<OMPClient>("select * from OMPClient where ClientIsAddedByDistributor = 1" + (reExport ? "" : " and ifnull(IsSynchronized, 0) = 0"));
                var visits = _db.Query<ClientVisit>("select * from ClientVisit" + notExported);

                var data = new DataSet("ORIS");
                AddTable(data, operations);
                AddTable(data, lines);
                AddTable(data, payments);
                AddTable(data, clients);
                AddTable(data, visits);
                // Counters are always sent whole, whatever reExport is.
                AddTable(data, _db.Query<PPC_Counters>("select * from PPC_Counters"));

                // The file is written before anything is marked. If writing fails, the catch below
                // runs and every row stays unexported for the next attempt.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                data.WriteXml(path);

                // If marking fails here, the transaction rolls the marks back while the file
                // already exists, so the same rows are sent again next time.
                _db.RunInTransaction(() =>
                {
                    // The log row is inserted first; each SentOperation and SentPayment row refers
                    // to its ID as LogID.
                    var log = new SentOperationsLog { Date = DateTime.Now, DoReexport = reExport };
                    _db.Insert(log);

                    foreach (var operation in operations)
                    {
                        // Rows are marked one at a time by id, so only the rows selected above are
                        // marked, not rows added since the query.
                        _db.Execute("update PPC_Operation set Exported = 1 where PPC_OperationID = ?", operation.PPC_OperationID);
                        _db.Insert(new SentOperation { LogID = log.ID, PPC_OperationID = operation.PPC_OperationID });
                    }
                    foreach (var payment in payments)
                    {
                        _db.Execute("update PPC_Payments set Exported = 1 where PPC_PaymentsID = ?", payment.PPC_PaymentsID);
                        _db.Insert(new SentPayment { LogID = log.ID, PPC_PaymentsID = payment.PPC_PaymentsID });
                    }
                    // Clients get no log rows, only IsSynchronized; visits likewise get only
                    // Exported.
                    foreach (var client in clients)
                    {
                        _db.Execute("update OMPClient set IsSynchronized = 1 where OMPClientsID = ?", client.OMPClientsID);
                    }
                    foreach (var visit in visits)
                    {
                        _db.Execute("update ClientVisit set Exported = 1 where VisitId = ?", visit.VisitId);
                    }
                });

                var copyFolder = App.SecondaryExportFileDirectory;
                // The copy is skipped when no secondary folder is set or when it is a Google Drive
                // path.
                if (!copyFolder.IsNull() && !copyFolder.IsDriveFolder())
                {
                    var copyPath = Path.Combine(copyFolder, Path.GetFileName(path));
                    // Full paths are compared so that a secondary folder equal to the export
                    // folder does not copy the file onto itself. An existing copy is overwritten.
                    if (Path.GetFullPath(copyPath) != Path.GetFullPath(path))
                    {
                        Directory.CreateDirectory(copyFolder);
                        File.Copy(path, copyPath, true);
                    }
                }

                result.Exported = true;
            }
            catch (Exception e)
            {
                try
                {
                    // The full exception is appended to ExportService_log.txt in the export
                    // folder, or in the target file's folder when that is unset. A failure to log
                    // is swallowed, so the message below is still returned.
                    File.AppendAllText(Path.Combine(App.ExportFileDirectory ?? Path.GetDirectoryName(path), "ExportService_log.txt"), $"{DateTime.Now}: {e}{Environment.NewLine}");
                }
                catch (Exception)
                {
                }

                result.ErrorMessage = $"ექსპორტი ვერ მოხერხდა: {e.Message}";
            }

            return result;
        }

        /// <summary>
        /// True while operations, payments or clients added on the device wait to be exported.
        /// </summary>
        public bool DataExistsForExport()
        {
            // Visits are not counted, so pending visits alone give false. The checks stop at the
            // first count above zero.
            return _db.ExecuteScalar<int>("select count(*) from PPC_Operation where Exported = 0") > 0
                || _db.ExecuteScalar<int>("select count(*) from PPC_Payments where Exported = 0") > 0
                || _db.ExecuteScalar<int>("select count(*) from OMPClient where ClientIsAddedByDistributor = 1 and ifnull(IsSynchronized, 0) = 0") > 0;
        }

        /// <summary>
        /// False while the import folder in Settings is empty.
        /// </summary>
        public bool PathExists()
        {
            // A null config, a null Value or a blank one all give false.
            return !(_db.GetConfig("ImportFilePath")?.Value).IsNull();
        }

        /// <summary>
        /// Moves the rows matching the where clause from TLive to TArchive: it copies the live
        /// table's columns by name, then deletes the rows. The archive table must have every live
        /// column. Insert or replace overwrites a clashing archive row instead of failing the
        /// transaction.
        /// </summary>
        void Archive<TLive, TArchive>(string where)
        {
            var live = _db.GetMapping<TLive>().TableName;
            var columns = string.Join(", ", _db.GetMapping<TLive>().Columns.Select(c => $"[{c.Name}]"));
            _db.Execute($"insert or replace into [{_db.GetMapping<TArchive>().TableName}] ({columns}) select {columns} from [{live}] where {where}");
            _db.Execute($"delete from [{live}] where {where}");
        }

        /// <summary>
        /// The back office's parameters become the Config values the screens read.
        /// </summary>
        void CopyParameters()
        {
            // Only the first row of each parameter table is used; with no rows, the values below
            // are null.
            var sapParameters = _db.Query<SAP_Parameters>("select * from SAP_Parameters").FirstOrDefault();
            var ppcParameters = _db.Query<PPC_Parameters>("select * from PPC_Parameters").FirstOrDefault();

            // SetConfig ignores null, so a missing parameter leaves the stored Config value as it
            // was.
            SetConfig("PriceRoundGrade", sapParameters?.Price_round_grade?.ToString(CultureInfo.InvariantCulture));
            SetConfig("AmountRoundGrade", sapParameters?.Amount_round_grade?.ToString(CultureInfo.InvariantCulture));
            // The radius is rounded with Math.Round's default, to even: 12.5 gives "12" and 13.5
            // gives "14".
            SetConfig("ValidRadiusMeters", ppcParameters?.ValidRadiusMeters == null ? null : ((int)Math.Round(ppcParameters.ValidRadiusMeters.Value)).ToString(CultureInfo.InvariantCulture));
            // A non-zero flag becomes "True" and zero becomes "False", as bool.ToString writes
            // them.
            SetConfig("SetSingleCommodityPriceMode", ppcParameters?.SetSingleCommodityPriceMode == null ? null : (ppcParameters.SetSingleCommodityPriceMode != 0).ToString());
            SetConfig("CheckDocNoIsRequired", ppcParameters?.CheckNumberMandatoryInPaymentOperation == null ? null : (ppcParameters.CheckNumberMandatoryInPaymentOperation != 0).ToString());

            // The in-memory rounding grades follow the import at once, and keep their previous
            // value when the parameter is missing.
            ConfigValues.PriceRoundGrade = sapParameters?.Price_round_grade ?? ConfigValues.PriceRoundGrade;
            ConfigValues.AmountRoundGrade = sapParameters?.Amount_round_grade ?? ConfigValues.AmountRoundGrade;
        }

        void SetConfig(string code, string value)
        {
            // Only updates: a Code with no Config row gets no new row.
            if (value != null)
            {
                _db.Execute("update Config set Value = ? where Code = ?", value, code);
            }
        }

        /// <summary>
        /// A row of the file as an entity; columns are matched to properties by name, any case.
        /// </summary>
        static object ReadRow(TableMapping mapping, DataRow row)
        {
            // The mapped type needs a parameterless constructor.
            var item = Activator.CreateInstance(mapping.MappedType);
            foreach (DataColumn column in row.Table.Columns)
            {
                var target = mapping.Columns.FirstOrDefault(c => string.Equals(c.Name, column.ColumnName, StringComparison.OrdinalIgnoreCase));
                // Null cells, and columns with no matching property, are skipped, so those
                // properties keep their defaults.
                if (target != null && !row.IsNull(column))
                {
                    // Each value passes through invariant text before parsing, so numbers use a
                    // dot as the decimal separator whatever the device's culture.
                    target.SetValue(item, Parse(Convert.ToString(row[column], CultureInfo.InvariantCulture), target.ColumnType));
                }
            }
            return item;
        }

        static object Parse(string text, Type type)
        {
            // A nullable property is parsed as its underlying type; the boxed value sets it either
            // way.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
                return text;
            // Accepts "1", "-1" and "true" in any casing, trimmed. Anything else, "0" and "yes"
            // included, is false.
            if (type == typeof(bool))
                return text == "1" || text == "-1" || text.ToBool();
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            // Other types go through Convert.ChangeType. Text that does not parse throws, and
            // inside ImportXML's transaction that rolls the whole import back.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        void AddTable<T>(DataSet data, List<T> rows)
        {
            var mapping = _db.GetMapping<T>();
            // The table takes the mapping's table name, which becomes each row's element name in
            // the written XML.
            var table = data.Tables.Add(mapping.TableName);
            foreach (var column in mapping.Columns)
            {
                // DataColumn does not accept Nullable types, so the underlying type is used and
                // nulls are stored as DBNull.
                table.Columns.Add(column.Name, Nullable.GetUnderlyingType(column.ColumnType) ?? column.ColumnType);
            }
            foreach (var row in rows)
            {
                // Values follow mapping.Columns in the same order as the columns added above.
                // WriteXml leaves DBNull cells out of the file, and ReadRow then leaves those
                // properties at their defaults.
                table.Rows.Add(mapping.Columns.Select(c => c.GetValue(row) ?? DBNull.Value).ToArray());
            }
        }
    }
}
