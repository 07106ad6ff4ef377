// Stand-in for Android.Util.Log (Mono.Android): log lines go to the process's debug trace.
namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg) { return Write("D", tag, msg); }
        public static int Warn(string tag, string msg) { return Write("W", tag, msg); }
        public static int Error(string tag, string msg) { return Write("E", tag, msg); }
        public static int Error(string tag, string msg, Java.Lang.Throwable tr) { return Write("E", tag, msg + " " + tr); }

        static int Write(string level, string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine($"{level}/{tag}: {msg}");
            // Returns 0 where Android's Log gives the number of bytes written.
            return 0;
        }
    }
}
