// Stand-in for the app's outside servers: the revenue service's waybill SOAP service and e-invoice
// JSON API, and Google Drive's token and REST endpoints, on 127.0.0.1, keeping their data in a folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Ixvatec.Servers
{
    /// <summary>
    /// The three servers behind one listener. The data folder holds users.txt (user, password,
    /// un_id, s_user_id; tab-separated) and taxpayers.txt (tin, name), which both revenue services
    /// read, and what the servers store: waybills/, invoices/, drive/ and the counters.
    /// </summary>
    public class ReplacementServers
    {
        private readonly string _data;
        private readonly WaybillService _waybills;
        private readonly InvoiceApi _invoices;
        private readonly DriveApi _drive;
        private HttpListener _listener;
        private Thread _thread;

        public ReplacementServers(string dataDir)
        {
            _data = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(_data);
            _waybills = new WaybillService(this);
            _invoices = new InvoiceApi(this);
            _drive = new DriveApi(Path.Combine(_data, "drive"));
        }

        public static void Main(string[] args)
        {
            int at = Array.IndexOf(args, "--port"), dir = Array.IndexOf(args, "--data");
            if (at < 0 || dir < 0 || at + 1 >= args.Length || dir + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: mono Servers.exe --port N --data DIR");
                Environment.Exit(2);
            }
            var servers = new ReplacementServers(args[dir + 1]).Start(int.Parse(args[at + 1]));
            Console.WriteLine($"Listening on http://127.0.0.1:{args[at + 1]}/ with data in {servers._data}");
            Thread.Sleep(Timeout.Infinite);
        }

        public ReplacementServers Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            // Requests are served one at a time on this single thread, over plain HTTP, whereas
            // Google's endpoints take HTTPS only and serve requests concurrently.
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
            return this;
        }

        public void Stop()
        {
            _listener.Close();
            _thread.Join();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                try
                {
                    c = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    var path = c.Request.Url.AbsolutePath;
                    if (c.Request.Headers["SOAPAction"] != null)
                        _waybills.Handle(c);
                    else if (path.EndsWith("/Users/Authenticate") || path.Contains("/Invoice/"))
                        _invoices.Handle(c);
                    else if (path.EndsWith("/token") || path.StartsWith("/drive/v3/") || path.StartsWith("/upload/drive/v3/"))
                        _drive.Handle(c);
                    else
                        Reply(c, 404, "text/plain", "Not found");
                }
                catch (Exception e)
                {
                    try { Reply(c, 500, "text/plain", e.Message); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// The users.txt row of a user whose password matches, else null.
        /// </summary>
        internal string[] FindUser(string user, string password)
        {
            return Lines("users.txt").FirstOrDefault(f => f.Length >= 4 && f[0] == user && f[1] == password && user != "");
        }

        internal string TaxpayerName(string tin)
        {
            return Lines("taxpayers.txt").FirstOrDefault(f => f.Length >= 2 && f[0] == tin?.Trim())?[1];
        }

        private string[][] Lines(string name)
        {
            var file = Path.Combine(_data, name);
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray() : new string[0][];
        }

        internal string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(_data, name)).FullName;
        }

        /// <summary>
        /// The next number of a sequence kept in the data folder as NAME.counter.
        /// </summary>
        internal int Next(string name)
        {
            var file = Path.Combine(_data, name + ".counter");
            int n = File.Exists(file) ? int.Parse(File.ReadAllText(file)) + 1 : 1;
            File.WriteAllText(file, n.ToString());
            return n;
        }

        internal static string Body(HttpListenerContext c)
        {
            using (var reader = new StreamReader(c.Request.InputStream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        internal static void Reply(HttpListenerContext c, int status, string type, string body)
        {
            Reply(c, status, type + "; charset=utf-8", Encoding.UTF8.GetBytes(body));
        }

        internal static void Reply(HttpListenerContext c, int status, string type, byte[] body)
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = type;
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }
    }
}
