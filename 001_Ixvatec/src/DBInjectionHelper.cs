using Ixvatec.Core;
using Ixvatec.Core.Services;

using System.IO;
using Android.OS;
using System;

namespace Ixvatec
{
    /// <summary>
    /// Must run before any service obtained from Injection uses Injection.Database.
    /// </summary>
    public static class DBInjectionHelper
    {
        public static void CreateDB()
        {
            // The database lives in an "ORIS" folder on external storage, so storage must be
            // present and writable.
            App.Directory = Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.Path, "ORIS");
            if (!Directory.Exists(App.Directory))
            {
                Directory.CreateDirectory(App.Directory);
            }
            // The directory path is set first because DatabaseFilePath is read from it on the next
            // line.
            IxvatecDatabase.DirectoryPath = App.Directory;
            Injection.Database = new IxvatecDatabase(IxvatecDatabase.DatabaseFilePath);
        }
        
    }
    

}
