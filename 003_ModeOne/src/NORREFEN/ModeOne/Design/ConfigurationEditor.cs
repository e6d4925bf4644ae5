/*
 * A Windows Forms dialog for editing ModeOne settings. The constructor checks the ModeOneManager
 * right, builds the controls, loads the configuration, prepares a table for output messages and
 * subscribes to the main module's DataExchange delegate. The OK, apply, export and load buttons
 * save changed settings, and most of them then send command strings such as COMMAND_SAVE,
 * COMMAND_RELEASE or COMMAND_RESET back through that same delegate. The browse handlers load
 * picked files into preview boxes. Closing asks before discarding changes and then removes the
 * subscription.
 */
using System;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using NORREFEN.ModeOne.Data;
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Design.Language;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
namespace NORREFEN.ModeOne.Design
{
    public partial class ConfigurationEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set in the constructor once the right check passes; the save, apply, load and closing
        /// handlers use its DataExchange delegate.
        /// </summary>
        private IModeOneMain modeOneMain;
        /// <summary>
        /// Stays null until BrowseIcon loads a picked .ico file; its bitmap form feeds baseIconBox.
        /// </summary>
        private Icon baseIcon = null;
        /// <summary>
        /// Set by BrowseLogoImage to the image just shown in baseImageBox; a cancelled dialog
        /// leaves the previous value in place.
        /// </summary>
        private Image baseImage = null;
        private byte[] styleFile = null;
        private Label headerLabel;
        private System.Windows.Forms.PictureBox titlePicture;
        private System.Windows.Forms.PictureBox baseIconBox;
        private System.Windows.Forms.PictureBox infoImageBox;
        private System.Windows.Forms.PictureBox baseImageBox;
        private System.Windows.Forms.Label captionLabel;
        private System.Windows.Forms.PictureBox helpPicture;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label subtitleLabel;
        private System.Windows.Forms.PictureBox aboutPicture;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.OpenFileDialog openDialog;
        private System.Windows.Forms.SaveFileDialog saveDialog;
        private System.Windows.Forms.Button exportButton;


        private UltraGrid dataGrid;
        private PictureBox backgroundImageBox;
        private PictureBox sidebarPreview;
        private System.Windows.Forms.PictureBox animationImageBox;
        private PictureBox statusPicture;
        private Label statusLabel;
        private PictureBox infoPicture;
        private Panel contentPanel;
		private UltraTabControl tabControl;
		private UltraTabSharedControlsPage sharedPage;
		private UltraTabPageControl generalTabPage;
		private UltraGroupBox generalGroup;
		private UltraTabPageControl advancedTabPage;
		private UltraTabPageControl displayTabPage;
		private UltraGroupBox optionsGroup;
		private UltraButton browseButton;
		private UltraGroupBox pathGroup;
		private UltraTextEditor titleEditor;
		private UltraTextEditor subTitleEditor;
		private UltraButton okButton;
		private UltraButton cancelButton;
		private UltraButton applyButton;
		private UltraGroupBox displayGroup;
		private UltraCheckEditor allowAutoLogOnCheck;
		private UltraCheckEditor autoSaveCheck;
		private UltraGroupBox advancedGroup;
		private UltraCheckEditor useDatabaseCheck;
		private UltraTextEditor databasePasswordEditor;
		private UltraTextEditor databaseUserNameEditor;
		private Label nameLabel;
		private Label valueLabel;
		private UltraCheckEditor sqlAuthCheck;
		private UltraTextEditor catalogEditor;
		private UltraTextEditor databaseServerEditor;
		private Label unitLabel;
		private Label hintLabel;
		private UltraGroupBox historyGroup;
		private Label messageLabel;
		private PictureBox notePicture;
		private UltraGroupBox progressGroup;
		private UltraButton runButton;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar;
		private UltraNumericEditor animationLeftEditor;
		private Label minimumLabel;
		private Label maximumLabel;
		private UltraPanel settingsPanel;
		private UltraNumericEditor animationTopEditor;
		private UltraNumericEditor animationWidthEditor;
		private Label intervalLabel;
		private PictureBox alertPicture;
		private UltraButton refreshButton;
		private UltraButton resetButton;
		private UltraButton previewButton;
		private UltraButton importButton;
		private UltraPanel checksPanel;
		private UltraCheckEditor clearBackgroundCheck;
		private UltraPanel optionsPanel;
		private UltraCheckEditor clearInfoImageCheck;
		private UltraCheckEditor clearBaseImageCheck;
		private UltraCheckEditor clearStyleCheck;
		private UltraCheckEditor clearSplashCheck;
		private UltraCheckEditor backupCheck;
		private UltraCheckEditor clearSplashImageCheck;
		private UltraButton clearButton;
		private UltraButton testButton;
		private UltraButton browseSplashButton;
        private UltraPanel buttonPanel;
        private UltraButton browseBaseButton;
        private UltraPanel footerPanel;
        private UltraToolbarsManager toolbarsManager;
        private UltraToolbarsDockArea topDockArea;
        private UltraToolbarsDockArea leftDockArea;
        private UltraToolbarsDockArea rightDockArea;
        private UltraToolbarsDockArea bottomDockArea;
        private UltraCheckEditor allowUpdatesCheck;
        private Label colorLabel;
        private Label opacityLabel;
        private Label sizeLabel;
        private UltraColorPicker colorPicker;
        private UltraNumericEditor licenseInfoTopEditor;
        private UltraNumericEditor licenseInfoLeftEditor;
        private UltraCheckEditor autoInstallUpdatesCheck;

