/*
 * Runs a three-stage license check (web service connection, server date, license validity) on a
 * BackgroundWorker and shows the result of each stage in a dialog. The worker sends integer
 * progress codes 0 to 10, and backgroundWorker_ProgressChanged turns each code into label text and
 * icons. The stages run in a fixed order, and the worker returns at the first failure, so a later
 * stage runs only after the earlier ones succeed. The cancel button and the worker share the
 * form's DialogResult: Abort ends the retry loops, and code 5 sets OK and closes the form. A
 * hidden dialog that reaches an error is brought back by MakeVisible.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.Helper.Intern;
using NORREFEN.ULM.Licensing.Language;
using NORREFEN.ULM.Licensing.Classes;
using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
using NORREFEN.ULM.Licensing.Controls;
using System.Security.Cryptography;
using System.IO;


namespace NORREFEN.ULM.Licensing.Forms.Progress_ValidateLicense
    {
    /// <summary>
    /// Formular für das Progress an sich
    /// </summary>
    public class Progress : Form
        {
        /// <summary>
        /// Komponenten
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelCalendar;
        private System.Windows.Forms.PictureBox pictureBoxCalendar;
        private System.Windows.Forms.Label labelConnection;
        private System.Windows.Forms.PictureBox pictureBoxConnection;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelValidate;
        private System.Windows.Forms.PictureBox pictureBoxValidate;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        /// <summary>
        /// Waiting animations, one per stage, all using the same strip image; the worker shows each
        /// one while its stage is running.
        /// </summary>
        private Animation pictureBoxConnectionWaiting;
        private Animation pictureBoxCalendarWaiting;
        private Animation pictureBoxValidateWaiting;

        /// <summary>
        /// Lizenznummer
        /// </summary>
        private Guid LicenseNo = Guid.Empty;
        /// <summary>
        /// zu merkende Position x
        /// </summary>
        private int PosX;
        /// <summary>
        /// zu merkende Position y
        /// </summary>
        private int PosY;
        /// <summary>
        /// merken, ob nach Proxy gefragt werden soll
        /// </summary>
        private bool AskForProxy;

        /// <summary>
        /// Dispose von Komponenten
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
            {
            // Only the container built for designer components is disposed here; the controls are
            // disposed through base.Dispose.
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Initialisierung der Steuerelemente
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.labelCalendar = new System.Windows.Forms.Label();
            this.labelConnection = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelValidate = new System.Windows.Forms.Label();
            this.pictureBoxValidate = new System.Windows.Forms.PictureBox();
            this.pictureBoxCalendar = new System.Windows.Forms.PictureBox();
            this.pictureBoxConnection = new System.Windows.Forms.PictureBox();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.pictureBoxConnectionWaiting = new Animation();
            this.pictureBoxCalendarWaiting = new Animation();
            this.pictureBoxValidateWaiting = new Animation();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCalendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCalendar
            // 
            resources.ApplyResources(this.labelCalendar, "labelCalendar");
            this.labelCalendar.Name = "labelCalendar";
            // 
            // labelConnection
            // 
            resources.ApplyResources(this.labelConnection, "labelConnection");
            this.labelConnection.Name = "labelConnection";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.panel4.Name = "panel4";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelValidate
            // 
            resources.ApplyResources(this.labelValidate, "labelValidate");
            this.labelValidate.Name = "labelValidate";
            // 
            // pictureBoxValidate
            // 
            this.pictureBoxValidate.Image = Properties.Resources.certificate;
            resources.ApplyResources(this.pictureBoxValidate, "pictureBoxValidate");
            this.pictureBoxValidate.Name = "pictureBoxValidate";
            this.pictureBoxValidate.TabStop = false;
            // 
            // pictureBoxCalendar
            // 
            this.pictureBoxCalendar.Image = Properties.Resources.calendar;
            resources.ApplyResources(this.pictureBoxCalendar, "pictureBoxCalendar");
            this.pictureBoxCalendar.Name = "pictureBoxCalendar";
            this.pictureBoxCalendar.TabStop = false;
            // 
            // pictureBoxConnection
            // 
            this.pictureBoxConnection.Image = Properties.Resources.server;
            resources.ApplyResources(this.pictureBoxConnection, "pictureBoxConnection");
            this.pictureBoxConnection.Name = "pictureBoxConnection";
            this.pictureBoxConnection.TabStop = false;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // pictureBoxConnectionWaiting
            // 
            this.pictureBoxConnectionWaiting.Image = Properties.Resources._12_steps;
            this.pictureBoxConnectionWaiting.ImageWidth = 28;
            this.pictureBoxConnectionWaiting.Interval = 100;
            resources.ApplyResources(this.pictureBoxConnectionWaiting, "pictureBoxConnectionWaiting");
            this.pictureBoxConnectionWaiting.Name = "pictureBoxConnectionWaiting";
            // 
            // pictureBoxCalendarWaiting
            // 
            this.pictureBoxCalendarWaiting.Image = Properties.Resources._12_steps;
            this.pictureBoxCalendarWaiting.ImageWidth = 28;
            this.pictureBoxCalendarWaiting.Interval = 100;
            resources.ApplyResources(this.pictureBoxCalendarWaiting, "pictureBoxCalendarWaiting");
            this.pictureBoxCalendarWaiting.Name = "pictureBoxCalendarWaiting";
            // 
            // pictureBoxValidateWaiting
            // 
            this.pictureBoxValidateWaiting.Image = Properties.Resources._12_steps;
            this.pictureBoxValidateWaiting.ImageWidth = 28;
            this.pictureBoxValidateWaiting.Interval = 100;
            resources.ApplyResources(this.pictureBoxValidateWaiting, "pictureBoxValidateWaiting");
            this.pictureBoxValidateWaiting.Name = "pictureBoxValidateWaiting";
            // 
            // Progress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.pictureBoxValidateWaiting);
            this.Controls.Add(this.pictureBoxCalendarWaiting);
            this.Controls.Add(this.pictureBoxConnectionWaiting);
            this.Controls.Add(this.labelValidate);
            this.Controls.Add(this.pictureBoxValidate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.labelCalendar);
            this.Controls.Add(this.pictureBoxCalendar);
            this.Controls.Add(this.labelConnection);
            this.Controls.Add(this.pictureBoxConnection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Progress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCalendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).EndInit();
            this.ResumeLayout(false);
            }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="licenseNo">Lizenznummer</param>
        /// <param name="askForProxy">true=nach Proxy fragen, falsch = nicht nach Proxy fragen</param>
        public Progress(Guid licenseNo, bool askForProxy)
            {
            // Controls must exist before the icon and title below are applied to the form.
            InitializeComponent();

            // merken für weitere Verwendung
            this.LicenseNo = licenseNo;
            // Passed to every connection test, so the choice is fixed for the lifetime of this
            // dialog.
            this.AskForProxy = askForProxy;

            // ggf. Application Icon setzen
            try
                {
                // The icon is looked for next to the executable, with the extension swapped, so
                // "app.exe" leads to "app.ico". If there is no executable setting or no such file,
                // the form keeps ShowIcon false.
                if ((!String.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.AppExecutable))) && (System.IO.File.Exists(System.IO.Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), "ico"))))
                    {
                    // Any failure while loading the icon is swallowed by the empty catch, so a
                    // damaged icon file never stops the dialog from opening.
                    this.Icon = new System.Drawing.Icon(System.IO.Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), "ico"));
                    this.ShowIcon = true;
                    }
                }
            catch { }

            // ggf. Application Title setzen
            try
                {
                // An empty or missing name leaves the designer title unchanged.
                String AppName = LicenseManager.GetValue(LicenseManager.AppName);
                if (!String.IsNullOrEmpty(AppName))
                    {
                    // Prefixes the resource title, so AppName "Demo" and title "Check" give "Demo
                    // - Check".
                    this.Text = String.Format("{0} - {1}", AppName, this.Text);
                    }
                }
            catch { }
            }



        #region Form Events
        #region Vor dem Laden
        /// <summary>
        /// Vor dem Laden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Progress_Load(object sender, EventArgs e)
            {
            // merken für weitere Verwendung
            this.PosX = this.Left;
            // The position is stored before the form may be moved off-screen, so that MakeVisible
            // can restore it later.
            this.PosY = this.Top;

            // Formular normal anzeigen oder unsichtbar machen
            if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (false).ToString().ToUpperInvariant())
                {
                // außerhalb des sichtbaren Bereichs der Bildschirms
                this.Location = new System.Drawing.Point(-2000, -2000);
                }

            // Arbeiten im "Hintergrund" starten
            backgroundWorker.RunWorkerAsync();
            }
        #endregion


        #region backgroundWorker_DoWork
        /// <summary>
        /// Prüfungen durchführen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
            {
            // i counts the dots added to the connection label; it resets after ten so that the
            // text does not grow without limit.
            int i = 0;
            // j counts failed connection attempts in total and is never reset, so it bounds the
            // whole connection loop.
            int j = 0;

            // alle anderen Komponenten prüfen
            backgroundWorker.ReportProgress(00);
            // All animations start hidden; each is switched on only when its stage is actually
            // waiting.
            pictureBoxConnectionWaiting.Visible = false;
            pictureBoxCalendarWaiting.Visible = false;
            pictureBoxValidateWaiting.Visible = false;

            // WebService-Connection testen
            while (!(LicenseManagerWebService.TestWebServiceConnection(LicenseManager.GetValue(LicenseManager.licensingserviceFranchise), AskForProxy)))
                {
                // Each loop pass is one failed connection test; the test is called again in the
                // loop condition on every pass.
                pictureBoxConnectionWaiting.Visible = true;
                // Abort is set only by buttonCancel_Click; returning here reports nothing further,
                // so the labels keep their last state.
                if (this.DialogResult == DialogResult.Abort)
                    { return; }

                // With i running from 0 to 9, code 1 appends "..." ten times. On the eleventh pass
                // code 0 resets the label, so the text cycles through at most thirty dots.
                if (i++ < 10)
                    {
                    // Anzeige Animation
                    backgroundWorker.ReportProgress(1);
                    }
                else
                    {
                    // Code 0 restores the original wait text, and i starts a new cycle of ten.
                    backgroundWorker.ReportProgress(0);
                    i = 0;
                    }

                // ist Authentication an?
                if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                    {
                    // CANCELED
                    backgroundWorker.ReportProgress(8);
                    // Leaving the loop on a cancelled or rejected credential dialog hands over to
                    // the same check after the loop, which returns.
                    break;
                    }
                else if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                    {
                    // ERROR_INVALID_ACCOUNT_NAME
                    backgroundWorker.ReportProgress(9);
                    break;
                    }

                // Hide ist aus gesetzt?
                if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                    {
                    // Waits only when the dialog is shown, so that each attempt stays visible. A
                    // hidden dialog retries without waiting.
                    System.Threading.Thread.Sleep(1000); // wegen Anzeige der Anzeige
                    }

                // nach 30 Wiederholungen abbrechen
                if (j++ == 30)
                    {
                    // j++ == 30 is true on the 31st failed pass, which ends the loop with error
                    // code 7 instead of retrying forever.
                    pictureBoxConnectionWaiting.Visible = false;
                    // Anzeige error
                    backgroundWorker.ReportProgress(7);
                    return;
                    }
                }
            // Reached either after a successful test or after a break; the credential checks below
            // tell the two apart.
            pictureBoxConnectionWaiting.Visible = false;

            // ist Authentication an?
            if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_CANCELLED)
                {
                // CANCELED
                backgroundWorker.ReportProgress(8);
                // Returning here keeps the date and license stages from running when the
                // credential dialog was cancelled.
                return;
                }
            else if (LicenseManagerWebService.RetValAuthenticationDialog == LicenseManagerWebService.CredUIReturnCodes.ERROR_INVALID_ACCOUNT_NAME)
                {
                // ERROR_INVALID_ACCOUNT_NAME
                backgroundWorker.ReportProgress(9);
                return;
                }

            // Code 2 marks the connection as good and reveals the calendar row, which was hidden
            // until now.
            backgroundWorker.ReportProgress(02); // WebService laeuft
            // Unlike the connection loop, the date loop has no retry limit. It ends only when
            // CheckDate succeeds or the user aborts.
            pictureBoxCalendarWaiting.Visible = true;

            // Server-Datum überprüfen
            while (!(LicenseManagerWebService.CheckDate(LicenseManager.GetValue(LicenseManager.servertime), DateTime.UtcNow.Date)))
                {
                // letzte chance, um das Programm abzubrechen
                if (this.DialogResult == DialogResult.Abort)
                    { return; }

                // Hide ist aus gesetzt?
                if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (false).ToString().ToUpperInvariant())
                    {
                    // When the dialog is hidden, a wrong date closes the form instead of waiting
                    // for the user.
                    this.Close();
                    }

                // Code 3 updates the calendar label and, if the dialog is meant to be shown, calls
                // MakeVisible.
                backgroundWorker.ReportProgress(03); // Datum stimmt nicht
                // Two seconds pass between date checks, so that the server is not queried in a
                // tight loop.
                System.Threading.Thread.Sleep(2000); // irgendwie muss es ja weitergehen
                }
            // Code 4 reveals the validation row, which was hidden until now.
            pictureBoxCalendarWaiting.Visible = false;
            backgroundWorker.ReportProgress(04); // Datum stimmt

            // Lizenz prüfen
            LicenseState al;
            // Every failure in this block ends in the catch below, including a missing license
            // file, a failed decryption and a badly formed evaluation record. All of them are
            // reported as code 6.
            try
                {
                pictureBoxValidateWaiting.Visible = true;
                // The whole file is read with code page 1252, the same code page that is passed to
                // the decryption.
                string s = File.ReadAllText(LicenseManager.LicenseFilePath, System.Text.Encoding.GetEncoding(1252));

                // Standardbelegung
                al = LicenseState.InvalidLicense;


                // ist eine Evaluationslizenz vorhanden?
                if (s.StartsWith(LicenseManager.AppEvaluationTime))
                    {
                    // Evaluationszeit prüfen

                    Cryptography ac = new Cryptography(LicenseManager.GetSecureValue(LicenseManager.AppKeyPublic), 1, 24);
                    try
                        {
                        // The decrypted text takes the place of s; the Cryptography object is
                        // disposed in finally, even when decryption throws.
                        s = ac.TripleDESDecryptString(s, 1252, false, false);
                        }
                    finally
                        {
                        if (ac != null)
                            {
                            ((IDisposable)ac).Dispose();
                            }
                        }

                    // The decrypted record is split on '|'. If it has no second field, the index 1
                    // below throws, and the catch reports code 6.
                    string aj = s.Split('|')[0];
                    string ak = s.Split('|')[1];

                    // The first field must parse as a Guid and the second as an Int32, or the
                    // resulting exception is caught below. The number goes to WorkTheLicenseNo as
                    // its sixth argument.
                    al = LicenseManager.WorkTheLicenseNo(new Guid(aj), null, null, false, true, Convert.ToInt32(ak), true, false);
                    }
                else if (LicenseManager.AppLicenseType.Contains(LicenseManager.LicenseTypeLeasing))
                    {
                    // Leasinglizenz
                    al = LicenseManager.WorkTheLicenseNo(this.LicenseNo, null, null, true, true, 0, true, false);
                    }
                else
                    {
                    // normale Lizenz prüfen
                    al = LicenseManager.HasValidLicense(String.Empty, null, null, false, true);
                    }

                // Only these three states count as failures. Any other returned state lets the
                // code go on to the server update.
                switch (al)
                    {
                    case LicenseState.InvalidEvaluationTime:
                    case LicenseState.InvalidExpirationDate:
                    case LicenseState.InvalidLicense:
                        throw new Exception(LicenseManager.TranslateState(al, false));
                    }
                }
            catch (Exception e2)
                {
                // The exception travels to the UI thread as UserState, where case 6 reads its
                // message.
                pictureBoxValidateWaiting.Visible = false;
                // Fehler bei der Prüfung der Lizenz
                backgroundWorker.ReportProgress(06, e2);
                return;
                }

            // Lizenz am Server aktualiseren
            try
                {
                // Runs only after the local check has passed. The day count passed is one less
                // than AlertBeforeExpirationDays, so a value of 14 passes 13. Any exception is
                // shown as code 10.
                LicenseManager.WorkTheLicenseNo(this.LicenseNo, null, null, true, false, LicenseManager.AlertBeforeExpirationDays - 1, true, false);
                pictureBoxValidateWaiting.Visible = false;
                // Bei der Lizenzüberprüfung keine Fehler gefunden, alles OK
                backgroundWorker.ReportProgress(05);
                }
            catch (Exception e2)
                {
                // A failed server update still leaves the form open, with the exception message
                // shown as the validation text.
                pictureBoxValidateWaiting.Visible = false;
                // Fehler bei der Prüfung der Lizenz
                backgroundWorker.ReportProgress(10, e2);
                }

            }
        #endregion
        #region backgroundWorker_ProgressChanged
        /// <summary>
        /// Anzeige Prüfungsergebnisse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
            // Filled only by codes 6 and 10, which carry an exception in UserState.
            Exception e2 = null;

            // Runs on the thread that started the worker, so all label and image changes in this
            // switch happen on the form's own thread.
            switch (e.ProgressPercentage)
                {
                case 00: // warte Webservice
                    this.labelConnection.Text = Lang.WEBSERVICE_WAIT;
                    break;
                case 01: // warte Webservice
                    // Appends to the existing text, so the label grows until code 0 resets it.
                    this.labelConnection.Text += "...";
                    break;
                case 02: // WebService läuft
                    this.labelConnection.Text = Lang.WEBSERVICE_OK;
                    // Every success code swaps the stage icon for its _ok image, and every error
                    // code swaps it for its _delete image.
                    this.pictureBoxConnection.Image = Properties.Resources.server_ok;
                    this.labelCalendar.Text = Lang.WEBSERVICE_DATE_WAIT;
                    this.labelCalendar.Visible = true;
                    this.pictureBoxCalendar.Visible = true;
                    break;
                case 03: // Falsches Datum
                    this.labelCalendar.Text = Lang.WEBSERVICE_DATE_ERROR;

                    // Anzeige, dass was nicht stimmt
                    if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                        { MakeVisible(); }
                    break;
                case 04: // Datum stimmt
                    this.labelCalendar.Text = Lang.WEBSERVICE_DATE_OK;
                    this.pictureBoxCalendar.Image = Properties.Resources.calendar;
                    this.labelValidate.Text = Lang.WEBSERVICE_VALIDATE_WAIT;
                    this.labelValidate.Visible = true;
                    this.pictureBoxValidate.Visible = true;
                    break;

                case 05: // Bei der Lizenzüberprüfung keine Fehler gefunden, alles OK
                    this.labelValidate.Text = Lang.WEBSERVICE_VALIDATE_OK;
                    this.pictureBoxValidate.Image = Properties.Resources.certificate_ok;
                    // Setting DialogResult to OK is the only success result this form produces.
                    // Close then ends the dialog.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;

                case 06: // Fehler bei der Prüfung der Lizenz
                    e2 = (Exception)e.UserState;
                    this.pictureBoxValidate.Image = Properties.Resources.certificate_delete;
                    // The message is compared exactly. Only the text "EXPIRED" selects the second
                    // error text and changes LicenseManager.CurrentState.
                    if (e2.Message == "EXPIRED")
                        {
                        // This is the only place where the form writes back to the shared license
                        // state.
                        LicenseManager.CurrentState = LicenseState.InvalidLicense;
                        this.labelValidate.Text = Lang.WEBSERVICE_VALIDATE_ERROR2;
                        }
                    else
                        {
                        this.labelValidate.Text = Lang.WEBSERVICE_VALIDATE_ERROR1 + "\n" + e2.Message;
                        }

                    // Anzeige, dass was nicht stimmt
                    if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                        { MakeVisible(); }
                    break;

                case 07: // WebService Error 
                    this.labelConnection.Text = Lang.WEBSERVICE_ERROR;
                    this.pictureBoxConnection.Image = Properties.Resources.server_delete;

                    // Anzeige, dass was nicht stimmt
                    if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                        { MakeVisible(); }
                    break;
                case 08: // break gedrückt
                    this.labelConnection.Text = Lang.WEBSERVICE_CANCELD;
                    this.pictureBoxConnection.Image = Properties.Resources.server_delete;

                    // Anzeige, dass was nicht stimmt
                    if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                        { MakeVisible(); }
                    break;

                case 09: // Credentials empty
                    this.labelConnection.Text = Lang.WEBSERVICE_AUTHENTICATION;
                    this.pictureBoxConnection.Image = Properties.Resources.server_delete;

                    // Anzeige, dass was nicht stimmt
                    if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                        { MakeVisible(); }
                    break;

                case 10: // Fehler bei der Prüfung der Lizenz am Server (aktualisieren hat nicht geklappt)
                    e2 = (Exception)e.UserState;
                    this.pictureBoxValidate.Image = Properties.Resources.certificate_delete;
                    // Shows only the exception message, without the ERROR1 prefix used by code 6.
                    this.labelValidate.Text = e2.Message;

                    // Anzeige, dass was nicht stimmt
                    if (LicenseManager.GetValue(LicenseManager.ShowProgressDialog).ToUpperInvariant() == (true).ToString().ToUpperInvariant())
                        { MakeVisible(); }
                    break;
                }
            // Pumps pending window messages, so the new text and images are drawn at once, even
            // while further reports follow quickly.
            Application.DoEvents();
            }
        #endregion

        #region buttonCancel_Click
        /// <summary>
        /// neues Login? Abbruch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
            {
            // Abort tells the worker's retry loops to return on their next pass, because they read
            // DialogResult between attempts.
            this.DialogResult = DialogResult.Abort;
            this.Close();
            }
        #endregion
        #endregion

        #region void MakeVisible()
        /// <summary>
        /// diesen Thread über Semaphore sichtbar machen
        /// </summary>
        private void MakeVisible()
            {
            // Undoes the off-screen move from Progress_Load by restoring the position saved there.
            this.Location = new System.Drawing.Point(PosX, PosY);
            // The semaphore is named after the AppKeyPrivate value and starts with a count of
            // zero. Any other handle with the same name shares its count.
            Semaphore semaphore = new Semaphore(0, Int32.MaxValue, LicenseManager.GetValue(LicenseManager.AppKeyPrivate));
            // Raises the shared count by one, which lets a single waiter on that name continue.
            semaphore.Release();
            semaphore = null;
            }
        #endregion





        }
    }
