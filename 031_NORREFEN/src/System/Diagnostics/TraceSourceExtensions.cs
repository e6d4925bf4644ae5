/*
 * Adds TraceSource extension methods that emit an event of a given TraceEventType in one call.
 * Each event type gets five overloads that funnel into one. Forms without an id use 0, and forms
 * with only a message pass a null argument array. The id-plus-format form calls
 * TraceSource.TraceEvent with the matching event type. Filtering and output are left to
 * TraceEvent, and a null TraceSource reaches it and fails there with NullReferenceException.
 */
namespace System.Diagnostics
{
    public static class TraceSourceExtensions
    {

        #region TraceStart

        /// <summary>
        /// Example: TraceStart(7) binds to TraceStart(7, (string)null), because the non-expanded
        /// (int, string) overload beats the params form; that becomes TraceStart(7, null, null) and
        /// then TraceEvent(Start, 7, null, null).
        /// </summary>
        public static void TraceStart(this TraceSource self, int id)
        {
            self.TraceStart(id, null);
        }

        public static void TraceStart(this TraceSource self, int id, string message)
        {
            // The literal null binds to args as a null array, not as a one-element array holding
            // null.
            self.TraceStart(id, message, null);
        }

        public static void TraceStart(this TraceSource self, int id, string format, params object[] args)
        {
            // Every TraceStart overload ends here, so the event type is fixed to Start in this one
            // place.
            self.TraceEvent(TraceEventType.Start, id, format, args);
        }

        /// <summary>
        /// Id-less calls use id 0; for example, TraceStart("loading") becomes TraceEvent(Start, 0,
        /// "loading", null).
        /// </summary>
        public static void TraceStart(this TraceSource self, string message)
        {
            self.TraceStart(0, message);
        }

        public static void TraceStart(this TraceSource self, string format, params object[] args)
        {
            self.TraceStart(0, format, args);
        }

        #endregion /* TraceStart */


        #region TraceStop

        /// <summary>
        /// Same chain as TraceStart with TraceEventType.Stop, so a Start and a Stop sent with the
        /// same id differ only in event type.
        /// </summary>
        public static void TraceStop(this TraceSource self, int id)
        {
            self.TraceStop(id, null);
        }

        public static void TraceStop(this TraceSource self, int id, string message)
        {
            self.TraceStop(id, message, null);
        }

        public static void TraceStop(this TraceSource self, int id, string format, params object[] args)
        {
            // Every TraceStop overload ends here with TraceEventType.Stop.
            self.TraceEvent(TraceEventType.Stop, id, format, args);
        }

        public static void TraceStop(this TraceSource self, string message)
        {
            self.TraceStop(0, message);
        }

        public static void TraceStop(this TraceSource self, string format, params object[] args)
        {
            self.TraceStop(0, format, args);
        }

        #endregion /* TraceStop */


        #region TraceSuspend

        /// <summary>
        /// Same chain again, ending in TraceEvent with TraceEventType.Suspend.
        /// </summary>
        public static void TraceSuspend(this TraceSource self, int id)
        {
            self.TraceSuspend(id, null);
        }

        public static void TraceSuspend(this TraceSource self, int id, string message)
        {
            self.TraceSuspend(id, message, null);
        }

        public static void TraceSuspend(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Suspend, id, format, args);
        }

        public static void TraceSuspend(this TraceSource self, string message)
        {
            self.TraceSuspend(0, message);
        }

        public static void TraceSuspend(this TraceSource self, string format, params object[] args)
        {
            self.TraceSuspend(0, format, args);
        }

        #endregion /* TraceSuspend */


        #region TraceResume

        /// <summary>
        /// Same chain, ending in TraceEvent with TraceEventType.Resume.
        /// </summary>
        public static void TraceResume(this TraceSource self, int id)
        {
            self.TraceResume(id, null);
        }

        public static void TraceResume(this TraceSource self, int id, string message)
        {
            self.TraceResume(id, message, null);
        }

