using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.Content;

using Ixvatec.Core.Db;
using Ixvatec.Core.WBS;
using System.Xml;
using System.IO;
using Ixvatec.Core.ge.rs.services;
using System.Text;

namespace Ixvatec.Core
{

    /// <summary>
    /// Holds one waybill's data and drives its upload to the RS waybill service and its later
    /// status changes, keyed by a single operation id. Every result is reported through events
    /// rather than return values, so callers subscribe before calling the public entry points.
    /// </summary>
    public class WaybillViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies the local persistence calls: loading the model template, saving details and
        /// recording the RS status for the operation.
        /// </summary>
        private IInvoiceService _invoiceService;
        /// <summary>
        /// Key of the PPC_Operation row that every load, save and status update in this class
        /// targets.
        /// </summary>
        private int _ppc_operationId;
        /// <summary>
        /// Snapshot of WaybillStatusId taken when data is populated. ChangeWaybillStatusSync
        /// compares against it to decide whether the waybill still needs sending before it can be
        /// closed.
        /// </summary>
        private string _originalWaybillStatus;
        /// <summary>
        /// Folder the uploaded waybill XML is written to. When it does not exist, the file is
        /// skipped and WaybillFileName stays unset.
        /// </summary>
        private string _waybillDirectory;

        public WaybillModel Model { get; set; }
        public string WaybillFileName { get; set; }

        /// <summary>
        /// Raised with null arguments once Model has been replaced by PopulateDataSync.
        /// </summary>
        public event EventHandler DataPopulated;
        /// <summary>
        /// Carries the error text from SaveDataSync. An empty string means the upload succeeded.
        /// </summary>
        public event EventHandler<string> DataSaved;
        /// <summary>
        /// Carries the error text from ChangeWaybillStatusSync. An empty string means the status
        /// change was accepted and recorded locally.
        /// </summary>
        public event EventHandler<string> WaybillStatusChanged;


        public WaybillViewModel(IInvoiceService invoiceService, int ppc_operationId, string waybillDirectory)
        {
            _invoiceService = invoiceService;
            _ppc_operationId = ppc_operationId;
            _waybillDirectory = waybillDirectory;
        }

        
        /// <summary>
        /// When Async is set, the work runs on the thread pool and this returns at once, so the
        /// outcome is known only through WaybillStatusChanged. Model must already be populated,
        /// because the sync path reads it directly.
        /// </summary>
        public void ChangeWaybillStatus()
        {

            if (this.Async)
            {
                Task.Run(() =>
                {
                    this.ChangeWaybillStatusSync();
                });
            }
            else
            {
                this.ChangeWaybillStatusSync();
            }
        }


