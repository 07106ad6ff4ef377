// Stand-in for the Google.Apis.Drive.v3 client library's DriveService and FilesResource: the files
// list and get (with media download) calls the app names, on the served Google.Apis runtime.
using System.Collections.Generic;
using System.IO;
using Google.Apis.Discovery;
using Google.Apis.Download;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Drive.v3
{
    /// <summary>
    /// Drive v3 at https://www.googleapis.com/drive/v3/, or at the initializer's BaseUri.
    /// </summary>
    public class DriveService : BaseClientService
    {
        /// <summary>
        /// Builds a Drive client whose only resource is Files, offering List and Get alone, whereas
        /// the Drive v3 library also has resources such as About, Changes and Permissions, and
        /// files methods such as Create, Update and Delete.
        /// </summary>
        public DriveService(Initializer initializer) : base(initializer)
        {
            Files = new FilesResource(this);
            BaseUri = GetEffectiveUri(BaseUriOverride, "https://www.googleapis.com/drive/v3/");
            BatchUri = GetEffectiveUri(null, "https://www.googleapis.com/batch/drive/v3");
        }

        public override IList<string> Features => new string[0];
        public override string Name => "drive";
        public override string BaseUri { get; }
        public override string BasePath => "drive/v3/";
        public override string BatchUri { get; }
        public override string BatchPath => "batch/drive/v3";

        public virtual FilesResource Files { get; }

        public class Scope
        {
            public static string Drive = "https://www.googleapis.com/auth/drive";
            public static string DriveFile = "https://www.googleapis.com/auth/drive.file";
        }
    }

    public class FilesResource
    {
        private readonly IClientService _service;

        public FilesResource(IClientService service)
        {
            _service = service;
        }

        public virtual ListRequest List()
        {
            return new ListRequest(_service);
        }

        public virtual GetRequest Get(string fileId)
        {
            return new GetRequest(_service, fileId);
        }

        /// <summary>
        /// GET files?q=…&amp;pageSize=…&amp;pageToken=…
        /// </summary>
        public class ListRequest : ClientServiceRequest<Data.FileList>
        {
            public ListRequest(IClientService service) : base(service)
            {
                InitParameters();
            }

            /// <summary>
            /// Only pageSize, pageToken and q can be set here; the library's ListRequest also has
            /// corpora, orderBy, spaces and the standard parameters such as fields.
            /// </summary>
            [RequestParameter("pageSize", RequestParameterType.Query)]
            public virtual int? PageSize { get; set; }

            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }

            [RequestParameter("q", RequestParameterType.Query)]
            public virtual string Q { get; set; }

            public override string MethodName => "list";
            public override string HttpMethod => "GET";
            public override string RestPath => "files";

            protected override void InitParameters()
            {
                base.InitParameters();
                foreach (var name in new[] { "pageSize", "pageToken", "q" })
                    RequestParameters.Add(name, new Parameter { Name = name, IsRequired = false, ParameterType = "query" });
            }
        }

        /// <summary>
        /// GET files/{fileId}; Download fetches the content (alt=media) through MediaDownloader.
        /// </summary>
        public class GetRequest : ClientServiceRequest<Data.File>
        {
            public GetRequest(IClientService service, string fileId) : base(service)
            {
                FileId = fileId;
                MediaDownloader = new MediaDownloader(service);
                InitParameters();
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public virtual string FileId { get; private set; }

            public IMediaDownloader MediaDownloader { get; private set; }

            public override string MethodName => "get";
            public override string HttpMethod => "GET";
            public override string RestPath => "files/{fileId}";

            protected override void InitParameters()
            {
                base.InitParameters();
                RequestParameters.Add("fileId", new Parameter { Name = "fileId", IsRequired = true, ParameterType = "path" });
            }

            public virtual void Download(Stream stream)
            {
                MediaDownloader.Download(GenerateRequestUri(), stream);
            }
        }
    }
}