        public static void TraceResume(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Resume, id, format, args);
        }

        public static void TraceResume(this TraceSource self, string message)
        {
            self.TraceResume(0, message);
        }

        public static void TraceResume(this TraceSource self, string format, params object[] args)
        {
            self.TraceResume(0, format, args);
        }

        #endregion /* TraceResume */


        #region TraceTranfer

        /// <summary>
        /// Transfer events go through TraceEvent rather than TraceSource.TraceTransfer, so no
        /// related activity Guid is attached to them.
        /// </summary>
        public static void TraceTransfer(this TraceSource self, int id)
        {
            self.TraceTransfer(id, null);
        }

        public static void TraceTransfer(this TraceSource self, int id, string message)
        {
            // TraceSource's own TraceTransfer(int, string, Guid) is tried first, but null cannot
            // convert to Guid, so this call binds to the extension overload.
            self.TraceTransfer(id, message, null);
        }

        public static void TraceTransfer(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Transfer, id, format, args);
        }

        public static void TraceTransfer(this TraceSource self, string message)
        {
            self.TraceTransfer(0, message);
        }

        public static void TraceTransfer(this TraceSource self, string format, params object[] args)
        {
            self.TraceTransfer(0, format, args);
        }

        #endregion /* TraceTranfer */


        #region TraceVerbose

        /// <summary>
        /// Same chain, ending in TraceEvent with TraceEventType.Verbose.
        /// </summary>
        public static void TraceVerbose(this TraceSource self, int id)
        {
            self.TraceVerbose(id, null);
        }

        public static void TraceVerbose(this TraceSource self, int id, string message)
        {
            self.TraceVerbose(id, message, null);
        }

        public static void TraceVerbose(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Verbose, id, format, args);
        }

        public static void TraceVerbose(this TraceSource self, string message)
        {
            self.TraceVerbose(0, message);
        }

        public static void TraceVerbose(this TraceSource self, string format, params object[] args)
        {
            self.TraceVerbose(0, format, args);
        }

        #endregion /* TraceVerbose */


        #region TraceInformation

        /// <summary>
        /// Same chain, ending in TraceEvent with TraceEventType.Information.
        /// </summary>
        public static void TraceInformation(this TraceSource self, int id)
        {
            self.TraceInformation(id, null);
        }

        public static void TraceInformation(this TraceSource self, int id, string message)
        {
            // TraceSource's own TraceInformation methods take a string first, so calls that start
            // with an int id bind to these extensions instead.
            self.TraceInformation(id, message, null);
        }

        public static void TraceInformation(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Information, id, format, args);
        }

        public static void TraceInformation(this TraceSource self, string message)
        {
            self.TraceInformation(0, message);
        }

        public static void TraceInformation(this TraceSource self, string format, params object[] args)
        {
            self.TraceInformation(0, format, args);
        }

        #endregion /* TraceInformation */


        #region TraceWarning

        /// <summary>
        /// Same chain, ending in TraceEvent with TraceEventType.Warning.
        /// </summary>
        public static void TraceWarning(this TraceSource self, int id)
        {
            self.TraceWarning(id, null);
        }

        public static void TraceWarning(this TraceSource self, int id, string message)
        {
            self.TraceWarning(id, message, null);
        }

        public static void TraceWarning(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Warning, id, format, args);
        }

        public static void TraceWarning(this TraceSource self, string message)
        {
            self.TraceWarning(0, message);
        }

        public static void TraceWarning(this TraceSource self, string format, params object[] args)
        {
            self.TraceWarning(0, format, args);
        }

        #endregion /* TraceWarning */


        #region TraceError

        /// <summary>
        /// Same chain, ending in TraceEvent with TraceEventType.Error.
        /// </summary>
        public static void TraceError(this TraceSource self, int id)
        {
            self.TraceError(id, null);
        }

        public static void TraceError(this TraceSource self, int id, string message)
        {
            self.TraceError(id, message, null);
        }

        public static void TraceError(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Error, id, format, args);
        }

        public static void TraceError(this TraceSource self, string message)
        {
            self.TraceError(0, message);
        }

        public static void TraceError(this TraceSource self, string format, params object[] args)
        {
            self.TraceError(0, format, args);
        }

        #endregion /* TraceError */


        #region TraceCritical

        /// <summary>
        /// Same chain, ending in TraceEvent with TraceEventType.Critical.
        /// </summary>
        public static void TraceCritical(this TraceSource self, int id)
        {
            self.TraceCritical(id, null);
        }

        public static void TraceCritical(this TraceSource self, int id, string message)
        {
            self.TraceCritical(id, message, null);
        }

        public static void TraceCritical(this TraceSource self, int id, string format, params object[] args)
        {
            self.TraceEvent(TraceEventType.Critical, id, format, args);
        }

        public static void TraceCritical(this TraceSource self, string message)
        {
            self.TraceCritical(0, message);
        }

        public static void TraceCritical(this TraceSource self, string format, params object[] args)
        {
            self.TraceCritical(0, format, args);
        }

        #endregion /* TraceCritical */
    }
}