        /// <summary>
        /// Status "1" sends an uploaded waybill; status "2" closes it. A waybill that was still "0"
        /// when loaded is sent first, and a failed send skips the close. Any non-empty message
        /// stops the local status update. The event fires with that message either way.
        /// </summary>
        public void ChangeWaybillStatusSync()
        {
            Android.Util.Log.Debug("Ixvatec Missing Method", "Surprise");
            string rs_id = "";
            var config = ConfigAdapter.GetConfigAdapter().Config;
            string message = "";
            // Without an endpoint nothing can be called, so the event fires here and the method
            // returns before any service object is created.
            if (string.IsNullOrWhiteSpace(config["WaybillServiceEndPointAddress"]))
            {
                message = "დაფიქსირდა შეცდომა: აპლიკაციის პარამეტრებში სერვისის მისამართის ველი ცარიელია";
                if (this.WaybillStatusChanged != null)
                {
                    this.WaybillStatusChanged(this, message);
                }
                return;
            }

            WayBills waybill_service = RS.GetWaybillService();

            // RS_WAYBILL_ID.Value requires the waybill to have been uploaded already; SendToRs
            // stores that id after a successful save.
            if (this.Model.WaybillStatusId == "1")
            {

                string result = waybill_service.send_waybill(config["WaybillServiceUser"], config["WaybillServicePassword"], this.Model.RS_WAYBILL_ID.Value);
                int result_int = 0;
                // A reply that does not parse leaves result_int at 0. It is therefore treated as
                // success and stored as rs_id. Only negative codes are errors, and -100 gets the
                // credential message.
                int.TryParse(result, out result_int);
                if (result_int < 0)
                {
                    if (result_int == -100)
                    {
                        message = "სერვისის მომხმარებელი ან პაროლი არასწორია";
                    }
                    else
                    {
                        message = "მოხდა შეცდომა ზედნადების გააქტიურებისას, გადაამოწმოთ შემოსავლების სამსახურის საიტზე, უკვე ხომ არ არის ეს ზედნადები გააქტიურებული";
                    }
                }
                else
                {
                    rs_id = result;
                }
            }

            if (this.Model.WaybillStatusId == "2")
            {
                // Starts true so that a waybill which was already active when loaded goes straight
                // to close_waybill.
                bool closeWaybill = true;
                if (this._originalWaybillStatus == "0")
                {
                    String result = waybill_service.send_waybill(config["WaybillServiceUser"], config["WaybillServicePassword"], this.Model.RS_WAYBILL_ID.Value);
                    int result_int = 0;
                    int.TryParse(result, out result_int);
                    if (result_int < 0)
                    {
                        message = "მოხდა შეცდომა ზედნადების გააქტიურებისას, გადაამოწმოთ შემოსავლების სამსახურის საიტზე, უკვე ხომ არ არის ეს ზედნადები გააქტიურებული";
                        closeWaybill = false;
                    }
                    else
                    {
                        rs_id = result;
                    }
                }
                if (closeWaybill)
                {
                    int result = waybill_service.close_waybill(config["WaybillServiceUser"], config["WaybillServicePassword"], this.Model.RS_WAYBILL_ID.Value);
                    // Only negative close codes produce a message; -101, -100 and -1 are told
                    // apart. For example, a result of 1 or 0 leaves message empty.
                    if (result != 1 && result < 0)
                    {
                        if (result == -101)
                        {
                            message = "ეს ზედნადები ეკუთვნის სხვა მომხმარებელს და შეუძლებელია მისი დახურვა";
                        }
                        else if (result == -100)
                        {
                            message = "სერვისის მომხმარებელი ან პაროლი არასწორია";
                        }
                        else if (result == -1)
                        {
                            message = "მოხდა შეცდომა ზედნადების დახურვისას, გადაამოწმოთ შემოსავლების სამსახურის საიტზე, უკვე ხომ არ არის ეს ზედნადები დახურული";
                        }
                        else
                        {
                            message = "მოხდა შეცდომა ზედნადების დახურვისას, გადაამოწმოთ შემოსავლების სამსახურის საიტზე, უკვე ხომ არ არის ეს ზედნადები დახურული";
                        }
                    }
                }
            }
            Android.Util.Log.Debug("Ixvatec Missing Method", config["WaybillServiceUser"]);
            // These credential checks run after the service calls and overwrite any service
            // message. Empty credentials therefore always win the reported text and block the
            // local update.
            if (string.IsNullOrEmpty(config["WaybillServiceUser"].ToString()))
            { message = "დაფიქსირდა შეცდომა: აპლიკაციის პარამეტრებში მომხმარებლის სახელის ან პაროლის ველები ცარიელია"; }
            if (string.IsNullOrEmpty(config["WaybillServicePassword"].ToString()))
            {
                message = "დაფიქსირდა შეცდომა: აპლიკაციის პარამეტრებში მომხმარებლის სახელის ან პაროლის ველები ცარიელია";
            }



            if (string.IsNullOrEmpty(message))
            {
                // rs_id stays empty when no send_waybill call succeeded, for example when closing
                // a waybill that was already active. int.Parse throws if WaybillStatusId is not
                // numeric.
                this._invoiceService.UpdateWaybillRSStatus(_ppc_operationId, int.Parse(Model.WaybillStatusId), rs_id);
            }

            if (this.WaybillStatusChanged != null)
            {
                this.WaybillStatusChanged(this, message);
            }

        } 

        /// <summary>
        /// Same threading rule as ChangeWaybillStatus: with Async set, completion is seen only
        /// through DataSaved.
        /// </summary>
        public void SaveData()
        {
            if (this.Async)
            {
                Task.Run(()=>
                {
                    this.SaveDataSync();
                });
            }
            else
            {
                this.SaveDataSync();
            }
        }


        private void SaveDataSync()
        {
            // The local save happens before the upload, so the details are kept even when RS
            // rejects them or cannot be reached.
            this._invoiceService.SaveWaybillDetails(this.Model, _ppc_operationId);
            string error_message = "";
            // Any exception from the upload, including parse failures on the reply, becomes the
            // same connection message, so the original exception detail is not passed on.
            try
            {
               error_message =  this.SendToRs();
            }
            catch(WebException e)
            {
               error_message = "შემოსავლების სამსახურთან კავშირი არ დამყარდა. შეამოწმეთ არის თუ არა თქვენი მოწყობილობიდან ინტერნეტთან კავშირი და პარამეტრებში მითითებული სერვისის მისამართი სწორი არის თუ არა.";
            }
            catch(Exception e)
            {
                 error_message = "შემოსავლების სამსახურთან კავშირი არ დამყარდა. შეამოწმეთ არის თუ არა თქვენი მოწყობილობიდან ინტერნეტთან კავშირი და პარამეტრებში მითითებული სერვისის მისამართი სწორი არის თუ არა.";
            }
            // Only when the upload produced no message does the operation get marked through
            // SaveLastWaybillDetails.
            if (error_message.IsNull())
            {
                _invoiceService.SaveLastWaybillDetails(_ppc_operationId);
            }
            if (this.DataSaved != null)
            {
                this.DataSaved(this, error_message);
            }
        }