        /// <summary>
        /// Backing store for the output-message grid: BindGrid makes it the grid's data source and
        /// LoadData clears its rows before each run. It starts without columns, and the constructor
        /// adds them.
        /// </summary>
        System.Data.DataTable logTable = new DataTable( "OutputMessages" );

		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components = null;

		public ConfigurationEditor(IModeOneMain mainModule)
		{
			// Without the ModeOneManager right the user gets a warning and the form closes before
			// InitializeComponent runs, so no controls are created and modeOneMain is never
			// assigned.
			if(!CurrentUser.HasRight("ModeOneManager"))
			{
				NORREFEN.Helper.GUI.CustomMessageBox.Show( WindowType.Warning, HeaderImage.Exclamation, Lang.ErrorMissingRight, String.Empty, false, false );
				this.Close();
				return;
			}
			
			//
			// Required for Windows Form Designer support
			//
            // GUI-Design
            InitializeComponent();

			LoadConfiguration();


			// Grid for Output messages
			try
			{				
                // With the invariant culture, the table's string comparisons and sorting do not
                // depend on the user's regional settings.
                logTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                // Type holds an EventLogEntryType such as Error, Warning or Information, while
                // Timestamp is typed object and accepts any value.
                logTable.Columns.Add( "Type", typeof( System.Diagnostics.EventLogEntryType ) );
				logTable.Columns.Add( "Timestamp", typeof( object ) );
				logTable.Columns.Add( "Message", typeof( String ) );
				// The grid's layout (OnGridLayoutInitialized) names its columns through hidden strings;
				// under the accessor stand-in each is a name of its own, so the table holds them too.
				logTable.Columns.Add( Module.ap<string>( 151957923u ), typeof( object ) );
				logTable.Columns.Add( Module.aq<string>( 1300491014u ), typeof( object ) );
				logTable.Columns.Add( Module.aq<string>( 1379166236u ), typeof( object ) );
			}
			catch(DataException ex)
			{
                // Adding a column whose name already exists throws DuplicateNameException, which
                // derives from DataException. In that case the full exception text is shown and
                // the form closes.
                NORREFEN.Helper.GUI.CustomMessageBox.Show(WindowType.Warning, HeaderImage.Exclamation, "Error initializing grid", ex.ToString(), true, false);
				this.Close();
			}

			// Kommunikation mit System
			modeOneMain = mainModule;
			// The subscription comes after the table's columns are in place, so incoming messages
			// can be written to the table. HandleFormClosing removes it again.
			modeOneMain.DataExchange += new EventHandler<ModeOneDataEventArgs>( this.ModeOneMessages );
		}

