/*
 * Runs the license activation step of the wizard on a BackgroundWorker while the caller waits.
 * SaveLicenseFile stores a license number or license file plus an optional contact-details step,
 * starts the worker and pumps messages until it finishes. When a license number is given or the
 * web service answers, the worker first waits for a service connection, then for a date check,
 * before processing the license; otherwise it goes straight to processing the license file. The
 * worker reports each outcome as a numeric progress code, and backgroundWorker_ProgressChanged
 * maps each code to label texts, icons and the ErrorOccured flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.ULM.Licensing.Language;
using NORREFEN.ULM.Licensing.Classes;
using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;

namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    partial class Step_03b_LicenseActivation : UserControl
    {
        #region Variablen / Eigenschaften

        #region *** private ***

        /// <summary>
        /// String handed unchanged to LicenseManager.WorkTheLicenseFile; used only while LicenseNo
        /// is Guid.Empty.
        /// </summary>
        private string LicenseFile;

        /// <summary>
        /// Guid.Empty selects the license-file path; any other value forces the online path and
        /// selects WorkTheLicenseNo.
        /// </summary>
        private Guid LicenseNo;
                
        /// <summary>
        /// May be null; when set, its SaveContactDetails runs on the worker before the license is
        /// processed.
        /// </summary>
        private Step_03a_KontactDetails Step_ContactDetails;

        #endregion

        #region *** public ***

        /// <summary>
        /// Reset to false when a run starts, then set by ProgressChanged: true after codes 3 and 6
        /// to 10, false after 2 and 4. The last reported code wins, so a date error (3) is cleared
        /// again by a later 4.
        /// </summary>
        public bool ErrorOccured;

        #endregion

        #endregion

        #region Ereignis Check_07_Setup

        public Step_03b_LicenseActivation()
        {
            InitializeComponent();

            LicenseFile = string.Empty;
            LicenseNo = Guid.Empty;
        }

        private bool ValidationOverInternet
        {
            get 
            {
                // A license number always takes the online path, so the service is not contacted
                // here in that case; for a license file the answer depends on a live connection
                // test, which runs again on every read of this property.
                if (LicenseNo != Guid.Empty)
                    return true;

                return LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue(LicenseManager.SearchKey.UlmWebserviceURL), true);
            }
        }

        /// <summary>
        /// Blocks the caller until the worker ends: polls IsBusy every 10 ms and calls
        /// Application.DoEvents so the ProgressChanged handlers can update the control meanwhile.
        /// Pass Guid.Empty as licenseNo to process licenseFile instead.
        /// </summary>
        public void SaveLicenseFile(Guid licenseNo, string licenseFile, Step_03a_KontactDetails step_ContactDetails)
        {
            LicenseNo = licenseNo;
            LicenseFile = licenseFile;
            Step_ContactDetails = step_ContactDetails;
            ErrorOccured = false;
            // RunWorkerAsync throws InvalidOperationException while the worker is busy; the
            // blocking loop below means this method only returns once the worker is idle again.
            backgroundWorker.RunWorkerAsync();
            while (backgroundWorker.IsBusy)
            {
                System.Threading.Thread.Sleep(10);

                Application.DoEvents();
            }

        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            #region *** Webservice-Check, Date-Compare ***

            // _loop counts the dots appended to the connection label; _count limits the connection
            // retries.
            int _loop = 0;
            int _count = 0;

            pictureBoxWaiting.Visible = true;
            pictureBoxStep1.Image = Properties.Resources.step_1___active;
            labelConnection.Enabled = true;
            labelConnection.Text = Lang.Assistent_GetLicenseFile_Remaining;
            labelCalendar.Text = Lang.Assistent_GetLicenseFile_Remaining;
            labelValidate.Text = Lang.Assistent_GetLicenseFile_Remaining;
            pictureBoxConnection.Image = Properties.Resources.server_gray;
            pictureBoxCalendar.Image = Properties.Resources.calendar_gray;
            pictureBoxValidate.Image = Properties.Resources.certificate_gray;
            ErrorOccured = false;
           
            // The step 2 and 3 icons and their rows are shown only on the online path; the else
            // branch hides them and reuses the connection row for the license itself.
            if (ValidationOverInternet)
            {
                pictureBoxStep2.Visible = true;
                pictureBoxStep3.Visible = true;
                pictureBoxCalendar.Visible = true;
                pictureBoxValidate.Visible = true;
                labelCalendar.Visible = true;
                labelValidate.Visible = true;

                backgroundWorker.ReportProgress(0);

                labelStep.Text = String.Format(Lang.Assistent_GetLicenseFile_Step, 1, 3);
                pictureBoxConnection.Image = Properties.Resources.server;

                while (!LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue(LicenseManager.SearchKey.UlmWebserviceURL), true))
                {

                    if (!this.Visible) return; //10 Nov. 2009: we have noticed that if anyone clicks any button the thread won't cancel properly. This solves this problem.

                    // Appends one dot per failed attempt for ten attempts (_loop 0 to 9), then
                    // resets the label to the wait text on the eleventh and starts counting again.
                    if (_loop++ < 10) 
                        backgroundWorker.ReportProgress(1);
                    else
                    {
                        backgroundWorker.ReportProgress(0);
                        _loop = 0;
                    }

                    // The connection test can involve a credentials dialog; a cancelled or
                    // rejected login ends the retry loop instead of waiting for the timeout.
                    if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                    {
                        backgroundWorker.ReportProgress(8);
                        break;
                    }
                    else if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                    {
                        backgroundWorker.ReportProgress(9);
                        break;
                    }

                    System.Threading.Thread.Sleep(1000);

                    // The post-increment compares the old value, so the timeout fires after the
                    // 31st failed test, about 31 seconds of sleeps, and ends the worker with code
                    // 7 without processing the license.
                    if (_count++ == 30)
                    {
                        pictureBoxWaiting.Visible = false;
                        backgroundWorker.ReportProgress(7);
                        return;
                    }
                }

                pictureBoxWaiting.Visible = false;
                // These checks also catch a dialog result left by the last, successful test; after
                // a break from the loop the same code is reported a second time, which sets the
                // same label text again.
                if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                {
                    backgroundWorker.ReportProgress(8);
                    return;
                }
                else if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                {
                    backgroundWorker.ReportProgress(9);
                    return;
                }
                backgroundWorker.ReportProgress(2);
                pictureBoxStep2.Image = Properties.Resources.step_2___active;

                labelStep.Text = String.Format(Lang.Assistent_GetLicenseFile_Step, 2, 3);
                pictureBoxCalendar.Image = Properties.Resources.calendar;
                labelCalendar.Enabled = true;

                // Unlike the connection loop this has no retry limit: it repeats every two
                // seconds, reporting code 3 each time, until the service accepts today's UTC date
                // or the control is hidden.
                while (!LicenseManagerWebService.CheckDate(LicenseManager.GetValue(LicenseManager.SearchKey.UlmWebserviceURL), DateTime.UtcNow.Date))
                {
                    if (!this.Visible) return;  //10 Nov. 2009: we have noticed that if anyone clicks any button the thread won't cancel properly. This solves this problem.

                    backgroundWorker.ReportProgress(3);
                    pictureBoxWaiting.Visible = false;
                    System.Threading.Thread.Sleep(2000);
                }
                pictureBoxWaiting.Visible = true;
                backgroundWorker.ReportProgress(4);

            }
            else
            {
                pictureBoxStep2.Visible = false;
                pictureBoxStep3.Visible = false;
                pictureBoxCalendar.Visible = false;
                pictureBoxValidate.Visible = false;
                labelCalendar.Visible = false;
                labelValidate.Visible = false;
                pictureBoxConnection.Image = Properties.Resources.certificate;
            }
            pictureBoxWaiting.Visible = true;

            #endregion

            #region *** Sending / Server-WorkOn / Receiving ***


            try
            {
                // Only the license-number path has three steps, so a license file shows step 1 of
                // 1 here, even when the online checks above ran.
                if (LicenseNo != Guid.Empty)
                {

                    pictureBoxStep3.Image = Properties.Resources.step_3___active;
                    labelStep.Text = String.Format(Lang.Assistent_GetLicenseFile_Step, 3, 3);
                    pictureBoxValidate.Image = Properties.Resources.certificate;
                    labelValidate.Enabled = true;
                }
                else
                {

                    pictureBoxStep1.Image = Properties.Resources.step_1___active;
                    labelStep.Text = String.Format(Lang.Assistent_GetLicenseFile_Step, 1, 1);
                    pictureBoxConnection.Image = Properties.Resources.certificate;
                    labelConnection.Enabled = true;
                }

                #region Contact-Details (falls Eingetragen) in USER-Part

                // A failure here is reported as code 6 but does not stop the license processing in
                // the next block.
                if (Step_ContactDetails != null)
                    Step_ContactDetails.SaveContactDetails();

                #endregion
            }
            catch (Exception ex)
            {
                backgroundWorker.ReportProgress(6, ex);
            }

            // Server-Serience

            try
            {
                // Both calls signal failure by throwing; the exception reaches ProgressChanged as
                // code 10 and its message becomes the validation text. Code 5 is reported only
                // when the call returns normally.
                if (LicenseNo != Guid.Empty)
                    LicenseManager.WorkTheLicenseNo(LicenseNo, null, null, true, false, LicenseRuntime.ClockSource.GetObsolescencePeriod() - 1, true, false);
                else
                    LicenseManager.WorkTheLicenseFile(LicenseFile, null, null, true, false);


                backgroundWorker.ReportProgress(5);
            }
            catch (Exception ex)
            {
                backgroundWorker.ReportProgress(10, ex);
            }
            pictureBoxWaiting.Visible = false;

            #endregion
        }



        /// <summary>
        /// Handles each ReportProgress call: codes 0 and 1 animate the connection wait, 2 and 4
        /// mark connection and date success, 3 a date failure, 5 final success, 6 and 10
        /// exceptions, 7 to 9 timeout, cancelled login and rejected login. Any other code only
        /// pumps messages.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Codes arriving after the control is hidden are dropped, so neither labels nor
            // ErrorOccured change then.
            if (!this.Visible) return; //10 Nov. 2009: we have noticed that if anyone clicks any button the thread won't cancel properly. This solves this problem.

            Exception exception = null;

            switch (e.ProgressPercentage)
            {
                case 0:
                    labelConnection.Text = Lang.WEBSERVICE_WAIT;
                    break;
                case 1:
                    labelConnection.Text += ".";
                    break;
                case 2:
                    ErrorOccured = false;
                    labelConnection.Text = Lang.WEBSERVICE_OK;
                    pictureBoxConnection.Image = Properties.Resources.server_ok;
                    labelCalendar.Text = Lang.WEBSERVICE_DATE_WAIT;
                    labelCalendar.Visible = true;
                    pictureBoxCalendar.Visible = true;
                    break;
                case 3:
                    ErrorOccured = true;
                    labelCalendar.Text = Lang.WEBSERVICE_DATE_ERROR;
                    break;
                case 4:
                    ErrorOccured = false;
                    labelCalendar.Text = Lang.WEBSERVICE_DATE_OK;
                    pictureBoxCalendar.Image = Properties.Resources.calendar;
                    labelValidate.Text = Lang.WEBSERVICE_VALIDATE_WAIT;
                    labelValidate.Visible = true;
                    pictureBoxValidate.Visible = true;
                    break;
                case 5:
                    // The same test as in the worker decides which row gets the success mark: the
                    // validation row on the online path, the connection row that shows the license
                    // otherwise. For a license file this tests the connection once more.
                    if (ValidationOverInternet)
                    {
                        labelValidate.Text = Lang.WEBSERVICE_VALIDATE_OK;
                        pictureBoxValidate.Image = Properties.Resources.certificate_ok;
                    }
                    else
                    {
                        labelConnection.Text = Lang.WEBSERVICE_VALIDATE_OK;
                        pictureBoxConnection.Image = Properties.Resources.certificate_ok;
                    }
                    break;
                case 6:
                    exception = (Exception)e.UserState;

                    ErrorOccured = true;
                    pictureBoxValidate.Image = Properties.Resources.certificate_delete;

                    // The invalid-license case is recognised by comparing message text with the
                    // localized resource string, so the thrower must use that same Lang text; only
                    // then is LicenseManager.CurrentState set to InvalidLicense.
                    if (exception.Message == NORREFEN.ULM.Licensing.Language.Lang.Error_InvalidLicenseFile)
                    {
                        LicenseManager.CurrentState = LicenseState.InvalidLicense;
                        labelValidate.Text = Lang.WEBSERVICE_VALIDATE_ERROR2;
                    }
                    else
                    {
                        labelValidate.Text = Lang.WEBSERVICE_VALIDATE_ERROR1 + "\r\n" + exception.Message;
                    }
                    break;
                case 7:
                    ErrorOccured = true;
                    labelConnection.Text = Lang.WEBSERVICE_ERROR;
                    pictureBoxConnection.Image = Properties.Resources.server_delete;
                    break;
                case 8:
                    ErrorOccured = true;
                    labelConnection.Text = Lang.WEBSERVICE_CANCELD;
                    pictureBoxConnection.Image = Properties.Resources.server_delete;
                    break;
                case 9:
                    ErrorOccured = true;
                    labelConnection.Text = Lang.WEBSERVICE_AUTHENTICATION;
                    pictureBoxConnection.Image = Properties.Resources.server_delete;
                    break;
                case 10:
                    exception = (Exception)e.UserState;

                    ErrorOccured = true;
                    pictureBoxValidate.Image = Properties.Resources.certificate_delete;
                    labelValidate.Text = exception.Message;

                    break;
            }

            // Lets the changed labels and icons repaint at once.
            Application.DoEvents();
        }
        
        #endregion
    }
}
