/*
 * Runs an XML import through the injected IImportExportService and reports its ImportResultModel
 * through the Imported event. Async is on by default from ViewModelBase, so ImportXml returns at
 * once and the event fires on a thread-pool thread.
 */
using System;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    public	class ImportViewModel : ViewModelBase
	{
		private IImportExportService _importService;

		public event EventHandler<ImportResultModel> Imported;

		public ImportViewModel(IImportExportService importService)
		{
			_importService = importService;
		}

		public void ImportXml(string path, bool forceImport)
		{
			if (Async)
			{
				Task.Run(() =>
				{
					ImportXmlSync(path, forceImport);
				});
			}
			else
			{
                ImportXmlSync(path, forceImport);
			}
		}

		private void ImportXmlSync(string path, bool forceImport)
		{
			var result = _importService.ImportXML(path, forceImport);

			if (Imported != null)
            {
				Imported.Invoke(this, result);
            }
		}
	}
}
