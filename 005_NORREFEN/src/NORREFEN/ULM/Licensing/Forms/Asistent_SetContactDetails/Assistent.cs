/*
 * A form that runs a three-page wizard (welcome, contact details, result) by showing one step
 * control at a time and hiding the others. Back and Next switch on CurrentAssistentPage to choose
 * the next page. The step controls raise DataChanged to enable Next or relabel it. Leaving the
 * contact page saves the details and shows the outcome on the final page, where Next sets
 * DialogResult to OK or Abort depending on that outcome.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.ULM.Licensing.Language;
using NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile;

namespace NORREFEN.ULM.Licensing.Forms.Asistent_SetContactDetails
{
    public class Assistent : General_Assistent
    {

        #region fields ...

        /// <summary>
        /// Only Back_Click and Next_Click change this, and both switch on it to decide what a click
        /// does.
        /// </summary>
        private AssistentPage CurrentAssistentPage;
        /// <summary>
        /// Set when leaving the contact page and read on the final page to pick the DialogResult.
        /// </summary>
        private bool WasSuccessfull;

        private IContainer components;
        private Step_01_Welcome step_01_Welcome;
        private Step_03a_KontactDetails step_03a_KontactDetails;
        private Step_04_Final step_04_Final;
        private Button buttonRefresh;

        #endregion

        #region constructor ...

        public Assistent(Guid licenseNo)
        {
            InitializeComponent();

            try
            {
                // Any exception while reading the app name is swallowed, so the title keeps its
                // designer text.
                string appName = Classes.LicenseManager.GetValue(Classes.LicenseManager.AppName);
                if (!String.IsNullOrEmpty(appName))
                {
                    // Lang.MainTitle receives the app name as {0} and the current title as {1}.
                    this.Text = String.Format(Lang.MainTitle, appName, this.Text);
                }
            }
            catch { }

            Back.Click += Back_Click;
            Cancel.Click += Cancel_Click;
            Next.Click += Next_Click;

            step_01_Welcome.DataChanged += this.DataChanged;
            step_03a_KontactDetails.DataChanged += this.DataChanged;

            step_01_Welcome.LicenseNo = licenseNo;
            step_01_Welcome.Refresh = this.buttonRefresh;
        }
        #endregion

        #region methods ...
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Clears the welcome step's validated flag and disables the button so it can't be
            // pressed again right away.
            step_01_Welcome.WasValidated = false;
            buttonRefresh.Enabled = false;
        }

        private void Back_Click(object sender, EventArgs e)
        {
            // Back acts only on the contact page; on any other page the click does nothing.
            switch (CurrentAssistentPage)
            {
                case AssistentPage.ContactDetails:
                    Back.Enabled = false;
                    // Next is disabled on return, and the welcome step turns it back on through
                    // DataChanged.
                    Next.Enabled = false;
                    Next.Text = Lang.NextButton_Text;
                    CurrentAssistentPage = AssistentPage.Welcome;
                    step_01_Welcome.Visible = true;
                    step_03a_KontactDetails.Visible = false;
                    break;
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Next_Click(object sender, EventArgs e)
        {
            switch (CurrentAssistentPage)
            {
                case AssistentPage.Welcome:
                    Back.Enabled = true;
                    // Next stays disabled until the contact step raises DataChanged with true.
                    Next.Enabled = false;
                    Next.Text = Lang.FinishButton_Text;
                    CurrentAssistentPage = AssistentPage.ContactDetails;
                    step_03a_KontactDetails.Visible = true;
                    step_03a_KontactDetails.UseInOtherContext();
                    step_01_Welcome.Visible = false;
                    break;

                case AssistentPage.ContactDetails:
                    // All buttons are disabled while saving, so the save can't be cancelled or
                    // started twice.
                    Back.Enabled = false;
                    Cancel.Enabled = false;
                    Next.Enabled = false;

                    if (step_03a_KontactDetails.SaveContactDetails())
                    {
                        WasSuccessfull = true;
                        step_04_Final.ShowMessage(Lang.Assistent_SetContactDetails_Process_OK);
                    }
                    else
                    {
                        WasSuccessfull = false;
                        step_04_Final.ShowMessage(Lang.Assistent_SetContactDetails_Process_Error);
                    }

                    // After the save only Next, relabelled Close, is usable; Back and Cancel stay
                    // disabled.
                    Next.Enabled = true;
                    Next.Text = Lang.CloseButton_Text;

                    CurrentAssistentPage = AssistentPage.Final;
                    step_04_Final.Visible = true;
                    step_03a_KontactDetails.Visible = false;
                    break;

                case AssistentPage.Final:
                    // Abort rather than Cancel lets the caller tell a failed save apart from the
                    // user quitting.
                    if (WasSuccessfull)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        DialogResult = DialogResult.Abort;
                    }
                    break;
            }
        }

        private void DataChanged(object sender, AssistentEventArgs e)
        {
            // A bool payload enables or disables Next, a string payload relabels it, and any other
            // type is ignored.
            if (e.EventData.GetType() == typeof(bool))
            {
                Next.Enabled = (bool)e.EventData;
            }

            if (e.EventData.GetType() == typeof(String))
            {
                Next.Text = (string)e.EventData;
            }
        }

        #endregion

        #region designer ...

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SetChildIndex(…, 0) moves a control to the front, so panel3 is set last and ends up
        /// above all three steps.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Assistent));
            this.step_01_Welcome = new Step_01_Welcome();
            this.step_03a_KontactDetails = new Step_03a_KontactDetails();
            this.step_04_Final = new Step_04_Final();
            this.buttonRefresh = new Button();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
            this.SuspendLayout();
            //
            // panel3
            //
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.buttonRefresh);
            this.panel3.Controls.SetChildIndex(this.buttonRefresh, 0);
            //
            // pictureBoxHeader
            //
            resources.ApplyResources(this.pictureBoxHeader, "pictureBoxHeader");
            //
            // step_01_Welcome
            //
            resources.ApplyResources(this.step_01_Welcome, "step_01_Welcome");
            this.step_01_Welcome.LicenseNo = new Guid("00000000-0000-0000-0000-000000000000");
            this.step_01_Welcome.Name = "step_01_Welcome";
            this.step_01_Welcome.Refresh = null;
            this.step_01_Welcome.WasValidated = false;
            //
            // step_03a_KontactDetails
            //
            resources.ApplyResources(this.step_03a_KontactDetails, "step_03a_KontactDetails");
            this.step_03a_KontactDetails.Name = "step_03a_KontactDetails";
            //
            // step_04_Final
            //
            resources.ApplyResources(this.step_04_Final, "step_04_Final");
            this.step_04_Final.Name = "step_04_Final";
            this.step_04_Final.StatusImage = ((Image)(resources.GetObject("step_04_Final.StatusImage")));
            //
            // buttonRefresh
            //
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
            //
            // Assistent
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.step_01_Welcome);
            this.Controls.Add(this.step_03a_KontactDetails);
            this.Controls.Add(this.step_04_Final);
            this.Name = "Assistent";
            this.Controls.SetChildIndex(this.step_04_Final, 0);
            this.Controls.SetChildIndex(this.step_03a_KontactDetails, 0);
            this.Controls.SetChildIndex(this.step_01_Welcome, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.panel3.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxHeader)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
