/*
 * Lazily creates one shared LicenseManager and relays two notifications through it: subscribers
 * hear an app-list refresh or a detail-view refresh only if they attached to the instance returned
 * by GetInstance.
 */
using System;

namespace NORREFENWrapperHelper.Manager
{
    public class LicenseManager
    {
		 #region Singleton
        private static LicenseManager _manager;

        public static LicenseManager GetInstance()
        {
            return _manager ?? (_manager = new LicenseManager());
        }

        #endregion

        #region events
        public event EventHandler RefreshAppList;

        #endregion

        #region EventInvocation

        public event EventHandler<Boolean> RefreshDetailView;
        
        #endregion

        public void NotifyUpdateDetailView(Object state, bool sync)
        {
            // The caller's state object becomes the event sender, and the sync flag is passed as
            // the event argument.
            RefreshDetailView?.Invoke(state, sync);
        }

        public void NotifyAppListModification()
        {
            RefreshAppList?.Invoke(this, new EventArgs());
        }
    }
}