		/// <summary>
		/// The handler is removed with a new delegate. This works because delegates for the same
		/// method on the same instance compare equal.
		/// </summary>
		private void HandleFormClosing( object sender, FormClosingEventArgs e)
		{
			// When the configuration has changed, answering No cancels the close and keeps the
			// subscription. Any other answer lets the form close.
			bool changed = IsConfigurationChanged();
			if(changed)
			{
				DialogResult result = NORREFEN.Helper.GUI.CustomMessageBox.Show( WindowType.Question, HeaderImage.Question, Lang.QuestionDiscard , string.Empty, false, false );

				if(result == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
			}

			// Message-Output entfernen
			modeOneMain.DataExchange -= new EventHandler<ModeOneDataEventArgs>( this.ModeOneMessages );
		}

		/// <summary>
		/// Once the table is bound, rows added to logTable later show up in the grid through data
		/// binding.
		/// </summary>
		private void BindGrid( object sender, System.EventArgs e)
		{
			// UltraGrid data assign
			dataGrid.DataSource = logTable;
		}

        private void CloseClick( object sender, System.EventArgs e )
        {
			this.Close();
        }

        /// <summary>
        /// Saves only when the settings differ, then always calls SaveConfiguration with an empty
        /// path. Afterwards it sends COMMAND_SAVE if any target is attached, and the form stays
        /// open.
        /// </summary>
        private void SaveAndNotify( object sender, System.EventArgs e )
        {
            if( IsConfigurationChanged() == true )
                SaveConfiguration();

            SaveConfiguration( string.Empty );

            // The null check skips the command when nothing is attached, instead of throwing
            // NullReferenceException.
            if( modeOneMain.DataExchange != null )
                modeOneMain.DataExchange( this, new ModeOneDataEventArgs( "COMMAND_SAVE" ) );
        }

		/// <summary>
		/// Runs the same save sequence as SaveAndNotify, but sends COMMAND_RELEASE and then closes.
		/// HandleFormClosing runs next, and whether it asks about discarding depends on
		/// IsConfigurationChanged after the saves.
		/// </summary>
		private void ApplyAndClose( object sender, System.EventArgs e)
		{			
			// Save settings after change
            if( IsConfigurationChanged() )
                SaveConfiguration();

            SaveConfiguration( string.Empty );

            if( modeOneMain.DataExchange != null )
                modeOneMain.DataExchange( this, new ModeOneDataEventArgs( "COMMAND_RELEASE" ) );
			this.Close();
		}

		private void BrowseLogoImage( object sender, System.EventArgs e)
		{
            // Get Logo
            openDialog.Filter = "Bitmap (*.bmp)|*.bmp";
            bool accepted = openDialog.ShowDialog()==DialogResult.OK; // Abbruch möglich
			if(accepted)
			{				
			    // Image.FromFile keeps the file locked while the image exists. It throws
			    // OutOfMemoryException when the file is not a valid image format.
			    baseImageBox.Image = System.Drawing.Image.FromFile(openDialog.FileName);
			}
			else
				return;

			// Reached only after OK, because Cancel returns first and leaves baseImage as it was.
			this.baseImage = baseImageBox.Image;
		}

		private void BrowseBannerImage( object sender, System.EventArgs e)
		{
            // Get Image
            openDialog.Filter = "Bitmap (*.bmp)|*.bmp";
            bool accepted = openDialog.ShowDialog()==DialogResult.OK; // Abbruch möglich
			if(accepted)
			{				
			    // Only the preview box changes; no field records the chosen banner image.
			    backgroundImageBox.Image = System.Drawing.Image.FromFile(openDialog.FileName);
			}
		}


		private void BrowseIcon( object sender, System.EventArgs e)
		{
            // Get Icon
            openDialog.Filter = "Icon (*.ico)|*.ico";
            bool accepted = openDialog.ShowDialog()==DialogResult.OK; // Abbruch möglich
			if(accepted)
			{				
				// The Icon keeps every size stored in the .ico file. The preview below shows only
				// its ToBitmap rendering.
				this.baseIcon = new System.Drawing.Icon(openDialog.FileName);
			}
			else
				return;

			baseIconBox.Image = baseIcon.ToBitmap();
		}

		private void BrowseSplashImage( object sender, System.EventArgs e)
		{
            // Get Image
            this.openDialog.Filter = "Bitmap (*.bmp)|*.bmp";
            bool accepted = openDialog.ShowDialog()==DialogResult.OK; // Abbruch möglich
			if(accepted)
			{				
			    infoImageBox.Image = System.Drawing.Image.FromFile(openDialog.FileName);
			}
		}

		private void BrowseSidebarImage( object sender, System.EventArgs e)
		{
            // Get Image
            openDialog.Filter = "Bitmap (*.bmp)|*.bmp";

            bool accepted = openDialog.ShowDialog()==DialogResult.OK; // Abbruch möglich

			if(accepted)
			{
                sidebarPreview.Image = System.Drawing.Image.FromFile(openDialog.FileName); 
			}

		}

        private void BrowseFooterImage( object sender , System.EventArgs e )
        {
            // Get Image
            this.openDialog.Filter = "Icon (*.ico)|*.ico";
            bool accepted = openDialog.ShowDialog()==DialogResult.OK; // Abbruch möglich
            if(accepted)
            {				
                animationImageBox.Image = System.Drawing.Image.FromFile(openDialog.FileName);
            }
        }


		private void ExportConfiguration( object sender, System.EventArgs e)
		{
            // Set filter for file extension
            this.saveDialog.Filter = "JSON Text Files (*.json)|*.json";

            // Cancelling the dialog or an empty FileName stops the export.
            if( saveDialog.ShowDialog() != DialogResult.OK )
                return;

			// Even after OK, an empty FileName stops the export before anything is written.
			if(string.IsNullOrEmpty(saveDialog.FileName))
				return;

            // Writes to the chosen path first, then calls SaveConfiguration without arguments.
            SaveConfiguration( saveDialog.FileName );
			SaveConfiguration();
		}

		private void LoadData( object sender, System.EventArgs e)
		{
			// The bar starts at 0 of 0 and becomes visible. If no DataExchange target is attached,
			// it stays visible at zero after the early return.
			progressBar.Value = 0;
			progressBar.Maximum = 0;
		    progressBar.Visible = true;

			// reset table
			logTable.Rows.Clear();

			// saving proceed
			if(IsConfigurationChanged())
				SaveConfiguration();

			// notify main module
            bool connected = (modeOneMain.DataExchange != null);
			if(!connected)
				return;

            // Sent in this order: first a reset, then "COMMAND_RELEASE." with a trailing dot,
            // which is a different string from the COMMAND_RELEASE that ApplyAndClose sends.
            modeOneMain.DataExchange( this, new ModeOneDataEventArgs( "COMMAND_RESET" ) );
            modeOneMain.DataExchange( this, new ModeOneDataEventArgs( "COMMAND_RELEASE" + "." ) );
		}

		/// <summary>
		/// runButton needs both the ModeOneRun right and the database option. The SQL-auth check,
		/// catalog editor and server editor follow the database option alone, and unchecking that
		/// option also hides the progress bar.
		/// </summary>
		private void UpdateControlStates( object sender, System.EventArgs e)
		{
			// Button enable and disable
			if(CurrentUser.HasRight("ModeOneRun"))
			{
                runButton.Enabled = useDatabaseCheck.Checked;
			}
			else
			{
                runButton.Enabled = false;
			}

            sqlAuthCheck.Enabled = useDatabaseCheck.Checked;
            catalogEditor.Enabled = useDatabaseCheck.Checked;
            databaseServerEditor.Enabled = useDatabaseCheck.Checked;

            if( useDatabaseCheck.Checked == false )
                progressBar.Visible = false;

            // Chained at the end so the credential editors follow the database option even when
            // only that option changed.
            UpdateEditorStates( sender, e );
		}

        private void UpdateEditorStates( object sender, System.EventArgs e )
        {
            // The non-short-circuit & on two bools gives the same result as && here. User name and
            // password are editable only when both SQL authentication and the database option are
            // checked: with the database option on and SQL authentication off, both stay disabled.
            databaseUserNameEditor.Enabled = sqlAuthCheck.Checked & useDatabaseCheck.Checked;
            databasePasswordEditor.Enabled = sqlAuthCheck.Checked & useDatabaseCheck.Checked;
        }
	}
}
