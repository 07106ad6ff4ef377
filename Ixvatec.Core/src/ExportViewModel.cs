using System;
using System.Linq;
using System.Threading.Tasks;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    public class ExportViewModel : ViewModelBase
    {
        private IImportExportService _exportService;

        public event EventHandler<ExportResultModel> Exported;

        /// <summary>
        /// The distributor held now, for the export file's name; read each time, since the view
        /// model is made before the first import. Null while nothing is imported.
        /// </summary>
        public int? TMP_DistributorsId => Injection.Database.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault()?.TMP_DistributorsID;

        public ExportViewModel(IImportExportService exportService)
        {
            _exportService = exportService;
        }

        /// <summary>
        /// As ImportXml: with Async, Exported is raised on a pool thread.
        /// </summary>
        public void ExportXml(string path, bool reExport)
        {
            if (Async)
            {
                Task.Run(() => ExportXmlSync(path, reExport));
            }
            else
            {
                ExportXmlSync(path, reExport);
            }
        }

        private void ExportXmlSync(string path, bool reExport)
        {
            var result = _exportService.ExportXML(path, reExport);
            Exported?.Invoke(this, result);
        }
    }
}
