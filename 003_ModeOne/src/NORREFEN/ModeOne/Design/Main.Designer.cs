namespace NORREFEN.ModeOne.Design
{
    using Infragistics.Win.UltraWinExplorerBar;

    public partial class Main : System.Windows.Forms.Form, NORREFEN.ModeOne.Data.IModeOneMain
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            var ultraExplorerBarGroup1 = new UltraExplorerBarGroup();
            var appearance12 = new Infragistics.Win.Appearance();
            var appearance13 = new Infragistics.Win.Appearance();
            var buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iConExit_32x32");
            var buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iConPreferences");
            var popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("iConWindows");
            var buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iConAbout");
            var buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iConExit_32x32");
            var appearance14 = new Infragistics.Win.Appearance();
            var appearance15 = new Infragistics.Win.Appearance();
            var buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iConAbout");
            var appearance16 = new Infragistics.Win.Appearance();
            var appearance17 = new Infragistics.Win.Appearance();
            var buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iConPreferences");
            var appearance18 = new Infragistics.Win.Appearance();
            var appearance19 = new Infragistics.Win.Appearance();
            var buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iCONChangeUser");
            var appearance20 = new Infragistics.Win.Appearance();
            var appearance21 = new Infragistics.Win.Appearance();
            var mdiWindowListTool1 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MdiWindowListTool");
            var popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("iConWindows");
            var appearance22 = new Infragistics.Win.Appearance();
            var appearance23 = new Infragistics.Win.Appearance();
            var mdiWindowListTool2 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MdiWindowListTool");
            var buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpTool");
            var appearance24 = new Infragistics.Win.Appearance();
            var appearance25 = new Infragistics.Win.Appearance();
            var popupGalleryTool1 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("GalleryTool");
            var buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("iCON");
            var dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("aa8b73fd-07cd-4c0e-8bec-4aaba34cf226"));
            var dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("e75937ec-36da-4d41-a619-7b7eef22bedd"), new System.Guid("02ef1b52-4c35-456d-b470-605e2eb56d57"), -1, new System.Guid("aa8b73fd-07cd-4c0e-8bec-4aaba34cf226"), -1);
            this.explorerBarContainer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.titleLabel = new System.Windows.Forms.Label();
            this.explorerPanel = new System.Windows.Forms.Panel();
            this.ExplorerBarView = new CustomUltraExplorerBar();
            this.leftToolbarsDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.rightToolbarsDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.topToolbarsDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.bottomToolbarsDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.leftUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this.rightUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this.topUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this.bottomUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this.autoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.dockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this.windowDockingArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.subTitleLabel = new System.Windows.Forms.Label();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.ExplorerBarView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExplorerBarView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.windowDockingArea.SuspendLayout();
            this.dockableWindow.SuspendLayout();
            this.explorerPanel.SuspendLayout();
            this.explorerBarContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // explorerBarContainer
            // 
            resources.ApplyResources(this.explorerBarContainer, "ultraExplorerBarContainerControl1");
            this.explorerBarContainer.Controls.Add(this.titleLabel);
            this.explorerBarContainer.Controls.Add(this.logoPictureBox);
            this.explorerBarContainer.Controls.Add(this.subTitleLabel);
            this.explorerBarContainer.Name = "ultraExplorerBarContainerControl1";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "lblExplorerBar");
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Name = "lblExplorerBar";
            // 
            // logoPictureBox
            // 
            resources.ApplyResources(this.logoPictureBox, "pctLogo");
            this.logoPictureBox.BackColor = System.Drawing.Color.White;
            this.logoPictureBox.Name = "pctLogo";
            this.logoPictureBox.TabStop = false;
            // 
            // subTitleLabel
            // 
            resources.ApplyResources(this.subTitleLabel, "lblEvironment");
            this.subTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.subTitleLabel.Name = "lblEvironment";
            // 
            // explorerPanel
            // 
            this.explorerPanel.Controls.Add(this.ExplorerBarView);
            resources.ApplyResources(this.explorerPanel, "panelProgram");
            this.explorerPanel.Name = "panelProgram";
            // 
            // ExplorerBarView
            // 
            this.ExplorerBarView.Controls.Add(this.explorerBarContainer);
            this.ExplorerBarView.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.ExplorerBarView, "ultraExplorerBarLogo");
            ultraExplorerBarGroup1.Container = this.explorerBarContainer;
            resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
            ultraExplorerBarGroup1.ForceApplyResources = "";
            appearance12.Image = resources.GetObject("appearance12.Image");
            ultraExplorerBarGroup1.ItemSettings.AppearancesLarge.Appearance = appearance12;
            ultraExplorerBarGroup1.Key = "ExplorerBarGroup";
            ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup1.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ExplorerBarView.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1});
            this.ExplorerBarView.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
            this.ExplorerBarView.GroupSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.ExplorerBarView.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
            this.ExplorerBarView.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
            this.ExplorerBarView.ItemSettings.AllowDragMove = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
            this.ExplorerBarView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            appearance13.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.ExplorerBarView.ItemSettings.AppearancesLarge.Appearance = appearance13;
            this.ExplorerBarView.ItemSettings.HotTrackStyle = Infragistics.Win.UltraWinExplorerBar.ItemHotTrackStyle.Underline;
            this.ExplorerBarView.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.Button;
            this.ExplorerBarView.Name = "ultraExplorerBarLogo";
            this.ExplorerBarView.NavigationAllowGroupReorder = false;
            this.ExplorerBarView.ShowDefaultContextMenu = false;
            this.ExplorerBarView.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
            // 
            // leftToolbarsDockArea
            // 
            this.leftToolbarsDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.leftToolbarsDockArea.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Standard;
            resources.ApplyResources(this.leftToolbarsDockArea, "ultraToolbarsDockArea3");
            this.leftToolbarsDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.leftToolbarsDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.leftToolbarsDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            this.leftToolbarsDockArea.InitialResizeAreaExtent = 1;
            this.leftToolbarsDockArea.Name = "leftDockArea";
            this.leftToolbarsDockArea.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Standard;
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.toolbarsManager.IsGlassSupported = false;
            this.toolbarsManager.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.None;
            this.toolbarsManager.Office2007UICompatibility = false;
            this.toolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
            this.toolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2});
            this.toolbarsManager.Ribbon.FileMenuButtonCaption = "";
            this.toolbarsManager.Ribbon.QuickAccessToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1});
            this.toolbarsManager.Ribbon.TabItemToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3});
            this.toolbarsManager.Ribbon.Visible = true;
            this.toolbarsManager.ShowFullMenusDelay = 0;
            this.toolbarsManager.ShowShortcutsInToolTips = true;
            this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            buttonTool4.ForceApplyResources = "";
            appearance14.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.Close_32x32;
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            appearance15.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.Close_16x16;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool4.SharedPropsInternal.MergeOrder = 100;
            buttonTool5.ForceApplyResources = "";
            appearance16.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.information21;
            buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.Info_16x16;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            resources.ApplyResources(buttonTool5.SharedPropsInternal, "buttonTool5.SharedPropsInternal");
            buttonTool6.ForceApplyResources = "";
            appearance18.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.preferences1;
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.preferences;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            resources.ApplyResources(buttonTool6.SharedPropsInternal, "buttonTool6.SharedPropsInternal");
            buttonTool7.ForceApplyResources = "";
            appearance20.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.ChangeUser_32x32;
            buttonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            appearance21.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.ChangeUser_16x16;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            resources.ApplyResources(buttonTool7.SharedPropsInternal, "buttonTool7.SharedPropsInternal");
            buttonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            mdiWindowListTool1.ForceApplyResources = "";
            resources.ApplyResources(mdiWindowListTool1.SharedPropsInternal, "mdiWindowListTool1.SharedPropsInternal");
            popupMenuTool2.ForceApplyResources = "";
            appearance22.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.Windows_32x32;
            popupMenuTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.Windows_16x16;
            popupMenuTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            resources.ApplyResources(popupMenuTool2.SharedPropsInternal, "popupMenuTool2.SharedPropsInternal");
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mdiWindowListTool2});
            buttonTool8.ForceApplyResources = "";
            appearance24.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.help21;
            buttonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance24;
            appearance25.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.help2;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            resources.ApplyResources(buttonTool8.SharedPropsInternal, "buttonTool8.SharedPropsInternal");
            popupGalleryTool1.ForceApplyResources = "";
            resources.ApplyResources(popupGalleryTool1.SharedPropsInternal, "popupGalleryTool1.SharedPropsInternal");
            buttonTool9.ForceApplyResources = "";
            resources.ApplyResources(buttonTool9.SharedPropsInternal, "buttonTool9.SharedPropsInternal");
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            mdiWindowListTool1,
            popupMenuTool2,
            buttonTool8,
            popupGalleryTool1,
            buttonTool9});
            this.toolbarsManager.Visible = false;
            this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.HandleToolClick);
            // 
            // rightToolbarsDockArea
            // 
            this.rightToolbarsDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rightToolbarsDockArea.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Standard;
            resources.ApplyResources(this.rightToolbarsDockArea, "ultraToolbarsDockArea4");
            this.rightToolbarsDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rightToolbarsDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.rightToolbarsDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rightToolbarsDockArea.InitialResizeAreaExtent = 1;
            this.rightToolbarsDockArea.Name = "rightDockArea";
            this.rightToolbarsDockArea.ToolbarsManager = this.toolbarsManager;
            // 
            // topToolbarsDockArea
            // 
            this.topToolbarsDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.topToolbarsDockArea.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Standard;
            resources.ApplyResources(this.topToolbarsDockArea, "ultraToolbarsDockArea2");
            this.topToolbarsDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.topToolbarsDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.topToolbarsDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            this.topToolbarsDockArea.Name = "DockAreaTop";
            this.topToolbarsDockArea.ToolbarsManager = this.toolbarsManager;
            // 
            // bottomToolbarsDockArea
            // 
            this.bottomToolbarsDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.bottomToolbarsDockArea.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Standard;
            resources.ApplyResources(this.bottomToolbarsDockArea, "ultraToolbarsDockArea1");
            this.bottomToolbarsDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.bottomToolbarsDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.bottomToolbarsDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bottomToolbarsDockArea.Name = "bottomDockArea";
            this.bottomToolbarsDockArea.ToolbarsManager = this.toolbarsManager;
            // 
            // leftUnpinnedTabArea
            // 
            resources.ApplyResources(this.leftUnpinnedTabArea, "ultraUnpinnedTabAreaLeft");
            this.leftUnpinnedTabArea.Name = "UnpinnedTabAreaLeft";
            this.leftUnpinnedTabArea.Owner = this.dockManager;
            // 
            // rightUnpinnedTabArea
            // 
            resources.ApplyResources(this.rightUnpinnedTabArea, "UnpinnedTabAreaRight");
            this.rightUnpinnedTabArea.Name = "UnpinnedTabAreaRight";
            this.rightUnpinnedTabArea.Owner = this.dockManager;
            // 
            // topUnpinnedTabArea
            // 
            resources.ApplyResources(this.topUnpinnedTabArea, "ultraUnpinnedTabAreaTop");
            this.topUnpinnedTabArea.Name = "UnpinnedTabAreaTop";
            this.topUnpinnedTabArea.Owner = this.dockManager;
            // 
            // bottomUnpinnedTabArea
            // 
            resources.ApplyResources(this.bottomUnpinnedTabArea, "UnpinnedTabAreaBottom");
            this.bottomUnpinnedTabArea.Name = "UnpinnedTabAreaBottom";
            this.bottomUnpinnedTabArea.Owner = this.dockManager;
            // 
            // autoHideControl
            // 
            resources.ApplyResources(this.autoHideControl, "ultraAutoHideControl1");
            this.autoHideControl.Name = "ultraAutoHideControl1";
            this.autoHideControl.Owner = this.dockManager;
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "ultraStatusBar1");
            this.statusBar.Name = "ultraStatusBar1";
            // 
            // dockManager
            // 
            dockableControlPane1.Control = this.explorerPanel;
            dockableControlPane1.FlyoutSize = new System.Drawing.Size(80, -1);
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(77, 93, 268, 293);
            resources.ApplyResources(dockableControlPane1, "dockableControlPane1");
            dockableControlPane1.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowMaximize = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.AllowMinimize = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Settings.DoubleClickAction = Infragistics.Win.UltraWinDock.PaneDoubleClickAction.None;
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            dockAreaPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.HorizontalSplit;
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            dockAreaPane1.Size = new System.Drawing.Size(248, 534);
            this.dockManager.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1});
            this.dockManager.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.LayeredWithIndicators;
            this.dockManager.HostControl = this;
            this.dockManager.ShowCloseButton = false;
            this.dockManager.ShowDisabledButtons = false;
            this.dockManager.UseAppStyling = false;
            this.dockManager.UseDefaultContextMenus = false;
            this.dockManager.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.dockManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.dockManager.Visible = false;
            this.dockManager.AfterPaneButtonClick += new Infragistics.Win.UltraWinDock.PaneButtonEventHandler(this.SaveExplorerBarPinned);
            this.dockManager.AfterSplitterDrag += new Infragistics.Win.UltraWinDock.PanesEventHandler(this.SaveExplorerBarWidth);
            // 
            // windowDockingArea
            // 
            this.windowDockingArea.Controls.Add(this.dockableWindow);
            resources.ApplyResources(this.windowDockingArea, "windowDockingArea1");
            this.windowDockingArea.Name = "documentArea";
            this.windowDockingArea.Owner = this.dockManager;
            // 
            // dockableWindow
            // 
            this.dockableWindow.Controls.Add(this.explorerPanel);
            resources.ApplyResources(this.dockableWindow, "dockableWindow1");
            this.dockableWindow.Name = "dockableWindow1";
            this.dockableWindow.Owner = this.dockManager;
            // 
            // pollTimer
            // 
            this.pollTimer.Interval = 500;
            this.pollTimer.Tick += new System.EventHandler(this.HandleOpenFileRequest);
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.autoHideControl);
            this.Controls.Add(this.windowDockingArea);
            this.Controls.Add(this.topUnpinnedTabArea);
            this.Controls.Add(this.bottomUnpinnedTabArea);
            this.Controls.Add(this.leftUnpinnedTabArea);
            this.Controls.Add(this.rightUnpinnedTabArea);
            this.Controls.Add(this.leftToolbarsDockArea);
            this.Controls.Add(this.rightToolbarsDockArea);
            this.Controls.Add(this.bottomToolbarsDockArea);
            this.Controls.Add(this.topToolbarsDockArea);
            this.IsMdiContainer = true;
            this.Name = "Main";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormClosing);
            this.Load += new System.EventHandler(this.ShowMainWindow);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExplorerBarView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.windowDockingArea.ResumeLayout(false);
            this.dockableWindow.ResumeLayout(false);
            this.explorerPanel.ResumeLayout(false);
            this.ExplorerBarView.ResumeLayout(false);
            this.explorerBarContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