        public void PopulateData()
        {
            if (this.Async)
            {
                Task.Run(()=>
                {
                    this.PopulateDataSync();
                });
            }
            else
            {
                this.PopulateDataSync();
            }
        }

        /// <summary>
        /// Replaces Model wholesale and records its status as the baseline for later status
        /// changes. ChangeWaybillStatusSync depends on this having run first.
        /// </summary>
        private void PopulateDataSync()
        {

            this.Model = this._invoiceService.GetWaybillModelTemplate(this._ppc_operationId);
            this._originalWaybillStatus = Model.WaybillStatusId;
            if (this.DataPopulated != null)
            {
                this.DataPopulated(this, null);
            }
        }

        /// <summary>
        /// A tax code is valid when the service returns a non-blank name for it. Missing
        /// credentials give false without a call, and service exceptions are not caught here.
        /// </summary>
        public bool SellerCodeIsValid(string code)
        {
            var config = ConfigAdapter.GetConfigAdapter().Config;
            var waybill_service = RS.GetWaybillService();
            string username = config["WaybillServiceUser"];
            string password = config["WaybillServicePassword"];
            if (username.IsNull() || password.IsNull())
            {
                return false;
            }
            string name = waybill_service.get_name_from_tin(username, password, code);
            return !string.IsNullOrWhiteSpace(name);
        }

