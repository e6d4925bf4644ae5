/*
 * Shows a wizard page that collects optional contact details, checks them as they are typed and
 * can send them to a web service. Ticking the check box enables the input fields. Every text box
 * change, country selection and check change runs InputChanged, which sets a warning or check icon
 * per field and raises DataChanged with a completeness flag. Each time the page becomes visible
 * the fields are cleared and the caption is recomputed from the evaluation count.
 * SaveContactDetails stores the data when called, and UseInOtherContext forces the box on, hides
 * it and shifts the layout once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using NORREFEN.ULM.Licensing.Classes;
using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
using NORREFEN.ULM.Licensing.Properties;
using NORREFEN.ULM.Licensing.Language;

namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    /// <summary>
    /// Zeigt hilfe fuer die Registrierung an
    /// </summary>
    internal class Step_03a_KontactDetails : UserControl
    {
        /// <summary>
        /// Raised only by InputChanged, always with a null sender; the argument is false only while
        /// the box is ticked and name, address or a valid email is missing.
        /// </summary>
        public event EventHandler<AssistentEventArgs> DataChanged;

        /// <summary>
        /// Case-insensitive pattern: a local part that starts and ends alphanumeric, an @, one or
        /// more dot-terminated domain labels, then a top-level part of 2 to 9 letters.
        /// </summary>
        private Regex EmailRegex = new Regex(@"^([0-9a-zA-Z]([-_\\.\\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Set on the first UseInOtherContext call so that the control shift is applied at most
        /// once, even if the method is called again.
        /// </summary>
        private bool ChangedControlsPosition = false;

        //Designervariablen
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region Designervariablen

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox textBoxPhone;
        private System.Windows.Forms.Label labelPhone;
        private System.Windows.Forms.Label labelCountryCode;
        /// <summary>
        /// These fields are internal rather than private, so other code in the assembly can read or
        /// set the entered values directly.
        /// </summary>
        internal System.Windows.Forms.TextBox textBoxCity;
        private System.Windows.Forms.Label labelCity;
        internal System.Windows.Forms.TextBox textBoxZip;
        private System.Windows.Forms.Label labelZip;
        internal System.Windows.Forms.TextBox textBoxAdress2;
        private System.Windows.Forms.Label labelAddress2;
        internal System.Windows.Forms.TextBox textBoxAdress;
        private System.Windows.Forms.Label labelAddress;
        internal System.Windows.Forms.TextBox textBoxName2;
        private System.Windows.Forms.Label labelName2;
        internal System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.CheckBox checkBoxEnterContactDetails;
        /// <summary>
        /// The status icons next to the fields; InputChanged switches their image between the
        /// warning and check resources and toggles their visibility.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxCaption;
        private System.Windows.Forms.PictureBox pictureBoxName;
        private System.Windows.Forms.PictureBox pictureBoxEmail;
        private System.Windows.Forms.PictureBox pictureBoxAddress;
        /// <summary>
        /// The designer sets DropDownList style, so its Text is either empty or one of the resource
        /// entries loaded in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxCountryCode;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.PictureBox pictureBoxZip;
        private System.Windows.Forms.PictureBox pictureBoxCity;
        private System.Windows.Forms.PictureBox pictureBoxCountryCode;
        #endregion

        //Konstruktor/Destruktor
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region Konstruktor/Destruktor

        /// <summary>
        /// Constructor
        /// </summary>
        public Step_03a_KontactDetails()
        {
            //
            // This call is required by the Windows.Forms Form Designer.
            //
            InitializeComponent();
            // Must run after InitializeComponent because it writes to labelCaption, which exists
            // only once the designer code has created it.
            ShowInformation();
        }

        /// <summary>
        /// Benutzte Ressourcen bereinigen
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are released by
            // base.Dispose through the Controls collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        //Ereignisroutinen
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region Ereignisroutinen

        /// <summary>
        /// Check-Box:  Anfrage registrieren
        /// </summary>
        private void checkBoxEnterContactDetails_CheckedChanged(object sender, EventArgs e)
        {
            // Every label and input follows the check box, so unticked means nothing can be typed
            // and SaveContactDetails returns without sending.
            labelName.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxName.Enabled = checkBoxEnterContactDetails.Checked;

            labelName2.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxName2.Enabled = checkBoxEnterContactDetails.Checked;

            labelAddress.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxAdress.Enabled = checkBoxEnterContactDetails.Checked;

            labelAddress2.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxAdress2.Enabled = checkBoxEnterContactDetails.Checked;

            labelZip.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxZip.Enabled = checkBoxEnterContactDetails.Checked;

            labelCity.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxCity.Enabled = checkBoxEnterContactDetails.Checked;

            labelCountryCode.Enabled = checkBoxEnterContactDetails.Checked;
            comboBoxCountryCode.Enabled = checkBoxEnterContactDetails.Checked;

            labelPhone.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxPhone.Enabled = checkBoxEnterContactDetails.Checked;

            labelEmail.Enabled = checkBoxEnterContactDetails.Checked;
            textBoxEmail.Enabled = checkBoxEnterContactDetails.Checked;

            // Only two icons are toggled here, but InputChanged, called right below, sets all six
            // icons visible or hidden anyway.
            pictureBoxName.Visible = checkBoxEnterContactDetails.Checked;
            pictureBoxEmail.Visible = checkBoxEnterContactDetails.Checked;

            // Revalidates at once so that DataChanged reflects the new check state without waiting
            // for a keystroke.
            InputChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        /// EreignisRoutine wenn sich eine Eingabe ändert
        /// </summary>
        private void InputChanged(object sender, EventArgs e)
        {
            // Starts true; it ends false either when the box is unticked or when all required
            // input is present, and the event receives its negation.
            Boolean Valid = true;

            if (checkBoxEnterContactDetails.Checked)
            {
                // Every icon is reset to warning first and then upgraded per field, so clearing a
                // field turns its icon back to warning.
                pictureBoxName.Image = Resources.warning;
                pictureBoxAddress.Image = Resources.warning;
                pictureBoxEmail.Image = Resources.warning;
                pictureBoxCity.Image = Resources.warning;
                pictureBoxCountryCode.Image = Resources.warning;
                pictureBoxZip.Image = Resources.warning;

                if (!String.IsNullOrEmpty(textBoxName.Text.Trim()))
                {
                    pictureBoxName.Image = Resources.check;
                }

                if (!String.IsNullOrEmpty(textBoxAdress.Text.Trim()))
                {
                    pictureBoxAddress.Image = Resources.check;
                }

                if (!String.IsNullOrEmpty(textBoxCity.Text.Trim()))
                {
                    pictureBoxCity.Image = Resources.check;
                }

                if (!String.IsNullOrEmpty(textBoxZip.Text.Trim()))
                {
                    pictureBoxZip.Image = Resources.check;
                }

                if (!String.IsNullOrEmpty(comboBoxCountryCode.Text.Trim()))
                {
                    pictureBoxCountryCode.Image = Resources.check;
                }

                if ((!String.IsNullOrEmpty(textBoxEmail.Text.Trim())) &&
                    (EmailRegex.IsMatch(textBoxEmail.Text)) &&
                    (textBoxEmail.Text.Length - textBoxEmail.Text.LastIndexOf('.') > 2))
                {
                    pictureBoxEmail.Image = Resources.check;
                }

                // Only a lower-case ä is replaced. Assigning Text raises TextChanged again, so
                // InputChanged runs once more with the replaced text before this call continues.
                if (textBoxEmail.Text.Contains(@"ä"))
                {
                    // Assigning Text moves the caret, so its position is saved first and then put
                    // back one place earlier, or at 0 when it was at the start.
                    var TextInsertPosition = textBoxEmail.SelectionStart;

                    textBoxEmail.Text = textBoxEmail.Text.Replace(@"ä", @"ae");
                    textBoxEmail.SelectionStart = (TextInsertPosition > 0) ? TextInsertPosition - 1 : 0;
                }

                // Only name, address and email decide completeness; zip, city and country only
                // affect their icons. Unlike the icon checks above, these tests do not trim, so a
                // name of spaces counts here.
                if (!String.IsNullOrEmpty(textBoxName.Text) &&
                    !String.IsNullOrEmpty(textBoxAdress.Text) &&
                    (!String.IsNullOrEmpty(textBoxEmail.Text)) &&
                    (EmailRegex.IsMatch(textBoxEmail.Text)) &&
                    (textBoxEmail.Text.Length - textBoxEmail.Text.LastIndexOf('.') > 2))
                {
                    Valid = false;
                }

                pictureBoxName.Visible = true;
                pictureBoxAddress.Visible = true;
                pictureBoxEmail.Visible = true;
                pictureBoxCity.Visible = true;
                pictureBoxCountryCode.Visible = true;
                pictureBoxZip.Visible = true;
            }
            else
            {
                pictureBoxName.Visible = false;
                pictureBoxAddress.Visible = false;
                pictureBoxEmail.Visible = false;
                pictureBoxCity.Visible = false;
                pictureBoxCountryCode.Visible = false;
                pictureBoxZip.Visible = false;

                // With the box unticked the page is treated as complete, so skipping contact
                // details does not block the wizard.
                Valid = false;
            }

            if (DataChanged != null)
            {
                // The flag passed is true when unticked or when complete, and false only when
                // ticked with missing data.
                DataChanged(null, new AssistentEventArgs(!Valid));
            }
        }

        /// <summary>
        /// Kontaktdaten in der Datenbank speichern zeitraubend
        /// </summary>
        public Boolean SaveContactDetails()
        {
            //Wenn Registrieren nicht ausgewählt, dann verlasse Routine
            //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
            if (!checkBoxEnterContactDetails.Checked)
            {
                // Nothing to send counts as success, so the caller gets true when the box is
                // unticked.
                return true;
            }

            //Speichere Customer in der Datenbank falls Webservice verfuegbar                         
            //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
            Boolean Result = false;

            // Ten positional arguments for the stored procedure, in the order filled below.
            Object[] Parameters = new Object[10];

            // The hardware id is sent with every dot and dash removed.
            Parameters[0] = LicenseManager.GetValue(LicenseManager.HardwareIdV2).Replace(@".", String.Empty).Replace(@"-", String.Empty);
            Parameters[1] = textBoxName.Text;
            Parameters[2] = textBoxName2.Text;
            Parameters[3] = textBoxAdress.Text;
            Parameters[4] = textBoxAdress2.Text;
            Parameters[5] = textBoxZip.Text;
            Parameters[6] = textBoxCity.Text;
            // Keeps only the first two characters of the chosen entry; with no selection an empty
            // string is sent.
            Parameters[7] = comboBoxCountryCode.Text.Length > 0 ? comboBoxCountryCode.Text.Substring(0, 2) : String.Empty;
            Parameters[8] = textBoxPhone.Text;
            Parameters[9] = textBoxEmail.Text;

            try
            {
                // The procedure runs only when the connection test succeeds; otherwise Result
                // stays false.
                if (LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue("2CC855F5950060132EB53492B551BAEF"), true))
                {
                    LicenseManagerWebService.RunStoredProcedure(LicenseManager.GetValue("FCA8FB25DF072BDA3D0639C9DF802E8E"), "usp_SaveCustomer", Parameters);

                    // The value is stored and true is returned only after RunStoredProcedure
                    // returns without throwing.
                    LicenseManager.SetValue("9723F8AB38E14042345FAE88D8E1F7D9", "1");
                    Result = true;
                }
            }
            catch
            { 
            }

            // Any exception from the test, the call or SetValue is swallowed and yields false.
            return Result;
        }

        /// <summary>
        /// Change layout to offline version 
        /// </summary>
        public void UseInOtherContext()
        {
            // Setting Checked raises CheckedChanged only when the value actually changes, so the
            // handler is also called directly to apply the enabled state in either case.
            checkBoxEnterContactDetails.Checked = true;
            checkBoxEnterContactDetails.Visible = false;

            checkBoxEnterContactDetails_CheckedChanged(null, EventArgs.Empty);

            if (ChangedControlsPosition == false)
            { 
                ChangedControlsPosition = true;

                // Header, caption icon and caption label keep their place. The country label and
                // combo move 20 pixels left, and every other control moves 20 left and 37 up.
                foreach (Control Item in Controls)
                {
                    if ((Item.Name != "labelHeader") && 
                        (Item.Name != "pictureBoxCaption") &&
                        (Item.Name != "labelCaption"))
                    {
                        if ((Item.Name == "labelCountryCode") || (Item.Name == "comboBoxCountryCode"))
                        {
                            Item.Location = new Point(Item.Location.X - 20, Item.Location.Y);
                        }
                        else
                        {
                            Item.Location = new Point(Item.Location.X - 20 , Item.Location.Y - 37);
                        }
                    }
                }
            }

            // Refreshes the caption after the layout change, as the evaluation count may have
            // changed since construction.
            ShowInformation();
        }

        /// <summary>
        /// Ereignisroutine wenn sich die Sichtbarkeit des Usercontrols geändert hat
        /// </summary>
        private void VisibilityChanged(object sender, EventArgs e)
        {
            // Runs only when the page is shown; hiding it keeps the entered values.
            if (Visible)
            {
                ShowInformation();

                // Unticking raises CheckedChanged if the box was ticked, and each cleared text box
                // raises TextChanged, so InputChanged may already run several times here.
                checkBoxEnterContactDetails.Checked = false;

                textBoxName.Text = String.Empty;
                textBoxName2.Text = String.Empty;
                textBoxAdress.Text = String.Empty;
                textBoxAdress2.Text = String.Empty;
                textBoxZip.Text = String.Empty;
                textBoxCity.Text = String.Empty;

                comboBoxCountryCode.Text = String.Empty;

                textBoxPhone.Text = String.Empty;
                textBoxEmail.Text = String.Empty;

                textBoxName.Focus();

                // The final InputChanged call runs only with a subscriber, which leaves the icons
                // untouched when nothing listens.
                if (DataChanged != null)
                {
                    InputChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Setze den Text der Informationsanzeige 
        /// </summary>
        private void ShowInformation()
        {
            // Evaluation limit used when the app instance does not supply one.
            var EvaluationtTime = 5;
            // The limit is read only when both the free license type key and the evaluation time
            // key are present.
            if (LicenseRuntime.ClockSource.AppInstance().ContainsKey(LicenseManager.LicenseTypeFree) &&
                LicenseRuntime.ClockSource.AppInstance().ContainsKey(LicenseManager.AppEvaluationTime))
            {
                EvaluationtTime = Convert.ToInt32(LicenseRuntime.ClockSource.AppInstance()[LicenseManager.AppEvaluationTime].ToString(), CultureInfo.InvariantCulture);
            }

            // A count of 0 or one beyond the limit selects the plain unregistered text.
            if (LicenseRuntime.ClockSource.GetEvaluationCount() == 0 || LicenseRuntime.ClockSource.GetEvaluationCount() > EvaluationtTime)
            {
                labelCaption.Text = Lang.AUTOMODE_UnRegisteredUser2a;
            }
            else
            {
                // On the last day of the limit a fixed suffix text is inserted.
                if (LicenseRuntime.ClockSource.GetEvaluationCount() == EvaluationtTime)
                {
                    labelCaption.Text = String.Format(CultureInfo.InvariantCulture, Lang.AUTOMODE_UnRegisteredUser1a, Lang.AUTOMODE_UnRegisteredUser1_2);
                }
                else
                {
                    // Otherwise the remaining count is limit minus (count minus 1): with limit 5
                    // and count 2 this gives 4.
                    labelCaption.Text = String.Format(CultureInfo.InvariantCulture, Lang.AUTOMODE_UnRegisteredUser1a, 
                                                String.Format(CultureInfo.InvariantCulture, Lang.AUTOMODE_UnRegisteredUser1_1, EvaluationtTime - (LicenseRuntime.ClockSource.GetEvaluationCount() - 1)));
                }
            }
        }
        #endregion

        //Code vom Designer
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++


        

        #region Vom Windows-Formular-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Step_03a_KontactDetails));
            this.labelCaption = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.labelPhone = new System.Windows.Forms.Label();
            this.labelCountryCode = new System.Windows.Forms.Label();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.labelCity = new System.Windows.Forms.Label();
            this.textBoxZip = new System.Windows.Forms.TextBox();
            this.labelZip = new System.Windows.Forms.Label();
            this.textBoxAdress2 = new System.Windows.Forms.TextBox();
            this.labelAddress2 = new System.Windows.Forms.Label();
            this.textBoxAdress = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.textBoxName2 = new System.Windows.Forms.TextBox();
            this.labelName2 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.checkBoxEnterContactDetails = new System.Windows.Forms.CheckBox();
            this.comboBoxCountryCode = new System.Windows.Forms.ComboBox();
            this.pictureBoxCaption = new System.Windows.Forms.PictureBox();
            this.pictureBoxName = new System.Windows.Forms.PictureBox();
            this.pictureBoxEmail = new System.Windows.Forms.PictureBox();
            this.pictureBoxAddress = new System.Windows.Forms.PictureBox();
            this.labelHeader = new System.Windows.Forms.Label();
            this.pictureBoxZip = new System.Windows.Forms.PictureBox();
            this.pictureBoxCity = new System.Windows.Forms.PictureBox();
            this.pictureBoxCountryCode = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCountryCode)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // textBoxEmail
            // 
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelEmail
            // 
            resources.ApplyResources(this.labelEmail, "labelEmail");
            this.labelEmail.Name = "labelEmail";
            // 
            // textBoxPhone
            // 
            resources.ApplyResources(this.textBoxPhone, "textBoxPhone");
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelPhone
            // 
            resources.ApplyResources(this.labelPhone, "labelPhone");
            this.labelPhone.Name = "labelPhone";
            // 
            // labelCountryCode
            // 
            resources.ApplyResources(this.labelCountryCode, "labelCountryCode");
            this.labelCountryCode.Name = "labelCountryCode";
            // 
            // textBoxCity
            // 
            resources.ApplyResources(this.textBoxCity, "textBoxCity");
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelCity
            // 
            resources.ApplyResources(this.labelCity, "labelCity");
            this.labelCity.Name = "labelCity";
            // 
            // textBoxZip
            // 
            resources.ApplyResources(this.textBoxZip, "textBoxZip");
            this.textBoxZip.Name = "textBoxZip";
            this.textBoxZip.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelZip
            // 
            resources.ApplyResources(this.labelZip, "labelZip");
            this.labelZip.Name = "labelZip";
            // 
            // textBoxAdress2
            // 
            resources.ApplyResources(this.textBoxAdress2, "textBoxAdress2");
            this.textBoxAdress2.Name = "textBoxAdress2";
            this.textBoxAdress2.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelAddress2
            // 
            resources.ApplyResources(this.labelAddress2, "labelAddress2");
            this.labelAddress2.Name = "labelAddress2";
            // 
            // textBoxAdress
            // 
            resources.ApplyResources(this.textBoxAdress, "textBoxAdress");
            this.textBoxAdress.Name = "textBoxAdress";
            this.textBoxAdress.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelAddress
            // 
            resources.ApplyResources(this.labelAddress, "labelAddress");
            this.labelAddress.Name = "labelAddress";
            // 
            // textBoxName2
            // 
            resources.ApplyResources(this.textBoxName2, "textBoxName2");
            this.textBoxName2.Name = "textBoxName2";
            this.textBoxName2.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelName2
            // 
            resources.ApplyResources(this.labelName2, "labelName2");
            this.labelName2.Name = "labelName2";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.InputChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // checkBoxEnterContactDetails
            // 
            resources.ApplyResources(this.checkBoxEnterContactDetails, "checkBoxEnterContactDetails");
            this.checkBoxEnterContactDetails.Name = "checkBoxEnterContactDetails";
            this.checkBoxEnterContactDetails.UseVisualStyleBackColor = true;
            this.checkBoxEnterContactDetails.CheckedChanged += new System.EventHandler(this.checkBoxEnterContactDetails_CheckedChanged);
            // 
            // comboBoxCountryCode
            // 
            this.comboBoxCountryCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxCountryCode, "comboBoxCountryCode");
            this.comboBoxCountryCode.FormattingEnabled = true;
            this.comboBoxCountryCode.Items.AddRange(new object[] {
            resources.GetString("comboBoxCountryCode.Items"),
            resources.GetString("comboBoxCountryCode.Items1"),
            resources.GetString("comboBoxCountryCode.Items2"),
            resources.GetString("comboBoxCountryCode.Items3"),
            resources.GetString("comboBoxCountryCode.Items4"),
            resources.GetString("comboBoxCountryCode.Items5"),
            resources.GetString("comboBoxCountryCode.Items6"),
            resources.GetString("comboBoxCountryCode.Items7"),
            resources.GetString("comboBoxCountryCode.Items8"),
            resources.GetString("comboBoxCountryCode.Items9"),
            resources.GetString("comboBoxCountryCode.Items10"),
            resources.GetString("comboBoxCountryCode.Items11"),
            resources.GetString("comboBoxCountryCode.Items12"),
            resources.GetString("comboBoxCountryCode.Items13"),
            resources.GetString("comboBoxCountryCode.Items14"),
            resources.GetString("comboBoxCountryCode.Items15"),
            resources.GetString("comboBoxCountryCode.Items16"),
            resources.GetString("comboBoxCountryCode.Items17"),
            resources.GetString("comboBoxCountryCode.Items18"),
            resources.GetString("comboBoxCountryCode.Items19"),
            resources.GetString("comboBoxCountryCode.Items20"),
            resources.GetString("comboBoxCountryCode.Items21"),
            resources.GetString("comboBoxCountryCode.Items22"),
            resources.GetString("comboBoxCountryCode.Items23"),
            resources.GetString("comboBoxCountryCode.Items24"),
            resources.GetString("comboBoxCountryCode.Items25"),
            resources.GetString("comboBoxCountryCode.Items26"),
            resources.GetString("comboBoxCountryCode.Items27"),
            resources.GetString("comboBoxCountryCode.Items28"),
            resources.GetString("comboBoxCountryCode.Items29"),
            resources.GetString("comboBoxCountryCode.Items30"),
            resources.GetString("comboBoxCountryCode.Items31"),
            resources.GetString("comboBoxCountryCode.Items32"),
            resources.GetString("comboBoxCountryCode.Items33"),
            resources.GetString("comboBoxCountryCode.Items34"),
            resources.GetString("comboBoxCountryCode.Items35"),
            resources.GetString("comboBoxCountryCode.Items36"),
            resources.GetString("comboBoxCountryCode.Items37"),
            resources.GetString("comboBoxCountryCode.Items38"),
            resources.GetString("comboBoxCountryCode.Items39"),
            resources.GetString("comboBoxCountryCode.Items40"),
            resources.GetString("comboBoxCountryCode.Items41"),
            resources.GetString("comboBoxCountryCode.Items42"),
            resources.GetString("comboBoxCountryCode.Items43"),
            resources.GetString("comboBoxCountryCode.Items44"),
            resources.GetString("comboBoxCountryCode.Items45"),
            resources.GetString("comboBoxCountryCode.Items46"),
            resources.GetString("comboBoxCountryCode.Items47"),
            resources.GetString("comboBoxCountryCode.Items48"),
            resources.GetString("comboBoxCountryCode.Items49"),
            resources.GetString("comboBoxCountryCode.Items50"),
            resources.GetString("comboBoxCountryCode.Items51"),
            resources.GetString("comboBoxCountryCode.Items52"),
            resources.GetString("comboBoxCountryCode.Items53"),
            resources.GetString("comboBoxCountryCode.Items54"),
            resources.GetString("comboBoxCountryCode.Items55"),
            resources.GetString("comboBoxCountryCode.Items56"),
            resources.GetString("comboBoxCountryCode.Items57"),
            resources.GetString("comboBoxCountryCode.Items58"),
            resources.GetString("comboBoxCountryCode.Items59"),
            resources.GetString("comboBoxCountryCode.Items60"),
            resources.GetString("comboBoxCountryCode.Items61"),
            resources.GetString("comboBoxCountryCode.Items62"),
            resources.GetString("comboBoxCountryCode.Items63"),
            resources.GetString("comboBoxCountryCode.Items64"),
            resources.GetString("comboBoxCountryCode.Items65"),
            resources.GetString("comboBoxCountryCode.Items66"),
            resources.GetString("comboBoxCountryCode.Items67"),
            resources.GetString("comboBoxCountryCode.Items68"),
            resources.GetString("comboBoxCountryCode.Items69"),
            resources.GetString("comboBoxCountryCode.Items70"),
            resources.GetString("comboBoxCountryCode.Items71"),
            resources.GetString("comboBoxCountryCode.Items72"),
            resources.GetString("comboBoxCountryCode.Items73"),
            resources.GetString("comboBoxCountryCode.Items74"),
            resources.GetString("comboBoxCountryCode.Items75"),
            resources.GetString("comboBoxCountryCode.Items76"),
            resources.GetString("comboBoxCountryCode.Items77"),
            resources.GetString("comboBoxCountryCode.Items78"),
            resources.GetString("comboBoxCountryCode.Items79"),
            resources.GetString("comboBoxCountryCode.Items80"),
            resources.GetString("comboBoxCountryCode.Items81"),
            resources.GetString("comboBoxCountryCode.Items82"),
            resources.GetString("comboBoxCountryCode.Items83"),
            resources.GetString("comboBoxCountryCode.Items84"),
            resources.GetString("comboBoxCountryCode.Items85"),
            resources.GetString("comboBoxCountryCode.Items86"),
            resources.GetString("comboBoxCountryCode.Items87"),
            resources.GetString("comboBoxCountryCode.Items88"),
            resources.GetString("comboBoxCountryCode.Items89"),
            resources.GetString("comboBoxCountryCode.Items90"),
            resources.GetString("comboBoxCountryCode.Items91"),
            resources.GetString("comboBoxCountryCode.Items92"),
            resources.GetString("comboBoxCountryCode.Items93"),
            resources.GetString("comboBoxCountryCode.Items94"),
            resources.GetString("comboBoxCountryCode.Items95"),
            resources.GetString("comboBoxCountryCode.Items96"),
            resources.GetString("comboBoxCountryCode.Items97"),
            resources.GetString("comboBoxCountryCode.Items98"),
            resources.GetString("comboBoxCountryCode.Items99"),
            resources.GetString("comboBoxCountryCode.Items100"),
            resources.GetString("comboBoxCountryCode.Items101"),
            resources.GetString("comboBoxCountryCode.Items102"),
            resources.GetString("comboBoxCountryCode.Items103"),
            resources.GetString("comboBoxCountryCode.Items104"),
            resources.GetString("comboBoxCountryCode.Items105"),
            resources.GetString("comboBoxCountryCode.Items106"),
            resources.GetString("comboBoxCountryCode.Items107"),
            resources.GetString("comboBoxCountryCode.Items108"),
            resources.GetString("comboBoxCountryCode.Items109"),
            resources.GetString("comboBoxCountryCode.Items110"),
            resources.GetString("comboBoxCountryCode.Items111"),
            resources.GetString("comboBoxCountryCode.Items112"),
            resources.GetString("comboBoxCountryCode.Items113"),
            resources.GetString("comboBoxCountryCode.Items114"),
            resources.GetString("comboBoxCountryCode.Items115"),
            resources.GetString("comboBoxCountryCode.Items116"),
            resources.GetString("comboBoxCountryCode.Items117"),
            resources.GetString("comboBoxCountryCode.Items118"),
            resources.GetString("comboBoxCountryCode.Items119"),
            resources.GetString("comboBoxCountryCode.Items120"),
            resources.GetString("comboBoxCountryCode.Items121"),
            resources.GetString("comboBoxCountryCode.Items122"),
            resources.GetString("comboBoxCountryCode.Items123"),
            resources.GetString("comboBoxCountryCode.Items124"),
            resources.GetString("comboBoxCountryCode.Items125"),
            resources.GetString("comboBoxCountryCode.Items126"),
            resources.GetString("comboBoxCountryCode.Items127"),
            resources.GetString("comboBoxCountryCode.Items128"),
            resources.GetString("comboBoxCountryCode.Items129"),
            resources.GetString("comboBoxCountryCode.Items130"),
            resources.GetString("comboBoxCountryCode.Items131"),
            resources.GetString("comboBoxCountryCode.Items132"),
            resources.GetString("comboBoxCountryCode.Items133"),
            resources.GetString("comboBoxCountryCode.Items134"),
            resources.GetString("comboBoxCountryCode.Items135"),
            resources.GetString("comboBoxCountryCode.Items136"),
            resources.GetString("comboBoxCountryCode.Items137"),
            resources.GetString("comboBoxCountryCode.Items138"),
            resources.GetString("comboBoxCountryCode.Items139"),
            resources.GetString("comboBoxCountryCode.Items140"),
            resources.GetString("comboBoxCountryCode.Items141"),
            resources.GetString("comboBoxCountryCode.Items142"),
            resources.GetString("comboBoxCountryCode.Items143"),
            resources.GetString("comboBoxCountryCode.Items144"),
            resources.GetString("comboBoxCountryCode.Items145"),
            resources.GetString("comboBoxCountryCode.Items146"),
            resources.GetString("comboBoxCountryCode.Items147"),
            resources.GetString("comboBoxCountryCode.Items148"),
            resources.GetString("comboBoxCountryCode.Items149"),
            resources.GetString("comboBoxCountryCode.Items150"),
            resources.GetString("comboBoxCountryCode.Items151"),
            resources.GetString("comboBoxCountryCode.Items152"),
            resources.GetString("comboBoxCountryCode.Items153"),
            resources.GetString("comboBoxCountryCode.Items154"),
            resources.GetString("comboBoxCountryCode.Items155"),
            resources.GetString("comboBoxCountryCode.Items156"),
            resources.GetString("comboBoxCountryCode.Items157"),
            resources.GetString("comboBoxCountryCode.Items158"),
            resources.GetString("comboBoxCountryCode.Items159"),
            resources.GetString("comboBoxCountryCode.Items160"),
            resources.GetString("comboBoxCountryCode.Items161"),
            resources.GetString("comboBoxCountryCode.Items162"),
            resources.GetString("comboBoxCountryCode.Items163"),
            resources.GetString("comboBoxCountryCode.Items164"),
            resources.GetString("comboBoxCountryCode.Items165"),
            resources.GetString("comboBoxCountryCode.Items166"),
            resources.GetString("comboBoxCountryCode.Items167"),
            resources.GetString("comboBoxCountryCode.Items168"),
            resources.GetString("comboBoxCountryCode.Items169"),
            resources.GetString("comboBoxCountryCode.Items170"),
            resources.GetString("comboBoxCountryCode.Items171"),
            resources.GetString("comboBoxCountryCode.Items172"),
            resources.GetString("comboBoxCountryCode.Items173"),
            resources.GetString("comboBoxCountryCode.Items174"),
            resources.GetString("comboBoxCountryCode.Items175"),
            resources.GetString("comboBoxCountryCode.Items176"),
            resources.GetString("comboBoxCountryCode.Items177"),
            resources.GetString("comboBoxCountryCode.Items178"),
            resources.GetString("comboBoxCountryCode.Items179"),
            resources.GetString("comboBoxCountryCode.Items180"),
            resources.GetString("comboBoxCountryCode.Items181"),
            resources.GetString("comboBoxCountryCode.Items182"),
            resources.GetString("comboBoxCountryCode.Items183"),
            resources.GetString("comboBoxCountryCode.Items184"),
            resources.GetString("comboBoxCountryCode.Items185"),
            resources.GetString("comboBoxCountryCode.Items186"),
            resources.GetString("comboBoxCountryCode.Items187"),
            resources.GetString("comboBoxCountryCode.Items188"),
            resources.GetString("comboBoxCountryCode.Items189"),
            resources.GetString("comboBoxCountryCode.Items190"),
            resources.GetString("comboBoxCountryCode.Items191"),
            resources.GetString("comboBoxCountryCode.Items192"),
            resources.GetString("comboBoxCountryCode.Items193"),
            resources.GetString("comboBoxCountryCode.Items194"),
            resources.GetString("comboBoxCountryCode.Items195"),
            resources.GetString("comboBoxCountryCode.Items196"),
            resources.GetString("comboBoxCountryCode.Items197"),
            resources.GetString("comboBoxCountryCode.Items198"),
            resources.GetString("comboBoxCountryCode.Items199"),
            resources.GetString("comboBoxCountryCode.Items200"),
            resources.GetString("comboBoxCountryCode.Items201"),
            resources.GetString("comboBoxCountryCode.Items202"),
            resources.GetString("comboBoxCountryCode.Items203"),
            resources.GetString("comboBoxCountryCode.Items204"),
            resources.GetString("comboBoxCountryCode.Items205"),
            resources.GetString("comboBoxCountryCode.Items206"),
            resources.GetString("comboBoxCountryCode.Items207"),
            resources.GetString("comboBoxCountryCode.Items208"),
            resources.GetString("comboBoxCountryCode.Items209"),
            resources.GetString("comboBoxCountryCode.Items210"),
            resources.GetString("comboBoxCountryCode.Items211"),
            resources.GetString("comboBoxCountryCode.Items212"),
            resources.GetString("comboBoxCountryCode.Items213"),
            resources.GetString("comboBoxCountryCode.Items214"),
            resources.GetString("comboBoxCountryCode.Items215"),
            resources.GetString("comboBoxCountryCode.Items216"),
            resources.GetString("comboBoxCountryCode.Items217"),
            resources.GetString("comboBoxCountryCode.Items218"),
            resources.GetString("comboBoxCountryCode.Items219"),
            resources.GetString("comboBoxCountryCode.Items220"),
            resources.GetString("comboBoxCountryCode.Items221")});
            this.comboBoxCountryCode.Name = "comboBoxCountryCode";
            this.comboBoxCountryCode.SelectedIndexChanged += new System.EventHandler(this.InputChanged);
            // 
            // pictureBoxCaption
            // 
            this.pictureBoxCaption.Image = global::NORREFEN.ULM.Licensing.Properties.Resources.user_information;
            resources.ApplyResources(this.pictureBoxCaption, "pictureBoxCaption");
            this.pictureBoxCaption.Name = "pictureBoxCaption";
            this.pictureBoxCaption.TabStop = false;
            // 
            // pictureBoxName
            // 
            resources.ApplyResources(this.pictureBoxName, "pictureBoxName");
            this.pictureBoxName.Name = "pictureBoxName";
            this.pictureBoxName.TabStop = false;
            // 
            // pictureBoxEmail
            // 
            resources.ApplyResources(this.pictureBoxEmail, "pictureBoxEmail");
            this.pictureBoxEmail.Name = "pictureBoxEmail";
            this.pictureBoxEmail.TabStop = false;
            // 
            // pictureBoxAddress
            // 
            resources.ApplyResources(this.pictureBoxAddress, "pictureBoxAddress");
            this.pictureBoxAddress.Name = "pictureBoxAddress";
            this.pictureBoxAddress.TabStop = false;
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.Name = "labelHeader";
            // 
            // pictureBoxZip
            // 
            resources.ApplyResources(this.pictureBoxZip, "pictureBoxZip");
            this.pictureBoxZip.Name = "pictureBoxZip";
            this.pictureBoxZip.TabStop = false;
            // 
            // pictureBoxCity
            // 
            resources.ApplyResources(this.pictureBoxCity, "pictureBoxCity");
            this.pictureBoxCity.Name = "pictureBoxCity";
            this.pictureBoxCity.TabStop = false;
            // 
            // pictureBoxCountryCode
            // 
            resources.ApplyResources(this.pictureBoxCountryCode, "pictureBoxCountryCode");
            this.pictureBoxCountryCode.Name = "pictureBoxCountryCode";
            this.pictureBoxCountryCode.TabStop = false;
            // 
            // Step_03a_KontactDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxCountryCode);
            this.Controls.Add(this.pictureBoxCity);
            this.Controls.Add(this.pictureBoxZip);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.comboBoxCountryCode);
            this.Controls.Add(this.pictureBoxAddress);
            this.Controls.Add(this.pictureBoxEmail);
            this.Controls.Add(this.pictureBoxName);
            this.Controls.Add(this.pictureBoxCaption);
            this.Controls.Add(this.checkBoxEnterContactDetails);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.textBoxPhone);
            this.Controls.Add(this.labelPhone);
            this.Controls.Add(this.labelCountryCode);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.textBoxZip);
            this.Controls.Add(this.labelZip);
            this.Controls.Add(this.textBoxAdress2);
            this.Controls.Add(this.labelAddress2);
            this.Controls.Add(this.textBoxAdress);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.textBoxName2);
            this.Controls.Add(this.labelName2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelCaption);
            this.Name = "Step_03a_KontactDetails";
            this.VisibleChanged += new System.EventHandler(this.VisibilityChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCountryCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
