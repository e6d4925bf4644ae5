#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

#endregion

namespace NORREFEN.ModeOne.Design
{
    public partial class ConfigurationEditor : Form
    {
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ConfigurationEditor));
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var appearance13 = new Infragistics.Win.Appearance();
            var ultraTab1 = new UltraTab();
            var ultraTab2 = new UltraTab();
            var ultraTab3 = new UltraTab();
            sharedPage = new UltraTabSharedControlsPage();
            okButton = new UltraButton();
            generalTabPage = new UltraTabPageControl();
            pathGroup = new UltraGroupBox();
            colorPicker = new UltraColorPicker();
            licenseInfoTopEditor = new UltraNumericEditor();
            licenseInfoLeftEditor = new UltraNumericEditor();
            opacityLabel = new Label();
            sizeLabel = new Label();
            colorLabel = new Label();
            testButton = new UltraButton();
            backupCheck = new UltraCheckEditor();
            clearSplashImageCheck = new UltraCheckEditor();
            animationWidthEditor = new UltraNumericEditor();
            intervalLabel = new Label();
            settingsPanel = new UltraPanel();
            animationTopEditor = new UltraNumericEditor();
            animationLeftEditor = new UltraNumericEditor();
            minimumLabel = new Label();
            maximumLabel = new Label();
            statusLabel = new Label();
            statusPicture = new PictureBox();
            animationImageBox = new PictureBox();
            sidebarPreview = new PictureBox();
            optionsGroup = new UltraGroupBox();
            clearButton = new UltraButton();
            browseSplashButton = new UltraButton();
            buttonPanel = new UltraPanel();
            browseBaseButton = new UltraButton();
            footerPanel = new UltraPanel();
            clearInfoImageCheck = new UltraCheckEditor();
            clearBaseImageCheck = new UltraCheckEditor();
            clearStyleCheck = new UltraCheckEditor();
            clearSplashCheck = new UltraCheckEditor();
            clearBackgroundCheck = new UltraCheckEditor();
            optionsPanel = new UltraPanel();
            checksPanel = new UltraPanel();
            previewButton = new UltraButton();
            importButton = new UltraButton();
            resetButton = new UltraButton();
            refreshButton = new UltraButton();
            alertPicture = new PictureBox();
            browseButton = new UltraButton();
            titlePicture = new PictureBox();
            backgroundImageBox = new PictureBox();
            baseImageBox = new PictureBox();
            headerLabel = new Label();
            infoImageBox = new PictureBox();
            baseIconBox = new PictureBox();
            generalGroup = new UltraGroupBox();
            subTitleEditor = new UltraTextEditor();
            titleEditor = new UltraTextEditor();
            helpPicture = new PictureBox();
            subtitleLabel = new Label();
            captionLabel = new Label();
            titleLabel = new Label();
            advancedTabPage = new UltraTabPageControl();
            displayGroup = new UltraGroupBox();
            autoInstallUpdatesCheck = new UltraCheckEditor();
            allowUpdatesCheck = new UltraCheckEditor();
            autoSaveCheck = new UltraCheckEditor();
            allowAutoLogOnCheck = new UltraCheckEditor();
            infoPicture = new PictureBox();
            displayTabPage = new UltraTabPageControl();
            progressGroup = new UltraGroupBox();
            dataGrid = new UltraGrid();
            historyGroup = new UltraGroupBox();
            progressBar = new UltraProgressBar();
            runButton = new UltraButton();
            messageLabel = new Label();
            notePicture = new PictureBox();
            advancedGroup = new UltraGroupBox();
            nameLabel = new Label();
            valueLabel = new Label();
            aboutPicture = new PictureBox();
            descriptionLabel = new Label();
            sqlAuthCheck = new UltraCheckEditor();
            databaseUserNameEditor = new UltraTextEditor();
            databasePasswordEditor = new UltraTextEditor();
            catalogEditor = new UltraTextEditor();
            databaseServerEditor = new UltraTextEditor();
            unitLabel = new Label();
            hintLabel = new Label();
            useDatabaseCheck = new UltraCheckEditor();
            contentPanel = new Panel();
            tabControl = new UltraTabControl();
            exportButton = new Button();
            applyButton = new UltraButton();
            cancelButton = new UltraButton();
            openDialog = new OpenFileDialog();
            saveDialog = new SaveFileDialog();
            toolbarsManager = new UltraToolbarsManager(components);
            leftDockArea = new UltraToolbarsDockArea();
            rightDockArea = new UltraToolbarsDockArea();
            bottomDockArea = new UltraToolbarsDockArea();
            topDockArea = new UltraToolbarsDockArea();
            generalTabPage.SuspendLayout();
            ((ISupportInitialize) pathGroup).BeginInit();
            pathGroup.SuspendLayout();
            ((ISupportInitialize) colorPicker).BeginInit();
            ((ISupportInitialize) licenseInfoTopEditor).BeginInit();
            ((ISupportInitialize) licenseInfoLeftEditor).BeginInit();
            buttonPanel.SuspendLayout();
            ((ISupportInitialize) backupCheck).BeginInit();
            ((ISupportInitialize) clearSplashImageCheck).BeginInit();
            ((ISupportInitialize) animationWidthEditor).BeginInit();
            settingsPanel.SuspendLayout();
            ((ISupportInitialize) animationTopEditor).BeginInit();
            ((ISupportInitialize) animationLeftEditor).BeginInit();
            ((ISupportInitialize) statusPicture).BeginInit();
            ((ISupportInitialize) animationImageBox).BeginInit();
            ((ISupportInitialize) sidebarPreview).BeginInit();
            ((ISupportInitialize) optionsGroup).BeginInit();
            optionsGroup.SuspendLayout();
            footerPanel.SuspendLayout();
            ((ISupportInitialize) clearInfoImageCheck).BeginInit();
            ((ISupportInitialize) clearBaseImageCheck).BeginInit();
            ((ISupportInitialize) clearStyleCheck).BeginInit();
            ((ISupportInitialize) clearSplashCheck).BeginInit();
            ((ISupportInitialize) clearBackgroundCheck).BeginInit();
            optionsPanel.SuspendLayout();
            checksPanel.SuspendLayout();
            ((ISupportInitialize) alertPicture).BeginInit();
            ((ISupportInitialize) titlePicture).BeginInit();
            ((ISupportInitialize) backgroundImageBox).BeginInit();
            ((ISupportInitialize) baseImageBox).BeginInit();
            ((ISupportInitialize) infoImageBox).BeginInit();
            ((ISupportInitialize) baseIconBox).BeginInit();
            ((ISupportInitialize) generalGroup).BeginInit();
            generalGroup.SuspendLayout();
            ((ISupportInitialize) subTitleEditor).BeginInit();
            ((ISupportInitialize) titleEditor).BeginInit();
            ((ISupportInitialize) helpPicture).BeginInit();
            advancedTabPage.SuspendLayout();
            ((ISupportInitialize) displayGroup).BeginInit();
            displayGroup.SuspendLayout();
            ((ISupportInitialize) autoInstallUpdatesCheck).BeginInit();
            ((ISupportInitialize) allowUpdatesCheck).BeginInit();
            ((ISupportInitialize) autoSaveCheck).BeginInit();
            ((ISupportInitialize) allowAutoLogOnCheck).BeginInit();
            ((ISupportInitialize) infoPicture).BeginInit();
            displayTabPage.SuspendLayout();
            ((ISupportInitialize) progressGroup).BeginInit();
            progressGroup.SuspendLayout();
            ((ISupportInitialize) dataGrid).BeginInit();
            ((ISupportInitialize) historyGroup).BeginInit();
            historyGroup.SuspendLayout();
            ((ISupportInitialize) notePicture).BeginInit();
            ((ISupportInitialize) advancedGroup).BeginInit();
            advancedGroup.SuspendLayout();
            ((ISupportInitialize) aboutPicture).BeginInit();
            ((ISupportInitialize) sqlAuthCheck).BeginInit();
            ((ISupportInitialize) databaseUserNameEditor).BeginInit();
            ((ISupportInitialize) databasePasswordEditor).BeginInit();
            ((ISupportInitialize) catalogEditor).BeginInit();
            ((ISupportInitialize) databaseServerEditor).BeginInit();
            ((ISupportInitialize) useDatabaseCheck).BeginInit();
            contentPanel.SuspendLayout();
            ((ISupportInitialize) tabControl).BeginInit();
            tabControl.SuspendLayout();
            ((ISupportInitialize) toolbarsManager).BeginInit();
            SuspendLayout();
            // 
            // sharedPage
            // 
            resources.ApplyResources(sharedPage, global::Module.aq<string>(3394997808u));
            sharedPage.Name = global::Module.ao<string>(3447389803u);
            // 
            // generalTabPage
            // 
            generalTabPage.Controls.Add(pathGroup);
            generalTabPage.Controls.Add(generalGroup);
            generalTabPage.Controls.Add(optionsGroup);
            resources.ApplyResources(generalTabPage, global::Module.ar<string>(2752110759u));
            generalTabPage.Name = global::Module.ar<string>(2752110759u);
            // 
            // pathGroup
            // 
            resources.ApplyResources(pathGroup, global::Module.aq<string>(320023159u));
            pathGroup.Controls.Add(colorPicker);
            pathGroup.Controls.Add(licenseInfoTopEditor);
            pathGroup.Controls.Add(licenseInfoLeftEditor);
            pathGroup.Controls.Add(opacityLabel);
            pathGroup.Controls.Add(sizeLabel);
            pathGroup.Controls.Add(colorLabel);
            pathGroup.Controls.Add(testButton);
            pathGroup.Controls.Add(clearButton);
            pathGroup.Controls.Add(browseSplashButton);
            pathGroup.Controls.Add(buttonPanel);
            pathGroup.Controls.Add(backupCheck);
            pathGroup.Controls.Add(clearSplashImageCheck);
            pathGroup.Controls.Add(animationWidthEditor);
            pathGroup.Controls.Add(intervalLabel);
            pathGroup.Controls.Add(settingsPanel);
            pathGroup.Controls.Add(animationTopEditor);
            pathGroup.Controls.Add(animationLeftEditor);
            pathGroup.Controls.Add(minimumLabel);
            pathGroup.Controls.Add(maximumLabel);
            pathGroup.Controls.Add(statusLabel);
            pathGroup.Controls.Add(statusPicture);
            pathGroup.Controls.Add(animationImageBox);
            pathGroup.Controls.Add(sidebarPreview);
            pathGroup.Name = global::Module.aq<string>(320023159u);
            // 
            // colorPicker
            // 
            resources.ApplyResources(colorPicker, global::Module.ar<string>(2895373050u));
            colorPicker.Name = global::Module.ap<string>(2733434931u);
            // 
            // licenseInfoTopEditor
            // 
            resources.ApplyResources(licenseInfoTopEditor, global::Module.ap<string>(3691129276u));
            licenseInfoTopEditor.MaxValue = 9999;
            licenseInfoTopEditor.MinValue = 0;
            licenseInfoTopEditor.Name = global::Module.ao<string>(25812280u);
            licenseInfoTopEditor.PromptChar = ' ';
            // 
            // licenseInfoLeftEditor
            // 
            resources.ApplyResources(licenseInfoLeftEditor, global::Module.ap<string>(2410750305u));
            licenseInfoLeftEditor.MaxValue = 9999;
            licenseInfoLeftEditor.MinValue = 0;
            licenseInfoLeftEditor.Name = global::Module.at<string>(2410764998u);
            licenseInfoLeftEditor.PromptChar = ' ';
            // 
            // opacityLabel
            // 
            opacityLabel.BackColor = Color.Transparent;
            resources.ApplyResources(opacityLabel, global::Module.ar<string>(658540726u));
            opacityLabel.Name = global::Module.ap<string>(1967279455u);
            // 
            // sizeLabel
            // 
            sizeLabel.BackColor = Color.Transparent;
            resources.ApplyResources(sizeLabel, global::Module.ao<string>(1358607694u));
            sizeLabel.Name = global::Module.at<string>(230094621u);
            // 
            // colorLabel
            // 
            colorLabel.BackColor = Color.Transparent;
            resources.ApplyResources(colorLabel, global::Module.ar<string>(4180167528u));
            colorLabel.Name = global::Module.at<string>(3018334550u);
            // 
            // testButton
            // 
            resources.ApplyResources(testButton, global::Module.ap<string>(3953420790u));
            testButton.Name = global::Module.ar<string>(2502543285u);
            testButton.Click += BrowseSidebarImage;
            // 
            // clearButton
            // 
            resources.ApplyResources(clearButton, global::Module.ap<string>(1261517091u));
            clearButton.Name = global::Module.at<string>(2253625056u);
            clearButton.Click += BrowseFooterImage;
            // 
            // browseSplashButton
            // 
            resources.ApplyResources(browseSplashButton, global::Module.ao<string>(2289506692u));
            browseSplashButton.Name = global::Module.aq<string>(556048825u);
            browseSplashButton.Click += OnClearSplashClick;
            // 
            // buttonPanel
            // 
            resources.ApplyResources(buttonPanel, global::Module.at<string>(1331775620u));
            buttonPanel.BorderStyle = UIElementBorderStyle.InsetSoft;
            buttonPanel.Name = global::Module.ap<string>(3439197295u);
            // 
            // backupCheck
            // 
            backupCheck.BackColor = Color.Transparent;
            backupCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(backupCheck, global::Module.ar<string>(100854692u));
            backupCheck.Name = global::Module.at<string>(1935942362u);
            backupCheck.CheckedChanged += UpdateSplashButtonState;
            // 
            // clearSplashImageCheck
            // 
            clearSplashImageCheck.BackColor = Color.Transparent;
            clearSplashImageCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(clearSplashImageCheck, global::Module.ar<string>(2289932919u));
            clearSplashImageCheck.Name = global::Module.ar<string>(2289932919u);
            clearSplashImageCheck.CheckedChanged += UpdateSplashButtonState;
            // 
            // animationWidthEditor
            // 
            resources.ApplyResources(animationWidthEditor, global::Module.at<string>(3037623361u));
            animationWidthEditor.MaxValue = 9999;
            animationWidthEditor.MinValue = 0;
            animationWidthEditor.Name = global::Module.ao<string>(1085030330u);
            animationWidthEditor.PromptChar = ' ';
            // 
            // intervalLabel
            // 
            intervalLabel.BackColor = Color.Transparent;
            resources.ApplyResources(intervalLabel, global::Module.at<string>(2655268614u));
            intervalLabel.Name = global::Module.ao<string>(1307162899u);
            // 
            // settingsPanel
            // 
            resources.ApplyResources(settingsPanel, global::Module.at<string>(1351064431u));
            settingsPanel.BorderStyle = UIElementBorderStyle.InsetSoft;
            settingsPanel.Name = global::Module.ao<string>(2502563188u);
            // 
            // animationTopEditor
            // 
            resources.ApplyResources(animationTopEditor, global::Module.at<string>(3083006603u));
            animationTopEditor.MaxValue = 9999;
            animationTopEditor.MinValue = 0;
            animationTopEditor.Name = global::Module.at<string>(3083006603u);
            animationTopEditor.PromptChar = ' ';
            // 
            // animationLeftEditor
            // 
            resources.ApplyResources(animationLeftEditor, global::Module.ar<string>(2587254490u));
            animationLeftEditor.MaxValue = 9999;
            animationLeftEditor.MinValue = 0;
            animationLeftEditor.Name = global::Module.at<string>(2700651856u);
            animationLeftEditor.PromptChar = ' ';
            // 
            // minimumLabel
            // 
            minimumLabel.BackColor = Color.Transparent;
            resources.ApplyResources(minimumLabel, global::Module.ao<string>(3348724742u));
            minimumLabel.Name = global::Module.ao<string>(3348724742u);
            // 
            // maximumLabel
            // 
            maximumLabel.BackColor = Color.Transparent;
            resources.ApplyResources(maximumLabel, global::Module.aq<string>(1530571840u));
            maximumLabel.Name = global::Module.ar<string>(267233008u);
            // 
            // statusLabel
            // 
            statusLabel.BackColor = Color.Transparent;
            resources.ApplyResources(statusLabel, global::Module.at<string>(4004856039u));
            statusLabel.Name = global::Module.ap<string>(3853353632u);
            // 
            // statusPicture
            // 
            statusPicture.BackColor = Color.Transparent;
            statusPicture.Image = Properties.Resources.flower_blue;
            resources.ApplyResources(statusPicture, global::Module.at<string>(2498128672u));
            statusPicture.Name = global::Module.at<string>(2498128672u);
            statusPicture.TabStop = false;
            // 
            // animationImageBox
            // 
            animationImageBox.BackColor = Color.Transparent;
            animationImageBox.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(animationImageBox, global::Module.ao<string>(4099859893u));
            animationImageBox.Name = global::Module.aq<string>(1346996322u);
            animationImageBox.TabStop = false;
            // 
            // sidebarPreview
            // 
            sidebarPreview.BackColor = Color.Transparent;
            sidebarPreview.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(sidebarPreview, global::Module.at<string>(2430053809u));
            sidebarPreview.Name = global::Module.ap<string>(1534168138u);
            sidebarPreview.TabStop = false;
            // 
            // generalGroup
            // 
            resources.ApplyResources(generalGroup, global::Module.ao<string>(3940673964u));
            generalGroup.Controls.Add(subTitleEditor);
            generalGroup.Controls.Add(captionLabel);
            generalGroup.Controls.Add(titleLabel);
            generalGroup.Controls.Add(helpPicture);
            generalGroup.Controls.Add(titleEditor);
            generalGroup.Controls.Add(subtitleLabel);
            generalGroup.Name = global::Module.ar<string>(2111235567u);
            // 
            // captionLabel
            // 
            captionLabel.BackColor = Color.Transparent;
            resources.ApplyResources(captionLabel, global::Module.ap<string>(334901345u));
            captionLabel.Name = global::Module.ap<string>(334901345u);
            // 
            // titleLabel
            // 
            titleLabel.BackColor = Color.Transparent;
            resources.ApplyResources(titleLabel, global::Module.ar<string>(1421084231u));
            titleLabel.Name = global::Module.ao<string>(618974388u);
            // 
            // helpPicture
            // 
            helpPicture.BackColor = Color.Transparent;
            helpPicture.Image = Properties.Resources.application4;
            resources.ApplyResources(helpPicture, global::Module.ap<string>(4115645146u));
            helpPicture.Name = global::Module.ap<string>(4115645146u);
            helpPicture.TabStop = false;
            // 
            // titleEditor
            // 
            resources.ApplyResources(titleEditor, global::Module.at<string>(2925866661u));
            titleEditor.Name = global::Module.ap<string>(3349489670u);
            // 
            // subTitleEditor
            // 
            resources.ApplyResources(subTitleEditor, global::Module.at<string>(3667884534u));
            subTitleEditor.Name = global::Module.at<string>(3667884534u);
            // 
            // subtitleLabel
            // 
            subtitleLabel.BackColor = Color.Transparent;
            resources.ApplyResources(subtitleLabel, global::Module.ao<string>(3983042686u));
            subtitleLabel.Name = global::Module.ao<string>(3983042686u);
            // 
            // optionsGroup
            // 
            resources.ApplyResources(optionsGroup, global::Module.aq<string>(1635472136u));
            optionsGroup.Controls.Add(browseBaseButton);
            optionsGroup.Controls.Add(infoImageBox);
            optionsGroup.Controls.Add(headerLabel);
            optionsGroup.Controls.Add(titlePicture);
            optionsGroup.Controls.Add(backgroundImageBox);
            optionsGroup.Controls.Add(clearBackgroundCheck);
            optionsGroup.Controls.Add(optionsPanel);
            optionsGroup.Controls.Add(importButton);
            optionsGroup.Controls.Add(resetButton);
            optionsGroup.Controls.Add(refreshButton);
            optionsGroup.Controls.Add(baseIconBox);
            optionsGroup.Controls.Add(clearBaseImageCheck);
            optionsGroup.Controls.Add(browseButton);
            optionsGroup.Controls.Add(footerPanel);
            optionsGroup.Controls.Add(clearInfoImageCheck);
            optionsGroup.Controls.Add(clearSplashCheck);
            optionsGroup.Controls.Add(alertPicture);
            optionsGroup.Controls.Add(clearStyleCheck);
            optionsGroup.Controls.Add(checksPanel);
            optionsGroup.Controls.Add(previewButton);
            optionsGroup.Controls.Add(baseImageBox);
            optionsGroup.Name = global::Module.ar<string>(1826233032u);
            // 
            // browseBaseButton
            // 
            resources.ApplyResources(browseBaseButton, global::Module.ap<string>(2239930502u));
            browseBaseButton.Name = global::Module.ar<string>(2040365445u);
            browseBaseButton.Click += OnResetClick;
            // 
            // infoImageBox
            // 
            infoImageBox.BackColor = Color.Transparent;
            infoImageBox.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(infoImageBox, global::Module.ar<string>(3514654264u));
            infoImageBox.Name = global::Module.ap<string>(93328897u);
            infoImageBox.TabStop = false;
            // 
            // headerLabel
            // 
            headerLabel.BackColor = Color.Transparent;
            resources.ApplyResources(headerLabel, global::Module.aq<string>(995930243u));
            headerLabel.Name = global::Module.ap<string>(3168310334u);
            // 
            // titlePicture
            // 
            titlePicture.BackColor = Color.Transparent;
            titlePicture.Image = Properties.Resources.component_blue;
            resources.ApplyResources(titlePicture, global::Module.aq<string>(759904577u));
            titlePicture.Name = global::Module.ap<string>(3490994960u);
            titlePicture.TabStop = false;
            // 
            // backgroundImageBox
            // 
            backgroundImageBox.BackColor = Color.Transparent;
            backgroundImageBox.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(backgroundImageBox, global::Module.ao<string>(2078875968u));
            backgroundImageBox.Name = global::Module.ap<string>(1313314756u);
            backgroundImageBox.TabStop = false;
            // 
            // clearBackgroundCheck
            // 
            clearBackgroundCheck.BackColor = Color.Transparent;
            clearBackgroundCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(clearBackgroundCheck, global::Module.aq<string>(2369774208u));
            clearBackgroundCheck.Name = global::Module.ao<string>(3486119867u);
            clearBackgroundCheck.CheckedChanged += UpdateBrowseButtonsState;
            // 
            // optionsPanel
            // 
            resources.ApplyResources(optionsPanel, global::Module.aq<string>(2238648838u));
            optionsPanel.BorderStyle = UIElementBorderStyle.InsetSoft;
            optionsPanel.Name = global::Module.ao<string>(122051569u);
            // 
            // importButton
            // 
            resources.ApplyResources(importButton, global::Module.aq<string>(2527124652u));
            importButton.Name = global::Module.ao<string>(2428114703u);
            importButton.Click += BrowseStyleFile;
            // 
            // resetButton
            // 
            resources.ApplyResources(resetButton, global::Module.ap<string>(2654086839u));
            resetButton.Name = global::Module.ar<string>(2574935454u);
            resetButton.Click += BrowseBannerImage;
            // 
            // refreshButton
            // 
            resources.ApplyResources(refreshButton, global::Module.aq<string>(2710700170u));
            refreshButton.Name = global::Module.aq<string>(2710700170u);
            refreshButton.Click += BrowseLogoImage;
            // 
            // baseIconBox
            // 
            baseIconBox.BackColor = Color.Transparent;
            baseIconBox.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(baseIconBox, global::Module.ap<string>(3541028539u));
            baseIconBox.Name = global::Module.ao<string>(354473097u);
            baseIconBox.TabStop = false;
            // 
            // clearBaseImageCheck
            // 
            resources.ApplyResources(clearBaseImageCheck, global::Module.ao<string>(1539584427u));
            clearBaseImageCheck.BackColor = Color.Transparent;
            clearBaseImageCheck.BackColorInternal = Color.Transparent;
            clearBaseImageCheck.Name = global::Module.aq<string>(2159973616u);
            clearBaseImageCheck.CheckedChanged += UpdateBrowseButtonsState;
            // 
            // browseButton
            // 
            resources.ApplyResources(browseButton, global::Module.at<string>(2274615272u));
            browseButton.Name = global::Module.aq<string>(2972950910u);
            browseButton.Click += BrowseIcon;
            // 
            // footerPanel
            // 
            resources.ApplyResources(footerPanel, global::Module.ap<string>(2300323614u));
            footerPanel.BorderStyle = UIElementBorderStyle.InsetSoft;
            footerPanel.Name = global::Module.ar<string>(3241970765u);
            // 
            // clearInfoImageCheck
            // 
            clearInfoImageCheck.BackColor = Color.Transparent;
            clearInfoImageCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(clearInfoImageCheck, global::Module.ao<string>(915555442u));
            clearInfoImageCheck.Name = global::Module.ar<string>(1695289777u);
            clearInfoImageCheck.CheckedChanged += UpdateBrowseButtonsState;
            // 
            // clearSplashCheck
            // 
            clearSplashCheck.BackColor = Color.Transparent;
            clearSplashCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(clearSplashCheck, global::Module.aq<string>(2002623172u));
            clearSplashCheck.Name = global::Module.ao<string>(1052950567u);
            clearSplashCheck.CheckedChanged += UpdateBrowseButtonsState;
            // 
            // alertPicture
            // 
            alertPicture.BackColor = Color.Transparent;
            alertPicture.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(alertPicture, global::Module.ao<string>(2914748563u));
            alertPicture.Name = global::Module.aq<string>(2684475096u);
            alertPicture.TabStop = false;
            // 
            // clearStyleCheck
            // 
            resources.ApplyResources(clearStyleCheck, global::Module.ar<string>(1564346522u));
            clearStyleCheck.BackColor = Color.Transparent;
            clearStyleCheck.BackColorInternal = Color.Transparent;
            clearStyleCheck.Name = global::Module.ao<string>(2470483425u);
            clearStyleCheck.CheckedChanged += UpdateBrowseButtonsState;
            // 
            // checksPanel
            // 
            resources.ApplyResources(checksPanel, global::Module.at<string>(2812408556u));
            checksPanel.BorderStyle = UIElementBorderStyle.InsetSoft;
            checksPanel.Name = global::Module.ap<string>(1665313895u);
            // 
            // previewButton
            // 
            resources.ApplyResources(previewButton, global::Module.aq<string>(2553349726u));
            previewButton.Name = global::Module.ar<string>(2920011122u);
            previewButton.Click += BrowseSplashImage;
            // 
            // baseImageBox
            // 
            baseImageBox.BackColor = Color.Transparent;
            baseImageBox.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(baseImageBox, global::Module.at<string>(205701595u));
            baseImageBox.Name = global::Module.aq<string>(1022155317u);
            baseImageBox.TabStop = false;
            // 
            // advancedTabPage
            // 
            advancedTabPage.Controls.Add(displayGroup);
            resources.ApplyResources(advancedTabPage, global::Module.ap<string>(597192859u));
            advancedTabPage.Name = global::Module.ao<string>(756369513u);
            // 
            // displayGroup
            // 
            resources.ApplyResources(displayGroup, global::Module.ar<string>(1635216644u));
            displayGroup.Controls.Add(autoInstallUpdatesCheck);
            displayGroup.Controls.Add(allowAutoLogOnCheck);
            displayGroup.Controls.Add(infoPicture);
            displayGroup.Controls.Add(autoSaveCheck);
            displayGroup.Controls.Add(allowUpdatesCheck);
            displayGroup.Name = global::Module.ar<string>(1635216644u);
            // 
            // autoInstallUpdatesCheck
            // 
            autoInstallUpdatesCheck.BackColor = Color.Transparent;
            autoInstallUpdatesCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(autoInstallUpdatesCheck, global::Module.ap<string>(1111416354u));
            autoInstallUpdatesCheck.Name = global::Module.ar<string>(1849349057u);
            // 
            // allowAutoLogOnCheck
            // 
            allowAutoLogOnCheck.BackColor = Color.Transparent;
            allowAutoLogOnCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(allowAutoLogOnCheck, global::Module.ap<string>(3057883643u));
            allowAutoLogOnCheck.Name = global::Module.ap<string>(3057883643u);
            // 
            // infoPicture
            // 
            infoPicture.BackColor = Color.Transparent;
            infoPicture.Image = Properties.Resources.gear1;
            resources.ApplyResources(infoPicture, global::Module.aq<string>(3378912851u));
            infoPicture.Name = global::Module.ar<string>(438320125u);
            infoPicture.TabStop = false;
            // 
            // autoSaveCheck
            // 
            autoSaveCheck.BackColor = Color.Transparent;
            autoSaveCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(autoSaveCheck, global::Module.aq<string>(1756457389u));
            autoSaveCheck.Name = global::Module.ar<string>(3479219203u);
            // 
            // allowUpdatesCheck
            // 
            allowUpdatesCheck.BackColor = Color.Transparent;
            allowUpdatesCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(allowUpdatesCheck, global::Module.ao<string>(3898305242u));
            allowUpdatesCheck.Name = global::Module.ao<string>(3898305242u);
            allowUpdatesCheck.CheckedChanged += UpdateLicenseInfoState;
            // 
            // displayTabPage
            // 
            displayTabPage.Controls.Add(advancedGroup);
            displayTabPage.Controls.Add(progressGroup);
            displayTabPage.Controls.Add(historyGroup);
            resources.ApplyResources(displayTabPage, global::Module.ao<string>(3564207010u));
            displayTabPage.Name = global::Module.at<string>(2122579545u);
            // 
            // progressGroup
            // 
            resources.ApplyResources(progressGroup, global::Module.at<string>(3606615291u));
            progressGroup.Controls.Add(dataGrid);
            progressGroup.Name = global::Module.ap<string>(1132135420u);
            // 
            // dataGrid
            // 
            resources.ApplyResources(appearance1, global::Module.aq<string>(3457588073u));
            appearance1.BackColor = Color.White;
            appearance1.BorderColor = Color.White;
            appearance1.ForeColor = Color.Black;
            dataGrid.DisplayLayout.Appearance = appearance1;
            dataGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = Color.White;
            dataGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = SystemColors.GrayText;
            dataGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            dataGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.Horizontal;
            appearance4.ForeColor = SystemColors.GrayText;
            dataGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            dataGrid.DisplayLayout.MaxColScrollRegions = 1;
            dataGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = Color.White;
            appearance5.ForeColor = SystemColors.ControlText;
            dataGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            dataGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            dataGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            dataGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            dataGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            dataGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            dataGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance6.BackColor = Color.White;
            dataGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = Color.Silver;
            appearance7.TextTrimming = TextTrimming.EllipsisCharacter;
            dataGrid.DisplayLayout.Override.CellAppearance = appearance7;
            dataGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            dataGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = SystemColors.Control;
            appearance8.BackColor2 = SystemColors.ControlDark;
            appearance8.BackGradientAlignment = GradientAlignment.Element;
            appearance8.BackGradientStyle = GradientStyle.Horizontal;
            appearance8.BorderColor = Color.White;
            dataGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            resources.ApplyResources(appearance9, global::Module.ar<string>(1723114603u));
            dataGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
            dataGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            dataGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = Color.FromArgb(255, 249, 170);
            dataGrid.DisplayLayout.Override.RowAlternateAppearance = appearance10;
            appearance11.BackColor = Color.White;
            appearance11.BorderColor = Color.Silver;
            dataGrid.DisplayLayout.Override.RowAppearance = appearance11;
            dataGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance12.BackColor = Color.Orange;
            appearance12.ForeColor = Color.Black;
            dataGrid.DisplayLayout.Override.SelectedRowAppearance = appearance12;
            dataGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            appearance13.BackColor = SystemColors.ControlLight;
            dataGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            dataGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            dataGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            resources.ApplyResources(dataGrid, global::Module.ap<string>(2029436653u));
            dataGrid.Name = global::Module.ap<string>(2029436653u);
            dataGrid.UseFlatMode = DefaultableBoolean.True;
            dataGrid.InitializeLayout += OnGridLayoutInitialized;
            dataGrid.InitializeRow += OnRowInitialized;
            dataGrid.Resize += ResizeGrid;
            // 
            // historyGroup
            // 
            resources.ApplyResources(historyGroup, global::Module.ap<string>(305586832u));
            historyGroup.Controls.Add(progressBar);
            historyGroup.Controls.Add(runButton);
            historyGroup.Controls.Add(messageLabel);
            historyGroup.Controls.Add(notePicture);
            historyGroup.Name = global::Module.ao<string>(3035204428u);
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, global::Module.at<string>(99049110u));
            progressBar.Name = global::Module.ao<string>(866536419u);
            // 
            // runButton
            // 
            resources.ApplyResources(runButton, global::Module.ao<string>(3786339579u));
            runButton.Name = global::Module.ap<string>(4086330633u);
            runButton.Click += LoadData;
            // 
            // messageLabel
            // 
            messageLabel.BackColor = Color.Transparent;
            resources.ApplyResources(messageLabel, global::Module.ar<string>(1806303761u));
            messageLabel.Name = global::Module.aq<string>(3955864479u);
            // 
            // notePicture
            // 
            notePicture.BackColor = Color.Transparent;
            notePicture.Image = Properties.Resources.data_floppy_disk;
            resources.ApplyResources(notePicture, global::Module.ao<string>(3299705719u));
            notePicture.Name = global::Module.ao<string>(3299705719u);
            notePicture.TabStop = false;
            // 
            // advancedGroup
            // 
            resources.ApplyResources(advancedGroup, global::Module.at<string>(1132655246u));
            advancedGroup.Controls.Add(catalogEditor);
            advancedGroup.Controls.Add(databaseServerEditor);
            advancedGroup.Controls.Add(nameLabel);
            advancedGroup.Controls.Add(databasePasswordEditor);
            advancedGroup.Controls.Add(valueLabel);
            advancedGroup.Controls.Add(descriptionLabel);
            advancedGroup.Controls.Add(unitLabel);
            advancedGroup.Controls.Add(hintLabel);
            advancedGroup.Controls.Add(useDatabaseCheck);
            advancedGroup.Controls.Add(databaseUserNameEditor);
            advancedGroup.Controls.Add(aboutPicture);
            advancedGroup.Controls.Add(sqlAuthCheck);
            advancedGroup.Name = global::Module.ao<string>(2241700555u);
            // 
            // catalogEditor
            // 
            resources.ApplyResources(catalogEditor, global::Module.aq<string>(2450895144u));
            catalogEditor.Name = global::Module.ao<string>(1670329251u);
            // 
            // databaseServerEditor
            // 
            resources.ApplyResources(databaseServerEditor, global::Module.ap<string>(1515213158u));
            databaseServerEditor.Name = global::Module.ar<string>(1128471461u);
            // 
            // nameLabel
            // 
            nameLabel.BackColor = Color.Transparent;
            resources.ApplyResources(nameLabel, global::Module.aq<string>(106723441u));
            nameLabel.Name = global::Module.at<string>(3920895175u);
            // 
            // databasePasswordEditor
            // 
            resources.ApplyResources(databasePasswordEditor, global::Module.ap<string>(3047524110u));
            databasePasswordEditor.Name = global::Module.ar<string>(3710379453u);
            databasePasswordEditor.PasswordChar = '*';
            // 
            // valueLabel
            // 
            valueLabel.BackColor = Color.Transparent;
            resources.ApplyResources(valueLabel, global::Module.aq<string>(2214869478u));
            valueLabel.Name = global::Module.ap<string>(3239062979u);
            // 
            // descriptionLabel
            // 
            descriptionLabel.BackColor = Color.Transparent;
            resources.ApplyResources(descriptionLabel, global::Module.ap<string>(1635999382u));
            descriptionLabel.Name = global::Module.at<string>(2234336245u);
            // 
            // unitLabel
            // 
            unitLabel.BackColor = Color.Transparent;
            resources.ApplyResources(unitLabel, global::Module.at<string>(2459551050u));
            unitLabel.Name = global::Module.ao<string>(781798975u);
            // 
            // hintLabel
            // 
            hintLabel.BackColor = Color.Transparent;
            resources.ApplyResources(hintLabel, global::Module.aq<string>(473874477u));
            hintLabel.Name = global::Module.ap<string>(1192528532u);
            // 
            // useDatabaseCheck
            // 
            useDatabaseCheck.BackColor = Color.Transparent;
            useDatabaseCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(useDatabaseCheck, global::Module.ao<string>(1712697973u));
            useDatabaseCheck.Name = global::Module.ap<string>(3884432231u);
            useDatabaseCheck.CheckedChanged += UpdateControlStates;
            // 
            // databaseUserNameEditor
            // 
            resources.ApplyResources(databaseUserNameEditor, global::Module.at<string>(8282626u));
            databaseUserNameEditor.Name = global::Module.ar<string>(3151171372u);
            // 
            // aboutPicture
            // 
            aboutPicture.BackColor = Color.Transparent;
            aboutPicture.Image = Properties.Resources.data2;
            resources.ApplyResources(aboutPicture, global::Module.ar<string>(271941809u));
            aboutPicture.Name = global::Module.ar<string>(271941809u);
            aboutPicture.TabStop = false;
            // 
            // sqlAuthCheck
            // 
            sqlAuthCheck.BackColor = Color.Transparent;
            sqlAuthCheck.BackColorInternal = Color.Transparent;
            resources.ApplyResources(sqlAuthCheck, global::Module.aq<string>(2555795440u));
            sqlAuthCheck.Name = global::Module.aq<string>(2555795440u);
            sqlAuthCheck.CheckedChanged += UpdateEditorStates;
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(tabControl);
            contentPanel.Controls.Add(exportButton);
            contentPanel.Controls.Add(applyButton);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelButton);
            contentPanel.Cursor = Cursors.Default;
            resources.ApplyResources(contentPanel, global::Module.aq<string>(2844271254u));
            contentPanel.Name = global::Module.aq<string>(2844271254u);
            // 
            // tabControl
            // 
            resources.ApplyResources(tabControl, global::Module.at<string>(931833467u));
            tabControl.Controls.Add(sharedPage);
            tabControl.Controls.Add(generalTabPage);
            tabControl.Controls.Add(advancedTabPage);
            tabControl.Controls.Add(displayTabPage);
            tabControl.Name = global::Module.ar<string>(1365719899u);
            tabControl.SharedControlsPage = sharedPage;
            tabControl.TabPageMargins.Bottom = 0;
            tabControl.TabPageMargins.Left = 0;
            tabControl.TabPageMargins.Right = 0;
            tabControl.TabPageMargins.Top = 0;
            ultraTab1.TabPage = generalTabPage;
            resources.ApplyResources(ultraTab1, global::Module.ao<string>(1183695391u));
            ultraTab1.ForceApplyResources = "";
            ultraTab2.TabPage = advancedTabPage;
            resources.ApplyResources(ultraTab2, global::Module.ap<string>(961315617u));
            ultraTab2.ForceApplyResources = "";
            ultraTab3.TabPage = displayTabPage;
            resources.ApplyResources(ultraTab3, global::Module.aq<string>(3027846772u));
            ultraTab3.ForceApplyResources = "";
            tabControl.Tabs.AddRange(new[] { ultraTab1, ultraTab2, ultraTab3 });
            // 
            // exportButton
            // 
            resources.ApplyResources(exportButton, global::Module.aq<string>(2896721402u));
            exportButton.Name = global::Module.ar<string>(4244949462u);
            exportButton.UseVisualStyleBackColor = true;
            exportButton.Click += ExportConfiguration;
            // 
            // applyButton
            // 
            resources.ApplyResources(applyButton, global::Module.ao<string>(1098957947u));
            applyButton.Name = global::Module.aq<string>(3604798400u);
            applyButton.Click += ApplyAndClose;
            // 
            // okButton
            // 
            resources.ApplyResources(okButton, global::Module.aq<string>(3290097512u));
            okButton.Name = global::Module.ap<string>(840529393u);
            okButton.Click += SaveAndNotify;
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, global::Module.aq<string>(3237647364u));
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = global::Module.at<string>(2843607202u);
            cancelButton.Click += CloseClick;
            // 
            // toolbarsManager
            // 
            toolbarsManager.DesignerFlags = 1;
            toolbarsManager.DockWithinContainer = this;
            toolbarsManager.DockWithinContainerBaseType = typeof(Form);
            toolbarsManager.IsGlassSupported = false;
            toolbarsManager.Office2007UICompatibility = false;
            toolbarsManager.Ribbon.AllowAutoHide = DefaultableBoolean.False;
            toolbarsManager.Ribbon.FileMenuStyle = FileMenuStyle.Default;
            toolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
            toolbarsManager.Ribbon.Visible = true;
            // 
            // topDockArea
            // 
            topDockArea.AccessibleRole = AccessibleRole.Grouping;
            topDockArea.BackColor = Color.FromArgb(191, 219, 255);
            topDockArea.DockedPosition = DockedPosition.Left;
            topDockArea.ForeColor = SystemColors.ControlText;
            topDockArea.InitialResizeAreaExtent = 8;
            resources.ApplyResources(topDockArea, global::Module.aq<string>(1365526993u));
            topDockArea.Name = global::Module.at<string>(2461252455u);
            topDockArea.ToolbarsManager = toolbarsManager;
            // 
            // leftDockArea
            // 
            leftDockArea.AccessibleRole = AccessibleRole.Grouping;
            leftDockArea.BackColor = Color.FromArgb(191, 219, 255);
            leftDockArea.DockedPosition = DockedPosition.Right;
            leftDockArea.ForeColor = SystemColors.ControlText;
            leftDockArea.InitialResizeAreaExtent = 8;
            resources.ApplyResources(leftDockArea, global::Module.ao<string>(263085352u));
            leftDockArea.Name = global::Module.at<string>(324263915u);
            leftDockArea.ToolbarsManager = toolbarsManager;
            // 
            // rightDockArea
            // 
            rightDockArea.AccessibleRole = AccessibleRole.Grouping;
            rightDockArea.BackColor = Color.FromArgb(191, 219, 255);
            rightDockArea.DockedPosition = DockedPosition.Top;
            rightDockArea.ForeColor = SystemColors.ControlText;
            resources.ApplyResources(rightDockArea, global::Module.ao<string>(3362652359u));
            rightDockArea.Name = global::Module.ap<string>(376339477u);
            rightDockArea.ToolbarsManager = toolbarsManager;
            // 
            // bottomDockArea
            // 
            bottomDockArea.AccessibleRole = AccessibleRole.Grouping;
            bottomDockArea.BackColor = Color.FromArgb(191, 219, 255);
            bottomDockArea.DockedPosition = DockedPosition.Bottom;
            bottomDockArea.ForeColor = SystemColors.ControlText;
            bottomDockArea.InitialResizeAreaExtent = 8;
            resources.ApplyResources(bottomDockArea, global::Module.aq<string>(3919499288u));
            bottomDockArea.Name = global::Module.ao<string>(527586643u);
            bottomDockArea.ToolbarsManager = toolbarsManager;
            // 
            // ConfigurationEditor
            // 
            AcceptButton = applyButton;
            resources.ApplyResources(this, global::Module.ar<string>(1972682077u));
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            this.Controls.Add(contentPanel);
            this.Controls.Add(topDockArea);
            this.Controls.Add(leftDockArea);
            this.Controls.Add(rightDockArea);
            this.Controls.Add(bottomDockArea);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = global::Module.ap<string>(2433233457u);
            ShowIcon = false;
            ShowInTaskbar = false;
            this.FormClosing += HandleFormClosing;
            this.Load += BindGrid;
            generalTabPage.ResumeLayout(false);
            ((ISupportInitialize) pathGroup).EndInit();
            pathGroup.ResumeLayout(false);
            pathGroup.PerformLayout();
            ((ISupportInitialize) colorPicker).EndInit();
            ((ISupportInitialize) licenseInfoTopEditor).EndInit();
            ((ISupportInitialize) licenseInfoLeftEditor).EndInit();
            buttonPanel.ResumeLayout(false);
            ((ISupportInitialize) backupCheck).EndInit();
            ((ISupportInitialize) clearSplashImageCheck).EndInit();
            ((ISupportInitialize) animationWidthEditor).EndInit();
            settingsPanel.ResumeLayout(false);
            ((ISupportInitialize) animationTopEditor).EndInit();
            ((ISupportInitialize) animationLeftEditor).EndInit();
            ((ISupportInitialize) statusPicture).EndInit();
            ((ISupportInitialize) animationImageBox).EndInit();
            ((ISupportInitialize) sidebarPreview).EndInit();
            ((ISupportInitialize) optionsGroup).EndInit();
            optionsGroup.ResumeLayout(false);
            optionsGroup.PerformLayout();
            footerPanel.ResumeLayout(false);
            ((ISupportInitialize) clearInfoImageCheck).EndInit();
            ((ISupportInitialize) clearBaseImageCheck).EndInit();
            ((ISupportInitialize) clearStyleCheck).EndInit();
            ((ISupportInitialize) clearSplashCheck).EndInit();
            ((ISupportInitialize) clearBackgroundCheck).EndInit();
            optionsPanel.ResumeLayout(false);
            checksPanel.ResumeLayout(false);
            ((ISupportInitialize) alertPicture).EndInit();
            ((ISupportInitialize) titlePicture).EndInit();
            ((ISupportInitialize) backgroundImageBox).EndInit();
            ((ISupportInitialize) baseImageBox).EndInit();
            ((ISupportInitialize) infoImageBox).EndInit();
            ((ISupportInitialize) baseIconBox).EndInit();
            ((ISupportInitialize) generalGroup).EndInit();
            generalGroup.ResumeLayout(false);
            generalGroup.PerformLayout();
            ((ISupportInitialize) subTitleEditor).EndInit();
            ((ISupportInitialize) titleEditor).EndInit();
            ((ISupportInitialize) helpPicture).EndInit();
            advancedTabPage.ResumeLayout(false);
            ((ISupportInitialize) displayGroup).EndInit();
            displayGroup.ResumeLayout(false);
            ((ISupportInitialize) autoInstallUpdatesCheck).EndInit();
            ((ISupportInitialize) allowUpdatesCheck).EndInit();
            ((ISupportInitialize) autoSaveCheck).EndInit();
            ((ISupportInitialize) allowAutoLogOnCheck).EndInit();
            ((ISupportInitialize) infoPicture).EndInit();
            displayTabPage.ResumeLayout(false);
            ((ISupportInitialize) progressGroup).EndInit();
            progressGroup.ResumeLayout(false);
            ((ISupportInitialize) dataGrid).EndInit();
            ((ISupportInitialize) historyGroup).EndInit();
            historyGroup.ResumeLayout(false);
            ((ISupportInitialize) notePicture).EndInit();
            ((ISupportInitialize) advancedGroup).EndInit();
            advancedGroup.ResumeLayout(false);
            advancedGroup.PerformLayout();
            ((ISupportInitialize) aboutPicture).EndInit();
            ((ISupportInitialize) sqlAuthCheck).EndInit();
            ((ISupportInitialize) databaseUserNameEditor).EndInit();
            ((ISupportInitialize) databasePasswordEditor).EndInit();
            ((ISupportInitialize) catalogEditor).EndInit();
            ((ISupportInitialize) databaseServerEditor).EndInit();
            ((ISupportInitialize) useDatabaseCheck).EndInit();
            contentPanel.ResumeLayout(false);
            ((ISupportInitialize) tabControl).EndInit();
            tabControl.ResumeLayout(false);
            ((ISupportInitialize) toolbarsManager).EndInit();
            ResumeLayout(false);
        }
    }
}
