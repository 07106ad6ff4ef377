// Stand-in for the Google.Apis.Drive.v3 client library's data classes (Google.Apis.Drive.v3.Data):
// the fields the app reads, named as in Drive's JSON.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Google.Apis.Drive.v3.Data
{
    /// <summary>
    /// A shared drive; the app only names the type.
    /// </summary>
    public class Drive
    {
    }

    public class File
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("name")]
        public virtual string Name { get; set; }

        [JsonProperty("mimeType")]
        public virtual string MimeType { get; set; }

        [JsonProperty("trashed")]
        public virtual bool? Trashed { get; set; }

        [JsonProperty("webContentLink")]
        public virtual string WebContentLink { get; set; }
    }

    public class FileList
    {
        [JsonProperty("files")]
        public virtual IList<File> Files { get; set; }

        [JsonProperty("nextPageToken")]
        public virtual string NextPageToken { get; set; }
    }
}
