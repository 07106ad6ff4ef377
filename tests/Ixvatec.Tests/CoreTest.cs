using System;
using System.IO;
using Ixvatec.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixvatec.Tests
{
    /// <summary>
    /// Each test gets a new storage folder with its own database, set up as the app's start does.
    /// </summary>
    public abstract class CoreTest : IDisposable
    {
        protected readonly string Folder;

        protected static string SamplePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "To_Distr_sample.XML");

        protected CoreTest()
        {
            Folder = Path.Combine(Path.GetTempPath(), "ixvatec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            IxvatecDatabase.DirectoryPath = Folder;
            Injection.Database = new IxvatecDatabase(IxvatecDatabase.DatabaseFilePath);
            App.Directory = Folder;
            App.ExportFileDirectory = Path.Combine(Folder, "output");
            App.ImportFileDirectory = Path.Combine(Folder, "input");
            App.SecondaryExportFileDirectory = null;
            ConfigValues.PriceRoundGrade = 2;
            ConfigValues.AmountRoundGrade = 2;
        }

        protected void ImportSample()
        {
            var result = Injection.GetImportExportService().ImportXML(SamplePath, false);
            Assert.True(result.Imported, result.ErrorMessage ?? result.Question1);
        }

        public void Dispose()
        {
            Injection.Database.Close();
            Directory.Delete(Folder, true);
        }
    }
}
