using System;

namespace Ixvatec.Core.Services
{
    /// <summary>
    /// Reports an exception that the app handled to the crash-reporting service.
    /// </summary>
    public interface IFirebaseCrashHandler
    {
        void Report(Exception ex);
    }
}
