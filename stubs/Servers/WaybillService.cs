// Stand-in for the revenue service's waybill SOAP service (WayBillService.asmx): the operations the
// app calls, SOAP 1.1 document/literal wrapped in the tempuri.org namespace.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Ixvatec.Servers
{
    /// <summary>
    /// Waybills are kept as waybills/ID.xml, the WAYBILL element as saved plus the service's fields
    /// (ID, STATUS 0 saved / 1 active / 2 closed, WAYBILL_NUMBER once active, dates, S_USER_ID of
    /// the owner). XmlNode results go out as the result element's first child, in no namespace.
    /// </summary>
    internal class WaybillService
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace T = "http://tempuri.org/";

        private static readonly Dictionary<int, string> Units = new Dictionary<int, string>
        {
            { 1, "ცალი" }, { 2, "კილოგრამი" }, { 3, "გრამი" }, { 4, "ლიტრი" }, { 5, "ტონა" }, { 7, "სანტიმეტრი" },
            { 8, "მეტრი" }, { 9, "კილომეტრი" }, { 10, "კვ.სმ" }, { 11, "კვ.მ" }, { 12, "მ³" }, { 13, "მილილიტრი" },
            { 14, "შეკვრა" }, { 15, "აბი" }, { 16, "მომსახურება" }, { 19, "კვტ.სთ" }, { 99, "სხვა" }
        };

        private static readonly Dictionary<int, string> Errors = new Dictionary<int, string>
        {
            { -1, "ოპერაცია ვერ შესრულდა: ზედნადები არ მოიძებნა ან ამ მდგომარეობაში ეს შეუძლებელია" },
            { -100, "სერვისის მომხმარებელი ან პაროლი არასწორია" },
            { -101, "ზედნადები სხვა მომხმარებელს ეკუთვნის" },
            { -1001, "ზედნადებს საქონელი არ აქვს" },
            { -1002, "ზედნადების ტიპი არასწორია" },
            { -1003, "მყიდველის საიდენტიფიკაციო კოდი ცარიელია ან არ მოიძებნა" },
            { -1004, "ტრანსპორტირების დაწყების ან დასრულების ადგილი ცარიელია" },
            { -1005, "მძღოლის პირადი ნომერი ან სატრანსპორტო საშუალების ნომერი ცარიელია" },
            { -1006, "საქონლის დასახელება, ერთეული, რაოდენობა ან ფასი არასწორია" },
            { -1007, "დასრულებული ზედნადები ვეღარ შეიცვლება" },
            { -1008, "გამყიდველი (SELER_UN_ID) მომხმარებელს არ ემთხვევა" }
        };

        private readonly ReplacementServers _servers;

        public WaybillService(ReplacementServers servers)
        {
            _servers = servers;
        }

        public void Handle(HttpListenerContext c)
        {
            var call = XDocument.Parse(ReplacementServers.Body(c)).Root.Element(Soap + "Body").Elements().First();
            string op = call.Name.LocalName;
            Func<string, string> arg = name => (string)call.Element(T + name);
            var user = _servers.FindUser(arg("su"), arg("sp"));
            object result;
            var outs = new List<XElement>();
            switch (op)
            {
                case "chek_service_user":
                    result = user != null;
                    outs.Add(new XElement(T + "un_id", user?[2] ?? "0"));
                    outs.Add(new XElement(T + "s_user_id", user?[3] ?? "0"));
                    break;
                case "get_name_from_tin":
                    result = user == null ? "" : _servers.TaxpayerName(arg("tin")) ?? "";
                    break;
                case "get_waybill_units":
                    result = user == null ? Result(-100) : new XElement("WAYBILL_UNITS", Units.Select(u =>
                        new XElement("WAYBILL_UNIT", new XElement("ID", u.Key), new XElement("NAME", u.Value))));
                    break;
                case "get_error_codes":
                    result = user == null ? Result(-100) : new XElement("ERROR_CODES", Errors.Select(e =>
                        new XElement("ERROR_CODE", new XElement("ID", e.Key), new XElement("TEXT", e.Value))));
                    break;
                case "save_waybill":
                    result = user == null ? Result(-100) : Save(call.Element(T + "waybill")?.Elements().FirstOrDefault(), user);
                    break;
                case "get_waybill":
                    XElement stored = null;
                    int found = user == null ? -100 : Find(arg("waybill_id"), user, out stored);
                    result = found == 0 ? stored : Result(found);
                    break;
                case "send_waybill":
                    result = user == null ? "-100" : Send(arg("waybill_id"), user);
                    break;
                case "close_waybill":
                    result = user == null ? -100 : Close(arg("waybill_id"), user);
                    break;
                default:
                    Envelope(c, 500, new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"),
                        new XElement("faultstring", "Unknown operation " + op)));
                    return;
            }
            Envelope(c, 200, new XElement(T + op + "Response", new XElement(T + op + "Result", result), outs));
        }

        private static void Envelope(HttpListenerContext c, int status, XElement content)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content));
            ReplacementServers.Reply(c, status, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
        }

        private static XElement Result(int status, int? id = null)
        {
            return new XElement("RESULT", new XElement("STATUS", status), id == null ? null : new XElement("ID", id));
        }

        /// <summary>
        /// Checks the waybill, then stores it under a new ID or, when it names one of the user's
        /// waybills, over it. STATUS other than 0 activates it.
        /// </summary>
        private XElement Save(XElement waybill, string[] user)
        {
            if (waybill == null || waybill.Name != "WAYBILL")
                return Result(-1001);
            int error = Check(waybill, user);
            int.TryParse((string)waybill.Element("ID"), out int id);
            XElement old = null;
            if (error == 0 && id > 0)
                error = Find(id.ToString(), user, out old);
            if (error == 0 && (string)old?.Element("STATUS") == "2")
                error = -1007;
            if (error != 0)
                return Result(error);

            if (id <= 0)
                id = _servers.Next("waybill-id");
            bool activate = (string)waybill.Element("STATUS") != "0" || (string)old?.Element("STATUS") == "1";
            waybill.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            waybill.SetElementValue("ID", id);
            waybill.SetElementValue("STATUS", 0);
            waybill.SetElementValue("S_USER_ID", user[3]);
            foreach (var kept in new[] { "WAYBILL_NUMBER", "CREATE_DATE", "ACTIVATE_DATE" })
                waybill.SetElementValue(kept, (string)old?.Element(kept) ?? "");
            if (waybill.Element("CREATE_DATE").Value == "")
                waybill.SetElementValue("CREATE_DATE", Now());
            if (activate)
                Activate(waybill);
            Store(waybill);
            return Result(0, id);
        }

        private int Check(XElement w, string[] user)
        {
            Func<string, string> v = name => ((string)w.Element(name) ?? "").Trim();
            var goods = w.Element("GOODS_LIST")?.Elements("GOODS").ToList();
            if (goods == null || goods.Count == 0)
                return -1001;
            if (!int.TryParse(v("TYPE"), out int type) || type < 1 || type > 6)
                return -1002;
            if (v("BUYER_TIN") == "" || v("CHEK_BUYER_TIN") == "1" && _servers.TaxpayerName(v("BUYER_TIN")) == null)
                return -1003;
            if (v("START_ADDRESS") == "" || v("END_ADDRESS") == "")
                return -1004;
            if (v("TRANS_ID") == "1" && (v("DRIVER_TIN") == "" || v("CAR_NUMBER") == ""))
                return -1005;
            if (goods.Any(g => !GoodsLineIsValid(g)))
                return -1006;
            if (v("SELER_UN_ID") != user[2])
                return -1008;
            return 0;
        }

        private static bool GoodsLineIsValid(XElement g)
        {
            Func<string, string> v = name => ((string)g.Element(name) ?? "").Trim();
            return v("W_NAME") != ""
                && int.TryParse(v("UNIT_ID"), out int unit) && Units.ContainsKey(unit) && (unit != 99 || v("UNIT_TXT") != "")
                && decimal.TryParse(v("QUANTITY"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal quantity) && quantity > 0
                && decimal.TryParse(v("PRICE"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal price) && price >= 0;
        }

        /// <summary>
        /// Activates a saved waybill and returns its new number.
        /// </summary>
        private string Send(string id, string[] user)
        {
            int error = Find(id, user, out XElement waybill);
            if (error == 0 && (string)waybill.Element("STATUS") != "0")
                error = -1;
            if (error != 0)
                return error.ToString();
            Activate(waybill);
            Store(waybill);
            return (string)waybill.Element("WAYBILL_NUMBER");
        }

        private int Close(string id, string[] user)
        {
            int error = Find(id, user, out XElement waybill);
            if (error == 0 && (string)waybill.Element("STATUS") != "1")
                error = -1;
            if (error != 0)
                return error;
            waybill.SetElementValue("STATUS", 2);
            waybill.SetElementValue("CLOSE_DATE", Now());
            Store(waybill);
            return 1;
        }

        private void Activate(XElement waybill)
        {
            if (((string)waybill.Element("WAYBILL_NUMBER") ?? "") == "")
            {
                waybill.SetElementValue("WAYBILL_NUMBER", _servers.Next("waybill-number").ToString("D10"));
                waybill.SetElementValue("ACTIVATE_DATE", Now());
            }
            waybill.SetElementValue("STATUS", 1);
        }

        /// <summary>
        /// 0 and the waybill when the user owns it; -1 when there is none, -101 when it is another's.
        /// </summary>
        private int Find(string id, string[] user, out XElement waybill)
        {
            var file = int.TryParse(id, out int n) ? Path.Combine(_servers.Folder("waybills"), n + ".xml") : null;
            waybill = file != null && File.Exists(file) ? XElement.Load(file) : null;
            return waybill == null ? -1 : (string)waybill.Element("S_USER_ID") != user[3] ? -101 : 0;
        }

        private void Store(XElement waybill)
        {
            waybill.Save(Path.Combine(_servers.Folder("waybills"), (string)waybill.Element("ID") + ".xml"));
        }

        private static string Now()
        {
            return DateTime.Now.ToString("s");
        }
    }
}
