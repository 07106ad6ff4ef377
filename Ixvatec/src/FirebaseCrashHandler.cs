/*
 * Reports an already-handled exception to Firebase Crash as the inner exception of a new one; if
 * reporting throws, the failure goes to the Android error log instead.
 */
using System;

using Firebase.Crash;

using Ixvatec.Core.Services;

namespace Ixvatec
{
    public class FirebaseCrashHandler : IFirebaseCrashHandler
    {
        public FirebaseCrashHandler()
        {
        }


        public void Report(Exception ex)
        {
            try
            {
                FirebaseCrash.Report(new Exception("this exception was handled", ex));
            }
            catch (Exception firebaseException)
            {
                Android.Util.Log.Error("Oris Firebase", firebaseException.ToString());
            }
        }


    }
}
