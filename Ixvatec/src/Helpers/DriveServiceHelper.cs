/*
 * Talks to Google Drive in two ways: static methods that build raw HTTP requests against a
 * configured base URL with the bearer token in GoogleAuthenticator.AccessToken, and methods that
 * go through a client-library DriveService. RefreshAccessToken exchanges the stored refresh token
 * for a new access token and writes it into GoogleAuthenticator. UploadFile, DownloadFile(fileId)
 * and LoadDirectory call it first, while DeleteFile and UpdateFile use whatever token is already
 * stored. All raw requests share one static HttpClient, and endpoint addresses are read from the
 * config service on each use.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Download;
using Google.Apis.Drive.v3;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Drive.v3.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Auth;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Android.Net.Http;

namespace Ixvatec.Helpers
{
    public class DriveServiceHelper
    {
        private Google.Apis.Drive.v3.Data.Drive mDriveService;
        /// <summary>
        /// One client serves every raw request; each request sets its own Authorization header, so
        /// no per-user state lives on the client.
        /// </summary>
        private	static HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// Read from config on every access. It must end with a slash, because paths such as
        /// drive/v3/files are appended to it directly.
        /// </summary>
        private static String baseUrl => Injection.GetConfigService().Get("GoogleApisEndPointAddress").Value;

	
        /// <summary>
        /// Posts client_id, refresh_token and grant_type as JSON to the configured token endpoint;
        /// on a success status the new access_token replaces GoogleAuthenticator.AccessToken. It
        /// returns false and leaves the old token in place for a non-success status or any
        /// exception, which is reported through App Center Crashes.
        /// </summary>
        public static async Task<bool> RefreshAccessToken()
        {
            try
            {
                String body = "{\"client_id\": \"" + GoogleAuthenticator.ClientID + "\", \"refresh_token\": \"" + GoogleAuthenticator.RefreshToken + "\", \"grant_type\": \"refresh_token\"}";
                String url = Injection.GetConfigService().Get("GoogleTokenEndPointAddress").Value;
                var sessionRequest = new HttpRequestMessage(HttpMethod.Post, url);
                sessionRequest.Content = new StringContent(body);
                sessionRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                using (var response = await _httpClient.SendAsync(sessionRequest))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        var data = JsonConvert.DeserializeObject<AccessTokenUpdateResponse>(content);
                        GoogleAuthenticator.AccessToken = data.AccessToken;
                        return true;
                    }
                }
            }
            catch (Exception ex) {
                Crashes.TrackError(ex);
            }
            return false;
        }

        /// <summary>
        /// Uses Drive's resumable upload in two requests. A POST with JSON metadata (the name, plus
        /// parents when folderId is given) opens a session, and a PUT of the file bytes to the URL
        /// in the session's Location header sends the content. If the POST fails, its response is
        /// returned; otherwise the caller gets the PUT's response. The refresh result is ignored,
        /// so a failed refresh carries on with the stored token.
        /// </summary>
        public static async Task<HttpResponseMessage> UploadFile(string path, string folderId)
        {
            await DriveServiceHelper.RefreshAccessToken();

            var fileInfo = new FileInfo(path);
            var fileName = fileInfo.Name;
            // The whole file is read into memory before any request is sent. The FileInfo length
            // is both announced by the session and declared on the PUT.
            var fileArray = System.IO.File.ReadAllBytes(path);
            var fileSize = fileInfo.Length;

            // For example, folderId abc gives {"name": "report.xml", "parents": ["abc"]}; a null
            // folderId leaves parents out. JsonConvert.ToString quotes and escapes the name.
            var bodyExtension = folderId == null ? "" : ", \"parents\": [\"" + folderId + "\"]";
            String body = "{\"name\": " + JsonConvert.ToString(fileName) + bodyExtension + "}";
            String sessionURL = baseUrl + "upload/drive/v3/files?uploadType=resumable";

            var sessionRequest = new HttpRequestMessage(HttpMethod.Post, sessionURL);
            sessionRequest.Headers.Add("Authorization", "Bearer " + GoogleAuthenticator.AccessToken);
            // These headers announce the media to follow, so they must match the Content-Type and
            // Content-Length set on the PUT below.
            sessionRequest.Headers.Add("X-Upload-Content-Type", "text/xml");
            sessionRequest.Headers.Add("X-Upload-Content-Length", fileSize.ToString());
            sessionRequest.Content = new StringContent(body);
            sessionRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            using (HttpResponseMessage sessionResponse = await _httpClient.SendAsync(sessionRequest))
            {
                if (sessionResponse.IsSuccessStatusCode)
                {
                    // The session response's Location header is the URL that receives the file
                    // content.
                    var uploadUrl = sessionResponse.Headers.Location;
                    var uploadRequest = new HttpRequestMessage(HttpMethod.Put, uploadUrl);
                    uploadRequest.Content = new ByteArrayContent(fileArray);
                    uploadRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
                    uploadRequest.Content.Headers.ContentLength = fileSize;
                    return await _httpClient.SendAsync(uploadRequest);
                }
                return sessionResponse;
            };

        }

        /// <summary>
        /// Sends the stream as the new content of an existing file in a single PATCH and reports
        /// only whether the status was a success. The token is not refreshed here.
        /// </summary>
        private async Task<bool> UpdateFile(string fileId, long fileSize, System.IO.Stream stream)
        {
            var sessionRequest = new HttpRequestMessage(new HttpMethod("PATCH"), baseUrl + "upload/drive/v3/files/" + fileId);
            sessionRequest.Headers.Add("Authorization", "Bearer " + GoogleAuthenticator.AccessToken);
            sessionRequest.Headers.Add("X-Upload-Content-Type", "text/xml");
            sessionRequest.Headers.Add("X-Upload-Content-Length", fileSize.ToString());
            sessionRequest.Content = new StreamContent(stream);
            sessionRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");

            using (HttpResponseMessage response = await _httpClient.SendAsync(sessionRequest))
            {
                return response.IsSuccessStatusCode;
            };
        }
        
        /// <summary>
        /// Sends a DELETE for the id with the current token, without refreshing it first, and
        /// returns the raw response for the caller to check.
        /// </summary>
        public static async Task<HttpResponseMessage> DeleteFile(string fileId)
        {
            var url = baseUrl + "drive/v3/files/" + fileId;
            var request = new HttpRequestMessage(HttpMethod.Delete, url);
            request.Headers.Add("Authorization", "Bearer " + GoogleAuthenticator.AccessToken);
            return await _httpClient.SendAsync(request);
        }


        /// <summary>
        /// Fetches the file's content (alt=media) after a refresh and returns its bytes, or null
        /// for a non-success status. An exception thrown by the request itself reaches the caller.
        /// </summary>
        public static async Task<byte[]> DownloadFile(string fileId)
        {
            await RefreshAccessToken();
            var url = baseUrl + "drive/v3/files/" + fileId + "?fields=*&alt=media";
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Add("Authorization", "Bearer " + GoogleAuthenticator.AccessToken);
            HttpResponseMessage response = await _httpClient.SendAsync(request);
            if (response.IsSuccessStatusCode) {
                return await response.Content.ReadAsByteArrayAsync();
            }
            return null;
        }

        /// <summary>
        /// Lists the files in folderId, or with no filter when it is null. Trashed entries are
        /// dropped and folders are sorted ahead of files. Within each group Drive's order is kept,
        /// because OrderByDescending is a stable sort.
        /// </summary>
        public static async Task<List<Google.Apis.Drive.v3.Data.File>> LoadDirectory(String folderId = null)
        {
            await RefreshAccessToken();

            // Drive leaves the trashed field out of a listing unless it is asked for.
            String url = baseUrl + "drive/v3/files?fields=nextPageToken,files(id,name,mimeType,trashed)";
            if (folderId != null) {
                // Appends the Drive query parents = 'folderId' with its space and equals sign
                // URL-encoded; the id is inserted as given.
                url = url + "&q=parents%20%3D%20'" + folderId + "'";
            }

            var files = new List<Google.Apis.Drive.v3.Data.File>();
            String pageToken = null;
            // Each page names the next one until the last, so every page is read.
            do
            {
                // The page token is escaped because it is an opaque string that may contain
                // characters with meaning in a URL.
                var request = new HttpRequestMessage(HttpMethod.Get, pageToken == null ? url : url + "&pageToken=" + Uri.EscapeDataString(pageToken));
                request.Headers.Add("Authorization", "Bearer " + GoogleAuthenticator.AccessToken);
                request.Headers.Add("Accept", "application/json");
                // No-cache asks that each listing come from Drive rather than from a stored
                // earlier response.
                request.Headers.CacheControl = new CacheControlHeaderValue(){ NoCache = true };

                using (HttpResponseMessage response = await _httpClient.SendAsync(request))
                {
                    // An error status, e.g. an expired token or an unknown folder, is thrown to the
                    // caller.
                    response.EnsureSuccessStatusCode();
                    var content = await response.Content.ReadAsStringAsync();
                    var fileList = JsonConvert.DeserializeObject<FileList>(content);
                    files.AddRange(fileList.Files);
                    pageToken = fileList.NextPageToken;
                }
            } while (pageToken != null);
            // Trashed is a nullable bool, so != true keeps both false and missing values.
            return files.Where(x => x.Trashed != true).OrderByDescending( x => x.IsDirectory()).ToList();
        }

        public DriveServiceHelper(Google.Apis.Drive.v3.Data.Drive driveService)
        {
            mDriveService = driveService;
        }

        /// <summary>
        /// Runs the client library's installed-app authorization for userName with the drive.file
        /// scope. It reads client secrets from the JSON file at clientSecretJson and stores the
        /// token under .credentials/&lt;assembly name&gt; in the personal folder. It blocks on the
        /// async call with .Result. Any failure, including the argument checks below, lands in the
        /// catch and returns null, so callers see null instead of an exception.
        /// </summary>
        public static DriveService AuthenticateOauth(string clientSecretJson, string userName)
        {
            try
            {
                if (string.IsNullOrEmpty(userName))
                    throw new ArgumentNullException("userName");
                if (string.IsNullOrEmpty(clientSecretJson))
                    throw new ArgumentNullException("clientSecretJson");

                string[] scopes = new string[] { DriveService.Scope.DriveFile };

                var credential = default(UserCredential);
                using (var stream = new FileStream(clientSecretJson, FileMode.Open, FileAccess.Read))
                {
                    string credPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    credPath = Path.Combine(credPath, ".credentials/", Assembly.GetExecutingAssembly().GetName().Name);
                    credential = GoogleWebAuthorizationBroker.AuthorizeAsync(
                                                  GoogleClientSecrets.Load(stream).Secrets,
                                                  scopes,
                                                  userName,
                                                  CancellationToken.None,
                                                  new FileDataStore(credPath, true)).Result;
                }
                return new DriveService(new Google.Apis.Services.BaseClientService.Initializer()
                {

                    HttpClientInitializer = credential,
                    ApplicationName = "Dorvotro Distribution",
                });
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Downloads through WebContentLink with the service's authorized HttpClient, blocks on the
        /// result and writes the bytes to _saveTo. Returns false when the file has no
        /// WebContentLink, or when the download or the write throws; the message goes to the
        /// console.
        /// </summary>
        public static bool DownloadFile(DriveService _service, Google.Apis.Drive.v3.Data.File _fileResource, string _saveTo)
        {

            if (!String.IsNullOrEmpty(_fileResource.WebContentLink))
            {
                try
                {
                    var download = _service.HttpClient.GetByteArrayAsync(_fileResource.WebContentLink);
                    byte[] arrBytes = download.Result;
                    System.IO.File.WriteAllBytes(_saveTo, arrBytes);
                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred: " + ex.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Downloads the file's content through the client library's MediaDownloader into memory.
        /// On Completed it writes the content to saveTo and passes true to completion; on Failed it
        /// passes false and writes nothing.
        /// </summary>
        private static void DownloadFile(DriveService service, Google.Apis.Drive.v3.Data.File file, string saveTo, Action<Boolean> completion)
        {
            var request = service.Files.Get(file.Id);
            var stream = new System.IO.MemoryStream();
            request.MediaDownloader.ProgressChanged +=
                   (IDownloadProgress progress) =>
                   {
                       switch (progress.Status)
                       {
                           case DownloadStatus.Downloading:
                               {
                                   Console.WriteLine(progress.BytesDownloaded);
                                   break;
                               }
                           case DownloadStatus.Completed:
                               {
                                   Console.WriteLine("Download complete.");
                                   SaveStream(stream, saveTo);
                                   completion?.Invoke(true);
                                   break;
                               }
                           case DownloadStatus.Failed:
                               {
                                   Console.WriteLine("Download failed.");
                                   completion?.Invoke(false);
                                   break;
                               }
                       }
                   };
            request.Download(stream);
        }

        /// <summary>
        /// Creates or overwrites saveTo. MemoryStream.WriteTo copies the entire buffer whatever the
        /// current position, so the stream does not need rewinding after the download.
        /// </summary>
        private static void SaveStream(System.IO.MemoryStream stream, string saveTo)
        {
            using (System.IO.FileStream file = new FileStream(saveTo, FileMode.Create, FileAccess.Write))
            {
                stream.WriteTo(file);
            }
        }

        /// <summary>
        /// Collects every file matching the Drive query in search (all files when search is null),
        /// up to 1000 per page, repeating the request with each NextPageToken. Exceptions are
        /// caught and ignored, so a failure part way through returns the pages gathered so far, and
        /// an early failure returns an empty list.
        /// </summary>
        public static List<Google.Apis.Drive.v3.Data.File> GetFiles(DriveService service, String search)
        {
            List<Google.Apis.Drive.v3.Data.File> result = new List<Google.Apis.Drive.v3.Data.File>();
            try
            {
                FilesResource.ListRequest request = service.Files.List();
                request.PageSize = 1000;
                if (search != null)
                {
                    request.Q = search;
                }
                var list = request.Execute();
                // The loop also stops when a page comes back with no Files list.
                while (list.Files != null)
                {
                    foreach (Google.Apis.Drive.v3.Data.File file in list.Files)
                    {
                        result.Add(file);
                    }

                    if (list.NextPageToken == null) break;
                    request.PageToken = list.NextPageToken;
                    list = request.Execute();

                }
            }
            catch (Exception ex)
            {
            }
            return result;
        }
    }
}
