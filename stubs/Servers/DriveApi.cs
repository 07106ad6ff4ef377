// Stand-in for Google's OAuth token endpoint and the Drive v3 REST calls the app makes (files list,
// resumable upload, download), over a folder tree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvatec.Servers
{
    /// <summary>
    /// The drive is the folder given; its folders and files are Drive's folders and files. The root
    /// folder's id is "root", every other id is derived from the item's path under it, so ids stay
    /// the same between runs. The items named in trashed.txt beside the folder (paths under it, one
    /// a line) are in the trash. Any non-empty refresh token gets an access token; the Drive calls
    /// need one of those.
    /// </summary>
    internal class DriveApi
    {
        /// <summary>
        /// Answers the token call, resumable uploads, listing and downloads against the drive
        /// folder, holding issued access tokens and open upload sessions in memory only, so both
        /// are lost when the process restarts. A session's PUT writes the file and ends the
        /// session; it needs a session opened by an authorised POST first.
        /// </summary>
        private const string FolderType = "application/vnd.google-apps.folder";
        private readonly string _root;
        private readonly string _trash;
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly Dictionary<string, string> _uploads = new Dictionary<string, string>();

        public DriveApi(string root)
        {
            _root = Directory.CreateDirectory(root).FullName.TrimEnd('/');
            _trash = Path.Combine(Path.GetDirectoryName(_root), "trashed.txt");
        }

        public void Handle(HttpListenerContext c)
        {
            var request = c.Request;
            var path = request.Url.AbsolutePath;
            if (path.EndsWith("/token") && request.HttpMethod == "POST")
            {
                string refresh = null;
                try { refresh = (string)JObject.Parse(ReplacementServers.Body(c))["refresh_token"]; } catch (JsonException) { }
                if (string.IsNullOrEmpty(refresh))
                {
                    Json(c, 400, new JObject { ["error"] = "invalid_request", ["error_description"] = "Missing required parameter: refresh_token" });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                _tokens.Add(token);
                Json(c, 200, new JObject { ["access_token"] = token, ["expires_in"] = 3599, ["scope"] = "https://www.googleapis.com/auth/drive", ["token_type"] = "Bearer" });
                return;
            }

            // The session URL of a resumable upload carries no token.
            if (request.HttpMethod == "PUT" && _uploads.TryGetValue(request.QueryString["upload_id"] ?? "", out var target))
            {
                _uploads.Remove(request.QueryString["upload_id"]);
                using (var file = File.Create(target))
                    request.InputStream.CopyTo(file);
                Json(c, 200, Describe(target));
                return;
            }

            var auth = request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) || !_tokens.Contains(auth.Substring(7).Trim()))
            {
                Error(c, 401, "Request had invalid authentication credentials.");
                return;
            }

            if (path == "/upload/drive/v3/files" && request.HttpMethod == "POST" && request.QueryString["uploadType"] == "resumable")
            {
                var metadata = JObject.Parse(ReplacementServers.Body(c));
                var name = (string)metadata["name"];
                var parentId = (string)metadata["parents"]?.First ?? "root";
                var parent = Find(parentId);
                if (string.IsNullOrEmpty(name) || Path.GetFileName(name) != name || name == "..")
                    Error(c, 400, "Invalid file name.");
                else if (parent == null || !Directory.Exists(parent))
                    Error(c, 404, "File not found: " + parentId + ".");
                else
                {
                    var id = Guid.NewGuid().ToString("N");
                    _uploads[id] = Path.Combine(parent, name);
                    c.Response.AddHeader("Location", request.Url.GetLeftPart(UriPartial.Path) + "?uploadType=resumable&upload_id=" + id);
                    ReplacementServers.Reply(c, 200, "text/plain", "");
                }
                return;
            }

            if (path == "/drive/v3/files" && request.HttpMethod == "GET")
            {
                List(c);
                return;
            }

            // Unlike Drive, a GET of files/ID without alt=media gives 405 here rather than the
            // item's metadata, and other methods on an item, such as PATCH or DELETE, are refused
            // the same way.
            var item = path.StartsWith("/drive/v3/files/") ? Find(path.Substring("/drive/v3/files/".Length)) : null;
            if (item == null)
                Error(c, 404, "File not found: " + path.Substring(path.LastIndexOf('/') + 1) + ".");
            else if (request.HttpMethod != "GET" || request.QueryString["alt"] != "media")
                Error(c, 405, "Method not allowed.");
            else if (Directory.Exists(item))
                Error(c, 403, "Only files with binary content can be downloaded.");
            else
                ReplacementServers.Reply(c, 200, (string)Describe(item)["mimeType"], File.ReadAllBytes(item));
        }

        /// <summary>
        /// Without q every item; with "parents = 'ID'" the folder's children; trashed ones too, as
        /// Drive lists them, with the trashed field when fields names it. Pages of 100, pageToken
        /// being the offset.
        /// </summary>
        private void List(HttpListenerContext c)
        {
            var q = c.Request.QueryString["q"];
            IEnumerable<string> items;
            if (q == null)
                items = Directory.EnumerateFileSystemEntries(_root, "*", SearchOption.AllDirectories);
            else
            {
                var match = Regex.Match(q, @"^\s*parents\s*=\s*'([^']*)'\s*$");
                if (!match.Success)
                {
                    Error(c, 400, "Invalid Value");
                    return;
                }
                var folder = Find(match.Groups[1].Value);
                if (folder == null || !Directory.Exists(folder))
                {
                    Error(c, 404, "File not found: " + match.Groups[1].Value + ".");
                    return;
                }
                items = Directory.EnumerateFileSystemEntries(folder);
            }
            int.TryParse(c.Request.QueryString["pageToken"], out int skip);
            // The pageSize asked for is ignored, unlike Drive, which honours it up to its limit;
            // pages here always hold up to 100 items.
            const int size = 100;
            var all = items.OrderBy(p => p, StringComparer.Ordinal).ToList();
            var trashed = File.Exists(_trash) ? File.ReadAllLines(_trash) : new string[0];
            // fields is read only to decide whether to add trashed, whereas Drive returns just the
            // fields requested.
            var withTrashed = (c.Request.QueryString["fields"] ?? "").Contains("trashed");
            var list = new JObject { ["kind"] = "drive#fileList", ["files"] = new JArray(all.Skip(skip).Take(size).Select(p =>
            {
                var file = Describe(p);
                if (withTrashed)
                    file["trashed"] = trashed.Contains(p.Substring(_root.Length + 1));
                return file;
            })) };
            if (skip + size < all.Count)
                list["nextPageToken"] = (skip + size).ToString();
            Json(c, 200, list);
        }

        /// <summary>
        /// The mimeType comes from the extension alone (.xml gives text/xml, anything else
        /// application/octet-stream), whereas Drive keeps the mimeType sent with an upload's
        /// metadata, which this ignores.
        /// </summary>
        private JObject Describe(string item)
        {
            var folder = Directory.Exists(item);
            return new JObject
            {
                ["kind"] = "drive#file",
                ["id"] = Id(item),
                ["name"] = Path.GetFileName(item),
                ["mimeType"] = folder ? FolderType : Path.GetExtension(item).ToLowerInvariant() == ".xml" ? "text/xml" : "application/octet-stream"
            };
        }

        private string Id(string item)
        {
            var relative = item.Substring(_root.Length).Trim('/');
            if (relative == "")
                return "root";
            using (var sha = SHA1.Create())
                return "1" + BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(relative))).Replace("-", "").ToLowerInvariant().Substring(0, 32);
        }

        private string Find(string id)
        {
            return id == "root" ? _root : Directory.EnumerateFileSystemEntries(_root, "*", SearchOption.AllDirectories).FirstOrDefault(p => Id(p) == id);
        }

        private static void Json(HttpListenerContext c, int status, JObject body)
        {
            ReplacementServers.Reply(c, status, "application/json", body.ToString());
        }

        private static void Error(HttpListenerContext c, int status, string message)
        {
            Json(c, status, new JObject { ["error"] = new JObject { ["code"] = status, ["message"] = message } });
        }
    }
}
