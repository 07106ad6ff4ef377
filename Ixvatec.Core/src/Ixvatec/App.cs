namespace Ixvatec
{
    /// <summary>
    /// The app's folders, set at start from the storage root and the Settings paths.
    /// </summary>
    public static class App
    {
        public static string Directory { get; set; }
        public static string ExportFileDirectory { get; set; }
        public static string ImportFileDirectory { get; set; }
        public static string WaybillFileDirectory { get; set; }
        public static string SecondaryExportFileDirectory { get; set; }
    }
}
