using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NORREFEN.Controls;
using System.Windows.Input;
using System.ComponentModel.Design;
using Infragistics.Win;
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// This class represents the UI control oscilloscope.
    /// </summary>
    [Serializable]
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    public class Oscilloscope : HeaderedRaceConControl, ISupportDynamicActionList
    {
        #region Public Events

        /// <summary>
        /// Occurs when a channel is added to the list of the hosted control in this control.
        /// </summary>
        public event EventHandler<XamlControls.ChannelEventArgs> ChannelAdded;
        /// <summary>
        /// Occurs when a channel is removed from the list of the hosted control in this control.
        /// </summary>
        public event EventHandler<XamlControls.ChannelEventArgs> ChannelRemoved;

        #endregion

        [NonSerialized]
        private NORREFEN.Ixdalin.WindowsFormsIntegration.ElementHost ElementHost;

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the second measurement pointer is licensed.
        /// </summary>
        public static bool LicenseSecondMeasurementPointer
        {
            get { return XamlControls.Oscilloscope.LicenseSecondMeasurementPointer; }
            set { XamlControls.Oscilloscope.LicenseSecondMeasurementPointer = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the shared axis is licensed.
        /// </summary>
        public static bool LicenseSharedAxis
        {
            get { return XamlControls.Oscilloscope.LicenseSharedAxis; }
            set { XamlControls.Oscilloscope.LicenseSharedAxis = value; }
        }

        private bool mInWizard;
        internal bool InWizard
        {
            get { return mInWizard; }
            set
            {
                if (mInWizard == value) return;
                mInWizard = value;
            }
        }

        internal XamlControls.Oscilloscope HostedElement { get { return (XamlControls.Oscilloscope)ElementHost.Child; } }

        internal List<XamlControls.Axis> Axes { get { return HostedElement.Axes; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Panel Panel { get { return base.Panel; } }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.DateTime.ToString")]
        public override string Title
        {
            get { return base.Title; }
            set
            {
                base.Title = value;
                HostedElement.TitleChanged();
            }
        }

        /// <summary>
        /// Gets or sets the list of the y-channels.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the list of the y-channels.")]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Collections.ObjectModel.ObservableCollection<XamlControls.Channel> ChannelsY
        {
            get { return HostedElement.ChannelsY; }
            // Setting the collection does not replace it; the given channels are handed to
            // AddChannels on the hosted element, and the getter keeps returning the hosted
            // element's own collection.
            set { HostedElement.AddChannels(value); }
        }

        /// <summary>
        /// Gets or sets the name of the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the name of the x-scale.")]
        [DefaultValue("Time")]
        public string XAxisScaleName
        {
            get { return HostedElement.XAxisScaleName; }
            set { HostedElement.XAxisScaleName = value; }
        }

        /// <summary>
        /// Gets or sets the font size of the name of the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the font size of the name of the x-scale.")]
        [DefaultValue(11.0)]
        public double XAxisScaleNameFontSize
        {
            get { return HostedElement.XAxisScaleNameFontSize; }
            set { HostedElement.XAxisScaleNameFontSize = value; }
        }

        /// <summary>
        /// Gets or sets the unit of the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the unit of the x-scale.")]
        [DefaultValue("s")]
        public string XAxisScaleUnit
        {
            get { return HostedElement.XAxisScaleUnit; }
            set { HostedElement.XAxisScaleUnit = value; }
        }

        /// <summary>
        /// Gets or sets the font size of the unit of the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the font size of the unit of the x-scale.")]
        [DefaultValue(9.0)]
        public double XAxisScaleUnitFontSize
        {
            get { return HostedElement.XAxisScaleUnitFontSize; }
            set { HostedElement.XAxisScaleUnitFontSize = value; }
        }

        /// <summary>
        /// Gets or sets the brush that is used to draw the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the brush that is used to draw the x-scale.")]
        public Color XAxisScaleBrush
        {
            // Brush-based properties convert between WinForms Color and a new WPF SolidColorBrush
            // on each set.
            get { return TechnologyConverter.ToColor(HostedElement.XAxisScaleBrush); }
            set { HostedElement.XAxisScaleBrush = new System.Windows.Media.SolidColorBrush(TechnologyConverter.ToColor(value)); }
        }

        /// <summary>
        /// Gets or sets the interval of the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the interval of the x-scale.")]
        [DefaultValue(10.0)]
        public double XAxisScaleInterval
        {
            get { return HostedElement.XAxisScaleInterval; }
            set { HostedElement.XAxisScaleInterval = value; }
        }

        /// <summary>
        /// Gets a value indicating whether an alarm is set or not.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Alarm
        {
            get { return HostedElement.Alarm; }
        }

        /// <summary>
        /// Gets or sets how many values should be cached for each y-channel.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets how many values should be cached for each y-channel.")]
        [DefaultValue(30000)]
        public int Cache
        {
            get { return HostedElement.Cache; }
            set { HostedElement.Cache = value; }
        }

        /// <summary>
        /// Activates or deactivates the auto scale mode.
        /// </summary>
        [Category("UI Control")]
        [Description("Activates or deactivates the auto scale mode.")]
        [DefaultValue(true)]
        public bool AutoScale
        {
            get { return HostedElement.AutoScale; }
            set { HostedElement.AutoScale = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the oscilloscope is running.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the oscilloscope is running.")]
        [DefaultValue(true)]
        public bool Running
        {
            get { return HostedElement.Running; }
            set { HostedElement.Running = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the legend is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the legend is visible.")]
        [DefaultValue(true)]
        public bool ShowLegend
        {
            get { return HostedElement.ShowLegend; }
            set { HostedElement.ShowLegend = value; }
        }

        /// <summary>
        /// Gets or sets the relative offset of the auto scroll mode.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the relative offset of the auto scroll mode.")]
        [DefaultValue(90)]
        public int AutoScrollOffsetX
        {
            get { return HostedElement.AutoScrollOffset; }
            set { HostedElement.AutoScrollOffset = value; }
        }

        /// <summary>
        /// Gets or sets a solid color brush that describes the background of the legend.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a solid color brush that describes the background of the legend.")]
        public Color LegendBackground
        {
            get { return TechnologyConverter.ToColor(HostedElement.LegendBackground); }
            set { HostedElement.LegendBackground = new System.Windows.Media.SolidColorBrush(TechnologyConverter.ToColor(value)); }
        }

        /// <summary>
        /// Gets or sets the opacity of the legend.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the opacity of the legend.")]
        [DefaultValue(0.9)]
        public double LegendOpacity
        {
            get { return HostedElement.LegendOpacity; }
            set { HostedElement.LegendOpacity = value; }

        }

        /// <summary>
        /// Gets a value indicating whether the reticle mode is activated.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets a value indicating whether the reticle mode is activated.")]
        [DefaultValue(false)]
        public bool Reticle
        {
            get { return HostedElement.Reticle; }
            set { HostedElement.Reticle = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the reticle info.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the background color of the reticle info.")]
        public Color ReticleInfoBackground
        {
            get { return TechnologyConverter.ToColor(HostedElement.ReticleInfoBackground); }
            set { HostedElement.ReticleInfoBackground = new System.Windows.Media.SolidColorBrush(TechnologyConverter.ToColor(value)); }
        }

        /// <summary>
        /// Gets or sets the opacity of the reticle info.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the opacity of the reticle info.")]
        [DefaultValue(0.9)]
        public double ReticleInfoOpacity
        {
            get { return HostedElement.ReticleInfoOpacity; }
            set { HostedElement.ReticleInfoOpacity = value; }
        }

        /// <summary>
        /// Gets or sets the color that it used to draw the first reticle.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color that it used to draw the first reticle.")]
        public Color Reticle1Brush
        {
            get { return TechnologyConverter.ToColor(HostedElement.Reticle1Brush); }
            set { HostedElement.Reticle1Brush = TechnologyConverter.ToColor(value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the first reticle.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the first reticle.")]
        [DefaultValue(1.0)]
        public double Reticle1Thickness
        {
            get { return HostedElement.Reticle1Thickness; }
            set { HostedElement.Reticle1Thickness = value; }
        }

        /// <summary>
        /// Gets or sets the color that it used to draw the second reticle.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color that it used to draw the second reticle.")]
        public Color Reticle2Brush
        {
            get { return TechnologyConverter.ToColor(HostedElement.Reticle2Brush); }
            set { HostedElement.Reticle2Brush = TechnologyConverter.ToColor(value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the second reticle.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the second reticle.")]
        [DefaultValue(1.0)]
        public double Reticle2Thickness
        {
            get { return HostedElement.Reticle2Thickness; }
            set { HostedElement.Reticle2Thickness = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reticle should snap to data points.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the reticle should snap to data points.")]
        [DefaultValue(true)]
        public bool ReticleSnapsToPoints
        {
            get { return HostedElement.ReticleSnapsToPoints; }
            set { HostedElement.ReticleSnapsToPoints = value; }

        }

        /// <summary>
        /// Gets or sets the radius when the reticle snaps to a data point.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the radius when the reticle snaps to a data point.")]
        [DefaultValue(10.0)]
        public double ReticleSnap
        {
            get { return HostedElement.ReticleSnap; }
            set { HostedElement.ReticleSnap = value; }
        }

        /// <summary>
        /// Gets or sets the steps of X when the keyboard is pressed.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the steps of X when the keyboard is pressed.")]
        [DefaultValue(1)]
        public int KeyboardOffsetX
        {
            get { return HostedElement.XAxisKeyboardOffset; }
            set { HostedElement.XAxisKeyboardOffset = value; }
        }

        /// <summary>
        /// Gets or sets the steps of Y when the keyboard is pressed.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the steps of Y when the keyboard is pressed.")]
        [DefaultValue(1)]
        public int KeyboardOffsetY
        {
            get { return HostedElement.YAxisKeyboardOffset; }
            set { HostedElement.YAxisKeyboardOffset = value; }
        }

        /// <summary>
        /// Gets or sets the number of decimal places.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the number of decimal places.")]
        [DefaultValue(3)]
        public int DecimalPlaces
        {
            get { return HostedElement.DecimalPlaces; }
            set { HostedElement.DecimalPlaces = value; }
        }

        /// <summary>
        /// Gets or sets the quantity of segments on the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the quantity of segments on the x-scale.")]
        [DefaultValue(10)]
        public int XAxisScaleSegments
        {
            get { return HostedElement.XAxisScaleSegments; }
            set { HostedElement.XAxisScaleSegments = value; }
        }

        /// <summary>
        /// Gets or sets the quantity of sub segments on the x-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the quantity of sub segments on the x-scale.")]
        [DefaultValue(2)]
        public int XAxisScaleSubSegments
        {
            get { return HostedElement.XAxisScaleSubSegments; }
            set { HostedElement.XAxisScaleSubSegments = value; }
        }

        /// <summary>
        /// Gets or sets the quantity of segments on the y-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the quantity of segments on the y-scale.")]
        [DefaultValue(6)]
        public int YAxisScaleSegments
        {
            get { return HostedElement.YAxisScaleSegments; }
            set { HostedElement.YAxisScaleSegments = value; }
        }

        /// <summary>
        /// Gets or sets the quantity of sub segments on the y-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the quantity of sub segments on the y-scale.")]
        [DefaultValue(1)]
        public int YAxisScaleSubSegments
        {
            get { return HostedElement.YAxisScaleSubSegments; }
            set { HostedElement.YAxisScaleSubSegments = value; }
        }

        /// <summary>
        /// Gets or sets the thickness of the x- and y-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the x- and y-scale.")]
        [DefaultValue(2.0)]
        public double ScaleThickness
        {
            get { return HostedElement.ScaleThickness; }
            set { HostedElement.ScaleThickness = value; }
        }

        /// <summary>
        /// Gets or sets the length of the indicators at the x- and y-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the length of the indicators at the x- and y-scale.")]
        [DefaultValue(6.0)]
        public double ScaleLineLength
        {
            get { return HostedElement.ScaleLineLength; }
            set { HostedElement.ScaleLineLength = value; }
        }

        /// <summary>
        /// Gets or sets the length of the sub indicators at the x- and y-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the length of the sub indicators at the x- and y-scale.")]
        [DefaultValue(3.0)]
        public double ScaleSubLineLength
        {
            get { return HostedElement.ScaleSubLineLength; }
            set { HostedElement.ScaleSubLineLength = value; }
        }

        /// <summary>
        /// Gets the actual width of the scope.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets the actual width of the scope.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ScopeWidth
        {
            get { return HostedElement.ScopeWidth; }
        }

        /// <summary>
        /// Gets the actual height of the scope.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets the actual height of the scope.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ScopeHeight
        {
            get { return HostedElement.ScopeHeight; }
        }

        /// <summary>
        /// Gets the size of the area of the channel names of the y-scale.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets the size of the area of the channel names of the y-scale.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Rectangle LegendBounds
        {
            get { return TechnologyConverter.ToRectangle(HostedElement.LegendBounds); }
        }

        /// <summary>
        /// Gets or sets the color that it used to draw the scope grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color that it used to draw the scope grid.")]
        public Color ScopeGridBrush
        {
            get { return TechnologyConverter.ToColor(HostedElement.ScopeGridBrush); }
            set { HostedElement.ScopeGridBrush = TechnologyConverter.ToColor(value); }
        }

        /// <summary>
        /// Gets or sets the color that it used to draw the scope sub grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color that it used to draw the scope sub grid.")]
        public Color ScopeSubGridBrush
        {
            get { return TechnologyConverter.ToColor(HostedElement.ScopeSubGridBrush); }
            set { HostedElement.ScopeSubGridBrush = TechnologyConverter.ToColor(value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the scope grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the scope grid.")]
        [DefaultValue(1.0)]
        public double ScopeGridThickness
        {
            get { return HostedElement.ScopeGridThickness; }
            set { HostedElement.ScopeGridThickness = value; }
        }

        /// <summary>
        /// Gets or sets the thickness of the scope sub grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the scope sub grid.")]
        [DefaultValue(1.0)]
        public double ScopeSubGridThickness
        {
            get { return HostedElement.ScopeSubGridThickness; }
            set { HostedElement.ScopeSubGridThickness = value; }
        }

        /// <summary>
        /// Gets or sets the opacity of the scope grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the opacity of the scope grid.")]
        [DefaultValue(1.0)]
        public double ScopeGridOpacity
        {
            get { return HostedElement.ScopeGridOpacity; }
            set { HostedElement.ScopeGridOpacity = value; }
        }

        /// <summary>
        /// Gets or sets the opacity of the scope sub grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the opacity of the scope sub grid.")]
        [DefaultValue(1.0)]
        public double ScopeSubGridOpacity
        {
            get { return HostedElement.ScopeSubGridOpacity; }
            set { HostedElement.ScopeSubGridOpacity = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the scope.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the background color of the scope.")]
        public Color ScopeBackground
        {
            get { return TechnologyConverter.ToColor(HostedElement.ScopeBackground); }
            set { HostedElement.ScopeBackground = TechnologyConverter.ToColor(value); }
        }

        /// <summary>
        /// Gets or sets the type for the plotting of values.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the type for the plotting of values.")]
        [DefaultValue(XamlControls.PlotStyles.Interpolate)]
        public XamlControls.PlotStyles PlotStyle
        {
            get { return HostedElement.PlotStyle; }
            set { HostedElement.PlotStyle = value; }
        }

        #endregion
        #region Private Members

        [NonSerialized]
        ActionListContextMenuStripGroupItem TSIEnabledChannels = new ActionListContextMenuStripGroupItem("Enabled Channels");

        #endregion
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="Oscilloscope"/> class.
        /// </summary>
        public Oscilloscope()
            : base(false)
        {
            // The WinForms control is only a shell: every property below forwards to the hosted
            // WPF oscilloscope created here, so the child must be set before any property, event
            // or menu code touches HostedElement, which casts ElementHost.Child and would fail on
            // a null or different child.
            ElementHost = new NORREFEN.Ixdalin.WindowsFormsIntegration.ElementHost();
            ElementHost.Dock = DockStyle.Fill;
            ElementHost.Name = "ElementHost";
            ElementHost.TabIndex = 0;
            ElementHost.Text = "Oscilloscope";
            ElementHost.Child = new XamlControls.Oscilloscope();
            ElementHost.MouseDown += ElementHostMouseDown;
            ElementHost.MouseUp += ElementHostMouseUp;
            PanelContent.Controls.Add(ElementHost);
            AllowDrop = true;
            // The hosted element reports property changes and its wrapping parent back through
            // these references; they are cleared again in Dispose so the WPF element no longer
            // points at a disposed control.
            HostedElement.NotifyPropertyChange = this;
            HostedElement.WrappedParent = this;
            // Channel add/remove notifications from the WPF element are relayed so the "Enabled
            // Channels" menu is rebuilt and this control's own ChannelAdded/ChannelRemoved events
            // fire with this control as sender.
            HostedElement.ChannelAdded += new EventHandler<XamlControls.ChannelEventArgs>(HostedElement_ChannelAdded);
            HostedElement.ChannelRemoved += new EventHandler<XamlControls.ChannelEventArgs>(HostedElement_ChannelRemoved);
            HostedElement.KeyDown += new System.Windows.Input.KeyEventHandler(HostedElement_KeyDown);
            HostedElement.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(HostedElement_MouseDoubleClick);
            // The context menu receives this control at construction, so it must be created after
            // the hosted element is ready; Dispose disposes and clears it.
            ContextMenuStrip = new OscilloscopeContextMenuStrip(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing uses new delegate instances, which still works because delegate
            // removal compares target and method, not the instance.
            if (disposing)
            {
                if (ElementHost != null)
                {
                    ElementHost.MouseDown -= ElementHostMouseDown;
                    ElementHost.MouseUp -= ElementHostMouseUp;
                }
                if (HostedElement != null)
                {
                    HostedElement.NotifyPropertyChange = null;
                    HostedElement.WrappedParent = null;
                    HostedElement.ChannelAdded -= new EventHandler<XamlControls.ChannelEventArgs>(HostedElement_ChannelAdded);
                    HostedElement.ChannelRemoved -= new EventHandler<XamlControls.ChannelEventArgs>(HostedElement_ChannelRemoved);
                    HostedElement.KeyDown -= new System.Windows.Input.KeyEventHandler(HostedElement_KeyDown);
                    HostedElement.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(HostedElement_MouseDoubleClick);
                }
                // The menu is owned by this control, so it is disposed here and the property
                // cleared to avoid a second dispose on a later call.
                ContextMenuStrip?.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event handlers (WPF control)

        private void HostedElement_ChannelAdded(object sender, XamlControls.ChannelEventArgs e)
        {
            BuildEnabledChannelsMenu();
            if (ChannelAdded != null)
                ChannelAdded(this, e);
        }

        private void HostedElement_ChannelRemoved(object sender, XamlControls.ChannelEventArgs e)
        {
            BuildEnabledChannelsMenu();
            if (ChannelRemoved != null)
                ChannelRemoved(this, e);
        }

        /// <summary>
        /// Return opens the wizard and is marked handled so WPF does not process it further; Ctrl+F
        /// starts a search over all channels and is left unhandled.
        /// </summary>
        private void HostedElement_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ShowWizard();
                e.Handled = true;
            }
            else if((e.Key == Key.F) && (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Control))
            {
                BeginSearch();
            }
        }

        private void HostedElement_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowWizard();
            e.Handled = true;
        }

        #endregion
        #region Context menu Events

        /// <summary>
        /// Sender is always a menu item built in BuildEnabledChannelsMenu, whose Tag holds its
        /// channel; the check state is copied to the channel and the plot redrawn so the change
        /// shows at once.
        /// </summary>
        private void ChannelEnabled_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem tsi = ( ToolStripMenuItem )sender;
            XamlControls.Channel channel = ( XamlControls.Channel )tsi.Tag;
            channel.Enabled = tsi.Checked;
            HostedElement.DrawAdvanced( false, true );
        }
        #endregion

        /// <summary>
        /// Rebuilds the channel toggle menu from scratch: old items first lose their channel
        /// reference and click handler so they do not keep channels alive or fire after removal.
        /// With no y-channels the group ends up empty.
        /// </summary>
        private void BuildEnabledChannelsMenu()
        {
            foreach (ToolStripMenuItem tsi in TSIEnabledChannels.DropDownItems)
            {
                tsi.Tag = null;
                tsi.Click -= new System.EventHandler(this.ChannelEnabled_Click);
            }
            TSIEnabledChannels.DropDownItems.Clear();
            foreach (XamlControls.Channel channel in ChannelsY)
            {
                // One checkable item per channel, with its check state taken from the channel and
                // the channel kept in Tag for ChannelEnabled_Click.
                ToolStripMenuItem tsi = new ToolStripMenuItemPersistent(channel.Name);
                tsi.Checked = channel.Enabled;
                tsi.Tag = channel;
                tsi.Click += new System.EventHandler(this.ChannelEnabled_Click);
                TSIEnabledChannels.DropDownItems.Add(tsi);
            }
        }

        #region Public Methods

        /// <summary>
        /// Rsets the zoom to the value that is set in the designer.
        /// </summary>
        public void ResetZoom()
        {
            HostedElement.ResetZoom();
        }

        /// <summary>
        /// Resets the min/max value of all y-channels.
        /// </summary>
        public void ResetMinMax()
        {
            HostedElement.ResetMinMax();
        }

        /// <summary>
        /// Activates the search mode.
        /// </summary>
        public void BeginSearch()
        {
            HostedElement.BeginSearch();
        }

        /// <summary>
        /// Activates the search mode.
        /// </summary>
        /// <param name="channel">The channel which is searched.</param>
        public void BeginSearch(XamlControls.Channel channel)
        {
            HostedElement.BeginSearch(channel);
        }

        /// <summary>
        /// Activates the search mode.
        /// </summary>
        /// <param name="channels">The channels which are searched.</param>
        public void BeginSearch(IEnumerable<XamlControls.Channel> channels)
        {
            HostedElement.BeginSearch(channels);
        }

        /// <summary>
        /// Ends the search mode.
        /// </summary>
        public void EndSearch()
        {
            HostedElement.EndSearch();
        }
        /// <summary>
        /// Shows the wizard.
        /// </summary>
        public void ShowWizard()
        {
            // In a read-only designer the wizard is not shown, so no property can be changed
            // through it.
            if (this.Designer != null)
                if (this.Designer.ReadOnly)
                    return;

            // Guards against opening a second wizard while one is already showing.
            if (mInWizard) return;

            try
            {
                using (OscilloscopeWizard wizard = new OscilloscopeWizard(this))
                {
                    if (wizard.ShowDialog() != DialogResult.OK)
                        return;

                    // In the designer, the wizard's changes are grouped into one transaction so
                    // they can be undone as a single step; the transaction is committed only when
                    // the wizard reports success and cancelled otherwise. At run time Designer is
                    // null and no transaction is used.
                    DesignerTransaction designerTransaction = null;
                    if (this.Designer != null)
                    {
                        designerTransaction =
                            this.Designer.CreateTransaction("Oscilloscope Wizard");
                    }

                    if (wizard.SetPropertiesToControl(this))
                    {
                        if (designerTransaction != null)
                            designerTransaction.Commit();
                    }
                    else
                    {
                        if (designerTransaction != null)
                            designerTransaction.Cancel();
                    }
                    // Refresh runs after both success and failure, so the display matches whatever
                    // properties ended up set.
                    HostedElement.Refresh();
                }
            }
            catch { }
        }

        /// <summary>
        /// Repainting the control.
        /// </summary>
        public void Draw()
        {
            HostedElement.Draw();
        }

        /// <summary>
        /// Copies new channels to the y-scale and updates the control.
        /// </summary>
        /// <param name="channels">The channels that are copied into the y-list.</param>
        public void AddChannels(System.Collections.ObjectModel.Collection<XamlControls.Channel> channels)
        {
            HostedElement.AddChannels(channels);
            // The menu is rebuilt here as well as in the ChannelAdded handler, so it reflects the
            // new list even if no add event is raised.
            BuildEnabledChannelsMenu();
        }

        /// <summary>
        /// Adds a y value of a specified channel to the control.
        /// </summary>
        /// <param name="channel">The channel where the value should be added.</param>
        /// <param name="valueX">The value for the x-scale.</param>
        /// <param name="valueY">The value for the y-scale.</param>
        public void AddValue(XamlControls.Channel channel, double valueX, double valueY)
        {
            HostedElement.AddValue(channel, valueX, valueY);
        }

        /// <summary>
        /// Adds a y value array of a specified channel to the control.
        /// </summary>
        /// <param name="channel">The channel where the values should be added.</param>
        /// <param name="valuesX">The value array for the x-scale.</param>
        /// <param name="valuesY">The value array for the y-scale.</param>
        public void AddValueRange(XamlControls.Channel channel, double[] valuesX, double[] valuesY)
        {
            HostedElement.AddValueRange(channel, valuesX, valuesY);
        }

        /// <summary>
        /// Clears all the data in the hosted control.
        /// </summary>
        public void Clear()
        {
            HostedElement.Clear();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Shows the wizard.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            ShowWizard();
        }

        /// <summary>
        /// Shows the wizard.
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Return opens the wizard on the WinForms side too, matching the WPF key handler; the
            // base handler still runs afterwards.
            if (e.KeyCode == Keys.Return)
            {
                ShowWizard();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Sets the drop effect when a channel is dragged over the control.
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Only data carrying a Channel gets the Copy effect; other drags keep the default
            // effect and are not accepted.
            if (drgevent.Data.GetDataPresent(typeof(XamlControls.Channel)))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// Adds a new channel into the control.
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Dropped data that is not a Channel yields null and is ignored; a valid channel is
            // added straight to the hosted collection, which is expected to raise ChannelAdded and
            // so rebuild the menu.
            XamlControls.Channel channel = drgevent.Data.GetData(typeof(XamlControls.Channel)) as XamlControls.Channel;
            if (channel != null)
                HostedElement.ChannelsY.Add(channel);
            base.OnDragDrop(drgevent);
        }

        /// <summary>
        /// Shows the highlight layer.
        /// </summary>
        /// <param name="color">The color of the hightlight</param>
        public override void ShowHighlightLayer(System.Drawing.Color color)
        {
            // Without a parent the highlight is drawn by the WPF element itself; otherwise the
            // base class handles it.
            if (this.Parent == null)
                HostedElement.ShowHighlightLayer(TechnologyConverter.ToColor(color));
            else
                base.ShowHighlightLayer(color);
        }
        /// <summary>
        /// Hides the highlight layer.
        /// </summary>
        public override void HideHighlightLayer()
        {
            // Mirrors ShowHighlightLayer: with no parent the WPF element hides its own highlight,
            // otherwise the base class does.
            if (this.Parent == null)
                HostedElement.HideHighlightLayer();
            else
                base.HideHighlightLayer();
        }
        /// <summary>
        /// Updates the control and repaint it.
        /// </summary>
        public override void Refresh()
        {
            // The WinForms refresh alone does not redraw WPF content, so the hosted element is
            // refreshed too.
            base.Refresh();
            HostedElement.Refresh();
        }

        #endregion
        #region ISupportDynamicActionList Members

        ToolStripItem[] ISupportDynamicActionList.GetActionList()
        {
            // The same "Enabled Channels" group item is returned each time, so the designer action
            // list always shows the current channel entries.
            return new ToolStripItem[] { 
                this.TSIEnabledChannels 
            };
        }
        #endregion
    }
}
