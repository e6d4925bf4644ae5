/*
 * A Windows Forms linear gauge that draws a scale, a value bar, coloured range segments, alarm
 * limit markers and text labels onto the content panel of its headered base control. Each visual
 * part is rendered into its own cached bitmap by a Draw method, and ControlPaint stacks these
 * layers in a fixed order, rotating most of them by 270 degrees when the gauge is vertical.
 * Property setters only store the new value, set one of three dirty flags and invalidate, so the
 * costly rebuild happens once, in the next paint. Dirty rebuilds the layout layers, DirtyValue
 * rebuilds the bar and texts, and DirtyAlarm rebuilds the alarm overlay and the scale with its
 * limit markers. DrawScale computes StartScale and EndScale, and the segment and bar layers reuse
 * them to map values to pixels through the AutoScaler set up at the top of ControlPaint. Each
 * accepted Value is checked against the high and low soft limits; a breach starts or stops
 * flashing through FlashGenerator and raises AlarmCalling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace NORREFEN.Ixdalin.Controls
{
	/// <summary>
	/// Represents an NORREFEN linear gauge control.
	/// </summary>
	[Serializable]
	[Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	public class GaugeLinear : HeaderedRaceConControl, IStateFlashing
	{
		/// <summary>
		/// Cached background layer: the source image rotated by GaugeImageRotate and stretched to
		/// the unrotated gauge size, plus the base line of the scale. DrawBackground rebuilds it
		/// when Dirty is set or it is missing.
		/// </summary>
		Image ImageBackgroundDraw;
		/// <summary>
		/// Cached effect layer, composited last above every other layer and stretched over the
		/// whole control rather than only the content panel.
		/// </summary>
		Image ImageEffectDraw;
		/// <summary>
		/// Source image of the effect layer; GaugeEffectImageIndex replaces it, and index 0 leaves
		/// it null so no effect is drawn.
		/// </summary>
		Image ImageEffect = Helper.LoadResource("GaugeLinearEffect", 1);
		/// <summary>
		/// Source image of the background layer; GaugeBackgroundImageIndex replaces it, and index 0
		/// leaves it null so only the scale's base line is drawn.
		/// </summary>
		Image ImageBackground = global::NORREFEN.Ixdalin.Controls.Properties.Resources.GaugeLinear4;
		/// <summary>
		/// Cached layer of colour segment rectangles; null when the collection is missing, empty or
		/// hidden.
		/// </summary>
		Image ImageScaleColorSegments;
		/// <summary>
		/// Cached layer holding tick marks, scale labels, alarm frontier markers and, in
		/// thermometer mode, the bulb.
		/// </summary>
		Image ImageScale;
		/// <summary>
		/// Cached layer holding the value bar, rebuilt whenever DirtyValue is set or it is missing.
		/// </summary>
		Image ImageValue;
		/// <summary>
		/// Cached text layer for value, channel name and unit; unlike the other layers it is built
		/// at the panel's real size, so it is never rotated.
		/// </summary>
		Image ImageInfoText;
		/// <summary>
		/// Translucent full-size fill in the current alarm colour; null whenever no alarm is shown
		/// or the blink phase is off.
		/// </summary>
		Image ImageAlarm;

		/// <summary>
		/// Dirty forces every layout layer to be rebuilt on the next paint, DirtyValue the bar and
		/// texts, DirtyAlarm the alarm fill and the scale with its limit markers. All three start
		/// true so the first paint builds every layer.
		/// </summary>
		bool Dirty = true;
		bool DirtyAlarm = true;
		bool DirtyValue = true;
		/// <summary>
		/// Vertical extent of the major ticks in layer coordinates, set by DrawScale.
		/// </summary>
		float ScaleTop, ScaleBottom;
		/// <summary>
		/// Pixel positions where the scale starts and ends along the long axis; set by DrawScale
		/// and reused by DrawColorSegments, DrawValue and DrawArrowFrontiers to turn values into
		/// pixels.
		/// </summary>
		int StartScale, EndScale;

		/// <summary>
		/// Current phase of a blinking alarm; GetAlarmColor hides the alarm while it is false and
		/// AlarmBlinking is on.
		/// </summary>
		bool BlinkState;

		/// <summary>
		/// True while the value is beyond an enabled soft limit; set by SetAlarm and cleared by
		/// StopAlarm.
		/// </summary>
		[NonSerialized] bool AlarmRunning;
		/// <summary>
		/// Chooses whether the high or the low alarm colour is shown while AlarmRunning is true.
		/// </summary>
		bool IsAlarmHigh;
		/// <summary>
		/// Mirrors Orientation. When false the Draw methods swap panel width and height, so every
		/// layer is built as if horizontal and is rotated only when composited.
		/// </summary>
		bool IsHorizontal = true;
		/// <summary>
		/// Scale length in pixels, ScaleLengthPercent of the panel's long side, computed at the top
		/// of ControlPaint during layout repaints.
		/// </summary>
		int Length;

		/// <summary>
		/// Backing field of InWizard; ShowWizard does nothing while it is true.
		/// </summary>
		bool mInWizard;

		/// <summary>
		/// Occurs when an alarm is calling (soft-limit).
		/// </summary>
		public event EventHandler<LimitEventArgs> AlarmCalling;

		#region Initialization / Disposing
		/// <summary>
		/// Creates a new instance of GaugeLinear with the default initialization.
		/// </summary>
		public GaugeLinear()
			: base(false)
		{
			// Title and border are switched off, so the content panel carries only the gauge
			// drawing.
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TitleVisible = false;
			this.ContextMenuStrip = new GaugeLinearContextMenuStrip(this);
			// A fresh segment collection is created and watched, so any later add or remove marks
			// the layers dirty and repaints the panel.
			this.mScaleColorSegments = new ColorSegmentLinearCollection();
			this.mScaleColorSegments.CollectionChanged += Update_CollectionChanged;
			// All drawing happens in the content panel's Paint event, and mouse events from the
			// panel are forwarded so clicks on the gauge reach this control.
			this.PanelContent.Paint += ControlPaint;
			ForwardMouseEvents(this.PanelContent);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="Control"/> and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources. </param>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup: the control is first removed from FlashGenerator so it is no longer
			// registered for flashing, then the handlers are detached and every cached and source
			// bitmap is released.
			if (disposing)
			{
				FlashGenerator.RemoveItem(this);
				if (this.mScaleColorSegments != null)
					this.mScaleColorSegments.CollectionChanged -= Update_CollectionChanged;
				this.ContextMenuStrip?.Dispose();
				this.ContextMenuStrip = null;
				if (this.PanelContent != null)
				{
					this.PanelContent.Paint -= ControlPaint;
					BlockMouseEvents(this.PanelContent);
				}
				this.ImageBackground?.Dispose();
				this.ImageScaleColorSegments?.Dispose();
				this.ImageEffect?.Dispose();
				this.ImageBackgroundDraw?.Dispose();
				this.ImageEffectDraw?.Dispose();
				this.ImageScale?.Dispose();
				this.ImageValue?.Dispose();
				this.ImageAlarm?.Dispose();
				this.ImageInfoText?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Runs on every change to ScaleColorSegments; sets both Dirty and DirtyValue so the
		/// segment layer and everything positioned from the scale are rebuilt on the next paint.
		/// </summary>
		void Update_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.Dirty = true;
			this.DirtyValue = true;
			this.PanelContent.Invalidate();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				// The default size is wide and low to suit horizontal orientation; switching
				// Orientation swaps the two dimensions.
				return new Size(300, 68);
			}
		}

		internal bool InWizard
		{
			get
			{
				return this.mInWizard;
			}
			set
			{
				if (this.mInWizard == value)
					return;
				this.mInWizard = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the value.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the alignment of the value.")]
		[DefaultValue(typeof(ValueAlignment), "Center")]
		public ValueAlignment ValueAlignment
		{
			get
			{
				return this.mValueAlignment;
			}
			set
			{
				// Setter pattern used by the properties below: ignore unchanged values, raise
				// PropertyChanging, store, mark the layers that depend on the value dirty,
				// invalidate the panel and raise PropertyChanged. Alignment only moves the value
				// bar relative to the scale, so only DirtyValue is set here.
				if (this.mValueAlignment != value)
				{
					this.OnPropertyChanging("ValueAlignment");
					this.mValueAlignment = value;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueAlignment");
				}
			}
		}
		/// <summary>
		/// Near places the bar above the ticks, Far below them and Center across the scale line.
		/// </summary>
		ValueAlignment mValueAlignment = ValueAlignment.Center;

		/// <summary>
		/// Gets or sets the alignment of the scale description.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the alignment of the scale description.")]
		[DefaultValue(typeof(ScaleDescriptionAlignment), "Far")]
		public ScaleDescriptionAlignment ScaleDescriptionAlignment
		{
			get
			{
				return this.mScaleDescriptionAlignment;
			}
			set
			{
				if (this.mScaleDescriptionAlignment != value)
				{
					this.OnPropertyChanging("ScaleDescriptionAlignment");
					this.mScaleDescriptionAlignment = value;
					// Label placement is drawn in the scale layer, which Dirty rebuilds, so the
					// bar layer is left alone.
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDescriptionAlignment");
				}
			}
		}
		/// <summary>
		/// Far puts the scale labels below the ticks by default.
		/// </summary>
		ScaleDescriptionAlignment mScaleDescriptionAlignment = ScaleDescriptionAlignment.Far;

		/// <summary>
		/// Gets or sets a value indicating whether the value text is visible.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the value text is visible.")]
		[DefaultValue(true)]
		public bool ValueTextVisible
		{
			get
			{
				return this.mValueTextVisible;
			}
			set
			{
				if (this.mValueTextVisible != value)
				{
					this.OnPropertyChanging("ValueTextVisible");
					this.mValueTextVisible = value;
					// Dirty rebuilds every cached layer on the next paint, including the text
					// layer, because ControlPaint calls DrawInfoTexts when either Dirty or
					// DirtyValue is set.
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueTextVisible");
				}
			}
		}
		bool mValueTextVisible = true;

		/// <summary>
		/// Gets or sets a value indicating whether the channel name is visible.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the channel name is visible.")]
		[DefaultValue(false)]
		public bool ChannelNameVisible
		{
			get
			{
				return this.mChannelNameVisible;
			}
			set
			{
				if (this.mChannelNameVisible != value)
				{
					this.OnPropertyChanging("ChannelNameVisible");
					this.mChannelNameVisible = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelNameVisible");
				}
			}
		}
		bool mChannelNameVisible;

		/// <summary>
		/// Gets or sets a value indicating whether the channel unit is visible.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the channel unit is visible.")]
		[DefaultValue(false)]
		public bool ChannelUnitVisible
		{
			get
			{
				return this.mChannelUnitVisible;
			}
			set
			{
				if (this.mChannelUnitVisible != value)
				{
					this.OnPropertyChanging("ChannelUnitVisible");
					this.mChannelUnitVisible = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelUnitVisible");
				}
			}
		}
		bool mChannelUnitVisible;

		/// <summary>
		/// Gets or sets the font of value text.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the font of value text.")]
		public Font ValueTextFont
		{
			get
			{
				return this.mValueTextFont;
			}
			set
			{
				// Font defines no equality operator, so this compares references: assigning a new
				// Font with identical settings still counts as a change and triggers a redraw.
				if (this.mValueTextFont != value)
				{
					this.OnPropertyChanging("ValueTextFont");
					this.mValueTextFont = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueTextFont");
				}
			}
		}
		Font mValueTextFont = new Font("Arial", 11, FontStyle.Bold);

		/// <summary>
		/// Gets or sets the font of channel name.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the font of channel name.")]
		public Font ChannelNameFont
		{
			get
			{
				return this.mChannelNameFont;
			}
			set
			{
				if (this.mChannelNameFont != value)
				{
					this.OnPropertyChanging("ChannelNameFont");
					this.mChannelNameFont = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelNameFont");
				}
			}
		}
		Font mChannelNameFont = new Font("Arial", 10);

		/// <summary>
		/// Gets or sets the font of channel unit.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the font of channel unit.")]
		public Font ChannelUnitFont
		{
			get
			{
				return this.mChannelUnitFont;
			}
			set
			{
				if (this.mChannelUnitFont != value)
				{
					this.OnPropertyChanging("ChannelUnitFont");
					this.mChannelUnitFont = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelUnitFont");
				}
			}
		}
		Font mChannelUnitFont = new Font("Arial", 10);

		/// <summary>
		/// Gets or sets the position in percent of value text.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the position in percent of value text.")]
		[DefaultValue(typeof(Point), "7, 39")]
		public Point ValueTextPositionPercent
		{
			get
			{
				return this.mValueTextPositionPercent;
			}
			set
			{
				if (this.mValueTextPositionPercent != value)
				{
					this.OnPropertyChanging("ValueTextPositionPercent");
					// The point is a percentage of the free space, not of the panel:
					// CreateInfoText scales it against the panel size minus the measured text
					// size, so 100 keeps the text's far edge at the panel edge.
					this.mValueTextPositionPercent = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueTextPositionPercent");
				}
			}
		}
		Point mValueTextPositionPercent = new Point(7, 39);

		/// <summary>
		/// Gets or sets the position in percent of channel name.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the position in percent of channel name.")]
		[DefaultValue(typeof(Point), "0, 55")]
		public Point ChannelNamePositionPercent
		{
			get
			{
				return this.mChannelNamePositionPercent;
			}
			set
			{
				if (this.mChannelNamePositionPercent != value)
				{
					this.OnPropertyChanging("ChannelNamePositionPercent");
					this.mChannelNamePositionPercent = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelNamePositionPercent");
				}
			}
		}
		Point mChannelNamePositionPercent = new Point(0, 55);

		/// <summary>
		/// Gets or sets the position in percent of channel unit.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the position in percent of channel unit.")]
		[DefaultValue(typeof(Point), "0, 72")]
		public Point ChannelUnitPositionPercent
		{
			get
			{
				return this.mChannelUnitPositionPercent;
			}
			set
			{
				if (this.mChannelUnitPositionPercent != value)
				{
					this.OnPropertyChanging("ChannelUnitPositionPercent");
					this.mChannelUnitPositionPercent = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelUnitPositionPercent");
				}
			}
		}
		Point mChannelUnitPositionPercent = new Point(0, 72);

		/// <summary>
		/// Gets or sets the name of channel.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the name of channel.")]
		[DefaultValue(null)]
		public string ChannelName
		{
			get
			{
				return this.mChannelName;
			}
			set
			{
				if (this.mChannelName != value)
				{
					this.OnPropertyChanging("ChannelName");
					this.mChannelName = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelName");
				}
			}
		}
		string mChannelName;

		/// <summary>
		/// Gets or sets the unit of channel.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the unit of channel.")]
		[DefaultValue(null)]
		public string ChannelUnit
		{
			get
			{
				return this.mChannelUnit;
			}
			set
			{
				if (this.mChannelUnit != value)
				{
					this.OnPropertyChanging("ChannelUnit");
					this.mChannelUnit = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ChannelUnit");
				}
			}
		}
		string mChannelUnit;

		/// <summary>
		/// Gets a reference to the internally created panel control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public override Panel Panel
		{
			get
			{
				return base.Panel;
			}
		}

		/// <summary>
		/// Gets or sets the style of the scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the style of the scale.")]
		[DefaultValue(false)]
		public bool ThermometerMode
		{
			get
			{
				return this.mThermometerMode;
			}
			set
			{
				if (this.mThermometerMode != value)
				{
					this.OnPropertyChanging("ThermometerMode");
					this.mThermometerMode = value;
					// When on, DrawScale adds a stub and a round bulb in the value colour just
					// left of the scale start.
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ThermometerMode");
				}
			}
		}
		bool mThermometerMode;

		/// <summary>
		/// Gets or sets the gauge effect image index.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the gauge effect image index.")]
		[DefaultValue(typeof(uint), "1")]
		public uint GaugeEffectImageIndex
		{
			get
			{
				return this.mGaugeEffectImageIndex;
			}
			set
			{
				if (this.mGaugeEffectImageIndex != value)
				{
					this.OnPropertyChanging("GaugeEffectImageIndex");
					this.mGaugeEffectImageIndex = value;
					// Index 0 means no effect overlay; any other index loads the matching effect
					// resource through Helper.LoadResource by name and index.
					if (this.mGaugeEffectImageIndex > 0)
						this.ImageEffect = Helper.LoadResource("GaugeLinearEffect", this.mGaugeEffectImageIndex);
					else
						this.ImageEffect = null;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("GaugeEffectImageIndex");
				}
			}
		}
		uint mGaugeEffectImageIndex = 1;

		/// <summary>
		/// Gets or sets the gauge background image index.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the gauge background image index.")]
		[DefaultValue(typeof(uint), "4")]
		public uint GaugeBackgroundImageIndex
		{
			get
			{
				return this.mGaugeImageIndex;
			}
			set
			{
				if (this.mGaugeImageIndex != value)
				{
					this.OnPropertyChanging("GaugeBackgroundImageIndex");
					this.mGaugeImageIndex = value;
					// Index 0 means no background image; any other index loads the matching
					// background resource through Helper.LoadResource by name and index.
					if (this.mGaugeImageIndex > 0)
						this.ImageBackground = Helper.LoadResource("GaugeLinear", this.mGaugeImageIndex);
					else
						this.ImageBackground = null;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("GaugeBackgroundImageIndex");
				}
			}
		}
		uint mGaugeImageIndex = 4;

		/// <summary>
		/// Gets or sets origin point in percent.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets origin point in percent.")]
		[DefaultValue(typeof(Point), "24, 40")]
		public Point ScalePositionPercent
		{
			get
			{
				return this.mScalePositionPercent;
			}
			set
			{
				// Both coordinates are clamped to 0..100 before the comparison, so (-5, 130) is
				// stored as (0, 100). DirtyValue is set too because the value bar is placed from
				// the same origin.
				if (value.X < 0)
					value.X = 0;
				if (value.Y < 0)
					value.Y = 0;
				if (value.X > 100)
					value.X = 100;
				if (value.Y > 100)
					value.Y = 100;
				if (this.mScalePositionPercent != value)
				{
					this.OnPropertyChanging("ScalePositionPercent");
					this.mScalePositionPercent = value;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScalePositionPercent");
				}
			}
		}
		/// <summary>
		/// Default origin is 24 % across and 40 % down the unrotated layer; it is the left end of
		/// the scale and the centre line for ticks, bar and limit markers.
		/// </summary>
		Point mScalePositionPercent = new Point(24, 40);

		/// <summary>
		/// Gets or sets fit maximum and minimum of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets fit maximum and minimum of scale.")]
		[DefaultValue(true)]
		public bool AutoScale
		{
			get
			{
				return this.mAutoScale;
			}
			set
			{
				// When true the AutoScaler chooses interval and decimal places during paint, and
				// ScaleInterval and ScaleDecimalPlaces are not used for the ticks and labels.
				if (this.mAutoScale != value)
				{
					this.OnPropertyChanging("AutoScale");
					this.mAutoScale = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AutoScale");
				}
			}
		}
		bool mAutoScale = true;
		/// <summary>
		/// Maps scale values to pixel offsets and tick values; it is reconfigured from the
		/// properties on each layout repaint and is not serialized.
		/// </summary>
		[NonSerialized]
		AutoScaler AutoScaleItem = new AutoScaler();

		/// <summary>
		/// Gets or sets the actual value.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the actual value.")]
		[DefaultValue(0.0)]
		public double Value
		{
			get
			{
				return this.mValue;
			}
			set
			{
				// Assignments are dropped unless the measurement state is Valid or Offline, so the
				// last accepted value stays on screen while the state is anything else.
				if (this.MeasurementStateType != MeasurementStateTypes.Valid && this.MeasurementStateType != MeasurementStateTypes.Offline)
					return;
				// NaN never equals itself, so the second test keeps repeated NaN assignments from
				// counting as changes and re-raising the property events.
				if (this.mValue == value || (double.IsNaN(this.mValue) && double.IsNaN(value)))
					return;
				this.OnPropertyChanging("Value");
				this.mValue = value;
				this.DirtyValue = true;
				this.PanelContent.Invalidate();
				// Every accepted change re-evaluates the soft limits with event raising on, so
				// AlarmCalling fires again for each new value beyond a limit, not only when it
				// first crosses.
				this.SetAlarm(true);
				this.OnPropertyChanged("Value");
			}
		}
		/// <summary>
		/// Last accepted value, used by the bar, the value text and the alarm checks.
		/// </summary>
		double mValue;

		/// <summary>
		/// Gets or sets drawing mode.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets drawing mode.")]
		[DefaultValue(typeof(DrawingModes), "HighQuality")]
		public DrawingModes DrawingMode
		{
			get
			{
				return this.mDrawingMode;
			}
			set
			{
				if (this.mDrawingMode != value)
				{
					this.OnPropertyChanging("DrawingMode");
					// The smoothing mode is applied to each layer's Graphics when it is built, so
					// both layout and value layers are marked for rebuilding.
					this.mDrawingMode = value;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("DrawingMode");
				}
			}
		}
		DrawingModes mDrawingMode;

		/// <summary>
		/// Gets or sets orientation.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets orientation.")]
		[DefaultValue(typeof(Orientation), "Horizontal")]
		public Orientation Orientation
		{
			get
			{
				return this.mOrientation;
			}
			set
			{
				if (this.mOrientation != value)
				{
					this.OnPropertyChanging("Orientation");
					this.mOrientation = value;
					// The control's width and height are swapped, so a 300 × 68 gauge becomes 68 ×
					// 300; the Draw methods then build each layer with swapped dimensions and
					// ControlPaint rotates it back into place.
					Size s = this.Size;
					int w = s.Width;
					s.Width = s.Height;
					s.Height = w;
					this.Size = s;
					if (this.mOrientation == Orientation.Horizontal)
						this.IsHorizontal = true;
					else
						this.IsHorizontal = false;
					// All three flags are set because every layer depends on the orientation.
					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("Orientation");
				}
			}
		}
		Orientation mOrientation = Orientation.Horizontal;

		/// <summary>
		/// Gets or sets orientation of scale description.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets orientation of scale description.")]
		[DefaultValue(typeof(Orientation), "Horizontal")]
		public Orientation ScaleDescriptionOrientation
		{
			get
			{
				return this.mScaleDescriptionOrientation;
			}
			set
			{
				if (this.mScaleDescriptionOrientation != value)
				{
					this.OnPropertyChanging("ScaleDescriptionOrientation");
					this.mScaleDescriptionOrientation = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDescriptionOrientation");
				}
			}
		}
		Orientation mScaleDescriptionOrientation = Orientation.Horizontal;

		/// <summary>
		/// Gets or sets the maximum value of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum value of scale.")]
		[DefaultValue(100.0)]
		public double ScaleMax
		{
			get
			{
				return this.mScaleMax;
			}
			set
			{
				if (this.mScaleMax != value)
				{
					this.OnPropertyChanging("ScaleMax");
					this.mScaleMax = value;
					// The new limit is pushed to the AutoScaler at once and ControlPaint assigns
					// it again before scaling. DirtyValue is set because the bar's length depends
					// on the range.
					this.AutoScaleItem.Maximum = this.mScaleMax;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleMax");
				}
			}
		}
		/// <summary>
		/// Default range is 0..100 together with the ScaleMin default of 0.
		/// </summary>
		double mScaleMax = 100;

		/// <summary>
		/// Gets or sets the minimum value of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the minimum value of scale.")]
		[DefaultValue(0.0)]
		public double ScaleMin
		{
			get
			{
				return this.mScaleMin;
			}
			set
			{
				if (this.mScaleMin != value)
				{
					this.OnPropertyChanging("ScaleMin");
					this.mScaleMin = value;
					this.AutoScaleItem.Minimum = this.mScaleMin;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleMin");
				}
			}
		}
		double mScaleMin;

		/// <summary>
		/// Gets or sets the index of the interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the index of the interval.")]
		[DefaultValue(10.0)]
		public double ScaleInterval
		{
			get
			{
				return this.mScaleInterval;
			}
			set
			{
				// A zero or negative interval is replaced by a tenth of the current range, so
				// 0..100 gives 10; the interval is only used for ticks when AutoScale is off.
				if (value <= 0)
					value = (this.mScaleMax - this.mScaleMin) / 10;
				if (this.mScaleInterval != value)
				{
					this.OnPropertyChanging("ScaleInterval");
					this.mScaleInterval = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleInterval");
				}
			}
		}
		double mScaleInterval = 10;

		/// <summary>
		/// Gets or sets the height of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the height of scale.")]
		[DefaultValue(typeof(uint), "2")]
		public uint ScaleHeight
		{
			get
			{
				return this.mScaleHeight;
			}
			set
			{
				if (this.mScaleHeight != value)
				{
					this.OnPropertyChanging("ScaleHeight");
					// Thickness of the base line drawn in DrawBackground, where 0 hides it. The
					// Original copy keeps the unscaled setting, so ScaleControl always multiplies
					// from it instead of compounding earlier scaling.
					this.mScaleHeight = this.OriginalScaleHeight = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleHeight");
				}
			}
		}
		uint mScaleHeight = 2;
		uint OriginalScaleHeight = 2;

		/// <summary>
		/// Gets or set the width in percent of scale length.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or set the width in percent of scale length.")]
		[DefaultValue(typeof(uint), "70")]
		public uint ScaleLengthPercent
		{
			get
			{
				return this.mScaleLengthPercent;
			}
			set
			{
				if (this.mScaleLengthPercent != value)
				{
					this.OnPropertyChanging("ScaleLengthPercent");
					// Changes Length and so the pixel mapping of the bar, hence DirtyValue as well
					// as Dirty.
					this.mScaleLengthPercent = value;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleLengthPercent");
				}
			}
		}
		uint mScaleLengthPercent = 70;

		/// <summary>
		/// Gets or sets the color of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of scale.")]
		[DefaultValue(typeof(Color), "Black")]
		public Color ScaleColor
		{
			get
			{
				return this.mScaleColor;
			}
			set
			{
				if (this.mScaleColor != value)
				{
					this.OnPropertyChanging("ScaleColor");
					this.mScaleColor = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleColor");
				}
			}
		}
		Color mScaleColor = Color.Black;

		/// <summary>
		/// Gets or sets color alpha of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets color alpha of scale.")]
		[DefaultValue((byte)100)]
		public byte ScaleColorAlpha
		{
			get
			{
				return this.mScaleColorAlpha;
			}
			set
			{
				if (this.mScaleColorAlpha != value)
				{
					this.OnPropertyChanging("ScaleColorAlpha");
					// Combined with ScaleColor through Color.FromArgb, which replaces the colour's
					// own alpha with this one.
					this.mScaleColorAlpha = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleColorAlpha");
				}
			}
		}
		byte mScaleColorAlpha = 170;

		/// <summary>
		/// Gets or sets the heigth of scale interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the heigth of scale interval.")]
		[DefaultValue(typeof(uint), "19")]
		public uint ScaleIntervalHeight
		{
			get
			{
				return this.mScaleIntervalHeight;
			}
			set
			{
				if (this.mScaleIntervalHeight != value)
				{
					this.OnPropertyChanging("ScaleIntervalHeight");
					// Major ticks span this full height and minor ticks half of it; the Near and
					// Far offsets of the bar and labels depend on half of it, so DirtyValue is set
					// too. The Original copy is the unscaled value for ScaleControl.
					this.mScaleIntervalHeight = this.OriginalScaleIntervalHeight = value;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalHeight");
				}
			}
		}
		uint mScaleIntervalHeight = 19;
		uint OriginalScaleIntervalHeight = 19;

		/// <summary>
		/// Gets or sets the width of scale interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the width of scale interval.")]
		[DefaultValue(typeof(uint), "2")]
		public uint ScaleIntervalWidth
		{
			get
			{
				return this.mScaleIntervalWidth;
			}
			set
			{
				if (this.mScaleIntervalWidth != value)
				{
					this.OnPropertyChanging("ScaleIntervalWidth");
					this.mScaleIntervalWidth = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalWidth");
				}
			}
		}
		uint mScaleIntervalWidth = 2;

		/// <summary>
		/// Gets or set the color of scale interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or set the color of scale interval.")]
		[DefaultValue(typeof(Color), "Black")]
		public Color ScaleIntervalColor
		{
			get
			{
				return this.mScaleIntervalColor;
			}
			set
			{
				if (this.mScaleIntervalColor != value)
				{
					this.OnPropertyChanging("ScaleIntervalColor");
					this.mScaleIntervalColor = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalColor");
				}
			}
		}
		Color mScaleIntervalColor = Color.Black;

		/// <summary>
		/// Gets or sets the color alpha of scale interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color alpha of scale interval.")]
		[DefaultValue((byte)200)]
		public byte ScaleIntervalColorAlpha
		{
			get
			{
				return this.mScaleIntervalColorAlpha;
			}
			set
			{
				if (this.mScaleIntervalColorAlpha != value)
				{
					this.OnPropertyChanging("ScaleIntervalColorAlpha");
					this.mScaleIntervalColorAlpha = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalColorAlpha");
				}
			}
		}
		byte mScaleIntervalColorAlpha = 200;

		/// <summary>
		/// Gets or sets color of border for scale interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets color of border for scale interval.")]
		[DefaultValue(typeof(Color), "DimGray")]
		public Color ScaleIntervalBorderColor
		{
			get
			{
				return this.mScaleIntervalBorderColor;
			}
			set
			{
				if (this.mScaleIntervalBorderColor != value)
				{
					this.OnPropertyChanging("ScaleIntervalBorderColor");
					this.mScaleIntervalBorderColor = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalBorderColor");
				}
			}
		}
		Color mScaleIntervalBorderColor = Color.DimGray;

		/// <summary>
		/// Gets or sets color alpha of border for scale interval.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets color alpha of border for scale interval.")]
		[DefaultValue((byte)200)]
		public byte ScaleIntervalBorderColorAlpha
		{
			get
			{
				return this.mScaleIntervalBorderColorAlpha;
			}
			set
			{
				if (this.mScaleIntervalBorderColorAlpha != value)
				{
					this.OnPropertyChanging("ScaleIntervalBorderColorAlpha");
					this.mScaleIntervalBorderColorAlpha = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalBorderColorAlpha");
				}
			}
		}
		byte mScaleIntervalBorderColorAlpha = 200;

		/// <summary>
		/// Gets or sets visibility of scale interval border.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets visibility of scale interval border.")]
		[DefaultValue(false)]
		public bool ScaleIntervalBorderVisible
		{
			get
			{
				return this.mScaleIntervalBorderVisible;
			}
			set
			{
				if (this.mScaleIntervalBorderVisible != value)
				{
					this.OnPropertyChanging("ScaleIntervalBorderVisible");
					// When on, each tick is first drawn one pixel wider and one pixel longer at
					// both ends in the border colour, leaving an outline around the tick drawn
					// over it.
					this.mScaleIntervalBorderVisible = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleIntervalBorderVisible");
				}
			}
		}
		bool mScaleIntervalBorderVisible;

		/// <summary>
		/// Gets or sets visibility of scale description.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets visibility of scale description.")]
		[DefaultValue(true)]
		public bool ScaleDescriptionVisible
		{
			get
			{
				return this.mScaleDescriptionVisible;
			}
			set
			{
				if (this.mScaleDescriptionVisible != value)
				{
					this.OnPropertyChanging("ScaleDescriptionVisible");
					this.mScaleDescriptionVisible = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDescriptionVisible");
				}
			}
		}
		bool mScaleDescriptionVisible = true;

		/// <summary>
		/// Gets or sets font style of scale description.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets font style of scale description.")]
		public Font ScaleDescriptionFont
		{
			get
			{
				return this.mScaleDescriptionFont;
			}
			set
			{
				if (this.mScaleDescriptionFont != value)
				{
					this.OnPropertyChanging("ScaleDescriptionFont");
					// DrawScale never draws labels smaller than 5 points, whatever size this font
					// has.
					this.mScaleDescriptionFont = value;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDescriptionFont");
				}
			}
		}
		Font mScaleDescriptionFont = new Font("Arial", 8);

		/// <summary>
		/// Gets or sets the color of description.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of description.")]
		[DefaultValue(typeof(Color), "Black")]
		public Color ScaleDescriptionColor
		{
			get
			{
				return this.mScaleDescriptionColor;
			}
			set
			{
				if (this.mScaleDescriptionColor != value)
				{
					this.OnPropertyChanging("ScaleDescriptionColor");
					this.mScaleDescriptionColor = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDescriptionColor");
				}
			}
		}
		Color mScaleDescriptionColor = Color.Black;

		/// <summary>
		/// Gets or set the collection of color segments.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or set the collection of color segments.")]
		[Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorSegmentLinearCollection ScaleColorSegments
		{
			get
			{
				return this.mScaleColorSegments;
			}
			set
			{
				// No equality check here: every assignment raises both events and repaints. The
				// change handler moves from the old collection to the new one, so edits to a
				// replaced collection no longer repaint this gauge; a null collection simply hides
				// the segment layer.
				this.OnPropertyChanging("ScaleColorSegments");
				if (this.mScaleColorSegments != null)
					this.mScaleColorSegments.CollectionChanged -= Update_CollectionChanged;
				this.mScaleColorSegments = value;
				if (this.mScaleColorSegments != null)
					this.mScaleColorSegments.CollectionChanged += Update_CollectionChanged;
				this.Dirty = true;
				this.PanelContent.Invalidate();
				this.OnPropertyChanged("ScaleColorSegments");
			}
		}
		ColorSegmentLinearCollection mScaleColorSegments;

		/// <summary>
		/// Gets or set the visibility of color segment border.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or set the visibility of color segment border.")]
		[DefaultValue(true)]
		public bool ScaleColorSegmentsBorderVisible
		{
			get
			{
				return this.mScaleColorSegmentsBorderVisible;
			}
			set
			{
				if (this.mScaleColorSegmentsBorderVisible != value)
				{
					OnPropertyChanging("ScaleColorSegmentsBorderVisible");
					this.mScaleColorSegmentsBorderVisible = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleColorSegmentsBorderVisible");
				}
			}
		}
		bool mScaleColorSegmentsBorderVisible = true;

		/// <summary>
		/// Gets or sets visibility of color segments.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets visibility of color segments.")]
		[DefaultValue(true)]
		public bool ScaleColorSegmentsVisible
		{
			get
			{
				return this.mScaleColorSegmentsVisible;
			}
			set
			{
				if (this.mScaleColorSegmentsVisible != value)
				{
					this.OnPropertyChanging("ScaleColorSegmentsVisible");
					this.mScaleColorSegmentsVisible = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleColorSegmentsVisible");
				}
			}
		}
		bool mScaleColorSegmentsVisible = true;

		/// <summary>
		/// Gets or sets the height of the value object.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the height of the value object.")]
		[DefaultValue(typeof(uint), "10")]
		public uint ValueHeight
		{
			get
			{
				return this.mValueHeight;
			}
			set
			{
				if (this.mValueHeight != value)
				{
					this.OnPropertyChanging("ValueHeight");
					// A height of 0 hides the bar, since DrawValue only draws while it is
					// positive. The Original copy is the unscaled value for ScaleControl.
					this.mValueHeight = this.OriginalValueHeight = value;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueHeight");
				}
			}
		}
		uint mValueHeight = 10;
		uint OriginalValueHeight = 10;

		/// <summary>
		/// Gets or sets the color alpha of the value object.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color alpha of the value object.")]
		[DefaultValue((byte)255)]
		public byte ValueColorAlpha
		{
			get
			{
				return this.mValueColorAlpha;
			}
			set
			{
				if (this.mValueColorAlpha != value)
				{
					this.OnPropertyChanging("ValueColorAlpha");
					this.mValueColorAlpha = value;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueColorAlpha");
				}
			}
		}
		byte mValueColorAlpha = 255;

		/// <summary>
		/// Gets or sets the color of the value object.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of the value object.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color ValueColor
		{
			get
			{
				return this.mValueColor;
			}
			set
			{
				if (this.mValueColor != value)
				{
					this.OnPropertyChanging("ValueColor");
					this.mValueColor = value;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ValueColor");
				}
			}
		}
		Color mValueColor = Color.Red;

		/// <summary>
		/// Gets or sets rotation of gauge image.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets rotation of gauge image.")]
		[DefaultValue(typeof(RotateFlipType), "RotateNoneFlipNone")]
		public RotateFlipType GaugeImageRotate
		{
			get
			{
				return this.mGaugeImageRotate;
			}
			set
			{
				if (this.mGaugeImageRotate != value)
				{
					this.OnPropertyChanging("GaugeImageRotate");
					this.mGaugeImageRotate = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("GaugeImageRotate");
				}
			}
		}
		RotateFlipType mGaugeImageRotate = RotateFlipType.RotateNoneFlipNone;

		/// <summary>
		/// Gets or sets the decimal places of scale.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the decimal places of scale.")]
		[DefaultValue((byte)0)]
		public byte ScaleDecimalPlaces
		{
			get
			{
				return this.mScaleDecimalPlaces;
			}
			set
			{
				if (value < 0)
					value = 0;
				if (this.mScaleDecimalPlaces != value)
				{
					this.OnPropertyChanging("ScaleDecimalPlaces");
					this.mScaleDecimalPlaces = value;
					this.Dirty = true;
					this.DirtyValue = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDecimalPlaces");
				}
			}
		}
		byte mScaleDecimalPlaces;

		/// <summary>
		/// Gets or sets the scale unit.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the scale unit.")]
		[DefaultValue(null)]
		public string ScaleUnit
		{
			get
			{
				return this.mScaleUnit;
			}
			set
			{
				if (this.mScaleUnit != value)
				{
					this.OnPropertyChanging("ScaleUnit");
					this.mScaleUnit = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleUnit");
				}
			}
		}
		string mScaleUnit;

		/// <summary>
		/// Gets or sets conversion of scale description.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets conversion of scale description.")]
		[DefaultValue(1.0)]
		public double ScaleDescriptionConversion
		{
			get
			{
				return this.mScaleDescriptionConversion;
			}
			set
			{
				// Negative factors fall back to 1 while 0 is kept; the factor is passed to the
				// AutoScaler on the next layout repaint.
				if (value < 0)
					value = 1;
				if (this.mScaleDescriptionConversion != value)
				{
					this.OnPropertyChanging("ScaleDescriptionConversion");
					this.mScaleDescriptionConversion = value;
					this.Dirty = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("ScaleDescriptionConversion");
				}
			}
		}
		double mScaleDescriptionConversion = 1;

		/// <summary>
		/// Gets or sets the low value of alarm (soft-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the low value of alarm (soft-limit).")]
		public double AlarmLow
		{
			get
			{
				return this.mAlarmLow;
			}
			set
			{
				if (this.mAlarmLow != value)
				{
					this.OnPropertyChanging("AlarmLow");
					this.mAlarmLow = value;
					// Limit, enable and colour changes re-evaluate the alarm with events off, so
					// AlarmCalling is raised only from Value changes.
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmLow");
				}
			}
		}
		/// <summary>
		/// NaN means no limit: every comparison in SetAlarm is false, so no low alarm fires, and
		/// DrawScale skips the frontier marker.
		/// </summary>
		double mAlarmLow = Double.NaN;

		/// <summary>
		/// Gets or sets a value indicating whether the low alarm is enabled (soft-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the low alarm is enabled (soft-limit).")]
		[DefaultValue(true)]
		public bool AlarmLowEnabled
		{
			get
			{
				return this.mAlarmLowEnabled;
			}
			set
			{
				if (this.mAlarmLowEnabled != value)
				{
					this.OnPropertyChanging("AlarmLowEnabled");
					this.mAlarmLowEnabled = value;
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmLowEnabled");
				}
			}
		}
		bool mAlarmLowEnabled = true;

		/// <summary>
		/// Gets or sets the low color of alarm.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the low color of alarm.")]
		[DefaultValue(typeof(Color), "Orange")]
		public Color AlarmLowColor
		{
			get
			{
				return this.mAlarmLowColor;
			}
			set
			{
				if (this.mAlarmLowColor != value)
				{
					this.OnPropertyChanging("AlarmLowColor");
					this.mAlarmLowColor = value;
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmLowColor");
				}
			}
		}
		Color mAlarmLowColor = Color.Orange;

		/// <summary>
		/// Gets or sets the high value of alarm (soft-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the high value of alarm (soft-limit).")]
		public double AlarmHigh
		{
			get
			{
				return this.mAlarmHigh;
			}
			set
			{
				if (this.mAlarmHigh != value)
				{
					this.OnPropertyChanging("AlarmHigh");
					this.mAlarmHigh = value;
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmHigh");
				}
			}
		}
		double mAlarmHigh = Double.NaN;

		/// <summary>
		/// Gets or sets a value indicating whether the high alarm is enabled (soft-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the high alarm is enabled (soft-limit).")]
		[DefaultValue(true)]
		public bool AlarmHighEnabled
		{
			get
			{
				return this.mAlarmHighEnabled;
			}
			set
			{
				if (this.mAlarmHighEnabled != value)
				{
					this.OnPropertyChanging("AlarmHighEnabled");
					this.mAlarmHighEnabled = value;
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmHighEnabled");
				}
			}
		}
		bool mAlarmHighEnabled = true;

		/// <summary>
		/// Gets or sets the high color of alarm.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the high color of alarm.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color AlarmHighColor
		{
			get
			{
				return this.mAlarmHighColor;
			}
			set
			{
				if (this.mAlarmHighColor != value)
				{
					this.OnPropertyChanging("AlarmHighColor");
					this.mAlarmHighColor = value;
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmHighColor");
				}
			}
		}
		Color mAlarmHighColor = Color.Red;

		/// <summary>
		/// Gets or sets a value indicating whether the alarm is blinking.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the alarm is blinking.")]
		[DefaultValue(false)]
		public bool AlarmBlinking
		{
			get
			{
				return this.mAlarmBlinking;
			}
			set
			{
				if (this.mAlarmBlinking != value)
				{
					this.OnPropertyChanging("AlarmBlinking");
					// SetAlarm restarts or stops flashing through StartAlarm, which only starts
					// FlashGenerator while an alarm is running and blinking is on.
					this.mAlarmBlinking = value;
					this.SetAlarm(false);
					this.OnPropertyChanged("AlarmBlinking");
				}
			}
		}
		bool mAlarmBlinking = false;

		/// <summary>
		/// Gets or sets color alpha of alarm fontiers.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets color alpha of alarm fontiers.")]
		[DefaultValue((byte)255)]
		public byte AlarmFrontiersColorAlpha
		{
			get
			{
				return this.mAlarmFrontierColorAlpha;
			}
			set
			{
				if (this.mAlarmFrontierColorAlpha != value)
				{
					this.OnPropertyChanging("AlarmFrontiersColorAlpha");
					this.mAlarmFrontierColorAlpha = value;
					// Frontier markers are drawn in the scale layer, which ControlPaint rebuilds
					// whenever DirtyAlarm is set.
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AlarmFrontiersColorAlpha");
				}
			}
		}
		byte mAlarmFrontierColorAlpha = 255;

		/// <summary>
		/// Gets or sets height of alarm fontiers.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets height of alarm fontiers.")]
		[DefaultValue(typeof(uint), "40")]
		public uint AlarmFrontiersHeight
		{
			get
			{
				return this.mAlarmFrontiersHeight;
			}
			set
			{
				if (this.mAlarmFrontiersHeight != value)
				{
					this.OnPropertyChanging("AlarmFrontiersHeight");
					// The Original copy keeps the unscaled height, so ScaleControl scales from it
					// rather than from an already scaled value.
					this.mAlarmFrontiersHeight = this.OriginalAlarmFrontiersHeight = value;
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AlarmFrontiersHeight");
				}
			}
		}
		uint mAlarmFrontiersHeight = 40;
		uint OriginalAlarmFrontiersHeight = 40;

		/// <summary>
		/// Gets or sets the width of alarm frontiers.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the width of alarm frontiers.")]
		[DefaultValue(typeof(uint), "4")]
		public uint AlarmFrontiersWidth
		{
			get
			{
				return this.mAlarmFrontiersWidth;
			}
			set
			{
				if (this.mAlarmFrontiersWidth != value)
				{
					this.OnPropertyChanging("AlarmFrontiersWidth");
					this.mAlarmFrontiersWidth = value;
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AlarmFrontiersWidth");
				}
			}
		}
		uint mAlarmFrontiersWidth = 4;

		/// <summary>
		/// Gets or sets color alpha of alarm layer.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets color alpha of alarm layer.")]
		[DefaultValue((byte)140)]
		public byte AlarmLayerColorAlpha
		{
			get
			{
				return this.mAlarmLayerColorAlpha;
			}
			set
			{
				if (this.mAlarmLayerColorAlpha != value)
				{
					this.OnPropertyChanging("AlarmLayerColorAlpha");
					this.mAlarmLayerColorAlpha = value;
					// Alpha of the full-size translucent fill drawn over the gauge while the alarm
					// is showing.
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AlarmLayerColorAlpha");
				}
			}
		}
		byte mAlarmLayerColorAlpha = 140;

		/// <summary>
		/// Gets or sets the dash style of alarm fontiers.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the dash style of alarm fontiers.")]
		[DefaultValue(typeof(DashStyle), "Dot")]
		public DashStyle AlarmFrontiersDashStyle
		{
			get
			{
				return this.mAlarmFrontiersDashStyle;
			}
			set
			{
				if (this.mAlarmFrontiersDashStyle != value)
				{
					this.OnPropertyChanging("AlarmFrontiersDashStyle");
					this.mAlarmFrontiersDashStyle = value;
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AlarmFrontiersDashStyle");
				}
			}
		}
		DashStyle mAlarmFrontiersDashStyle = DashStyle.Dot;

		/// <summary>
		/// Gets or sets the style of alarm fontiers.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the style of alarm fontiers.")]
		[DefaultValue(typeof(AlarmFrontierStyles), "Line")]
		public AlarmFrontierStyles AlarmFrontiersStyle
		{
			get
			{
				return this.mAlarmFrontiersStyle;
			}
			set
			{
				if (this.mAlarmFrontiersStyle != value)
				{
					this.OnPropertyChanging("AlarmFrontiersStyle");
					// Line draws a vertical line of AlarmFrontiersHeight at the limit; Arrow draws
					// a small triangle above the ticks.
					this.mAlarmFrontiersStyle = value;
					this.DirtyAlarm = true;
					this.PanelContent.Invalidate();
					this.OnPropertyChanged("AlarmFrontiersStyle");
				}
			}
		}
		AlarmFrontierStyles mAlarmFrontiersStyle = AlarmFrontierStyles.Line;
		#endregion

		#region Scale Methods
		/// <summary>
		/// Scales the control and all child controls by the specified factor and range.
		/// </summary>
		/// <param name="factor">The factor by which the height and width of the control will be scaled.</param>
		/// <param name="specified">A <see cref="T:System.Windows.Forms.BoundsSpecified" /> value that specifies the bounds of the control to use when defining its size and position.</param>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// Fonts are scaled by the height factor and the four pixel heights are recomputed from
			// their Original values and truncated, so a 10-pixel bar becomes 15 at factor 1.5 and
			// 20, not 30, at a later factor 2. The fields are written directly, so no property
			// events are raised and no dirty flag is set here.
			base.ScaleControl(factor, specified);
			this.mChannelNameFont = Helper.ScaleFont(this.mChannelNameFont, factor.Height);
			this.mChannelUnitFont = Helper.ScaleFont(this.mChannelUnitFont, factor.Height);
			this.mValueTextFont = Helper.ScaleFont(this.mValueTextFont, factor.Height);
			this.mScaleDescriptionFont = Helper.ScaleFont(this.mScaleDescriptionFont, factor.Height);
			this.mValueHeight = (uint)((float)this.OriginalValueHeight * factor.Height);
			this.mScaleHeight = (uint)((float)this.OriginalScaleHeight * factor.Height);
			this.mScaleIntervalHeight = (uint)((float)this.OriginalScaleIntervalHeight * factor.Height);
			this.mAlarmFrontiersHeight = (uint)((float)this.OriginalAlarmFrontiersHeight * factor.Height);
		}
		#endregion

		#region Helper
		/// <summary>
		/// Toggling Dock off and back to Fill makes the content panel lay itself out again to the
		/// current client size before all layers are marked for rebuilding.
		/// </summary>
		void ResizeControl()
		{
			this.PanelContent.Dock = DockStyle.None;
			this.PanelContent.Dock = DockStyle.Fill;
			this.Dirty = true;
			this.DirtyValue = true;
			this.PanelContent.Invalidate();
		}

		/// <summary>
		/// Returns Color.Empty when no alarm is running, or when blinking is on and the blink phase
		/// is off; otherwise the colour of the limit chosen by IsAlarmHigh. DrawAlarmLayer treats
		/// Empty as no overlay.
		/// </summary>
		Color GetAlarmColor()
		{
			if (!this.AlarmRunning)
				return Color.Empty;
			if (this.mAlarmBlinking && !this.BlinkState)
				return Color.Empty;
			if (this.IsAlarmHigh)
				return this.mAlarmHighColor;
			else
				return this.mAlarmLowColor;
		}

		/// <summary>
		/// The high limit is tested first, so a value beyond both limits, for example 5 with high 3
		/// and low 10, reports a high alarm. Comparisons with a NaN limit are always false, so an
		/// unset limit never triggers. sendEvent is true only from the Value setter.
		/// </summary>
		void SetAlarm(bool sendEvent)
		{
			if (this.mAlarmHighEnabled && this.mValue > this.mAlarmHigh)
			{
				this.IsAlarmHigh = true;
				this.AlarmRunning = true;
				this.StartAlarm();
				if (sendEvent)
					this.OnAlarmCalling(new LimitEventArgs(this.mValue, true));
			}
			else if (this.mAlarmLowEnabled && this.mValue < this.mAlarmLow)
			{
				this.IsAlarmHigh = false;
				this.AlarmRunning = true;
				this.StartAlarm();
				if (sendEvent)
					this.OnAlarmCalling(new LimitEventArgs(this.mValue, false));
			}
			else
				this.StopAlarm();
		}

		/// <summary>
		/// Flashing starts only when blinking is wanted; otherwise any running flash is stopped,
		/// which matters when AlarmBlinking is switched off while the alarm stays active.
		/// </summary>
		void StartAlarm()
		{
			if (this.AlarmRunning && this.mAlarmBlinking)
				FlashGenerator.Start(this, 0);
			else
				FlashGenerator.Stop(this);
			this.DirtyAlarm = true;
			this.PanelContent.Invalidate();
		}

		/// <summary>
		/// Resets BlinkState so a later blinking alarm begins in the off phase, and marks the alarm
		/// layer so the next paint removes it.
		/// </summary>
		void StopAlarm()
		{
			FlashGenerator.Stop(this);
			this.BlinkState = false;
			this.AlarmRunning = false;
			this.DirtyAlarm = true;
			this.PanelContent.Invalidate();
		}
		#endregion

		#region Drawing methods
		void ControlPaint(object sender, PaintEventArgs e)
		{
			// A zero-size panel cannot hold layer bitmaps, and painting is skipped while the base
			// control is updating; EndUpdate invalidates again so the skipped paint is caught up.
			if (this.PanelContent.Width <= 0 || this.PanelContent.Height <= 0)
				return;
			if (this.Updating)
				return;

			// The AutoScaler is reconfigured only when layout or alarm state changed; a value-only
			// repaint reuses the last tick layout and Length.
			if (Dirty || DirtyAlarm)
			{
				int l = this.PanelContent.Width;
				if (!this.IsHorizontal)
					l = this.PanelContent.Height;
				// Example: a 300-pixel-wide horizontal panel with ScaleLengthPercent 70 gives
				// Length = 300 / 100 × 70 = 210.
				this.Length = (int)((float)l / 100 * this.mScaleLengthPercent);

				this.AutoScaleItem.DrawingRange = this.Length;
				this.AutoScaleItem.DrawingIntervalMinimum = 30;
				this.AutoScaleItem.Factor = this.mScaleDescriptionConversion;
				this.AutoScaleItem.Minimum = this.mScaleMin;
				this.AutoScaleItem.Maximum = this.mScaleMax;
				// With AutoScale the AutoScaler computes its own interval and decimal places;
				// otherwise the user's ScaleInterval and ScaleDecimalPlaces are handed to it.
				if (mAutoScale)
					this.AutoScaleItem.DoAutoScale();
				else
				{
					this.AutoScaleItem.Interval = this.mScaleInterval;
					this.AutoScaleItem.DecimalPlaces = this.mScaleDecimalPlaces;
				}
			}

			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			// Rebuild order matters: DrawScale sets StartScale and EndScale, which
			// DrawColorSegments and DrawValue read, so it runs before them. The alarm fill is
			// rebuilt first although it is composited near the top.
			if(this.DirtyAlarm)
				this.DrawAlarmLayer();
			if (this.ImageBackgroundDraw == null || this.Dirty)
				this.DrawBackground();
			if (this.ImageScale == null || this.Dirty || this.DirtyAlarm)
				this.DrawScale();
			if (this.ImageScaleColorSegments == null || this.Dirty)
				this.DrawColorSegments();
			// Texts depend on layout and on the value, so either flag rebuilds them.
			if (this.Dirty || this.DirtyValue)
				this.DrawInfoTexts();
			if (this.ImageValue == null || this.DirtyValue)
				this.DrawValue();
			// Once the alarm has stopped, a leftover overlay is released here so it is not
			// composited again.
			if (!this.AlarmRunning && this.ImageAlarm != null)
			{
				this.ImageAlarm.Dispose();
				this.ImageAlarm = null;
			}
			if (this.Dirty || this.ImageEffectDraw == null)
				this.DrawEffect();

			// Layers are composited bottom to top: background, segments, value bar, ticks and
			// labels, texts, alarm fill, effect. The effect covers the whole control's client
			// area, the others only the content panel.
			if (this.mOrientation == Orientation.Horizontal)
			{
				if (this.ImageBackgroundDraw != null)
					e.Graphics.DrawImage(this.ImageBackgroundDraw, this.PanelContent.ClientRectangle);
				if (this.ImageScaleColorSegments != null)
					e.Graphics.DrawImage(this.ImageScaleColorSegments, this.PanelContent.ClientRectangle);
				if (this.ImageValue != null)
					e.Graphics.DrawImage(this.ImageValue, this.PanelContent.ClientRectangle);
				if (this.ImageScale != null)
					e.Graphics.DrawImage(this.ImageScale, this.PanelContent.ClientRectangle);
				if (this.ImageInfoText != null)
					e.Graphics.DrawImage(this.ImageInfoText, this.PanelContent.ClientRectangle);
				if (this.ImageAlarm != null)
					e.Graphics.DrawImage(this.ImageAlarm, this.PanelContent.ClientRectangle);
				if (this.ImageEffectDraw != null)
					e.Graphics.DrawImage(this.ImageEffectDraw, this.ClientRectangle);
			}
			else
			{
				// Vertical: layers were built with swapped dimensions, so a rotated clone of each
				// is drawn and disposed while the cached bitmap stays unrotated for the next
				// paint. Texts are built at real panel size and drawn as they are, and the uniform
				// alarm fill only needs stretching.
				if (this.ImageBackgroundDraw != null)
				{
					using (Image img = (Image)this.ImageBackgroundDraw.Clone())
					{
						img.RotateFlip(RotateFlipType.Rotate270FlipNone);
						e.Graphics.DrawImage(img, this.PanelContent.ClientRectangle);
					}
				}
				if (this.ImageScaleColorSegments != null)
				{
					using (Image img = (Image)this.ImageScaleColorSegments.Clone())
					{
						img.RotateFlip(RotateFlipType.Rotate270FlipNone);
						e.Graphics.DrawImage(img, this.PanelContent.ClientRectangle);
					}
				}
				if (this.ImageValue != null)
				{
					using (Image img = (Image)this.ImageValue.Clone())
					{
						img.RotateFlip(RotateFlipType.Rotate270FlipNone);
						e.Graphics.DrawImage(img, this.PanelContent.ClientRectangle);
					}
				}
				if (this.ImageScale != null)
				{
					using (Image img = (Image)this.ImageScale.Clone())
					{
						img.RotateFlip(RotateFlipType.Rotate270FlipNone);
						e.Graphics.DrawImage(img, this.PanelContent.ClientRectangle);
					}
				}
				if (this.ImageInfoText != null)
					e.Graphics.DrawImage(this.ImageInfoText, this.PanelContent.ClientRectangle);
				if (this.ImageAlarm != null)
					e.Graphics.DrawImage(this.ImageAlarm, this.PanelContent.ClientRectangle);
				if (this.ImageEffectDraw != null)
				{
					using (Image img = (Image)this.ImageEffectDraw.Clone())
					{
						img.RotateFlip(RotateFlipType.Rotate270FlipNone);
						e.Graphics.DrawImage(img, this.ClientRectangle);
					}
				}
			}

			this.Dirty = false;
			this.DirtyValue = false;
		}

		/// <summary>
		/// Builds the background layer at unrotated size: the source image, then the scale's base
		/// line from the origin for ScaleLengthPercent of the width. With the default origin on a
		/// 300 × 68 layer the line runs from (72, 27.2) to (282, 27.2).
		/// </summary>
		void DrawBackground()
		{
			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (!this.IsHorizontal)
			{
				width = this.PanelContent.Height;
				height = this.PanelContent.Width;
			}
			if (width <= 0 || height <= 0)
				return;
			if (this.ImageBackgroundDraw != null)
				this.ImageBackgroundDraw.Dispose();
			this.ImageBackgroundDraw = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageBackgroundDraw);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAlias;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			if (this.ImageBackground != null)
			{
				// A clone is rotated so the cached source image keeps its original orientation for
				// the next rebuild.
				using (Image img = this.ImageBackground.Clone() as Image)
				{
					img.RotateFlip(this.mGaugeImageRotate);
					gr.DrawImage(img, new Rectangle(0,0,width, height));
				}
			}

			float x = width / 100f * this.mScalePositionPercent.X;
			float y = height / 100f * this.mScalePositionPercent.Y;
			int l = (int)((float)width / 100f * this.mScaleLengthPercent);
			if (this.mScaleHeight > 0)
			{
				using (Pen p = new Pen(Color.FromArgb((int)this.mScaleColorAlpha, this.mScaleColor), (float)this.mScaleHeight))
				{
					gr.DrawLine(p, x, y, x + l, y);
				}
			}
			gr.Dispose();
		}

		/// <summary>
		/// Builds the effect layer the same way as the background image but without a scale line;
		/// it is composited last, above all other layers.
		/// </summary>
		void DrawEffect()
		{
			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (!this.IsHorizontal)
			{
				width = this.PanelContent.Height;
				height = this.PanelContent.Width;
			}
			if (width <= 0 || height <= 0)
				return;
			if (this.ImageEffectDraw != null)
				this.ImageEffectDraw.Dispose();
			this.ImageEffectDraw = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageEffectDraw);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAlias;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			if (this.ImageEffect != null)
			{
				using (Image img = this.ImageEffect.Clone() as Image)
				{
					img.RotateFlip(this.mGaugeImageRotate);
					gr.DrawImage(img, new Rectangle(0, 0, width, height));
				}
			}
			gr.Dispose();
		}

		/// <summary>
		/// The old overlay is dropped first, so the layer is simply absent whenever GetAlarmColor
		/// returns Empty, which is how both the blink off-phase and a stopped alarm appear.
		/// Otherwise the layer is one fill in the alarm colour at AlarmLayerColorAlpha.
		/// </summary>
		void DrawAlarmLayer()
		{
			this.ImageAlarm?.Dispose();
			this.ImageAlarm = null;
			if (this.PanelContent.Width <= 0 || this.PanelContent.Height <= 0)
				return;
			Color colorAlarm = this.GetAlarmColor();
			if (colorAlarm.IsEmpty)
				return;

			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (!this.IsHorizontal)
			{
				width = this.PanelContent.Height;
				height = this.PanelContent.Width;
			}
			if (this.ImageAlarm != null)
				this.ImageAlarm.Dispose();
			this.ImageAlarm = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageAlarm);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAlias;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			using (Brush br = new SolidBrush(Color.FromArgb((int)mAlarmLayerColorAlpha, colorAlarm)))
			{
				gr.FillRectangle(br, new Rectangle(0, 0, width, height));
			}

			gr.Dispose();
		}

		/// <summary>
		/// Builds the scale layer in unrotated coordinates: fixes StartScale, EndScale, ScaleTop
		/// and ScaleBottom, then draws alarm frontiers, the thermometer bulb, major and minor ticks
		/// and the labels.
		/// </summary>
		void DrawScale()
		{
			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (!this.IsHorizontal)
			{
				width = this.PanelContent.Height;
				height = this.PanelContent.Width;
			}
			if (width <= 0 || height <= 0)
				return;
			float x = width / 100f * this.mScalePositionPercent.X;
			float y = height / 100f * this.mScalePositionPercent.Y;
			if (this.ImageScale != null)
				this.ImageScale.Dispose();
			this.ImageScale = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageScale);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			// With an origin x of 72 and Length 210, StartScale is 72 and EndScale 282.
			this.StartScale = (int)x;
			this.EndScale = this.StartScale + this.Length;

			// The tick height is an unsigned integer, so halving truncates: 19 gives 9 pixels
			// above and 9 below the line, and the minor ticks reach 19 / 4 = 4 pixels each way.
			this.ScaleTop = y - this.mScaleIntervalHeight / 2;
			this.ScaleBottom = y + this.mScaleIntervalHeight / 2;
			float intervalCenterTop = y - this.mScaleIntervalHeight / 4;
			float intervalCenterBottom = y + this.mScaleIntervalHeight / 4;

			// An enabled limit outside the current scale range is clamped to the nearest end so
			// its marker stays on the scale; a NaN limit fails both comparisons, passes through
			// unchanged and is skipped below.
			double? alarmLow = null;
			if (this.mAlarmLowEnabled && this.mAlarmLow < this.AutoScaleItem.Minimum)
				alarmLow = this.AutoScaleItem.Minimum;
			else if (this.mAlarmLowEnabled && this.mAlarmLow > this.AutoScaleItem.Maximum)
				alarmLow = this.AutoScaleItem.Maximum;
			else if(this.mAlarmLowEnabled)
				alarmLow = this.mAlarmLow;

			double? alarmHigh = null;
			if (this.mAlarmHighEnabled && this.mAlarmHigh > this.AutoScaleItem.Maximum)
				alarmHigh = this.AutoScaleItem.Maximum;
			else if (this.mAlarmHighEnabled && this.mAlarmHigh < this.AutoScaleItem.Minimum)
				alarmHigh = this.AutoScaleItem.Minimum;
			else if (this.mAlarmHighEnabled)
				alarmHigh = this.mAlarmHigh;

			Pen pAlarmFrontier = null;
			float alarmPoint;
			if (alarmLow != null && !double.IsNaN(alarmLow.Value))
			{
				switch (this.mAlarmFrontiersStyle)
				{
					case AlarmFrontierStyles.Line:
						if (this.mAlarmFrontiersWidth > 0)
						{
							pAlarmFrontier = new Pen(Color.FromArgb((int)this.mAlarmFrontierColorAlpha, this.mAlarmLowColor), (float)this.mAlarmFrontiersWidth);
							pAlarmFrontier.DashStyle = mAlarmFrontiersDashStyle;
							// Linear mapping: (EndScale − StartScale) / (Maximum − Minimum) ×
							// (limit − Minimum) + StartScale. For 0..100 on 72..282 a limit of 80
							// lands at 210 / 100 × 80 + 72 = 240. If Maximum equals Minimum the
							// result is infinite or NaN and no line is drawn.
							alarmPoint = (float)((this.EndScale - StartScale) / (this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (alarmLow.Value - this.AutoScaleItem.Minimum) + this.StartScale);
							if (!float.IsNaN(alarmPoint) && !float.IsInfinity(alarmPoint))
								gr.DrawLine(pAlarmFrontier, alarmPoint, y - this.mAlarmFrontiersHeight / 2, alarmPoint, y + this.mAlarmFrontiersHeight / 2);
						}
						break;
					case AlarmFrontierStyles.Arrow:
						this.DrawArrowFrontiers(gr, this.mAlarmLowColor, alarmLow.Value);
						break;
				}
			}

			if (alarmHigh != null && !double.IsNaN(alarmHigh.Value))
			{
				switch (this.mAlarmFrontiersStyle)
				{
					case AlarmFrontierStyles.Line:
						if (this.mAlarmFrontiersWidth > 0)
						{
							pAlarmFrontier = new Pen(Color.FromArgb((int)this.mAlarmFrontierColorAlpha, this.mAlarmHighColor), (float)this.mAlarmFrontiersWidth);
							pAlarmFrontier.DashStyle = mAlarmFrontiersDashStyle;
							alarmPoint = (float)((float)(this.EndScale - StartScale) / (this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (alarmHigh.Value - this.AutoScaleItem.Minimum) + this.StartScale);
							if (!float.IsNaN(alarmPoint) && !float.IsInfinity(alarmPoint))
								gr.DrawLine(pAlarmFrontier, alarmPoint, y - this.mAlarmFrontiersHeight / 2, alarmPoint, y + this.mAlarmFrontiersHeight / 2);
						}
						break;
					case AlarmFrontierStyles.Arrow:
						this.DrawArrowFrontiers(gr, this.mAlarmHighColor, alarmHigh.Value);
						break;
				}
			}

			// Thermometer bulb: a 5-pixel stub just left of StartScale at the bar's height, plus a
			// circle twice the bar height in diameter centred on the bar. With ValueHeight 10 the
			// circle is 20 pixels wide and starts at StartScale − 24.
			if (this.mThermometerMode)
			{
				float yTherm = 0;
				// yTherm mirrors the bar placement in DrawValue, so the bulb lines up with the bar
				// for each ValueAlignment.
				switch (this.mValueAlignment)
				{
					case ValueAlignment.Near:
						yTherm = y - this.mScaleIntervalHeight / 2 - this.mValueHeight - 5;
						break;
					case ValueAlignment.Center:
						yTherm = y - this.mValueHeight / 2;
						break;
					case ValueAlignment.Far:
						yTherm = y + this.mScaleIntervalHeight / 2 + 5;
						break;
				}
				using (Brush br = new SolidBrush(Color.FromArgb((int)this.mValueColorAlpha, this.mValueColor)))
				{
					Rectangle r = new Rectangle((int)(this.StartScale - 5), (int)yTherm, (int)5, (int)this.mValueHeight);
					gr.FillRectangle(br, r);

					int d = (int)this.mValueHeight * 2;
					r = new Rectangle((int)(this.StartScale - 4 - d), (int)(yTherm + this.mValueHeight / 2 - (d / 2)), (int)d, (int)d);
					gr.FillEllipse(br, r);
				}
			}

			// Ticks are drawn when a positive width and interval are set, or always under
			// AutoScale.
			if ((this.mScaleIntervalWidth > 0 && this.mScaleInterval > 0) || this.mAutoScale)
			{
				float pos;
				// Half the pixel offset of the first tick, used to place a minor tick midway
				// between each pair of major ticks; this assumes equal spacing, which the last
				// interval recomputes below.
				float halfScale = (float)this.AutoScaleItem.GetDrawingInterval(1) / 2;
				// draw scale intervals
				for (int i = 0; i <= this.AutoScaleItem.IntervalCount; i++)
				{
					// Pixel offset of tick i from StartScale, as returned by the AutoScaler.
					pos = (float)this.AutoScaleItem.GetDrawingInterval(i);
					if (this.mScaleIntervalBorderVisible)
					{
						using (Pen p = new Pen(Color.FromArgb((int)this.mScaleIntervalBorderColorAlpha, this.mScaleIntervalBorderColor), (float)this.mScaleIntervalWidth + 1))
						{
							gr.DrawLine(p, this.StartScale + pos, this.ScaleTop - 1, this.StartScale + pos, this.ScaleBottom + 1);
						}
					}
					using (Pen p = new Pen(Color.FromArgb((int)this.mScaleIntervalColorAlpha, this.mScaleIntervalColor), (float)this.mScaleIntervalWidth))
					{
						gr.DrawLine(p, this.StartScale + pos, this.ScaleTop, this.StartScale + pos, this.ScaleBottom);
					}

					// A minor tick follows every major tick except the last; the final interval
					// takes the other branch so its midpoint comes from its own two tick offsets.
					if (i < this.AutoScaleItem.IntervalCount - 1)
					{
						if (this.mScaleIntervalBorderVisible)
						{
							using (Pen p = new Pen(Color.FromArgb((int)this.mScaleIntervalBorderColorAlpha, this.mScaleIntervalBorderColor), (float)this.mScaleIntervalWidth + 1))
							{
								gr.DrawLine(p, StartScale + pos + halfScale, intervalCenterTop - 1, StartScale + pos + halfScale, intervalCenterBottom + 1);
							}
						}
						using (Pen p = new Pen(Color.FromArgb((int)this.mScaleIntervalColorAlpha, this.mScaleIntervalColor), (float)this.mScaleIntervalWidth))
						{
							gr.DrawLine(p, StartScale + pos + halfScale, intervalCenterTop, StartScale + pos + halfScale, intervalCenterBottom);
						}
					}
					else if (i < this.AutoScaleItem.IntervalCount)
					{
						// Midpoint of the final interval from the last two offsets, so a shorter
						// last interval still gets a centred minor tick; offsets 180 and 210 put
						// it at 195.
						halfScale = (float)this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount - 1) + ((float)this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount) - (float)this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount - 1)) / 2;
						if (this.mScaleIntervalBorderVisible)
						{
							using (Pen p = new Pen(Color.FromArgb((int)this.mScaleIntervalBorderColorAlpha, this.mScaleIntervalBorderColor), (float)this.mScaleIntervalWidth + 1))
							{
								gr.DrawLine(p, StartScale + halfScale, intervalCenterTop - 1, StartScale + halfScale, intervalCenterBottom + 1);
							}
						}
						using (Pen p = new Pen(Color.FromArgb((int)this.mScaleIntervalColorAlpha, this.mScaleIntervalColor), (float)this.mScaleIntervalWidth))
						{
							gr.DrawLine(p, StartScale + halfScale, intervalCenterTop, StartScale + halfScale, intervalCenterBottom);
						}
					}
				}
			}
			
			// draw descriptions
			if (this.mScaleDescriptionVisible)
			{
				// Labels need a positive interval or AutoScale, like the ticks.
				if (this.mScaleInterval > 0 || this.mAutoScale)
				{
					double saveInterval;
					string text;
					SizeF size = SizeF.Empty;
					StringFormat sf = null;
					float posStart;
					float posTop;
					float descriptionPos;
					// Labels use a copy of the description font with at least 5 points, released
					// in the finally block.
					float fontSize = this.mScaleDescriptionFont.Size;
					if (fontSize < 5)
						fontSize = 5;
					Font font = new Font(this.mScaleDescriptionFont.FontFamily, fontSize, this.mScaleDescriptionFont.Style);
					try
					{
						for (int i = 0; i <= this.AutoScaleItem.IntervalCount; i++)
						{
							saveInterval = this.AutoScaleItem.GetInterval(i);
							// Each label is the AutoScaler's value for tick i, formatted with its
							// decimal places, which AutoScale may have chosen instead of
							// ScaleDecimalPlaces.
							text = StringConversion.ToDecimal(saveInterval, this.AutoScaleItem.DecimalPlaces);

							size = gr.MeasureString(text, font);

							sf = new StringFormat();
							if (this.mScaleDescriptionOrientation != Orientation.Horizontal)
								sf.FormatFlags = StringFormatFlags.DirectionVertical;

							// The unit is appended to the last label only after measuring, so the
							// number itself, not number plus unit, is centred on the tick.
							if (i == this.AutoScaleItem.IntervalCount)
								text += " " + this.mScaleUnit;

							// Centring offset is half the text width, or half its height when the
							// text runs vertically.
							posStart = size.Width / 2;
							if (sf.FormatFlags == StringFormatFlags.DirectionVertical)
								posStart = size.Height / 2;

							posTop = y;
							// Center leaves the label's top on the scale line; Near puts it 5
							// pixels above the tick tops, using the text width as its extent when
							// vertical; Far puts it 5 pixels below the tick bottoms.
							switch (this.mScaleDescriptionAlignment)
							{
								case ScaleDescriptionAlignment.Near:
									posTop = y - this.mScaleIntervalHeight / 2 - 5 - size.Height;
									if (this.mScaleDescriptionOrientation == Orientation.Vertical)
										posTop = y - this.mScaleIntervalHeight / 2 - size.Width - 5;
									break;
								case ScaleDescriptionAlignment.Far:
									posTop = y + this.mScaleIntervalHeight / 2 + 5;
									break;
							}

							descriptionPos = (float)this.AutoScaleItem.GetDrawingInterval(i);
							using (Brush br = new SolidBrush(this.mScaleDescriptionColor))
							{
								gr.DrawString(text, font, br, this.StartScale + descriptionPos - posStart, posTop, sf);
							}
						}
					}
					finally
					{
						font?.Dispose();
					}
					sf?.Dispose();
				}
			}

			pAlarmFrontier?.Dispose();
			gr.Dispose();
		}

		/// <summary>
		/// Draws a downward-pointing triangle for one limit, 10 pixels wide with its tip 5 pixels
		/// above the tick tops and its base 5 pixels higher, filled in the limit colour and
		/// outlined in black. The line's y comes from the clip bounds, which match the layer bitmap
		/// here.
		/// </summary>
		void DrawArrowFrontiers(Graphics gr, Color colorAlarmFrontier, double alarmFontier)
		{
			float y = this.mScalePositionPercent.Y * gr.VisibleClipBounds.Height / 100f;
			// Same value-to-pixel mapping as the line frontiers; a degenerate range gives NaN or
			// infinity and nothing is drawn.
			float alarmPoint = (float)((this.EndScale - StartScale) / (this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (alarmFontier - this.AutoScaleItem.Minimum) + this.StartScale);
			if (float.IsNaN(alarmPoint) || float.IsInfinity(alarmPoint))
				return;
			float y1 = y - this.mScaleIntervalHeight / 2 - 10;
			float y2 = y - this.mScaleIntervalHeight / 2 - 5;
			GraphicsPath gp = new GraphicsPath();
			gp.AddLine(alarmPoint - 5, y1, alarmPoint, y2);
			gp.AddLine(alarmPoint, y2, alarmPoint + 5, y1);
			gp.CloseFigure();
			using (Brush b = new SolidBrush(Color.FromArgb((int)this.mAlarmFrontierColorAlpha, colorAlarmFrontier)))
			{
				gr.FillPath(b, gp);
			}
			using (Pen p = new Pen(Color.Black, 1))
			{
				gr.DrawPath(p, gp);
			}
			gp.Dispose();
		}

		/// <summary>
		/// Builds the segment layer: each visible segment becomes a rectangle filled with a
		/// horizontal gradient from FillColor1 to FillColor2 at its ColorAlpha, optionally outlined
		/// in black. The layer is cleared when there is nothing to draw.
		/// </summary>
		void DrawColorSegments()
		{
			if (this.mScaleColorSegments == null || this.mScaleColorSegments.Count == 0 || !this.mScaleColorSegmentsVisible)
			{
				this.ImageScaleColorSegments = null;
				return;
			}

			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (!this.IsHorizontal)
			{
				width = this.PanelContent.Height;
				height = this.PanelContent.Width;
			}
			if (width <= 0 || height <= 0)
				return;
			if (this.ImageScaleColorSegments != null)
				this.ImageScaleColorSegments.Dispose();

			this.ImageScaleColorSegments = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageScaleColorSegments);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAlias;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			double posStart, posEnd;
			int length;
			double delta;
			double w;
			foreach (ColorSegmentLinear cs in this.mScaleColorSegments)
			{
				if (cs.Visible)
				{
					// Segment ends beyond the scale are cut back to ScaleMin or ScaleMax. On
					// 0..100 mapped to 72..282, a segment 60..120 becomes 60..100, giving w = 210
					// / 100 × 40 = 84 and a start of 72 + 2.1 × 60 = 198.
					posStart = cs.ValueStart;
					if (AutoScaleItem.Minimum > cs.ValueStart)
						posStart = this.mScaleMin;
					posEnd = cs.ValueEnd;
					if (this.AutoScaleItem.Maximum < cs.ValueEnd)
						posEnd = this.mScaleMax;
					length = this.EndScale - this.StartScale;
					delta = this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum;
					w = length / delta * (posEnd - posStart);
					// Segments with zero or negative width after cutting, such as one lying wholly
					// above the maximum, are skipped.
					if (w > 0)
					{
						if (posStart != this.AutoScaleItem.Minimum)
							posStart = (float)this.StartScale + (float)length / delta * (posStart - this.AutoScaleItem.Minimum);
						else
							posStart = this.StartScale;
						// HeightPercent is cast and used directly as the pixel height, and
						// HorizontalPosition places the rectangle in the free space: top = (height
						// − h) / 100 × HorizontalPosition, so a 68-pixel layer with h 10 and
						// position 50 gives a top of 29.
						int h = (int)cs.HeightPercent;
						if (h != 0)
						{
							int top = (int)((double)(height - h) / 100 * cs.HorizontalPosition);
							Rectangle r = new Rectangle((int)posStart, top, (int)w, (int)h);
							if (r.Width > 0 && r.Height > 0)
							{
								using (LinearGradientBrush linGrBrush = new LinearGradientBrush(r, Color.FromArgb((int)cs.ColorAlpha, cs.FillColor1), Color.FromArgb((int)cs.ColorAlpha, cs.FillColor2), LinearGradientMode.Horizontal))
								{
									gr.FillRectangle(linGrBrush, r);
								}
								if (this.mScaleColorSegmentsBorderVisible)
								{
									using (Pen p = new Pen(Color.FromArgb((int)cs.ColorAlpha, Color.Black)))
									{
										gr.DrawRectangle(p, r);
									}
								}
							}
						}
					}
				}
			}
			gr.Dispose();
		}

		/// <summary>
		/// Builds the bar layer: a filled rectangle from StartScale whose length is the value's
		/// position on the scale, reusing StartScale and EndScale from the last DrawScale.
		/// </summary>
		void DrawValue()
		{
			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (!this.IsHorizontal)
			{
				width = this.PanelContent.Height;
				height = this.PanelContent.Width;
			}
			if (width <= 0 || height <= 0)
				return;
			if (this.ImageValue != null)
				this.ImageValue.Dispose();
			this.ImageValue = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageValue);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			// draw value
			if (this.mValueHeight > 0 && this.mValue >= this.mScaleMin)
			{
				// Values below ScaleMin, including NaN, draw no bar; values above ScaleMax are
				// drawn as a full-length bar.
				float y = (float)this.mScalePositionPercent.Y * (float)height / 100;

				double v = this.mValue;
				if (this.mValue > this.mScaleMax)
					v = this.mScaleMax;
				// With 0..100 on a 210-pixel scale, a value of 50 gives 210 / 100 × 50 = 105
				// pixels, truncated to an integer.
				int valueLength = (int)((float)(this.EndScale - this.StartScale) / (this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (v - this.AutoScaleItem.Minimum));
				Rectangle r = new Rectangle(this.StartScale, (int)(y - this.mValueHeight / 2), valueLength, (int)this.mValueHeight);
				// Near puts the bar 5 pixels above the tick tops, Far 5 pixels below the tick
				// bottoms, Center across the scale line; any other value keeps the centred
				// rectangle built above.
				switch (this.mValueAlignment)
				{
					case ValueAlignment.Near:
						r = new Rectangle(this.StartScale, (int)(y - this.mScaleIntervalHeight / 2 - this.mValueHeight - 5), valueLength, (int)this.mValueHeight);
						break;
					case ValueAlignment.Center:
						r = new Rectangle(this.StartScale, (int)(y - this.mValueHeight / 2), valueLength, (int)this.mValueHeight);
						break;
					case ValueAlignment.Far:
						r = new Rectangle(this.StartScale, (int)(y + this.mScaleIntervalHeight / 2 + 5), valueLength, (int)this.mValueHeight);
						break;
				}
				using (Brush b = new SolidBrush(Color.FromArgb((int)this.mValueColorAlpha, this.mValueColor)))
				{
					gr.FillRectangle(b, r);
				}
			}

			gr.Dispose();
		}

		/// <summary>
		/// Builds the text layer at the panel's actual size, so it is drawn unrotated even in
		/// vertical orientation; the layer is dropped when no text is visible or the panel has no
		/// area.
		/// </summary>
		void DrawInfoTexts()
		{
			if (!this.mValueTextVisible && !this.mChannelNameVisible && !this.mChannelUnitVisible)
			{
				this.ImageInfoText = null;
				return;
			}
			if (this.PanelContent.Width <= 0 || this.PanelContent.Height <= 0)
			{
				this.ImageInfoText = null;
				return;
			}

			int width = this.PanelContent.Width;
			int height = this.PanelContent.Height;
			if (this.ImageInfoText != null)
				this.ImageInfoText.Dispose();
			this.ImageInfoText = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(this.ImageInfoText);
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					gr.SmoothingMode = SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					gr.SmoothingMode = SmoothingMode.HighSpeed;
					break;
			}
			gr.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

			if (this.mValueTextVisible)
			{
				// The value text always uses ScaleDecimalPlaces, even when AutoScale chose other
				// decimals for the labels.
				string value = StringConversion.ToDecimal(this.mValue, (int)this.mScaleDecimalPlaces);
				this.CreateInfoText(gr, value, this.mValueTextFont, this.mValueTextPositionPercent);
			}

			if (this.mChannelNameVisible)
				this.CreateInfoText(gr, this.mChannelName, this.mChannelNameFont, this.mChannelNamePositionPercent);
			if (this.mChannelUnitVisible)
				this.CreateInfoText(gr, this.mChannelUnit, this.mChannelUnitFont, this.mChannelUnitPositionPercent);
			gr.Dispose();
		}

		/// <summary>
		/// Places text by percentage of the space left after its measured size: with a 300 × 68
		/// panel, a 40 × 18 text and location (7, 39), the free space is 260 × 50 and the text
		/// starts at (18.2, 19.5). Text larger than the panel gives negative free space and may
		/// start at negative coordinates.
		/// </summary>
		void CreateInfoText(Graphics gr, string value, Font font, Point location)
		{
			if (gr == null)
				return;
			SizeF size = gr.MeasureString(value, font);
			SizeF max = new SizeF(this.PanelContent.Width - size.Width, this.PanelContent.Height - size.Height);
			PointF p = new PointF(location.X / 100f * max.Width, location.Y / 100f * max.Height);

			// Every info text uses the control's ForeColor; there is no separate colour per text.
			using (Brush br = new SolidBrush(this.ForeColor))
			{
				gr.DrawString(value, font, br, p);
			}
		}
		#endregion

		#region Overrides / Events
		/// <summary>
		/// Handles the DoubleClick event of the control.
		/// </summary>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		protected override void OnDoubleClick(EventArgs e)
		{
			// Double-clicking opens the wizard after the base handler has run.
			base.OnDoubleClick(e);
			this.ShowWizard();
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.KeyDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Return opens the wizard and is marked handled before the base handler sees it.
			if (e.KeyCode == Keys.Return)
			{
				this.ShowWizard();
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Forces a panel layout and a full rebuild once the control is loaded.
			this.ResizeControl();
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Resize"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Every resize changes all layer sizes, so every layer is rebuilt.
			this.ResizeControl();
		}

		/// <summary>
		/// Ends the update (UI) of the control. See <see cref="P:NORREFEN.Ixdalin.Controls.HeaderedRaceConControl.Updating" />.
		/// </summary>
		public override void EndUpdate()
		{
			// Painting was skipped while updating, so one repaint is requested now.
			base.EndUpdate();
			this.PanelContent.Invalidate();
		}

		/// <summary>
		/// Forces the control to invalidate its client area and immediately redraw itself and any child controls.
		/// </summary>
		public override void Refresh()
		{
			// Marks layout and value layers dirty before the base repaint, so Refresh redraws from
			// scratch instead of from the cached layers.
			this.Dirty = true;
			this.DirtyValue = true;
			base.Refresh();
		}

		/// <summary>
		/// Raises AlarmCalling with this control as sender; nothing happens when there are no
		/// subscribers.
		/// </summary>
		void OnAlarmCalling(LimitEventArgs e)
		{
			if (this.AlarmCalling != null)
				this.AlarmCalling(this, e);
		}
		#endregion

		#region Wizard
		/// <summary>
		/// Shows the wizard dialog.
		/// </summary>
		public void ShowWizard()
		{
			// Does nothing in a read-only designer or while InWizard is true. The wizard edits its
			// own gauge instance, and only after OK are its properties copied onto this control
			// and every other selected GaugeLinear, inside one designer transaction when a
			// designer is present.
			if (this.Designer != null && this.Designer.ReadOnly)
				return;
			if (this.mInWizard)
				return;
			using (GaugeLinearWizard wizard = new GaugeLinearWizard(this))
			{
				if (wizard.ShowDialog() != DialogResult.OK)
					return;
				// A wizard without a gauge result leaves this control unchanged.
				if (wizard.GaugeLinear == null)
					return;

				System.ComponentModel.Design.DesignerTransaction transaction = null;
				if (this.Designer != null)
					transaction = this.Designer.CreateTransaction("GaugeLinear Wizard");
				// The store captures the wizard gauge's properties once and then applies them to
				// each target gauge.
				ControlPropertyStore store = new ControlPropertyStore();
				store.Store(wizard.GaugeLinear);
				store.SetProperties(this);
				if (this.Designer != null)
				{
					foreach (System.Windows.Forms.Control c in this.Designer.SelectedControls)
					{
						if(c is GaugeLinear && c != this)
							store.SetProperties(c);
					}
				}
				// The transaction is committed after all targets are updated; outside a designer
				// none is created.
				if (transaction != null)
					transaction.Commit();
			}
		}
		#endregion

		#region IStateFlashing
		/// <summary>
		/// Receives the blink phase; the alarm layer is rebuilt in the alarm colour when state is
		/// true and left empty when it is false, which produces the blinking.
		/// </summary>
		void IStateFlashing.SetFlashSignal(bool state)
		{
			this.BlinkState = state;
			this.DirtyAlarm = true;
			this.PanelContent.Invalidate();
		}

		void IStateFlashing.Finished()
		{
		}
		#endregion
	}
}
