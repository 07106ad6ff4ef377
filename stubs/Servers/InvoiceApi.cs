// Stand-in for the revenue service's e-invoice JSON API: Users/Authenticate and Invoice/SaveInvoice,
// ActivateInvoice and GetInvoice, answering {"STATUS":{"ID","TEXT"},"DATA":...}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvatec.Servers
{
    /// <summary>
    /// Invoices are kept as invoices/ID.json ({"OWNER":user,"INVOICE":{...}}). SELLER_ACTION is 0
    /// once saved and 2 (sent) once activated, when the invoice gets its INV_NUMBER. Dates are
    /// "dd-MM-yyyy HH:mm:ss". Calls other than sign-in need a token it issued (else HTTP 401).
    /// </summary>
    internal class InvoiceApi
    {
        /// <summary>
        /// Keeps sign-in tokens in memory for an hour each and invoices as files, taking IDs and
        /// invoice numbers from the shared counters. ActivateInvoice with a positive ID activates
        /// that saved invoice; otherwise it first saves the sent invoice and activates it in the
        /// same call. Either way, it is refused once SELLER_ACTION is 2. Handled calls answer HTTP
        /// 200 with STATUS.ID 0 on success, or -1 with the error text otherwise.
        /// </summary>
        private readonly ReplacementServers _servers;
        private readonly Dictionary<string, Tuple<string, DateTime>> _tokens = new Dictionary<string, Tuple<string, DateTime>>();

        public InvoiceApi(ReplacementServers servers)
        {
            _servers = servers;
        }

        public void Handle(HttpListenerContext c)
        {
            var body = JsonConvert.DeserializeObject<JObject>(ReplacementServers.Body(c), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            var path = c.Request.Url.AbsolutePath;
            if (path.EndsWith("/Users/Authenticate"))
            {
                var user = _servers.FindUser((string)body["USERNAME"], (string)body["PASSWORD"]);
                if (user == null)
                {
                    Reply(c, -1, "მომხმარებელი ან პაროლი არასწორია", null);
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                _tokens[token] = Tuple.Create(user[0], DateTime.Now.AddHours(1));
                Reply(c, 0, "", new JObject { ["ACCESS_TOKEN"] = token, ["EXPIRES_IN"] = 3600 });
                return;
            }

            var auth = (c.Request.Headers["Authorization"] ?? "").Split(' ');
            if (auth.Length != 2 || !auth[0].Equals("bearer", StringComparison.OrdinalIgnoreCase)
                || !_tokens.TryGetValue(auth[1], out var session) || session.Item2 < DateTime.Now)
            {
                ReplacementServers.Reply(c, 401, "text/plain", "Unauthorized");
                return;
            }
            string owner = session.Item1, error = null;
            JObject invoice = null;
            var sent = body["INVOICE"] as JObject;
            switch (path.Substring(path.LastIndexOf('/') + 1))
            {
                case "SaveInvoice":
                    error = Save(sent, owner, out invoice);
                    break;
                case "ActivateInvoice":
                    error = (int?)sent?["ID"] > 0 ? Find((int)sent["ID"], owner, out invoice) : Save(sent, owner, out invoice);
                    if (error == null && (int?)invoice["SELLER_ACTION"] == 2)
                        error = "საგადასახადო დოკუმენტი უკვე გააქტიურებულია";
                    if (error == null)
                    {
                        invoice["SELLER_ACTION"] = 2;
                        invoice["INV_NUMBER"] = _servers.Next("invoice-number");
                        invoice["ACTIVATE_DATE"] = Now();
                        Store(invoice, owner);
                    }
                    break;
                case "GetInvoice":
                    error = Find((int?)body["InvoiceID"] ?? 0, owner, out invoice);
                    if (error == null)
                        Reply(c, 0, "", new JObject { ["INVOICE"] = invoice });
                    else
                        Reply(c, -1, error, null);
                    return;
                default:
                    ReplacementServers.Reply(c, 404, "text/plain", "Not found");
                    return;
            }
            if (error != null)
                Reply(c, -1, error, null);
            else
                Reply(c, 0, "", new JObject
                {
                    ["INVOICE_ID"] = invoice["ID"],
                    ["INVOICE_NUMBER"] = invoice["INV_NUMBER"] ?? 0,
                    ["SELLER_ACTION"] = invoice["SELLER_ACTION"],
                    ["BUYER_ACTION"] = invoice["BUYER_ACTION"]
                });
        }

        /// <summary>
        /// Stores a new invoice (ID 0) or replaces one of the owner's saved invoices; returns the
        /// error text, or null.
        /// </summary>
        private string Save(JObject sent, string owner, out JObject invoice)
        {
            invoice = sent;
            var goods = sent?["INVOICE_GOODS"] as JArray;
            if (string.IsNullOrWhiteSpace((string)sent?["TIN_SELLER"]) || string.IsNullOrWhiteSpace((string)sent["TIN_BUYER"]))
                return "გამყიდველის ან მყიდველის საიდენტიფიკაციო კოდი ცარიელია";
            if (goods == null || goods.Count == 0 || goods.Any(g => string.IsNullOrWhiteSpace((string)g["GOODS_NAME"]) || !((decimal?)g["QUANTITY"] > 0)))
                return "საქონლის ჩამონათვალი ცარიელია ან არასწორია";
            int id = (int?)sent["ID"] ?? 0;
            string created = Now();
            if (id > 0)
            {
                var error = Find(id, owner, out var old);
                if (error != null)
                    return error;
                if ((int?)old["SELLER_ACTION"] == 2)
                    return "გააქტიურებული საგადასახადო დოკუმენტი ვეღარ შეიცვლება";
                created = (string)old["CREATE_DATE"];
            }
            else
            {
                id = _servers.Next("invoice-id");
            }
            invoice["ID"] = id;
            invoice["CREATE_DATE"] = created;
            invoice["SELLER_ACTION"] = 0;
            invoice["BUYER_ACTION"] = 0;
            foreach (var good in goods)
                good["INVOICE_ID"] = id;
            Store(invoice, owner);
            return null;
        }

        private string Find(int id, string owner, out JObject invoice)
        {
            var file = Path.Combine(_servers.Folder("invoices"), id + ".json");
            var stored = File.Exists(file) ? JsonConvert.DeserializeObject<JObject>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : null;
            invoice = stored?["INVOICE"] as JObject;
            return stored == null ? "საგადასახადო დოკუმენტი " + id + " არ მოიძებნა"
                : (string)stored["OWNER"] != owner ? "საგადასახადო დოკუმენტი " + id + " სხვა მომხმარებელს ეკუთვნის" : null;
        }

        private void Store(JObject invoice, string owner)
        {
            File.WriteAllText(Path.Combine(_servers.Folder("invoices"), (int)invoice["ID"] + ".json"),
                new JObject { ["OWNER"] = owner, ["INVOICE"] = invoice }.ToString());
        }

        private static void Reply(HttpListenerContext c, int status, string text, JObject data)
        {
            ReplacementServers.Reply(c, 200, "application/json",
                new JObject { ["STATUS"] = new JObject { ["ID"] = status, ["TEXT"] = text }, ["DATA"] = data }.ToString());
        }

        private static string Now()
        {
            return DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
