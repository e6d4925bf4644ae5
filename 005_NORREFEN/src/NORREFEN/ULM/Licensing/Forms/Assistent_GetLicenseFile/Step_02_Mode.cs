/*
 * Shows the wizard page where the user chooses between a license file and a license number. While
 * the page is visible, a BackgroundWorker repeatedly tests the license web service and the stored
 * EndDate. It reports status codes 0 to 7, and ProgressChanged turns each code into texts, icons
 * and the enabled state of the license-number option. Checking a radio button stores the choice in
 * AssistentType and raises DataChanged. VisibleChanged starts the worker, which ends when the page
 * is hidden or when authentication is cancelled or rejected.
 */
namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using NORREFEN.ULM.Licensing.Classes;
    using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
    using NORREFEN.ULM.Licensing.Controls;
    using NORREFEN.ULM.Licensing.Forms;
    using NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile;
    using NORREFEN.ULM.Licensing.Language;
    using NORREFEN.ULM.Licensing.Properties;

    internal class Step_02_Mode : UserControl
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private Label label1;
        private RadioButton radioButtonLicenseFile;
        private RadioButton radioButtonLicenseNumber;
        private Label label2;
        private Label label3;
        private Label labelCalendar;
        private PictureBox pictureBoxCalendar;
        private Label labelConnection;
        private PictureBox pictureBoxConnection;
        private BackgroundWorker backgroundWorker;
        private Label label4;
        private Animation pictureBoxConnectionWaiting;
        /// <summary>
        /// Holds the last chosen mode. It keeps its default until a radio button is checked, and
        /// ResetRadioButtons does not clear it.
        /// </summary>
        private AssistentType mAssistentType;

        public Step_02_Mode()
        {
            this.InitializeComponent();
        }

        public AssistentType AssistentType
        {
            get
            {
                return this.mAssistentType;
            }
        }

        /// <summary>
        /// Raised with a null sender and AssistentEventArgs(true) whenever the handler finds one of
        /// the radio buttons checked.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.NoInlining)]
        public event EventHandler<AssistentEventArgs> DataChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Counts dots added in the retry loop. For num1 0 to 9, code 1 adds ten dots in total.
            // At 10, code 0 resets the text and the count starts again from 0.
            int num1 = 0;
            // Code 0 puts the page into its waiting state: wait text, calendar row hidden and the
            // license-number option disabled.
            this.backgroundWorker.ReportProgress(0);
            this.pictureBoxConnectionWaiting.Visible = false;
            // Each pass tests the connection, reports the date result and then waits about five
            // seconds. Passes repeat until the page is hidden or the credential result ends the
            // worker.
            while (this.Visible)
            {
                // On failure, the connection-error flags and RetValAuthenticationDialog on
                // LicenseManagerWebService decide which code is reported.
                if (!LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue(LicenseManager.WebService), true))
                {
                    this.pictureBoxConnectionWaiting.Visible = true;
                    Application.DoEvents();
                    if (!this.Visible)
                    {
                        return;
                    }

                    // Code 7 only shows the proxy hint in the calendar row. Checking continues
                    // after it.
                    if (LicenseManagerWebService.ConnectToWebServiceGeneralError ||
                        LicenseManagerWebService.ConnectToWebServiceProtocolError)
                    {
                        this.backgroundWorker.ReportProgress(7);
                    }

                    // A cancelled credential dialog ends the worker with code 5, which also moves
                    // a license-number selection back to the license file.
                    if (LicenseManagerWebService.RetValAuthenticationDialog ==
                        LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                    {
                        this.pictureBoxConnectionWaiting.Visible = false;
                        this.backgroundWorker.ReportProgress(5);
                        return;
                    }

                    // An invalid account name ends the worker with code 6, which leaves the
                    // license-number option disabled.
                    if (LicenseManagerWebService.RetValAuthenticationDialog ==
                        LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                    {
                        this.pictureBoxConnectionWaiting.Visible = false;
                        this.backgroundWorker.ReportProgress(6);
                        return;
                    }
                    else
                    {
                        this.backgroundWorker.ReportProgress(0);
                        // Retries about once per second until the service answers, the page is
                        // hidden, or the credential result is cancelled or invalid. Each failed
                        // try adds a dot through code 1.
                        while (!LicenseManagerWebService.TestWebServiceConnection(
                                   LicenseManager.GetValue(LicenseManager.WebService), true))
                        {
                            if (!this.Visible)
                            {
                                break;
                            }

                            if (num1++ < 10)
                            {
                                this.backgroundWorker.ReportProgress(1);
                            }
                            else
                            {
                                this.backgroundWorker.ReportProgress(0);
                                num1 = 0;
                            }

                            if (LicenseManagerWebService.ConnectToWebServiceGeneralError ||
                                LicenseManagerWebService.ConnectToWebServiceProtocolError)
                            {
                                this.backgroundWorker.ReportProgress(7);
                            }

                            if (LicenseManagerWebService.RetValAuthenticationDialog ==
                                LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                            {
                                this.pictureBoxConnectionWaiting.Visible = false;
                                this.backgroundWorker.ReportProgress(5);
                                break;
                            }
                            else if (LicenseManagerWebService.RetValAuthenticationDialog ==
                                     LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                            {
                                this.pictureBoxConnectionWaiting.Visible = false;
                                this.backgroundWorker.ReportProgress(6);
                                break;
                            }

                            Thread.Sleep(1000);
                        }
                    }
                }

                // This point is reached after a successful test or after the retry loop broke. The
                // credential result is checked again because the loop may have stopped on a cancel
                // or an invalid name.
                this.pictureBoxConnectionWaiting.Visible = false;
                if (LicenseManagerWebService.RetValAuthenticationDialog ==
                    LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                {
                    this.pictureBoxConnectionWaiting.Visible = false;
                    this.backgroundWorker.ReportProgress(5);
                    return;
                }
                else if (LicenseManagerWebService.RetValAuthenticationDialog ==
                         LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                {
                    this.pictureBoxConnectionWaiting.Visible = false;
                    this.backgroundWorker.ReportProgress(6);
                    return;
                }

                if (!this.Visible)
                {
                    return;
                }

                // Code 2 marks the connection as OK and shows the calendar row before the date
                // result arrives.
                this.backgroundWorker.ReportProgress(2);
                // The stored EndDate is checked against today's UTC date. A false result gives
                // code 3, which disables the license-number option; true gives code 4, which
                // enables it.
                if (!LicenseManagerWebService.CheckDate(LicenseManager.GetValue("EndDate"), DateTime.UtcNow.Date))
                {
                    this.backgroundWorker.ReportProgress(3);
                }
                else
                {
                    this.backgroundWorker.ReportProgress(4);
                }

                // Waits ten steps of 500 ms, about five seconds, and tests Visible at each step so
                // that hiding the page ends the wait quickly.
                int num2 = 10;
                while (num2-- > 0)
                {
                    if (!this.Visible)
                    {
                        break;
                    }

                    Thread.Sleep(500);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports that arrive after the page was hidden change nothing.
            if (!this.Visible)
            {
                return;
            }

            switch (e.ProgressPercentage)
            {
                case 0:
                    this.labelConnection.Text = Lang.WEBSERVICE_WAIT;
                    this.pictureBoxConnection.Image = Resources.server_delete;
                    this.labelCalendar.Text = Lang.WEBSERVICE_DATE_WAIT;
                    this.labelCalendar.Visible = false;
                    this.pictureBoxCalendar.Visible = false;
                    this.radioButtonLicenseNumber.Enabled = false;
                    this.label3.Enabled = false;
                    break;
                case 1:
                    // Appends one dot per failed retry. After ten dots, code 0 resets the text to
                    // the plain wait message.
                    this.labelConnection.Text += ".";
                    break;
                case 2:
                    this.labelConnection.Text = Lang.WEBSERVICE_OK;
                    this.pictureBoxConnection.Image = Resources.server_ok;
                    this.labelCalendar.Visible = true;
                    this.pictureBoxCalendar.Visible = true;
                    break;
                case 3:
                    this.labelCalendar.Text = Lang.WEBSERVICE_DATE_ERROR;
                    this.pictureBoxCalendar.Image = Resources.calendar;
                    this.radioButtonLicenseNumber.Enabled = false;
                    this.label3.Enabled = false;
                    break;
                case 4:
                    this.labelCalendar.Text = Lang.WEBSERVICE_DATE_OK;
                    this.pictureBoxCalendar.Image = Resources.calendar;
                    this.radioButtonLicenseNumber.Enabled = true;
                    this.label3.Enabled = true;
                    break;
                case 5:
                    this.labelConnection.Text = Lang.WEBSERVICE_CANCELD;
                    this.pictureBoxConnection.Image = Resources.server_delete;
                    this.labelCalendar.Visible = false;
                    this.pictureBoxCalendar.Visible = false;
                    this.radioButtonLicenseNumber.Enabled = false;
                    this.label3.Enabled = false;
                    // Moving the selection to the license file runs InputChanged, so DataChanged
                    // reports the new mode.
                    if (this.radioButtonLicenseNumber.Checked)
                    {
                        this.radioButtonLicenseFile.Checked = true;
                    }

                    break;
                case 6:
                    this.labelConnection.Text = Lang.WEBSERVICE_AUTHENTICATION;
                    this.pictureBoxConnection.Image = Resources.server_delete;
                    this.labelCalendar.Visible = false;
                    this.pictureBoxCalendar.Visible = false;
                    this.radioButtonLicenseNumber.Enabled = false;
                    this.label3.Enabled = false;
                    break;
                case 7:
                    this.labelCalendar.Text = Lang.WEBSERVICE_CHECKPROXY;
                    this.pictureBoxCalendar.Image = Resources.warning;
                    this.labelCalendar.Visible = true;
                    this.pictureBoxCalendar.Visible = true;
                    break;
            }

            // Processes pending window messages so that the changed labels and icons are painted
            // right away.
            Application.DoEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            var manager = new ComponentResourceManager(typeof(Step_02_Mode));
            this.label1 = new Label();
            this.radioButtonLicenseFile = new RadioButton();
            this.radioButtonLicenseNumber = new RadioButton();
            this.label2 = new Label();
            this.label3 = new Label();
            this.labelCalendar = new Label();
            this.labelConnection = new Label();
            this.backgroundWorker = new BackgroundWorker();
            this.label4 = new Label();
            this.pictureBoxCalendar = new PictureBox();
            this.pictureBoxConnection = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.pictureBoxConnectionWaiting = new Animation();
            ((ISupportInitialize) (this.pictureBoxCalendar)).BeginInit();
            ((ISupportInitialize) (this.pictureBoxConnection)).BeginInit();
            ((ISupportInitialize) (this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.radioButtonLicenseFile, "radioButtonLicenseFile");
            this.radioButtonLicenseFile.Name = "radioButtonLicenseFile";
            this.radioButtonLicenseFile.TabStop = true;
            this.radioButtonLicenseFile.UseVisualStyleBackColor = true;
            this.radioButtonLicenseFile.CheckedChanged += new EventHandler(this.InputChanged);
            manager.ApplyResources(this.radioButtonLicenseNumber, "radioButtonLicenseNumber");
            this.radioButtonLicenseNumber.Name = "radioButtonLicenseNumber";
            this.radioButtonLicenseNumber.TabStop = true;
            this.radioButtonLicenseNumber.UseVisualStyleBackColor = true;
            this.radioButtonLicenseNumber.CheckedChanged += new EventHandler(this.InputChanged);
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            manager.ApplyResources(this.labelCalendar, "labelCalendar");
            this.labelCalendar.Name = "labelCalendar";
            manager.ApplyResources(this.labelConnection, "labelConnection");
            this.labelConnection.Name = "labelConnection";
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged +=
                new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            manager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            manager.ApplyResources(this.pictureBoxCalendar, "pictureBoxCalendar");
            this.pictureBoxCalendar.Name = "pictureBoxCalendar";
            this.pictureBoxCalendar.TabStop = false;
            manager.ApplyResources(this.pictureBoxConnection, "pictureBoxConnection");
            this.pictureBoxConnection.Name = "pictureBoxConnection";
            this.pictureBoxConnection.TabStop = false;
            manager.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = Resources.certificate1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            manager.ApplyResources(this.pictureBoxConnectionWaiting, "pictureBoxConnectionWaiting");
            this.pictureBoxConnectionWaiting.Image = Resources._12_steps;
            this.pictureBoxConnectionWaiting.ImageWidth = 0x1c;
            this.pictureBoxConnectionWaiting.Interval = 100;
            this.pictureBoxConnectionWaiting.Name = "pictureBoxConnectionWaiting";
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxConnectionWaiting);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelCalendar);
            this.Controls.Add(this.pictureBoxCalendar);
            this.Controls.Add(this.labelConnection);
            this.Controls.Add(this.pictureBoxConnection);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radioButtonLicenseNumber);
            this.Controls.Add(this.radioButtonLicenseFile);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Name = "Step_02_Mode";
            this.VisibleChanged += new EventHandler(this.Step_02_Mode_VisibleChanged);
            ((ISupportInitialize) (this.pictureBoxCalendar)).EndInit();
            ((ISupportInitialize) (this.pictureBoxConnection)).EndInit();
            ((ISupportInitialize) (this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Both radio buttons share this handler, so it runs for the button being unchecked as well
        /// as for the one being checked. One selection change can therefore raise DataChanged more
        /// than once with the same mode. When neither button is checked, nothing is stored or
        /// raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InputChanged(object sender, EventArgs e)
        {
            if (this.radioButtonLicenseFile.Checked)
            {
                this.mAssistentType = AssistentType.LicenseFile;
                if (this.DataChanged != null)
                {
                    this.DataChanged(null, new AssistentEventArgs(true));
                }
            }
            else if (this.radioButtonLicenseNumber.Checked)
            {
                this.mAssistentType = AssistentType.LicenseNumber;
                if (this.DataChanged != null)
                {
                    this.DataChanged(null, new AssistentEventArgs(true));
                }
            }
        }

        /// <summary>
        /// Unchecking both buttons runs InputChanged, which finds neither checked. mAssistentType
        /// then keeps its previous value and DataChanged is not raised.
        /// </summary>
        public void ResetRadioButtons()
        {
            this.radioButtonLicenseFile.Checked = false;
            this.radioButtonLicenseNumber.Checked = false;
        }

        /// <summary>
        /// Starts a run each time the page becomes visible. If an earlier run is still busy, no new
        /// run is started and the earlier one continues. Hiding the page lets the Visible checks in
        /// DoWork end the run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Step_02_Mode_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if (!this.backgroundWorker.IsBusy)
                {
                    this.backgroundWorker.RunWorkerAsync();
                }
            }
        }
    }
}
