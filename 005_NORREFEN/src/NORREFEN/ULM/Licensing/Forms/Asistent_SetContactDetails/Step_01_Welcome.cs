/*
 * Runs the welcome step of the contact-details assistant: it shows the stored contact and hardware
 * ID, checks the license web service, validates LicenseNo once and reports the outcome. Load
 * starts the BackgroundWorker, and VisibleChanged restarts it whenever the control is shown again
 * after the worker has stopped. DoWork loops while the control is visible, first testing the main
 * and then the reserve web service URL, then validating or replaying the saved result. It sends
 * numbered progress codes that ProgressChanged turns into label text and icons. Each pass raises
 * DataChanged with true or false to tell listeners the result.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using NORREFEN.ULM.Licensing.Classes;
using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
using NORREFEN.ULM.Licensing.Language;
using System.IO;

namespace NORREFEN.ULM.Licensing.Forms.Asistent_SetContactDetails
{
    internal partial class Step_01_Welcome : UserControl
    {
        /// <summary>
        /// Set at the end of Load so that VisibleChanged does not start the worker before Load has
        /// done so.
        /// </summary>
        private Boolean Initialized = false;
        private Guid mLicenseNo;
        public Guid LicenseNo
        {
            get { return mLicenseNo; }
            set { mLicenseNo = value; }
        }
        /// <summary>
        /// Lasts across worker runs. Once true, later passes and restarts skip WorkTheLicenseNo and
        /// only raise DataChanged again from the known state.
        /// </summary>
        private Boolean mWasValidated = false;
        public Boolean WasValidated
        {
            get { return mWasValidated; }
            set { mWasValidated = value; }
        }
        /// <summary>
        /// A host-supplied button, possibly null. The validation pass enables it when the license
        /// is found expired or deactivated.
        /// </summary>
        private Button mRefresh;
        public Button Refresh
        {
            get { return mRefresh; }
            set { mRefresh = value; }
        }
        #region // INIT
        public Step_01_Welcome()
        {
            InitializeComponent();
            this.labelConnection.Text = Lang.WEBSERVICE_WAIT;
            if (!String.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.Contact)))
                this.labelContact.Text = LicenseManager.GetValue(LicenseManager.Contact);
            // The shown ID drops the "USERNAME=" and ";CLIENT=" markers and keeps the first 30
            // characters, followed by "...".
            String mString = LicenseManager.GetValue(LicenseManager.HardwareIdV2);
            if (!String.IsNullOrEmpty(mString))
            {
                //Dont show username(from HardwareId) and separator, try use only ClientName
                this.labelHardwareInformation.Text = "CLIENT: " + LicenseManager.GetValue(LicenseManager.ClientName) + Environment.NewLine +
                    "ID: " + mString.Replace("USERNAME=", String.Empty).Replace(";CLIENT=", String.Empty).Substring(0, 30)  + "...";
            }
        }
        #endregion

        #region // EVENTHANDLER
        // custom eventhandler
        public event EventHandler<AssistentEventArgs> DataChanged;
        #endregion

        #region // UI EVENTS
        private void Step_01_Welcome_Load(object sender, EventArgs e)
        {
            // Raises false before any check runs, so listeners start from the negative state until
            // validation succeeds.
            if (DataChanged != null)
                DataChanged(null, new AssistentEventArgs(false));

            this.backgroundWorker.RunWorkerAsync();

            Initialized = true;
        }

        /// <summary>
        /// DoWork ends once the control is hidden, so showing it again restarts the checks. The
        /// IsBusy test matters because RunWorkerAsync throws InvalidOperationException on a worker
        /// that is still running.
        /// </summary>
        private void Step_01_Welcome_VisibleChanged(object sender, EventArgs e)
        {
            if (!Initialized)
                return;

            if (this.backgroundWorker == null)
                return;

            if (this.backgroundWorker.IsBusy)
                return;

            this.backgroundWorker.RunWorkerAsync();
        }

        #region // WORK
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int counter = 0;
            // At the start of each run this holds the license manager's current state. After a
            // fresh validation it holds the WorkTheLicenseNo result, which later passes reuse.
            LicenseState ls_before_validation = LicenseManager.CurrentState;

            // Code 0 resets the connection label to the waiting text with the failed-server icon.
            backgroundWorker.ReportProgress(0);
            pictureBoxConnectionWaiting.Visible = false;
            pictureBoxValidateWaiting.Visible = false;
            pictureBoxValidate.Visible = false;
            labelValidate.Visible = false;


            // Each pass tests the connection and then validates. Every exit path returns as soon
            // as the control is hidden, which ends the run until VisibleChanged starts a new one.
            while (this.Visible)
            {

                if (!LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue(LicenseManager.WebServiceUrl), true))
                {
                    pictureBoxConnectionWaiting.Visible = true;
                    pictureBoxValidateWaiting.Visible = false;
                    pictureBoxValidate.Visible = false;
                    labelValidate.Visible = false;

                    System.Windows.Forms.Application.DoEvents();

                    if (DataChanged != null)
                        DataChanged(null, new AssistentEventArgs(false));

                    if (!this.Visible)
                        return;

                    // The authentication dialog result is read after each connection test. A
                    // cancelled or invalid-account result stops the run with code 5 or 6 instead
                    // of retrying.
                    if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                    {
                        backgroundWorker.ReportProgress(5); // auth cancel
                        return;
                    }

                    if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                    {
                        backgroundWorker.ReportProgress(6); // auth 
                        return;
                    }

                    backgroundWorker.ReportProgress(0);
                    // Retries the reserve URL once per second until it answers, the control is
                    // hidden, or authentication is cancelled or rejected.
                    while (!LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue(LicenseManager.WebServiceUrlReserve), true))
                    {
                        if (!this.Visible)
                            return;

                        // Dots cycle: with counter at 0 through 9, ten failed retries each append
                        // a dot (code 1). On the eleventh retry counter is 10, so code 0 resets
                        // the label and counter returns to 0. One cycle therefore takes about 11
                        // seconds.
                        if (counter++ < 10)
                        {
                            backgroundWorker.ReportProgress(1);
                        }
                        else
                        {
                            backgroundWorker.ReportProgress(0);
                            counter = 0;
                        }


                        if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                        {
                            backgroundWorker.ReportProgress(5); // auth cancel
                            break;
                        }

                        if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                        {
                            backgroundWorker.ReportProgress(6); // auth 
                            break;
                        }

                        System.Threading.Thread.Sleep(1000);
                    }
                }
                pictureBoxConnectionWaiting.Visible = false;


                // These checks run again because a break from the reserve loop lands here. That
                // reports code 5 or 6 once more and ends the run.
                if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                {
                    backgroundWorker.ReportProgress(5); // auth cancel
                    return;
                }

                if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                {
                    backgroundWorker.ReportProgress(6); // auth 
                    return;
                }


                if (!this.Visible)
                    return;

                backgroundWorker.ReportProgress(2);
                try
                {
                    pictureBoxValidate.Visible = true;
                    labelValidate.Visible = true;
                    // Already validated: raise false for an expired or deactivated state and true
                    // for any other, without contacting the service again.
                    if (WasValidated)
                    {
                        switch (ls_before_validation)
                        {
                            case LicenseState.InvalidExpirationDate:
                            case LicenseState.LicenseWasDeactivated:
                                if (DataChanged != null)
                                    DataChanged(null, new AssistentEventArgs(false));
                                break;

                            default:
                                if (DataChanged != null)
                                    DataChanged(null, new AssistentEventArgs(true));
                                break;
                        }
                    }
                    else
                    {
                        pictureBoxValidateWaiting.Visible = true;
                        labelValidate.Text = Lang.WEBSERVICE_VALIDATE_WAIT;
                        // Validation runs at most once per control instance because WasValidated
                        // is set right after it, even when the result is a failure.
                        ls_before_validation = LicenseManager.WorkTheLicenseNo(LicenseNo, null, null, false, false, 0, false, true);
                        this.WasValidated = true;

                        switch (ls_before_validation)
                        {
                            case LicenseState.InvalidExpirationDate:
                            case LicenseState.LicenseWasDeactivated:
                                if (mRefresh != null)
                                    mRefresh.Enabled = true;
                                // The license file is overwritten with LicenseManager.WhiteList
                                // before the throw. The catch block then shows the error and
                                // raises DataChanged false.
                                File.WriteAllText(LicenseManager.LicenseFilePath, LicenseManager.WhiteList); // pri nuke issue tak to vynuluj inak sa to zasekne
                                // The message is the same Lang.WEBSERVICE_VALIDATE_VALUE text that
                                // ProgressChanged code 8 matches to pick the license-specific
                                // error.
                                throw new Exception(Lang.WEBSERVICE_VALIDATE_VALUE);

                            default:
                                backgroundWorker.ReportProgress(7);
                                if (DataChanged != null)
                                    DataChanged(null, new AssistentEventArgs(true));
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception goes through UserState, so ProgressChanged can show its
                    // message on the UI thread.
                    backgroundWorker.ReportProgress(8, ex);
                    if (DataChanged != null)
                        DataChanged(null, new AssistentEventArgs(false));
                }
                finally
                {
                    pictureBoxValidateWaiting.Visible = false;
                }

                #region // reduce CPU waiting loop to 0,5s
                // The pause between passes is 100 rounds of a 5 ms sleep plus DoEvents, about 0.5
                // s in all. Visibility is checked every round, so hiding the control stops the
                // worker quickly.
                int mMiliseconds = 100;
                while (mMiliseconds-- > 0)
                {
                    if (!this.Visible)
                        return;

                    Thread.Sleep(5);
                    System.Windows.Forms.Application.DoEvents();
                }
                #endregion
            }
        }

        /// <summary>
        /// Does nothing once the control is hidden. Codes 3 and 4 are never sent, and any unlisted
        /// code changes nothing except running DoEvents.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!this.Visible)
                return;

            switch (e.ProgressPercentage)
            {
                case 0:
                    this.labelConnection.Text = Lang.WEBSERVICE_WAIT;
                    this.pictureBoxConnection.Image = NORREFEN.ULM.Licensing.Properties.Resources.server_delete;
                    break;
                case 1:
                    // Appends to the current text, so the dots build up until the next code 0
                    // resets the label.
                    labelConnection.Text += ".";
                    break;
                case 2:
                    this.labelConnection.Text = Lang.WEBSERVICE_OK;
                    this.pictureBoxConnection.Image = NORREFEN.ULM.Licensing.Properties.Resources.server_ok;
                    break;
                case 5: // auth cancel
                    this.labelConnection.Text = Lang.WEBSERVICE_CANCELD;
                    this.pictureBoxConnection.Image = NORREFEN.ULM.Licensing.Properties.Resources.server_delete;
                    break;
                case 6: // zly vstup 
                    this.labelConnection.Text = Lang.WEBSERVICE_AUTHENTICATION;
                    this.pictureBoxConnection.Image = NORREFEN.ULM.Licensing.Properties.Resources.server_delete;
                    break;
                case 7:
                    this.labelValidate.Text = Lang.WEBSERVICE_VALIDATE_OK;
                    this.pictureBoxValidate.Image = NORREFEN.ULM.Licensing.Properties.Resources.certificate_ok;
                    break;
                case 8:
                    var mException = (Exception)e.UserState;
                    // The message is uppercased and compared with the constant text thrown during
                    // validation. Any other message is shown after WEBSERVICE_VALIDATE_ERROR1 on a
                    // new line.
                    switch (mException.Message.ToUpperInvariant())
                    {
                        case Lang.WEBSERVICE_VALIDATE_VALUE:
                            labelValidate.Text = string.Format(Lang.WEBSERVICE_VALIDATE_ERROR3, LicenseNo.ToString());
                            break;
                        default:
                            this.labelValidate.Text = Lang.WEBSERVICE_VALIDATE_ERROR1 + Environment.NewLine + mException.Message;
                            break;
                    }
                    break;
            }
            Application.DoEvents();
        }
        #endregion
        #endregion
    }
}
