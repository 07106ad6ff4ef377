/*
 * Prepares storage and settings at start-up. It makes a folder under external storage, opens the
 * database file inside it and registers the database for injection. It then derives the export,
 * waybill and import folders and the rounding settings from the configuration.
 */
using Ixvatec.Core;
using Ixvatec.Core.Services;

using System.IO;
using Android.OS;
using System;

namespace Ixvatec
{
    public static class DBInjectionHelper
    {
        public static void CreateDB()
        {
            App.Directory = Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, "ORIS");
            if (!Directory.Exists(App.Directory))
            {
                Directory.CreateDirectory(App.Directory);
            }
            // Set before the database is constructed from DatabaseFilePath.
            IxvatecDatabase.DirectoryPath = App.Directory;
            Injection.Database = new IxvatecDatabase(IxvatecDatabase.DatabaseFilePath);
            // The rest of MainActivity's set-up the screens read, for a process that restarts on
            // another screen.
            var config = ConfigAdapter.GetConfigAdapter().Config;
            // CreateDirectory returns the folder whether or not it already exists, and FullName
            // gives its absolute path.
            App.ExportFileDirectory = Directory.CreateDirectory(Path.Combine(App.Directory, "output")).FullName;
            App.WaybillFileDirectory = Directory.CreateDirectory(Path.Combine(App.Directory, "waybill")).FullName;
            // Unlike the output and waybill folders, this import folder is not created here.
            App.ImportFileDirectory = ((string)config["ImportFilePath"]).ReplaceIfNull(Path.Combine(App.Directory, "input"));
            App.SecondaryExportFileDirectory = config["SecondaryExportFilePath"];
            ConfigValues.AmountRoundGrade = config["AmountRoundGrade"];
            ConfigValues.PriceRoundGrade = config["PriceRoundGrade"];
        }
        
    }
    

}