        /// <summary>
        /// Only a protocol error carrying HTTP 404 counts as a wrong address. A successful call, or
        /// any other WebException, returns true, while exceptions of other types are not caught.
        /// </summary>
        public bool RSAddressIsCorrect()
        {
            try
            {
                var config = ConfigAdapter.GetConfigAdapter().Config;
                string username = config["WaybillServiceUser"];
                string password = config["WaybillServicePassword"];
                var waybill_service = RS.GetWaybillService();
                int unId = 0;
                int userId = 0;
                waybill_service.chek_service_user(username, password, out unId, out userId);
                return true;
            }
            catch (WebException we)
            {
                if (we.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = we.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        return false;
                    }
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Any exception yields true, so only an explicit false from chek_service_user reports bad
        /// credentials.
        /// </summary>
        public bool RSUserIsCorrect()
        {
            try
            {
                var config = ConfigAdapter.GetConfigAdapter().Config;
                string username = config["WaybillServiceUser"];
                string password = config["WaybillServicePassword"];
                var waybill_service = RS.GetWaybillService();
                int unId = 0;
                int userId = 0;
                return waybill_service.chek_service_user(username, password, out unId, out userId);
            }
            catch (Exception e)
            {
                return true;
            }
        }


        /// <summary>
        /// Builds the waybill XML with IxvatecWBSBodyWriter and calls save_waybill. On status "0"
        /// it stores the RS id, number and dates on the local operation row and writes a copy of
        /// the waybill to disk. The return value is an empty string on success, otherwise a message
        /// for display.
        /// </summary>
        public string SendToRs()
        {
            var config = ConfigAdapter.GetConfigAdapter().Config;
            object endpoint = config["WaybillServiceEndPointAddress"];
            if (string.IsNullOrWhiteSpace(endpoint as string))
            { return "დაფიქსირდა შეცდომა: აპლიკაციის პარამეტრებში სერვისის მისამართის ველი ცარიელია"; }
            var waybill_service = RS.GetWaybillService();

            // Passes the model's type, parent waybill and status to the body writer alongside the
            // operation id.
            WBIdentifier id = new WBIdentifier()
            {
                Id = _ppc_operationId,
                Type = Model.WaybillType,
                ParentWaybillId = Model.ParentWaybillId,
                WaybillStatusId = Model.WaybillStatusId
            };

            // The config values are read as dynamic so that ToString and the service calls accept
            // whatever type the config holds.
            dynamic username = config["WaybillServiceUser"];
            dynamic password = config["WaybillServicePassword"];
            Android.Util.Log.Debug("Ixvatec SendToRs", username.ToString());
            if (string.IsNullOrEmpty(username.ToString())) { return "დაფიქსირდა შეცდომა: აპლიკაციის პარამეტრებში მომხმარებლის სახელის ან პაროლის ველები ცარიელია"; }
            if (string.IsNullOrEmpty(password.ToString()))  {
                return "დაფიქსირდა შეცდომა: აპლიკაციის პარამეტრებში მომხმარებლის სახელის ან პაროლის ველები ცარიელია";
}
            int sellerUnId = 0, user_id = 0;

            // The seller's un_id returned by this check is passed into the credentials used by the
            // body writer.
            waybill_service.chek_service_user(username, password, out sellerUnId, out user_id);


            // Unit types are fetched from RS on each upload. Nodes lacking either ID or NAME are
            // dropped.
            var units = new List<RSUnitTypeModel>();
            foreach (XmlNode unit_type_node in waybill_service.get_waybill_units(username, password).ChildNodes)
            {
                XmlNode id_node = unit_type_node.SelectSingleNode("ID");
                XmlNode name_node = unit_type_node.SelectSingleNode("NAME");
                if (id_node != null && name_node != null)
                {
                    units.Add(new RSUnitTypeModel() { ID = id_node.InnerText, Name = name_node.InnerText });
                }
            }
            IxvatecWBSBodyWriter writer = new IxvatecWBSBodyWriter(new WBSCredentials(username, password, sellerUnId.ToString()), id, units);
            
            StringBuilder xmlString = new StringBuilder();
            string result_message = "";
            using (XmlWriter xmlWriter = XmlWriter.Create(xmlString))
            {
                writer.OnWriteBodyContents(xmlWriter);
                // Flushing is needed before reading xmlString; otherwise buffered output could be
                // missing from the text parsed next.
                xmlWriter.Flush();

                XmlDocument xml_to_send = new XmlDocument();
                xml_to_send.LoadXml(xmlString.ToString());
                Android.Util.Log.Debug("Ixvatec Wabill Upload", xmlString.ToString());
                XmlNode result_node = waybill_service.save_waybill(username, password, xml_to_send);
                XmlDocument new_result_doc = new XmlDocument();
                // The returned node is reloaded as its own document so that "RESULT" can be
                // selected at the root.
                new_result_doc.LoadXml(result_node.OuterXml);

                XmlNode result = new_result_doc.SelectSingleNode("RESULT");

                // STATUS "0" means accepted. Any other value, such as "-100", takes the error
                // branch.
                if (result.SelectSingleNode("STATUS").InnerText == "0")
                {
                    string waybill_id = result.SelectSingleNode("ID").InnerText;

                    var database = Injection.Database;
                    // Assumes the operation row exists. Its RS fields are set in memory and saved
                    // by the Update call below.
                    var operation = database.Query<PPC_Operation>("select * from PPC_Operation where PPC_OperationID = ?", _ppc_operationId).FirstOrDefault();
                    operation.RS_WAYBILL_ID = int.Parse(waybill_id);

                    string waybill_number = "";
                    // A second call fetches the stored waybill, since the save result is read only
                    // for its ID and the number comes from this reply. A missing WAYBILL or
                    // WAYBILL_NUMBER node leaves the number empty.
                    XmlNode waybill_node = waybill_service.get_waybill(username, password, int.Parse(waybill_id));
                    XmlDocument waybill_doc = new XmlDocument();
                    waybill_doc.LoadXml(waybill_node.OuterXml);
                    XmlNode waybill = waybill_doc.SelectSingleNode("WAYBILL");
                    if (waybill != null)
                    {
                        XmlNode waybill_number_node = waybill.SelectSingleNode("WAYBILL_NUMBER");
                        if (waybill_number_node != null)
                        {
                            waybill_number = waybill_number_node.InnerText;
                        }
                    }
                    operation.RS_WAYBILL_NUMBER = waybill_number;
                    operation.RS_CREATE_DATE = DateTime.Now;
                    operation.RS_ACTIVATE_DATE = DateTime.Now;
                    database.Update(operation);
                    if(Directory.Exists(this._waybillDirectory))
                    {
                        this.WaybillFileName = "Waybill.XML";
                        File.WriteAllText(Path.Combine(this._waybillDirectory, this.WaybillFileName), waybill_doc.OuterXml, Encoding.UTF8);
                    }
                    result_message = "";
                }
                else
                {
                    string error_code = result.SelectSingleNode("STATUS").InnerText;
                    string error_message = "";
                    // Looks up the error code in the service's full list by matching the text of
                    // an ERROR_CODE's ID child. When nothing matches, the message carries the code
                    // alone.
                    XmlNode error_code_node = waybill_service.get_error_codes(username, password).SelectSingleNode(string.Format("ERROR_CODE[ID[text()='{0}']]", error_code));
                    if (error_code_node != null)
                    {
                        error_message = error_code_node.SelectSingleNode("TEXT").InnerText;
                    }
                    // For -100 the fixed credential message replaces any text found in the lookup.
                    if(error_code == "-100")
                    {
                        error_message = "სერვისის მომხმარებელი ან პაროლი არასწორია";
                    }
                    // For example, STATUS "-100" gives the prefix, then "-100", then the
                    // credential text.
                    result_message = string.Format("შემოსავლების სამსახურის შეტყობინება: {0} {1}", error_code, error_message);
                }
            }
            return result_message;
            
        }



    }
}
