/*
 * A wizard form that gets a license for the application, either from a license file or from a
 * license number, with a contact-details step on some paths before activation.
 * CurrentAssistentPage holds the current step. Next_Click and Back_Click switch on it, show one
 * step control, hide the one being left, and set the state and captions of the Back, Next and
 * Cancel buttons. The step controls raise DataChanged to enable Next or relabel it. Activation
 * runs through step_03b_LicenseActivation.SaveLicenseFile, and its ErrorOccured flag is stored in
 * WasSuccessfull, which becomes the DialogResult when Next is pressed on the final page.
 */
#region Using
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using NORREFEN.Helper.Intern;
using NORREFEN.ULM.Licensing.Classes;
using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
using NORREFEN.ULM.Licensing.Language;
using NORREFEN.ULM.Licensing.Properties;
#endregion //Using
namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    /// <summary>
    /// The Back, Next and Cancel buttons, panel3 and pictureBoxHeader used here are not declared in
    /// this class, so they come from General_Assistent.
    /// </summary>
    internal class Assistent : General_Assistent
    {
        /// <summary>
        /// Both click handlers switch on this value, and each branch changes it together with the
        /// visible step control, so the two must always be updated as a pair.
        /// </summary>
        private AssistentPage CurrentAssistentPage;
        /// <summary>
        /// Set by every branch that calls SaveLicenseFile, and read only on the Final page to
        /// choose between DialogResult.OK and DialogResult.Abort.
        /// </summary>
        private bool WasSuccessfull;

        #region Constructor & Destructor
        public Assistent()
        {
            InitializeComponent();
            // Any exception while reading the application name is swallowed, so the caption keeps
            // its designer text; with appName "Foo" and Text "License" the caption becomes "Foo
            // [License]".
            try
            {
                string appName = LicenseManager.GetValue(LicenseManager.AppName);
                if (!string.IsNullOrEmpty(appName))
                {
                    Text = string.Format("{0} [{1}]", appName, Text);
                }
            }
            catch
            { }

            // The navigation buttons share these handlers, and each handler decides what to do
            // from CurrentAssistentPage alone.
            Back.Click += Back_Click;
            Cancel.Click += Cancel_Click;
            Next.Click += Next_Click;

            // The four input steps report through one handler, which only toggles or relabels
            // Next; the activation, welcome and final steps are not wired.
            step_02_Mode.DataChanged += DataChanged;
            step_03_LicenseFile.DataChanged += DataChanged;
            step_03_LicenseNo.DataChanged += DataChanged;
            step_03a_KontactDetails.DataChanged += DataChanged;

            //Following workarount to avoid warning message when license expires:
            //System creates the "Expiration warning message"
            //because this "assistent" is display before "LicenseManager" would checks the status. 
            LicenseManager.IgnoreShowExpirationWarning = true;

        }
        #endregion //Constructor & Destructor

        #region Methods

        /// <summary>
        /// Undoes Next_Click one step. Welcome and Final have no case here, so Back does nothing on
        /// those pages.
        /// </summary>
        private void Back_Click(object sender, EventArgs e)
        {
            switch (CurrentAssistentPage)
            {
                case AssistentPage.Mode:                  
                    {
                        Back.Enabled = false;
                        Next.Enabled = true;
                        Next.Text = Lang.NextButton_Text;
                        CurrentAssistentPage = AssistentPage.Welcome;
                        step_01_Welcome.Visible = true;
                        step_02_Mode.Visible = false;
                        break;
                    }
                case AssistentPage.LicenseFile:                  
                case AssistentPage.LicenseNumber:
                    {
                        Back.Enabled = true;
                        Next.Enabled = true;
                        Next.Text = Lang.NextButton_Text;
                        CurrentAssistentPage = AssistentPage.Mode;
                        step_02_Mode.Visible = true;
                        step_03_LicenseFile.Visible = false;
                        step_03_LicenseNo.Visible = false;
                        break;
                    }
                case AssistentPage.ContactDetails:
                case AssistentPage.LicenseActivation:
                    {
                        // Next stays disabled until the input step raises DataChanged with true,
                        // so the user must confirm the input again before activation is retried.
                        Next.Enabled = false;
                        Next.Text = Lang.FinishButton_Text;
                        // Only the two known types are handled; any other value hides contact
                        // details without showing an input step.
                        switch (step_02_Mode.AssistentType)
                        {
                            case AssistentType.LicenseFile:
                                {
                                    CurrentAssistentPage = AssistentPage.LicenseFile;
                                    step_03_LicenseFile.Visible = true;
                                    break;
                                }
                            case AssistentType.LicenseNumber:
                                {
                                    CurrentAssistentPage = AssistentPage.LicenseNumber;
                                    step_03_LicenseNo.Visible = true;
                                    break;
                                }
                        }
                        step_03a_KontactDetails.Visible = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// The pending LicenseData is passed to Cryptography.OverwriteString before the reference
        /// is replaced with an empty string, and then the form closes with DialogResult.Cancel.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            Cryptography.OverwriteString(LicenseManager.LicenseData);
            LicenseManager.LicenseData = string.Empty;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Moves forward through the pages. The input pages either branch to contact details or
        /// call SaveLicenseFile at once, and a successful save jumps straight to Final.
        /// </summary>
        private void Next_Click(object sender, EventArgs e)
        {
            switch (CurrentAssistentPage)
            {
                case AssistentPage.Welcome:
                    {
                        // Next is disabled until the mode step reports a choice through
                        // DataChanged. ResetRadioButtons runs each time the mode page is entered
                        // from Welcome.
                        Next.Enabled = false;
                        Back.Enabled = true;
                        step_02_Mode.ResetRadioButtons();
                        CurrentAssistentPage = AssistentPage.Mode;
                        step_02_Mode.Visible = true;
                        step_01_Welcome.Visible = false;
                        break;
                    }
                case AssistentPage.Mode:
                    {
                        Back.Enabled = true;
                        Next.Enabled = false;
                        Next.Text = Lang.FinishButton_Text;
                        // The chosen mode selects which input step is shown; Back_Click and the
                        // ContactDetails case read the same property again later.
                        AssistentType xy = step_02_Mode.AssistentType;
                        switch (xy)
                        {
                            case AssistentType.LicenseFile:
                                {
                                    CurrentAssistentPage = AssistentPage.LicenseFile;
                                    step_03_LicenseFile.Visible = true;
                                    break;
                                }
                            case AssistentType.LicenseNumber:
                                {
                                    CurrentAssistentPage = AssistentPage.LicenseNumber;
                                    step_03_LicenseNo.Visible = true;
                                    break;
                                }
                        }
                        step_02_Mode.Visible = false;
                        break;
                    }

                case AssistentPage.LicenseFile:
                    {
                        // Contact details are collected only when the license values contain
                        // AppEvaluationTime and the IsUserKnown value, upper-cased, equals
                        // LicenseManager.False; otherwise activation starts right away. The values
                        // are fetched twice, once for each check.
                        if (LicenseRuntime.ClockSource.GetLicenseValues().ContainsKey(LicenseManager.AppEvaluationTime) && LicenseRuntime.ClockSource.GetLicenseValues()[LicenseManager.IsUserKnown].ToString().ToUpperInvariant() == LicenseManager.False)
                        {
                            Back.Enabled = true;
                            Next.Enabled = true;
                            Next.Text = Lang.FinishButton_Text;
                            step_03a_KontactDetails.Visible = true;
                            step_03_LicenseFile.Visible = false;
                            CurrentAssistentPage = AssistentPage.ContactDetails;
                        }
                        else
                        {
                            // Back and Next are disabled while SaveLicenseFile runs and are
                            // re-enabled only in the error branch below.
                            Back.Enabled = false;
                            Next.Enabled = false;
                            Next.Text = Lang.NextButton_Text;
                            CurrentAssistentPage = AssistentPage.LicenseActivation;
                            step_03b_LicenseActivation.Visible = true;

                            step_03_LicenseFile.Visible = false;
                            // The file route passes Guid.Empty in the number slot, and null
                            // because no contact details were collected.
                            step_03b_LicenseActivation.SaveLicenseFile(Guid.Empty, step_03_LicenseFile.FileName, null);
                            // On error the wizard stays on the LicenseActivation page. The error
                            // image and message are set on step_04_Final, which stays hidden until
                            // the next Next click shows it.
                            if (step_03b_LicenseActivation.ErrorOccured)
                            {
                                WasSuccessfull = false;
                                Back.Enabled = true;
                                Cancel.Enabled = true;
                                Next.Enabled = true;
                                step_04_Final.StatusImage = Resources.certificate_delete1;
                                step_04_Final.ShowMessage(Lang.Assistent_GetLicenseFile_Process_Error);
                            }
                            else
                            {
                                // On success the LicenseActivation page is skipped: the Final page
                                // is shown at once, and Back and Cancel are locked so the result
                                // cannot be undone.
                                WasSuccessfull = true;
                                step_04_Final.ShowMessage(Lang.Assistent_GetLicenseFile_Process_Ok);
                                CurrentAssistentPage = AssistentPage.Final;
                                Back.Enabled = false;
                                Cancel.Enabled = false;
                                Next.Enabled = true;
                                Next.Text = Lang.CloseButton_Text;
                                step_04_Final.StatusImage = Resources.certificate_ok1;
                                step_04_Final.Visible = true;
                                step_03b_LicenseActivation.Visible = false;
                            }
                        }
                        break;
                    }
                case AssistentPage.LicenseNumber:
                    {
                        // Unlike the file route, this route goes to contact details whenever
                        // AppEvaluationTime is present, without checking IsUserKnown.
                        if (LicenseRuntime.ClockSource.GetLicenseValues().ContainsKey(LicenseManager.AppEvaluationTime))
                        {
                            Back.Enabled = true;
                            Next.Enabled = true;
                            Next.Text = Lang.FinishButton_Text;
                            step_03a_KontactDetails.Visible = true;
                            step_03_LicenseNo.Visible = false;
                            CurrentAssistentPage = AssistentPage.ContactDetails;
                        }
                        else
                        {
                            Back.Enabled = false;
                            Next.Enabled = false;
                            Next.Text = Lang.NextButton_Text;
                            CurrentAssistentPage = AssistentPage.LicenseActivation;
                            step_03b_LicenseActivation.Visible = true;
                            step_03_LicenseNo.Visible = false;

                            // The number route passes the entered number and string.Empty as the
                            // file name, the reverse of the file route.
                            step_03b_LicenseActivation.SaveLicenseFile(step_03_LicenseNo.LicenseNo, string.Empty, null);
                            if (step_03b_LicenseActivation.ErrorOccured)
                            {
                                WasSuccessfull = false;
                                Back.Enabled = true;
                                Cancel.Enabled = true;
                                Next.Enabled = true;
                                step_04_Final.StatusImage = Resources.certificate_delete1;
                                step_04_Final.ShowMessage(Lang.Assistent_GetLicenseFile_Process_Error);
                            }
                            else
                            {
                                WasSuccessfull = true;
                                step_04_Final.ShowMessage(Lang.Assistent_GetLicenseFile_Process_Ok);
                                CurrentAssistentPage = AssistentPage.Final;
                                Back.Enabled = false;
                                Cancel.Enabled = false;
                                Next.Enabled = true;
                                Next.Text = Lang.CloseButton_Text;
                                step_04_Final.StatusImage = Resources.certificate_ok1;
                                step_04_Final.Visible = true;
                                step_03b_LicenseActivation.Visible = false;
                            }
                        }
                        break;
                    }
                // Here Next acts as the Finish button. Activation runs with the contact-details
                // control as the third argument, using whichever input the mode step selected.
                case AssistentPage.ContactDetails:
                    {
                        Back.Enabled = false;
                        Cancel.Enabled = true;
                        Next.Enabled = false;
                        Next.Text = Lang.NextButton_Text;
                        CurrentAssistentPage = AssistentPage.LicenseActivation;
                        step_03b_LicenseActivation.Visible = true;
                        step_03a_KontactDetails.Visible = false;

                        switch (step_02_Mode.AssistentType)
                        {
                            case AssistentType.LicenseFile:
                                {
                                    step_03b_LicenseActivation.SaveLicenseFile(Guid.Empty, step_03_LicenseFile.FileName, step_03a_KontactDetails);
                                    break;
                                }
                            case AssistentType.LicenseNumber:
                                {
                                    step_03b_LicenseActivation.SaveLicenseFile(step_03_LicenseNo.LicenseNo, string.Empty, step_03a_KontactDetails);
                                    break;
                                }
                        }

                        // Same error and success handling as the direct activation paths above, so
                        // a change to one should be made in all three.
                        if (step_03b_LicenseActivation.ErrorOccured)
                        {
                            WasSuccessfull = false;
                            Back.Enabled = true;
                            Cancel.Enabled = true;
                            Next.Enabled = true;
                            step_04_Final.StatusImage = Resources.certificate_delete1;
                            step_04_Final.ShowMessage(Lang.Assistent_GetLicenseFile_Process_Error);
                        }
                        else
                        {
                            WasSuccessfull = true;
                            step_04_Final.ShowMessage(Lang.Assistent_GetLicenseFile_Process_Ok);
                            CurrentAssistentPage = AssistentPage.Final;
                            Back.Enabled = false;
                            Cancel.Enabled = false;
                            Next.Enabled = true;
                            Next.Text = Lang.CloseButton_Text;
                            step_04_Final.StatusImage = Resources.certificate_ok1;
                            step_04_Final.Visible = true;
                            step_03b_LicenseActivation.Visible = false;
                        }
                        break;
                    }
                // Reached only after a failed activation, because success already moves to Final.
                // The final page shows the error image and message set earlier, and Back keeps the
                // state it had.
                case AssistentPage.LicenseActivation:
                    {
                        CurrentAssistentPage = AssistentPage.Final;
                        Cancel.Enabled = false;
                        Next.Enabled = true;
                        Next.Text = Lang.CloseButton_Text;
                        step_04_Final.Visible = true;
                        step_03b_LicenseActivation.Visible = false;
                        break;
                    }
                // The restart happens before the DialogResult is set. When the form is shown
                // modally, assigning DialogResult closes it, so this click ends the wizard.
                case AssistentPage.Final:
                    {
                        if (step_04_Final.Restart)
                        {
                            Process p = new Process();
                            p.StartInfo.UseShellExecute = false;
                            // Any "file:\" prefix is removed from the stored executable value so
                            // that the rest can be started directly with UseShellExecute set to
                            // false.
                            p.StartInfo.FileName = LicenseManager.GetValue(LicenseManager.AppExecutable).Replace(@"file:\", string.Empty);
                            p.Start();
                        }

                        // An error followed by Next through the LicenseActivation case arrives
                        // here with WasSuccessfull false, so the caller receives Abort rather than
                        // Cancel.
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
        }

        /// <summary>
        /// Steps send a bool to enable or disable Next and a string to replace its caption. Any
        /// other payload type is ignored. For example, a step raising true after valid input
        /// enables Next.
        /// </summary>
        private void DataChanged(object sender, AssistentEventArgs e)
        {
            if (e.EventData.GetType() == typeof(bool))
            {
                Next.Enabled = (bool)e.EventData;
            }
            if (e.EventData.GetType() == typeof(string))
            {
                Next.Text = (string)e.EventData;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-created step controls. Only one of them is meant to be visible at a time, and
        /// the click handlers switch their Visible flags.
        /// </summary>
        private IContainer components;
        private Step_02_Mode step_02_Mode;
        private Step_03_LicenseFile step_03_LicenseFile;
        private Step_03_LicenseNo step_03_LicenseNo;
        private Step_04_Final step_04_Final;
        private Step_03a_KontactDetails step_03a_KontactDetails;
        private Step_01_Welcome step_01_Welcome;
        private Step_03b_LicenseActivation step_03b_LicenseActivation;

        /// <summary>
        /// Creates the step controls, applies the localized layout and text from resources, and
        /// adds them to the form. Each SetChildIndex(…, 0) moves a control to the front, so the
        /// last call leaves panel3 frontmost with step_02_Mode directly behind it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Assistent));
            this.step_02_Mode = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_02_Mode();
            this.step_03_LicenseFile = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_03_LicenseFile();
            this.step_03_LicenseNo = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_03_LicenseNo();
            this.step_04_Final = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_04_Final();
            this.step_03a_KontactDetails = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_03a_KontactDetails();
            this.step_01_Welcome = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_01_Welcome();
            this.step_03b_LicenseActivation = new NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile.Step_03b_LicenseActivation();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            // 
            // pictureBoxHeader
            // 
            resources.ApplyResources(this.pictureBoxHeader, "pictureBoxHeader");
            // 
            // step_02_Mode
            // 
            resources.ApplyResources(this.step_02_Mode, "step_02_Mode");
            this.step_02_Mode.Name = "step_02_Mode";
            // 
            // step_03_LicenseFile
            // 
            resources.ApplyResources(this.step_03_LicenseFile, "step_03_LicenseFile");
            this.step_03_LicenseFile.Name = "step_03_LicenseFile";
            // 
            // step_03_LicenseNo
            // 
            resources.ApplyResources(this.step_03_LicenseNo, "step_03_LicenseNo");
            this.step_03_LicenseNo.Name = "step_03_LicenseNo";
            // 
            // step_04_Final
            // 
            resources.ApplyResources(this.step_04_Final, "step_04_Final");
            this.step_04_Final.Name = "step_04_Final";
            this.step_04_Final.StatusImage = ((System.Drawing.Image)(resources.GetObject("step_04_Final.StatusImage")));
            // 
            // step_03a_KontactDetails
            // 
            resources.ApplyResources(this.step_03a_KontactDetails, "step_03a_KontactDetails");
            this.step_03a_KontactDetails.Name = "step_03a_KontactDetails";
            // 
            // step_01_Welcome
            // 
            resources.ApplyResources(this.step_01_Welcome, "step_01_Welcome");
            this.step_01_Welcome.Name = "step_01_Welcome";
            // 
            // step_03b_LicenseActivation
            // 
            resources.ApplyResources(this.step_03b_LicenseActivation, "step_03b_LicenseActivation");
            this.step_03b_LicenseActivation.Name = "step_03b_LicenseActivation";
            // 
            // Assistent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.step_02_Mode);
            this.Controls.Add(this.step_03a_KontactDetails);
            this.Controls.Add(this.step_04_Final);
            this.Controls.Add(this.step_03_LicenseNo);
            this.Controls.Add(this.step_01_Welcome);
            this.Controls.Add(this.step_03b_LicenseActivation);
            this.Controls.Add(this.step_03_LicenseFile);
            this.Name = "Assistent";
            this.Controls.SetChildIndex(this.step_03_LicenseFile, 0);
            this.Controls.SetChildIndex(this.step_03b_LicenseActivation, 0);
            this.Controls.SetChildIndex(this.step_01_Welcome, 0);
            this.Controls.SetChildIndex(this.step_03_LicenseNo, 0);
            this.Controls.SetChildIndex(this.step_04_Final, 0);
            this.Controls.SetChildIndex(this.step_03a_KontactDetails, 0);
            this.Controls.SetChildIndex(this.step_02_Mode, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion //Windows Form Designer generated code
    }
}
