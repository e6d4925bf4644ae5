/*
 * Draws a round analog gauge as a Windows Forms control: a needle or line arrow, tick scale with
 * labels, coloured scale bands, a bar of value-follow segments, alarm limit marks, an alarm ring
 * and up to three text lines. Property setters store a value, mark one or more of three dirty
 * flags and invalidate. OnPaint then rebuilds only the layer bitmaps whose flags are set,
 * stretches every existing layer over the client rectangle from back to front, and clears the
 * flags. Setting Value or any alarm property runs SetAlarm, which updates the alarm state, starts
 * or stops FlashGenerator blinking and may raise AlarmCalling; FlashGenerator calls SetFlashSignal
 * back to switch the blink phase. The value-follow segment collection is copied and sorted, then
 * turned into a small colour strip that the segment painter samples once per segment.
 */
namespace NORREFEN.Ixdalin.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Drawing2D = System.Drawing.Drawing2D;

	/// <summary>
	/// The gauge user control shows a Value in a ring-analog-manner.
	/// </summary>
	[Serializable]
	public class Gauge : CustomPaintingBase, NORREFEN.IStateFlashing
	{
		#region Declarations

		#region Private Fields

		/// <summary>
		/// Set when a static layer must be rebuilt: background, colour segments, scale, alarm
		/// frontiers, info text, arrow circle and effect overlay. It also makes OnPaint rerun the
		/// autoscale step. It starts true so the first paint builds every layer, and OnPaint clears
		/// it after drawing.
		/// </summary>
		bool Dirty = true;
		/// <summary>
		/// Set when the value or the arrow styling changes. OnPaint then rebuilds the value-follow
		/// segments, the info text and the layer of the selected arrow style, and reuses the scale
		/// and background bitmaps.
		/// </summary>
		bool DirtyValue = true;
		/// <summary>
		/// Set when the alarm state or the limit geometry changes. OnPaint then rebuilds the alarm
		/// ring and the frontier marks and reruns autoscaling. StartAlarm, StopAlarm and
		/// SetFlashSignal all set it.
		/// </summary>
		bool DirtyAlarm = true;

		/// <summary>
		/// Holds the background image.
		/// </summary>
		Image ImageBackground = Properties.Resources.Gauge14;

		/// <summary>
		/// Holds the background draw image.
		/// </summary>
		Image ImageBackgroundDraw = null;

		/// <summary>
		/// Holds the effect image.
		/// </summary>
		Image ImageEffect = null;

		/// <summary>
		/// Holds the effect draw image.
		/// </summary>
		Image ImageEffectDraw = null;

		/// <summary>
		/// Holds the scale image.
		/// </summary>
		Image ImageScale = null;

		/// <summary>
		/// Holds the alarm frontiers image.
		/// </summary>
		Image ImageAlarmFrontiers = null;

		/// <summary>
		/// Holds the alarm image.
		/// </summary>
		Image ImageAlarm = null;

		/// <summary>
		/// Holds the arrow line image.
		/// </summary>
		Image ImageArrowLine = null;

		/// <summary>
		/// Holds the arrow image.
		/// </summary>
		Image ImageArrow = null;

		/// <summary>
		/// Holds the value follow segments image.
		/// </summary>
		Image ImageValueFollowSegments = null;

		/// <summary>
		/// Holds the color segments image.
		/// </summary>
		Image ImageColorSegments = null;

		/// <summary>
		/// Holds the arrow circle image.
		/// </summary>
		Image ImageArrowCircle = null;

		/// <summary>
		/// Holds the bitmap segments image.
		/// </summary>
		Bitmap BitmapSegments = null;

		/// <summary>
		/// Holds the info text image.
		/// </summary>
		Image ImageInfoText = null;

		/// <summary>
		/// Holds AutoScale object.
		/// </summary>
		[NonSerialized]
		AutoScaler AutoScaleItem = new AutoScaler();

		/// <summary>
		/// Holds sorted value follow segment collection.
		/// </summary>
		ValueFollowSegmentCollection cValueFollowSegmentsSorted;

		/// <summary>
		/// Holds current draw angle.
		/// </summary>
		float CurrentDrawAngle;

		/// <summary>
		/// Holds draw font.
		/// </summary>
		Font DrawFont;

		/// <summary>
		/// Holds start radian.
		/// </summary>
		float ScaleStartDegrees;

		/// <summary>
		/// Holds blink state.
		/// </summary>
		bool BlinkState;

		/// <summary>
		/// Holds alarm running state.
		/// </summary>
		[NonSerialized]
		bool AlarmRunning;

		/// <summary>
		/// Holds high alarm state.
		/// </summary>
		bool IsAlarmHigh;

		/// <summary>
		/// Holds the wizard state.
		/// </summary>
		bool mInWizard;

		/// <summary>
		/// Visibility of the three text lines drawn by PaintInfoTexts. When all three are false,
		/// the info text layer is dropped instead of being drawn empty.
		/// </summary>
		bool mValueTextVisible = true;
		bool mChannelNameVisible = false;
		bool mChannelUnitVisible = false;

		/// <summary>
		/// Texts drawn on the channel name and unit lines while their visibility flags are set.
		/// </summary>
		string mChannelName = null;
		string mChannelUnit = null;

		/// <summary>
		/// Fonts of the info text lines. ScaleControl replaces them with the result of
		/// Helper.ScaleFont when the form scales; mScaleDescriptionFont is not scaled there.
		/// </summary>
		Font mValueTextFont = new Font("Arial", 11, FontStyle.Bold);
		Font mChannelNameFont = new Font("Arial", 8, FontStyle.Regular);
		Font mChannelUnitFont = new Font("Arial", 8, FontStyle.Regular);

		/// <summary>
		/// Text positions as percentages of the room left after the text's own size is taken off
		/// the control. A value of 50 centres a line, and 100 puts its far edge on the control
		/// edge.
		/// </summary>
		Point mValueTextPositionPercent = new Point(50, 88);
		Point mChannelNamePositionPercent = new Point(50, 64);
		Point mChannelUnitPositionPercent = new Point(50, 74);

		/// <summary>
		/// Selects which arrow layer OnPaint builds and draws: the straight line from
		/// PaintArrowsLine or the filled needle from PaintArrow.
		/// </summary>
		ValueStyles mArrowStyle = ValueStyles.Line;

		/// <summary>
		/// Colour of the major ticks, the halfway ticks and the minor ticks that PaintScale draws.
		/// </summary>
		Color mScaleIntervalColor = Color.Black;

		/// <summary>
		/// Holds visibility of arrow circle.
		/// </summary>
		bool mArrowCircleVisible = false;

		/// <summary>
		/// Holds arrow circle radius.
		/// </summary>
		uint mArrowCircleRadius = 10;

		/// <summary>
		/// Holds arrow circle color.
		/// </summary>
		Color mArrowCircleColor = Color.SlateGray;

		/// <summary>
		/// Holds arrow circle color alpha.
		/// </summary>
		byte mArrowCircleColorAlpha = 240;

		/// <summary>
		/// Holds line width of arrow.
		/// </summary>
		uint mArrowLineWidth = 2;

		/// <summary>
		/// When true, OnPaint lets AutoScaleItem choose the interval and decimal places; when
		/// false, it passes mScaleInterval and mScaleDecimalPlaces through unchanged. The second
		/// flag switches the tick labels on and off.
		/// </summary>
		bool mAutoScale = true;
		bool mScaleDescriptionVisible = true;

		/// <summary>
		/// Holds scale radius.
		/// </summary>
		uint mScaleRadius = 110;

		/// <summary>
		/// Holds scale maximum.
		/// </summary>
		double mScaleMax = 100;

		/// <summary>
		/// Holds scale minimum.
		/// </summary>
		double mScaleMin = 0;

		/// <summary>
		/// Holds scale unit.
		/// </summary>
		string mScaleUnit = null;

		/// <summary>
		/// Holds scale description color.
		/// </summary>
		Color mScaleDescriptionColor = Color.Black;

		/// <summary>
		/// Holds scale description font.
		/// </summary>
		Font mScaleDescriptionFont = new Font("Arial", 11, FontStyle.Bold);

		/// <summary>
		/// Label factor handed to AutoScaleItem.Factor before each autoscale step. The setter
		/// replaces negative values with 1.
		/// </summary>
		double mScaleDescriptionConversion = 1;

		/// <summary>
		/// Holds scale and arrow decimal places.
		/// </summary>
		byte mScaleDecimalPlaces = 0;

		/// <summary>
		/// Holds rotation of gauge image.
		/// </summary>
		RotateTypes mGaugeImageRotate = RotateTypes.Rotate0;

		/// <summary>
		/// Holds drawing in best costs/quality.
		/// </summary>
		DrawingModes mDrawingMode = DrawingModes.HighQuality;

		/// <summary>
		/// Holds angle range of scale in degrees.
		/// </summary>
		uint mScaleAngleDegrees = 240;

		/// <summary>
		/// Holds start angle of scale values.
		/// </summary>
		int mScaleAngleStart = 240;

		/// <summary>
		/// Holds color alpha value of arrow.
		/// </summary>
		byte mArrowColorAlpha = 255;

		/// <summary>
		/// Holds color of value arrow.
		/// </summary>
		Color mArrowColor = Color.Red;

		/// <summary>
		/// Holds length of arrow.
		/// </summary>
		uint mArrowLength = 90;

		/// <summary>
		/// Holds dash style of the arrow.
		/// </summary>
		DashStyle mArrowDashStyle = DashStyle.Solid;

		/// <summary>
		/// Holds visibility of the arrow.
		/// </summary>
		bool mArrowVisible = true;

		/// <summary>
		/// Holds collection of segmented scale color points.
		/// </summary>
		ColorSegmentCollection mScaleColorSegments;

		/// <summary>
		/// Holds visibility of color segments.
		/// </summary>
		bool mScaleColorSegmentsVisible = true;

		/// <summary>
		/// Holds index of effect image.
		/// </summary>
		uint mGaugeEffectImageIndex = 0;

		/// <summary>
		/// Raised only from SetAlarm when it is called by the Value setter, so changing alarm
		/// properties re-evaluates the alarm without raising it. The arguments carry the current
		/// value and true for the high limit or false for the low one.
		/// </summary>
		public event EventHandler<LimitEventArgs> AlarmCalling;

		/// <summary>
		/// Holds index of background image.
		/// </summary>
		uint mGaugeBackgroundImageIndex = 14;

		/// <summary>
		/// Holds the index of the interval in discrete interval steps (contains the decimal places)
		/// </summary>
		double mScaleInterval = 10;

		/// <summary>
		/// Holds the value which will be displayed.
		/// </summary>
		double mValue;

		/// <summary>
		/// Holds resolution of the gauge.
		/// </summary>
		uint mResolution = 250;

		/// <summary>
		/// Holds positioning in control in percent.
		/// </summary>
		Point mScalePositionPercent = new Point(50, 50);

		/// <summary>
		/// Holds visibility of value follow segments.
		/// </summary>
		bool mValueFollowSegmentsVisible = true;

		/// <summary>
		/// Holds border color of value follow segments.
		/// </summary>
		Color mValueFollowSegmentsBorderColor = Color.Black;

		/// <summary>
		/// Holds border width of value follow segments.
		/// </summary>
		uint mValueFollowSegmentsBorderWidth = 2;

		/// <summary>
		/// Holds number of value follow segments.
		/// </summary>
		uint mValueFollowSegmentsCount = 30;

		/// <summary>
		/// Holds gaps of value follow segments.
		/// </summary>
		uint mValueFollowSegmentsGap = 1;

		/// <summary>
		/// Holds radius of value follow segments.
		/// </summary>
		uint mValueFollowSegmentsRadius = 60;

		/// <summary>
		/// Holds collection of value colors.
		/// </summary>
		ValueFollowSegmentCollection mValueFollowSegments;

		/// <summary>
		/// Holds radius width of value follow segments.
		/// </summary>
		uint mValueFollowSegmentsRadiusWidth = 5;

		/// <summary>
		/// Holds low-alarm value.
		/// </summary>
		double mAlarmLow = Double.NaN;

		/// <summary>
		/// Holds low-alarm enabled.
		/// </summary>
		bool mAlarmLowEnabled = true;

		/// <summary>
		/// Holds low-alarm color.
		/// </summary>
		Color mAlarmLowColor = Color.Orange;

		/// <summary>
		/// Holds high-alarm value.
		/// </summary>
		double mAlarmHigh = Double.NaN;

		/// <summary>
		/// Holds high-alarm enabled.
		/// </summary>
		bool mAlarmHighEnabled = true;

		/// <summary>
		/// Holds high-alarm color.
		/// </summary>
		Color mAlarmHighColor = Color.Red;

		/// <summary>
		/// Holds blinking of alarm.
		/// </summary>
		bool mAlarmBlinking = false;

		/// <summary>
		/// Holds color alpha value of alarm frontiers.
		/// </summary>
		byte mAlarmFrontierColorAlpha = 255;

		/// <summary>
		/// Holds color alpha value of alarm layer.
		/// </summary>
		byte mAlarmLayerColorAlpha = 140;

		/// <summary>
		/// Holds radius of alarm frontiers.
		/// </summary>
		uint mAlarmFrontiersRadius = 110;

		/// <summary>
		/// Holds height of alarm frontiers.
		/// </summary>
		uint mAlarmFrontiersHeight = 110;

		/// <summary>
		/// Holds width of alarm frontiers.
		/// </summary>
		uint mAlarmFrontiersWidth = 4;

		/// <summary>
		/// Holds dash style of alarm frontiers.
		/// </summary>
		DashStyle mAlarmFrontiersDashStyle = DashStyle.Dot;

		/// <summary>
		/// Holds style of alarm frontiers.
		/// </summary>
		AlarmFrontierStyles mAlarmFrontiersStyle = AlarmFrontierStyles.Line;
		#endregion

		#region Properties

		/// <summary>
		/// Initial size of a new instance. A square matches the square layer bitmaps that OnPaint
		/// stretches over the client area.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(150, 150);
			}
		}

		/// <summary>
		/// Always true. It is hidden from the property grid and left out of designer serialization.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IntegralAspectRatio { get { return true; } }

		/// <summary>
		/// Gets or sets a value indicating whether Wizard is active.
		/// </summary>
		/// <value><c>true</c> if in Wizard; otherwise, <c>false</c>.</value>
		internal bool InWizard
		{
			// ShowWizard returns at once while this flag is true.
			get { return this.mInWizard; }
			set
			{
				if (this.mInWizard == value)
					return;
				this.mInWizard = value;
			}
		}

		#region Text

		/// <summary>
		/// Gets or sets a value indicating whether the value text is visible.
		/// </summary>
		/// <value><c>true</c> if value text is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets a value indicating whether the value text is visible."),
		 DefaultValueAttribute(true)]
		public bool ValueTextVisible
		{
			get { return this.mValueTextVisible; }
			set
			{
				// Setters in this class share one pattern: ignore an equal value, raise
				// PropertyChanging, store, set the dirty flags of the layers that read the field,
				// invalidate, then raise PropertyChanged. Dirty is enough here because the text
				// layer is rebuilt under Dirty or DirtyValue.
				if (this.mValueTextVisible != value)
				{
					this.OnPropertyChanging("ValueTextVisible");
					this.mValueTextVisible = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueTextVisible");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the channel name is visible.
		/// </summary>
		/// <value><c>true</c> if channel name is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets a value indicating whether the channel name is visible."),
		 DefaultValueAttribute(false)]
		public bool ChannelNameVisible
		{
			get { return this.mChannelNameVisible; }
			set
			{
				if (this.mChannelNameVisible != value)
				{
					this.OnPropertyChanging("ChannelNameVisible");
					this.mChannelNameVisible = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelNameVisible");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the channel unit is visible.
		/// </summary>
		/// <value><c>true</c> if channel unit is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets a value indicating whether the channel unit is visible."),
		 DefaultValueAttribute(false)]
		public bool ChannelUnitVisible
		{
			get { return this.mChannelUnitVisible; }
			set
			{
				if (this.mChannelUnitVisible != value)
				{
					this.OnPropertyChanging("ChannelUnitVisible");
					this.mChannelUnitVisible = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelUnitVisible");
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of value text.
		/// </summary>
		/// <value>The font of value text.</value>
		[Category("UI Control"),
		 Description("Gets or sets the font of value text.")]
		public Font ValueTextFont
		{
			get { return this.mValueTextFont; }
			set
			{
				// Font is a class, so this compares references. Assigning a new Font with
				// identical settings still counts as a change and triggers a repaint.
				if (this.mValueTextFont != value)
				{
					this.OnPropertyChanging("ValueTextFont");
					this.mValueTextFont = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueTextFont");
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of channel name.
		/// </summary>
		/// <value>The font of channel name.</value>
		[Category("UI Control"),
		 Description("Gets or sets the font of channel name.")]
		public Font ChannelNameFont
		{
			get { return this.mChannelNameFont; }
			set
			{
				if (this.mChannelNameFont != value)
				{
					this.OnPropertyChanging("ChannelNameFont");
					this.mChannelNameFont = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelNameFont");
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of channel unit.
		/// </summary>
		/// <value>The font of channel unit.</value>
		[Category("UI Control"),
		 Description("Gets or sets the font of channel unit.")]
		public Font ChannelUnitFont
		{
			get { return this.mChannelUnitFont; }
			set
			{
				if (this.mChannelUnitFont != value)
				{
					this.OnPropertyChanging("ChannelUnitFont");
					this.mChannelUnitFont = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelUnitFont");
				}
			}
		}

		/// <summary>
		/// Gets or sets the position in percent of value text.
		/// </summary>
		/// <value>The position in percent of value text.</value>
		[Category("UI Control"),
		 Description("Gets or sets the position in percent of value text."),
		 DefaultValue(typeof(Point), "50, 88")]
		public Point ValueTextPositionPercent
		{
			get { return this.mValueTextPositionPercent; }
			set
			{
				if (this.mValueTextPositionPercent != value)
				{
					this.OnPropertyChanging("ValueTextPositionPercent");
					this.mValueTextPositionPercent = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueTextPositionPercent");
				}
			}
		}

		/// <summary>
		/// Gets or sets the position in percent of channel name.
		/// </summary>
		/// <value>The position in percent of channel name.</value>
		[Category("UI Control"),
		 Description("Gets or sets the position in percent of channel name."),
		 DefaultValue(typeof(Point), "50, 64")]
		public Point ChannelNamePositionPercent
		{
			get { return this.mChannelNamePositionPercent; }
			set
			{
				if (this.mChannelNamePositionPercent != value)
				{
					this.OnPropertyChanging("ChannelNamePositionPercent");
					this.mChannelNamePositionPercent = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelNamePositionPercent");
				}
			}
		}

		/// <summary>
		/// Gets or sets the position in percent of channel unit.
		/// </summary>
		/// <value>The position in percent of channel unit.</value>
		[Category("UI Control"),
		 Description("Gets or sets the position in percent of channel unit."),
		 DefaultValue(typeof(Point), "50, 74")]
		public Point ChannelUnitPositionPercent
		{
			get { return this.mChannelUnitPositionPercent; }
			set
			{
				if (this.mChannelUnitPositionPercent != value)
				{
					this.OnPropertyChanging("ChannelUnitPositionPercent");
					this.mChannelUnitPositionPercent = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelUnitPositionPercent");
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of channel.
		/// </summary>
		/// <value>The name of channel.</value>
		[Category("UI Control"),
		 Description("Gets or sets the name of channel."),
		 DefaultValue(null)]
		public string ChannelName
		{
			get { return this.mChannelName; }
			set
			{
				// Strings compare by value, so assigning the same text again does nothing. Null
				// and an empty string count as different.
				if (this.mChannelName != value)
				{
					this.OnPropertyChanging("ChannelName");
					this.mChannelName = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelName");
				}
			}
		}

		/// <summary>
		/// Gets or sets the unit of channel.
		/// </summary>
		/// <value>The unit of channel.</value>
		[Category("UI Control"),
		 Description("Gets or sets the unit of channel."),
		 DefaultValue(null)]
		public string ChannelUnit
		{
			get { return this.mChannelUnit; }
			set
			{
				if (this.mChannelUnit != value)
				{
					this.OnPropertyChanging("ChannelUnit");
					this.mChannelUnit = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ChannelUnit");
				}
			}
		}
		#endregion

		#region Scale
		/// <summary>
		/// Gets or set the color of scale interval.
		/// </summary>
		/// <value>The color of scale interval.</value>
		[Category("UI Control"),
		 Description("Gets or set the color of scale interval."),
		 DefaultValue(typeof(Color), "Black")]
		public Color ScaleIntervalColor
		{
			get { return this.mScaleIntervalColor; }
			set
			{
				if (this.mScaleIntervalColor != value)
				{
					this.OnPropertyChanging("ScaleIntervalColor");
					this.mScaleIntervalColor = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleIntervalColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets arrow styles.
		/// </summary>
		/// <value>The arrow styles.</value>
		[Category("UI Control"),
		 Description("Gets or sets arrow styles."),
		 DefaultValue(typeof(ValueStyles), "Line")]
		public ValueStyles ArrowStyle
		{
			get { return this.mArrowStyle; }
			set
			{
				// Only DirtyValue is needed because both arrow layers are rebuilt under that flag.
				// The bitmap of the previously selected style stays cached but is no longer drawn.
				if (this.mArrowStyle != value)
				{
					this.OnPropertyChanging("ArrowStyle");
					this.mArrowStyle = value;
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowStyle");
				}
			}
		}

		/// <summary>
		/// Gets or sets visibility of arrow circle.
		/// </summary>
		/// <value><c>true</c> if arrow circle is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets visibility of arrow circle."),
		 DefaultValue(false)]
		public bool ArrowCircleVisible
		{
			get { return this.mArrowCircleVisible; }
			set
			{
				// Uses Dirty because PaintArrowCircle runs only on a Dirty paint or when no circle
				// bitmap exists. OnPaint checks this flag again before drawing the circle.
				if (this.mArrowCircleVisible != value)
				{
					this.OnPropertyChanging("ArrowCircleVisible");
					this.mArrowCircleVisible = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ArrowCircleVisible");
				}
			}
		}

		/// <summary>
		/// Gets or sets arrow circle radius.
		/// </summary>
		/// <value>The arrow circle radius.</value>
		[Category("UI Control"),
		 Description("Gets or sets arrow circle radius."),
		 DefaultValue(typeof(uint), "10")]
		public uint ArrowCircleRadius
		{
			get { return this.mArrowCircleRadius; }
			set
			{
				if (this.mArrowCircleRadius != value)
				{
					this.OnPropertyChanging("ArrowCircleRadius");
					this.mArrowCircleRadius = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ArrowCircleRadius");
				}
			}
		}

		/// <summary>
		/// Gets or sets arrow circle color.
		/// </summary>
		/// <value>The arrow circle color.</value>
		[Category("UI Control"),
		 Description("Gets or sets arrow circle color."),
		 DefaultValue(typeof(Color), "SlateGray")]
		public Color ArrowCircleColor
		{
			get { return this.mArrowCircleColor; }
			set
			{
				if (this.mArrowCircleColor != value)
				{
					this.OnPropertyChanging("ArrowCircleColor");
					this.mArrowCircleColor = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ArrowCircleColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets arrow circle color alpha.
		/// </summary>
		/// <value>The arrow circle color alpha.</value>
		[Category("UI Control"),
		 Description("Gets or sets arrow circle color alpha."),
		 DefaultValue(typeof(Byte), "240")]
		public byte ArrowCircleColorAlpha
		{
			get { return this.mArrowCircleColorAlpha; }
			set
			{
				if (this.mArrowCircleColorAlpha != value)
				{
					this.OnPropertyChanging("ArrowCircleColorAlpha");
					this.mArrowCircleColorAlpha = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ArrowCircleColorAlpha");
				}
			}
		}

		/// <summary>
		/// Gets or sets arrow width of line.
		/// </summary>
		/// <value>The arrow width of line.</value>
		[Category("UI Control"),
		 Description("Gets or sets arrow width of line."),
		 DefaultValue(typeof(uint), "2")]
		public uint ArrowLineWidth
		{
			get { return this.mArrowLineWidth; }
			set
			{
				if (this.mArrowLineWidth != value)
				{
					this.OnPropertyChanging("ArrowLineWidth");
					this.mArrowLineWidth = value;
					// Line width only affects PaintArrowsLine, which reruns under DirtyValue; the
					// needle style ignores it.
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowLineWidth");
				}
			}
		}

		/// <summary>
		/// Gets or sets fit maximum and minimum of scale.
		/// </summary>
		/// <value><c>true</c> if auto scalling is enabled; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets fit maximum and minimum of scale."),
		 DefaultValue(true)]
		public bool AutoScale
		{
			get { return this.mAutoScale; }
			set
			{
				// Switching modes needs Dirty so the next paint reconfigures AutoScaleItem and
				// redraws the tick layer with the new interval source.
				if (this.mAutoScale != value)
				{
					this.OnPropertyChanging("AutoScale");
					this.mAutoScale = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("AutoScale");
				}
			}
		}

		/// <summary>
		/// Gets or sets visibility of scale.
		/// </summary>
		/// <value><c>true</c> if scale is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets visibility of scale."),
		 DefaultValue(true)]
		public bool ScaleDescriptionVisible
		{
			get { return this.mScaleDescriptionVisible; }
			set
			{
				if (this.mScaleDescriptionVisible != value)
				{
					this.OnPropertyChanging("ScaleDescriptionVisible");
					this.mScaleDescriptionVisible = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleDescriptionVisible");
				}
			}
		}

		/// <summary>
		/// Gets or sets scale radius.
		/// </summary>
		/// <value>The scale radius.</value>
		[Category("UI Control"),
		 Description("Gets or sets scale radius."),
		 DefaultValue(typeof(uint), "110")]
		public uint ScaleRadius
		{
			get { return this.mScaleRadius; }
			set
			{
				// DirtyAlarm is set as well: PaintAlarmLayer sizes its ring from this radius, and
				// CalculateArrowFrontiers compares the frontier radius against it to decide which
				// way the triangle points.
				if (this.mScaleRadius != value)
				{
					this.OnPropertyChanging("ScaleRadius");
					this.mScaleRadius = value;

					this.Dirty = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleRadius");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of scale.
		/// </summary>
		/// <value>The maximum value of scale.</value>
		[Category("UI Control"),
		 Description("Gets or sets the maximum value of scale."),
		 DefaultValue(100d)]
		public double ScaleMax
		{
			get { return this.mScaleMax; }
			set
			{
				// All three flags are set because the range drives the value-to-angle mapping, the
				// tick layout and the angles of the alarm marks.
				if (this.mScaleMax != value)
				{
					this.OnPropertyChanging("ScaleMax");
					this.mScaleMax = value;

					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleMax");
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of scale.
		/// </summary>
		/// <value>The minimum value of scale.</value>
		[Category("UI Control"),
		 Description("Gets or sets the minimum value of scale."),
		 DefaultValue(0d)]
		public double ScaleMin
		{
			get { return this.mScaleMin; }
			set
			{
				if (this.mScaleMin != value)
				{
					this.OnPropertyChanging("ScaleMin");
					this.mScaleMin = value;

					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleMin");
				}
			}
		}

		/// <summary>
		/// Gets or sets scale unit.
		/// </summary>
		/// <value>The scale unit.</value>
		[Category("UI Control"),
		 Description("Gets or sets scale unit."),
		 DefaultValue(null)]
		public string ScaleUnit
		{
			get { return this.mScaleUnit; }
			set
			{
				if (this.mScaleUnit != value)
				{
					this.OnPropertyChanging("ScaleUnit");
					this.mScaleUnit = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleUnit");
				}
			}
		}

		/// <summary>
		/// Gets or sets color of scale description.
		/// </summary>
		/// <value>The color of scale description.</value>
		[Category("UI Control"),
		 Description("Gets or sets color of scale description."),
		 DefaultValue(typeof(Color), "Black")]
		public Color ScaleDescriptionColor
		{
			get { return this.mScaleDescriptionColor; }
			set
			{
				if (this.mScaleDescriptionColor != value)
				{
					this.OnPropertyChanging("ScaleDescriptionColor");
					this.mScaleDescriptionColor = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleDescriptionColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets font of scale description.
		/// </summary>
		/// <value>The font of scale description.</value>
		[Category("UI Control"),
		 Description("Gets or sets font of scale description.")]
		public Font ScaleDescriptionFont
		{
			get { return this.mScaleDescriptionFont; }
			set
			{
				if (this.mScaleDescriptionFont != value)
				{
					this.OnPropertyChanging("ScaleDescriptionFont");
					this.mScaleDescriptionFont = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleDescriptionFont");
				}
			}
		}

		/// <summary>
		/// Gets or sets conversion of scale description.
		/// </summary>
		/// <value>The conversion of scale description.</value>
		[Category("UI Control"),
		 Description("Gets or sets conversion of scale description."),
		 DefaultValue(1d)]
		public double ScaleDescriptionConversion
		{
			get { return this.mScaleDescriptionConversion; }
			set
			{
				// Negative factors fall back to 1. Zero passes through unchanged.
				if (value < 0)
				{
					value = 1;
				}
				if (this.mScaleDescriptionConversion != value)
				{
					this.OnPropertyChanging("ScaleDescriptionConversion");
					this.mScaleDescriptionConversion = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleDescriptionConversion");
				}
			}
		}

		/// <summary>
		/// Gets or sets decimal places of scale.
		/// </summary>
		/// <value>The decimal places of scale.</value>
		[Category("UI Control"),
		 Description("Gets or sets decimal places of scale."),
		 DefaultValue(typeof(byte), "0")]
		public byte ScaleDecimalPlaces
		{
			get { return this.mScaleDecimalPlaces; }
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				if (this.mScaleDecimalPlaces != value)
				{
					this.OnPropertyChanging("ScaleDecimalPlaces");
					this.mScaleDecimalPlaces = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleDecimalPlaces");
				}
			}
		}

		/// <summary>
		/// Gets or sets rotation of gauge image.
		/// </summary>
		/// <value>The rotation of gauge image.</value>
		[Category("UI Control"),
		 Description("Gets or sets rotation of gauge image."),
		 DefaultValue(typeof(RotateTypes), "Rotate0")]
		public RotateTypes GaugeImageRotate
		{
			get { return this.mGaugeImageRotate; }
			set
			{
				if (this.mGaugeImageRotate != value)
				{
					this.OnPropertyChanging("GaugeImageRotate");
					this.mGaugeImageRotate = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("GaugeImageRotate");
				}
			}
		}

		/// <summary>
		/// Gets or sets drawing mode.
		/// </summary>
		/// <value>The drawing mode.</value>
		[Category("UI Control"),
		 Description("Gets or sets drawing mode."),
		 DefaultValue(typeof(DrawingModes), "HighQuality")]
		public DrawingModes DrawingMode
		{
			get { return this.mDrawingMode; }
			set
			{
				if (this.mDrawingMode != value)
				{
					this.OnPropertyChanging("DrawingMode");
					this.mDrawingMode = value;

					// Every layer painter reads the smoothing mode, so all three flags are set to
					// rebuild each bitmap with the new quality.
					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("DrawingMode");
				}
			}
		}

		/// <summary>
		/// Gets or sets angle degress of scale.
		/// </summary>
		/// <value>The angle degress of scale.</value>
		[Category("UI Control"),
		 Description("Gets or sets angle degress of scale."),
		 DefaultValue(typeof(uint), "240")]
		public uint ScaleAngleDegrees
		{
			get { return this.mScaleAngleDegrees; }
			set
			{
				// Clamped to 20..360 degrees before the comparison; for example, 400 is stored as
				// 360 and 5 as 20.
				if (value > 360)
				{
					value = 360;
				}
				if (value < 20)
				{
					value = 20;
				}

				if (this.mScaleAngleDegrees != value)
				{
					this.OnPropertyChanging("ScaleAngleDegrees");
					this.mScaleAngleDegrees = value;

					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleAngleDegrees");
				}
			}
		}

		/// <summary>
		/// Gets or sets start angle of scale.
		/// </summary>
		/// <value>The start angle of scale.</value>
		[Category("UI Control"),
		 Description("Gets or sets start angle of scale."),
		 DefaultValue(240)]
		public int ScaleAngleStart
		{
			get { return this.mScaleAngleStart; }
			set
			{
				// Clamped to 0..360 degrees, measured clockwise from twelve o'clock. The default
				// 240 puts the scale minimum at the lower left, and with a 240-degree span the
				// maximum lands at 480, which is 120 degrees at the lower right.
				if (value < 0)
				{
					value = 0;
				}
				if (value > 360)
				{
					value = 360;
				}
				if (this.mScaleAngleStart != value)
				{
					this.OnPropertyChanging("ScaleAngleStart");
					this.mScaleAngleStart = value;

					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleAngleStart");
				}
			}
		}
		#endregion

		#region Arrow
		/// <summary>
		/// Gets or sets color alpha of arrow.
		/// </summary>
		/// <value>The color alpha of arrow.</value>
		[Category("UI Control"),
		 Description("Gets or sets color alpha of arrow."),
		 DefaultValue(typeof(byte), "255")]
		public byte ArrowColorAlpha
		{
			get { return this.mArrowColorAlpha; }
			set
			{
				if (this.mArrowColorAlpha != value)
				{
					this.OnPropertyChanging("ArrowColorAlpha");
					this.mArrowColorAlpha = value;
					// Arrow colour, alpha, length, dash style and visibility are all read only by
					// the two arrow painters, so DirtyValue is enough.
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowColorAlpha");
				}
			}
		}

		/// <summary>
		/// Gets or sets color of arrow.
		/// </summary>
		/// <value>The color of arrow.</value>
		[Category("UI Control"),
		 Description("Gets or sets color of arrow."),
		 DefaultValue(typeof(Color), "Red")]
		public Color ArrowColor
		{
			get { return this.mArrowColor; }
			set
			{
				if (this.mArrowColor != value)
				{
					this.OnPropertyChanging("ArrowColor");
					this.mArrowColor = value;
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets length of arrow.
		/// </summary>
		/// <value>The length of arrow.</value>
		[Category("UI Control"),
		 Description("Gets or sets length of arrow."),
		 DefaultValue(typeof(uint), "90")]
		public uint ArrowLength
		{
			get { return this.mArrowLength; }
			set
			{
				if (this.mArrowLength != value)
				{
					this.OnPropertyChanging("ArrowLength");
					this.mArrowLength = value;
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowLength");
				}
			}
		}

		/// <summary>
		/// Gets or sets dash style of arrow.
		/// </summary>
		/// <value>The dash style of arrow.</value>
		[Category("UI Control"),
		 Description("Gets or sets dash style of arrow."),
		 DefaultValue(typeof(DashStyle), "Solid")]
		public DashStyle ArrowDashStyle
		{
			get { return this.mArrowDashStyle; }
			set
			{
				// Custom is mapped to Solid before the comparison, so Custom is never stored.
				if (value == DashStyle.Custom) value = DashStyle.Solid;
				if (this.mArrowDashStyle != value)
				{
					this.OnPropertyChanging("ArrowDashStyle");
					this.mArrowDashStyle = value;
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowDashStyle");
				}
			}
		}

		/// <summary>
		/// Gets or sets visibility of arrow.
		/// </summary>
		/// <value><c>true</c> if arrow is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets visibility of arrow."),
		 DefaultValue(true)]
		public bool ArrowVisible
		{
			get { return mArrowVisible; }
			set
			{
				if (this.mArrowVisible != value)
				{
					this.OnPropertyChanging("ArrowVisible");
					this.mArrowVisible = value;
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ArrowVisible");
				}
			}
		}
		#endregion

		#region Color segments
		/// <summary>
		/// Gets or sets collection of color segments.
		/// </summary>
		/// <value>The collection of color segments.</value>
		[Category("UI Control"),
		 Description("Gets or sets collection of color segments."),
		 Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor)),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColorSegmentCollection ScaleColorSegments
		{
			get { return this.mScaleColorSegments; }

			set
			{
				// There is no equality check, so every assignment raises both change events and
				// repaints. The change handler moves from the old collection to the new one, so
				// later edits inside the assigned collection also mark the gauge dirty.
				this.OnPropertyChanging("ScaleColorSegments");
				if (this.mScaleColorSegments != null)
					this.mScaleColorSegments.CollectionChanged -= Update_CollectionChanged;
				this.mScaleColorSegments = value;
				if (this.mScaleColorSegments != null)
					this.mScaleColorSegments.CollectionChanged += Update_CollectionChanged;

				this.Dirty = true;
				this.Invalidate();

				this.OnPropertyChanged("ScaleColorSegments");
			}
		}

		/// <summary>
		/// Gets or sets visibility of color segments.
		/// </summary>
		/// <value><c>true</c> if color segments is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets visibility of color segments."),
		 DefaultValue(true)]
		public bool ScaleColorSegmentsVisble
		{
			get { return this.mScaleColorSegmentsVisible; }
			set
			{
				if (this.mScaleColorSegmentsVisible != value)
				{
					this.OnPropertyChanging("ScaleColorSegmentsVisble");
					this.mScaleColorSegmentsVisible = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleColorSegmentsVisble");
				}
			}
		}
		#endregion

		#region Background

		/// <summary>
		/// Gets or sets the gauge effect image index.
		/// </summary>
		/// <value>The index of gauge effect image.</value>
		[Category("UI Control"),
		 Description("Gets or sets the gauge effect image index."),
		 DefaultValue(typeof(uint), "0")]
		public uint GaugeEffectImageIndex
		{
			get { return this.mGaugeEffectImageIndex; }
			set
			{
				if (this.mGaugeEffectImageIndex != value)
				{
					this.OnPropertyChanging("GaugeEffectImageIndex");
					this.mGaugeEffectImageIndex = value;

					// Index 0 clears the effect overlay. Any other index loads the "GaugeEffect"
					// resource with that number through Helper.LoadResource. OnPaint prepares the
					// drawing copy on the next Dirty paint.
					if (this.mGaugeEffectImageIndex > 0)
						this.ImageEffect = Helper.LoadResource("GaugeEffect", this.mGaugeEffectImageIndex);
					else
						this.ImageEffect = null;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("GaugeEffectImageIndex");
				}
			}
		}

		/// <summary>
		/// Gets or sets the gauge background image index.
		/// </summary>
		/// <value>The index of gauge background image.</value>
		[Category("UI Control"),
		 Description("Gets or sets the gauge background image index."),
		 DefaultValue(typeof(uint), "14")]
		public uint GaugeBackgroundImageIndex
		{
			get { return this.mGaugeBackgroundImageIndex; }
			set
			{
				if (this.mGaugeBackgroundImageIndex != value)
				{
					this.OnPropertyChanging("GaugeBackgroundImageIndex");
					this.mGaugeBackgroundImageIndex = value;

					// Uses the same scheme as the effect index with the "Gauge" prefix. The field
					// starts on the resource for the default index 14, so a fresh gauge needs no
					// load.
					if (this.mGaugeBackgroundImageIndex > 0)
						this.ImageBackground = Helper.LoadResource("Gauge", this.mGaugeBackgroundImageIndex);
					else
						this.ImageBackground = null;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("GaugeBackgroundImageIndex");
				}
			}
		}
		#endregion

		#region Scale
		/// <summary>
		/// Gets or sets the index of the interval.
		/// </summary>
		/// <value>The index of the interval in discrete interval steps (contains the decimal places).</value>
		[Category("UI Control"),
		 Description("Gets or sets the index of the interval."),
		 DefaultValue(10d)]
		public double ScaleInterval
		{
			get { return this.mScaleInterval; }
			set
			{
				// Zero or negative intervals are replaced by a tenth of the current range; a range
				// of 0..100 gives 10. OnPaint hands this interval to AutoScaleItem only while
				// AutoScale is off.
				if (value <= 0)
					value = (this.mScaleMax - this.mScaleMin) / 10;

				if (this.mScaleInterval != value)
				{
					this.OnPropertyChanging("ScaleInterval");
					this.mScaleInterval = value;

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("ScaleInterval");
				}
			}
		}

		/// <summary>
		/// Gets or sets resolution of control.
		/// </summary>
		/// <value>The resolution of control.</value>
		[Category("UI Control"),
		 Description("Gets or sets resolution of control."),
		 Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never),
		 DefaultValue(typeof(uint), "250")]
		public uint Resolution
		{
			get { return this.mResolution; }
			set
			{
				// Side length in pixels of every square layer bitmap. Radii, lengths and positions
				// in this class are measured in these pixels before the bitmap is stretched to the
				// control. The default radius 110 in a 250-pixel bitmap spans 220/250 of the
				// control width.
				if (this.mResolution != value)
				{
					this.OnPropertyChanging("Resolution");
					this.mResolution = value;

					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("Resolution");
				}
			}
		}

		/// <summary>
		/// Gets or sets origin point in percent.
		/// </summary>
		/// <value>The position in percent.</value>
		[Category("UI Control"),
		 Description("Gets or sets origin point in percent."),
		 DefaultValue(typeof(Point), "50, 50")]
		public Point ScalePositionPercent
		{
			get { return this.mScalePositionPercent; }
			set
			{
				// Each coordinate is clamped to 0..100 percent. Painters compute the centre as
				// percent * Resolution / 100 with integer division; for example, 50 * 250 / 100 =
				// 125.
				if (value.X < 0) value.X = 0;
				if (value.Y < 0) value.Y = 0;
				if (value.X > 100) value.X = 100;
				if (value.Y > 100) value.Y = 100;

				if (this.mScalePositionPercent != value)
				{
					this.OnPropertyChanging("ScalePositionPercent");
					this.mScalePositionPercent = value;

					this.Dirty = true;
					this.DirtyValue = true;
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("ScalePositionPercent");
				}
			}
		}
		#endregion

		#region Value

		/// <summary>
		/// Gets or sets the actual value.
		/// </summary>
		/// <value>The value.</value>
		[Category("UI Control"),
		 Description("Gets or sets the actual value."),
		 DefaultValue(0d)]
		public double Value
		{
			get { return this.mValue; }
			set
			{
				// Values that arrive while the inherited measurement state is neither Valid nor
				// Offline are dropped entirely, so neither the display nor the alarm changes.
				if (this.MeasurementStateType != MeasurementStateTypes.Valid &&
					this.MeasurementStateType != MeasurementStateTypes.Offline)
					return; // Don't insert invalid values.
				// Equal values are ignored, and so is NaN replacing NaN. NaN never equals itself,
				// so the second test is what stops repeated NaN updates from repainting and
				// re-running the alarm.
				if (this.mValue == value || double.IsNaN(this.mValue) && double.IsNaN(value))
					return;

				this.OnPropertyChanging("Value");
				this.mValue = value;

				// Only DirtyValue is set because the scale range is unchanged, so autoscaling and
				// the static layers are reused.
				this.DirtyValue = true;
				this.Invalidate();

				// Evaluates the limits with sendEvent true, so AlarmCalling fires whenever the new
				// value lies beyond an enabled limit.
				this.SetAlarm(true);

				this.OnPropertyChanged("Value");
			}
		}
		#endregion

		#region Value Follow Segments

		/// <summary>
		/// Gets or sets visibility of value follow segments.
		/// </summary>
		/// <value><c>true</c> if value follow segments is visible; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets visibility of value follow segments."),
		 DefaultValue(true)]
		public bool ValueFollowSegmentsVisible
		{
			get { return this.mValueFollowSegmentsVisible; }
			set
			{
				if (this.mValueFollowSegmentsVisible != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsVisible");
					this.mValueFollowSegmentsVisible = value;
					// Follow segments are rebuilt under DirtyValue because they track the value;
					// the setters in this region all use that flag.
					this.DirtyValue = true;
					this.Invalidate();
					this.OnPropertyChanged("ValueFollowSegmentsVisible");
				}
			}
		}

		/// <summary>
		/// Gets or sets border color of value follow segments.
		/// </summary>
		/// <value>The border color of value follow segments.</value>
		[Category("UI Control"),
		 Description("Gets or sets border color of value follow segments."),
		 DefaultValue(typeof(Color), "Black")]
		public Color ValueFollowSegmentsBorderColor
		{
			get { return this.mValueFollowSegmentsBorderColor; }
			set
			{
				if (this.mValueFollowSegmentsBorderColor != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsBorderColor");
					this.mValueFollowSegmentsBorderColor = value;

					this.DirtyValue = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueFollowSegmentsBorderColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets border width of value follow segments.
		/// </summary>
		/// <value>The border width of value follow segments.</value>
		[Category("UI Control"),
		 Description("Gets or sets border width of value follow segments."),
		 DefaultValue(typeof(uint), "2")]
		public uint ValueFollowSegmentsBorderWidth
		{
			get { return this.mValueFollowSegmentsBorderWidth; }
			set
			{
				// Capped at 20 pixels; larger widths are stored as 20.
				if (value > 20)
				{
					value = 20;
				}
				if (this.mValueFollowSegmentsBorderWidth != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsBorderWidth");
					this.mValueFollowSegmentsBorderWidth = value;

					this.DirtyValue = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueFollowSegmentsBorderWidth");
				}
			}
		}

		/// <summary>
		/// Gets or sets number of value follow segments.
		/// </summary>
		/// <value>The number of value follow segments.</value>
		[Category("UI Control"),
		 Description("Gets or sets number of value follow segments."),
		 DefaultValue(typeof(uint), "30")]
		public uint ValueFollowSegmentsCount
		{
			get { return this.mValueFollowSegmentsCount; }
			set
			{
				// At least one segment is kept. The count is also the pixel width of
				// BitmapSegments and the divisor for each segment's angle, so 0 would leave no
				// strip to sample.
				if (value < 1)
				{
					value = 1;
				}
				if (this.mValueFollowSegmentsCount != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsCount");
					this.mValueFollowSegmentsCount = value;

					this.DirtyValue = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueFollowSegmentsCount");
				}
			}
		}

		/// <summary>
		/// Gets or sets gaps of value follow segments.
		/// </summary>
		/// <value>The gaps of value follow.</value>
		[Category("UI Control"),
		 Description("Gets or sets gaps of value follow segments."),
		 DefaultValue(typeof(uint), "1")]
		public uint ValueFollowSegmentsGap
		{
			get { return this.mValueFollowSegmentsGap; }
			set
			{
				// Capped at 5 degrees. PaintValueFollowSegments still drops the gap when the
				// segments are too short to hold it.
				if (value > 5)
				{
					value = 5;
				}
				if (this.mValueFollowSegmentsGap != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsGap");
					this.mValueFollowSegmentsGap = value;

					this.DirtyValue = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueFollowSegmentsGap");
				}
			}
		}

		/// <summary>
		/// Gets or sets radius of value follow segments.
		/// </summary>
		/// <value>The radius of value follow.</value>
		[Category("UI Control"),
		 Description("Gets or sets radius of value follow segments."),
		 DefaultValue(typeof(uint), "60")]
		public uint ValueFollowSegmentsRadius
		{
			get { return this.mValueFollowSegmentsRadius; }
			set
			{
				if (this.mValueFollowSegmentsRadius != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsRadius");
					this.mValueFollowSegmentsRadius = value;

					this.DirtyValue = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueFollowSegmentsRadius");
				}
			}
		}

		/// <summary>
		/// Gets or sets collection of value follow segments.
		/// </summary>
		/// <value>The collection of value follow segments.</value>
		[Category("UI Control"),
		 Description("Gets or sets collection of value follow segments."),
		 Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor)),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ValueFollowSegmentCollection ValueFollowSegments
		{
			get { return this.mValueFollowSegments; }

			set
			{
				this.OnPropertyChanging("ValueFollowSegments");
				if (this.mValueFollowSegments != null)
					this.mValueFollowSegments.CollectionChanged -= Update_CollectionChanged;
				this.mValueFollowSegments = value;
				// Sorting runs before the handler is attached and rebuilds
				// cValueFollowSegmentsSorted from the new collection. A null collection leaves the
				// previous sorted copy in place.
				this.SortCollection();
				if (this.mValueFollowSegments != null)
					this.mValueFollowSegments.CollectionChanged += Update_CollectionChanged;

				this.DirtyValue = true;
				this.Invalidate();

				this.OnPropertyChanged("ValueFollowSegments");
			}
		}

		/// <summary>
		/// Gets or sets radius width of value follow segments.
		/// </summary>
		/// <value>The radius width of value follow segments.</value>
		[Category("UI Control"),
		 Description("Gets or sets radius width of value follow segments."),
		 DefaultValue(typeof(uint), "5")]
		public uint ValueFollowSegmentsRadiusWidth
		{
			get { return this.mValueFollowSegmentsRadiusWidth; }
			set
			{
				if (this.mValueFollowSegmentsRadiusWidth != value)
				{
					this.OnPropertyChanging("ValueFollowSegmentsRadiusWidth");
					this.mValueFollowSegmentsRadiusWidth = value;

					this.DirtyValue = true;
					this.Invalidate();

					this.OnPropertyChanged("ValueFollowSegmentsRadiusWidth");
				}
			}
		}
		#endregion

		#region Alarm

		/// <summary>
		/// Gets or sets the low value of alarm (soft-limit).
		/// </summary>
		/// <value>The value of low alarm.</value>
		[Category("UI Control"),
		 Description("Gets or sets the low value of alarm (soft-limit).")]
		public double AlarmLow
		{
			get { return this.mAlarmLow; }
			set
			{
				if (this.mAlarmLow != value)
				{
					this.OnPropertyChanging("AlarmLow");
					this.mAlarmLow = value;

					// Re-evaluates the alarm without raising AlarmCalling; StartAlarm or StopAlarm
					// sets DirtyAlarm and repaints. With the default NaN limit every comparison is
					// false, so no low alarm can occur until a number is set.
					this.SetAlarm(false);

					this.OnPropertyChanged("AlarmLow");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the low alarm is enabled (soft-limit).
		/// </summary>
		/// <value>
		/// <c>true</c> if the low alarm is enabled; otherwise, <c>false</c>.
		/// </value>
		[Category("UI Control"),
		 Description("Gets or sets a value indicating whether the low alarm is enabled (soft-limit)."),
		 DefaultValue(true)]
		public bool AlarmLowEnabled
		{
			get { return this.mAlarmLowEnabled; }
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

		/// <summary>
		/// Gets or sets the low color of alarm.
		/// </summary>
		/// <value>The low color of alarm.</value>
		[Category("UI Control"),
		 Description("Gets or sets the low color of alarm."),
		 DefaultValue(typeof(Color), "Orange")]
		public Color AlarmLowColor
		{
			get { return this.mAlarmLowColor; }
			set
			{
				if (this.mAlarmLowColor != value)
				{
					this.OnPropertyChanging("AlarmLowColor");
					this.mAlarmLowColor = value;

					// Colour changes go through SetAlarm as well, so the ring is rebuilt with the
					// new colour only while an alarm is running.
					this.SetAlarm(false);

					this.OnPropertyChanged("AlarmLowColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the high value of alarm (soft-limit).
		/// </summary>
		/// <value>The value of high alarm.</value>
		[Category("UI Control"),
		 Description("Gets or sets the high value of alarm (soft-limit).")]
		public double AlarmHigh
		{
			get { return this.mAlarmHigh; }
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

		/// <summary>
		/// Gets or sets a value indicating whether the high alarm is enabled (soft-limit).
		/// </summary>
		/// <value>
		/// <c>true</c> if the high alarm is enabled; otherwise, <c>false</c>.
		/// </value>
		[Category("UI Control"),
		 Description("Gets or sets a value indicating whether the high alarm is enabled (soft-limit)."),
		 DefaultValue(true)]
		public bool AlarmHighEnabled
		{
			get { return this.mAlarmHighEnabled; }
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

		/// <summary>
		/// Gets or sets the high color of alarm.
		/// </summary>
		/// <value>The high color of alarm.</value>
		[Category("UI Control"),
		 Description("Gets or sets the high color of alarm."),
		 DefaultValue(typeof(Color), "Red")]
		public Color AlarmHighColor
		{
			get { return this.mAlarmHighColor; }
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

		/// <summary>
		/// Gets or sets a value indicating whether the alarm is blinking.
		/// </summary>
		/// <value><c>true</c> if alarm is blinking; otherwise, <c>false</c>.</value>
		[Category("UI Control"),
		 Description("Gets or sets a value indicating whether the alarm is blinking."),
		 DefaultValue(false)]
		public bool AlarmBlinking
		{
			get { return this.mAlarmBlinking; }
			set
			{
				if (this.mAlarmBlinking != value)
				{
					this.OnPropertyChanging("AlarmBlinking");
					this.mAlarmBlinking = value;

					// SetAlarm reaches StartAlarm while an alarm is running. StartAlarm registers
					// the gauge with FlashGenerator or removes it, according to the new flag.
					this.SetAlarm(false);

					this.OnPropertyChanged("AlarmBlinking");
				}
			}
		}

		/// <summary>
		/// Gets or sets color alpha of alarm fontiers.
		/// </summary>
		/// <value>The color alpha of alarm fontiers.</value>
		[Category("UI Control"),
		 Description("Gets or sets color alpha of alarm fontiers."),
		 DefaultValue(typeof(Byte), "255")]
		public byte AlarmFrontiersColorAlpha
		{
			get { return this.mAlarmFrontierColorAlpha; }
			set
			{
				if (this.mAlarmFrontierColorAlpha != value)
				{
					this.OnPropertyChanging("AlarmFrontiersColorAlpha");
					this.mAlarmFrontierColorAlpha = value;

					// Frontier alpha, radius, height, width, dash style and style are read only by
					// PaintAlarmFrontiers, which runs on a Dirty or DirtyAlarm paint.
					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmFrontiersColorAlpha");
				}
			}
		}

		/// <summary>
		/// Gets or sets color alpha of alarm layer.
		/// </summary>
		/// <value>The color alpha of alarm layer.</value>
		[Category("UI Control"),
		 Description("Gets or sets color alpha of alarm layer."),
		 DefaultValue(typeof(Byte), "140")]
		public byte AlarmLayerColorAlpha
		{
			get { return this.mAlarmLayerColorAlpha; }
			set
			{
				if (this.mAlarmLayerColorAlpha != value)
				{
					this.OnPropertyChanging("AlarmLayerColorAlpha");
					this.mAlarmLayerColorAlpha = value;

					// The ring is rebuilt right away with the new alpha, and Dirty forces the next
					// paint even though DirtyAlarm stays as it was. If no alarm is running, that
					// paint discards the ring again.
					this.PaintAlarmLayer();

					this.Dirty = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmLayerColorAlpha");
				}
			}
		}

		/// <summary>
		/// Gets or sets radius of alarm frontiers.
		/// </summary>
		/// <value>The radius of alarm fontiers.</value>
		[Category("UI Control"),
		 Description("Gets or sets radius of alarm frontiers."),
		 DefaultValue(typeof(uint), "110")]
		public uint AlarmFrontiersRadius
		{
			get { return this.mAlarmFrontiersRadius; }
			set
			{
				if (this.mAlarmFrontiersRadius != value)
				{
					this.OnPropertyChanging("AlarmFrontiersRadius");
					this.mAlarmFrontiersRadius = value;

					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmFrontiersRadius");
				}
			}
		}

		/// <summary>
		/// Gets or sets radius width of alarm frontiers.
		/// </summary>
		/// <value>The radius width of alarm frontiers.</value>
		[Category("UI Control"),
		 Description("Gets or sets radius width of alarm frontiers."),
		 DefaultValue(typeof(uint), "110")]
		public uint AlarmFrontiersHeight
		{
			get { return this.mAlarmFrontiersHeight; }
			set
			{
				if (this.mAlarmFrontiersHeight != value)
				{
					this.OnPropertyChanging("AlarmFrontiersHeight");
					this.mAlarmFrontiersHeight = value;

					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmFrontiersHeight");
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of alarm frontiers.
		/// </summary>
		/// <value>The width of alarm frontiers.</value>
		[Category("UI Control"),
		 Description("Gets or sets the width of alarm frontiers."),
		 DefaultValue(typeof(uint), "4")]
		public uint AlarmFrontiersWidth
		{
			get { return this.mAlarmFrontiersWidth; }
			set
			{
				if (this.mAlarmFrontiersWidth != value)
				{
					this.OnPropertyChanging("AlarmFrontiersWidth");
					this.mAlarmFrontiersWidth = value;

					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmFrontiersWidth");
				}
			}
		}

		/// <summary>
		/// Gets or sets the dash style of alarm fontiers.
		/// </summary>
		/// <value>The dash style of alarm fontiers.</value>
		[Category("UI Control"),
		 Description("Gets or sets the dash style of alarm fontiers."),
		 DefaultValue(typeof(DashStyle), "Dot")]
		public DashStyle AlarmFrontiersDashStyle
		{
			get { return this.mAlarmFrontiersDashStyle; }
			set
			{
				if (this.mAlarmFrontiersDashStyle != value)
				{
					this.OnPropertyChanging("AlarmFrontiersDashStyle");
					this.mAlarmFrontiersDashStyle = value;

					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmFrontiersDashStyle");
				}
			}
		}

		/// <summary>
		/// Gets or sets the style of alarm fontiers.
		/// </summary>
		/// <value>The style of alarm fontiers.</value>
		[Category("UI Control"),
		 Description("Gets or sets the style of alarm fontiers."),
		 DefaultValue(typeof(AlarmFrontierStyles), "Line")]
		public AlarmFrontierStyles AlarmFrontiersStyle
		{
			get { return this.mAlarmFrontiersStyle; }
			set
			{
				if (this.mAlarmFrontiersStyle != value)
				{
					this.OnPropertyChanging("AlarmFrontiersStyle");
					this.mAlarmFrontiersStyle = value;

					this.DirtyAlarm = true;
					this.Invalidate();

					this.OnPropertyChanged("AlarmFrontiersStyle");
				}
			}
		}
		#endregion

		#endregion
		#endregion

		#region Constructor

		public Gauge()
		{
			// Each instance gets its own context menu, which Dispose releases.
			this.ContextMenuStrip = new GaugeContextMenuStrip(this);

			this.ScaleAngleStart = this.mScaleAngleStart;
			// Both source collections start empty and are watched by Update_CollectionChanged, so
			// designer or code edits mark the layers dirty. The sorted copy also starts empty.
			this.cValueFollowSegmentsSorted = new ValueFollowSegmentCollection();

			this.mValueFollowSegments = new ValueFollowSegmentCollection();
			this.mValueFollowSegments.CollectionChanged += Update_CollectionChanged;

			this.mScaleColorSegments = new ColorSegmentCollection();
			this.mScaleColorSegments.CollectionChanged += Update_CollectionChanged;
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unregisters from FlashGenerator first, so no blink callback reaches the control
				// while it is being torn down.
				NORREFEN.FlashGenerator.RemoveItem(this);

				if (this.mValueFollowSegments != null)
					this.mValueFollowSegments.CollectionChanged -= Update_CollectionChanged;
				if (this.mScaleColorSegments != null)
					this.mScaleColorSegments.CollectionChanged -= Update_CollectionChanged;

				// Releases the cached layer images, the segment colour strip and the last scale
				// font, all of which the control creates itself.
				if (this.ImageAlarm != null) this.ImageAlarm.Dispose();
				if (this.ImageAlarmFrontiers != null) this.ImageAlarmFrontiers.Dispose();
				if (this.ImageArrow != null) this.ImageArrow.Dispose();
				if (this.ImageArrowLine != null) this.ImageArrowLine.Dispose();
				if (this.ImageBackground != null) this.ImageBackground.Dispose();
				if (this.ImageBackgroundDraw != null) this.ImageBackgroundDraw.Dispose();
				if (this.ImageEffect != null) this.ImageEffect.Dispose();
				if (this.ImageEffectDraw != null) this.ImageEffectDraw.Dispose();
				if (this.ImageInfoText != null) this.ImageInfoText.Dispose();
				if (this.ImageScale != null) this.ImageScale.Dispose();
				if (this.ImageColorSegments != null) this.ImageColorSegments.Dispose();
				if (this.DrawFont != null) this.DrawFont.Dispose();
				if (this.ImageValueFollowSegments != null) this.ImageValueFollowSegments.Dispose();
				if (this.BitmapSegments != null) this.BitmapSegments.Dispose();

				if (this.ContextMenuStrip != null)
				{
					this.ContextMenuStrip.Dispose();
					this.ContextMenuStrip = null;
				}
			}
			// The base call runs on both the disposing and the finalizer paths.
			base.Dispose(disposing);
		}
		#endregion

		#region Event Handling
		protected override void OnDoubleClick(EventArgs e)
		{
			// Double-click opens the property wizard after the base has raised its own event.
			base.OnDoubleClick(e);
			this.ShowWizard();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Return opens the wizard and is marked handled before the base handler runs; other
			// keys pass straight through.
			if (e.KeyCode == Keys.Return)
			{
				this.ShowWizard();
				e.Handled = true;
			}

			base.OnKeyDown(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Loading and resizing both go through ResizeControl, so the first paint after either
			// rebuilds every layer.
			this.ResizeControl();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			this.ResizeControl();
		}

		public override void EndUpdate()
		{
			// OnPaint draws nothing while Updating is set, so invalidating after the base closes
			// the batch shows the collected changes.
			base.EndUpdate();
			this.Invalidate();
		}

		public override void Refresh()
		{
			// Forces a full rebuild: all three flags are set, and the collection handler is called
			// with null arguments, which it does not read, to re-sort the follow segments.
			this.Dirty = true;
			this.DirtyAlarm = true;
			this.DirtyValue = true;
			this.Update_CollectionChanged(null, null);

			base.Refresh();
		}

		/// <summary>
		/// Raises AlarmCalling with this control as sender when there is at least one subscriber.
		/// </summary>
		private void OnAlarmCalling(LimitEventArgs e)
		{
			if (this.AlarmCalling != null)
				this.AlarmCalling(this, e);
		}

		/// <summary>
		/// Shared handler for both collections. Any change marks the static and value layers dirty
		/// and refreshes the sorted copy. Because sender and args are not read, Refresh can pass
		/// nulls.
		/// </summary>
		void Update_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			this.Dirty = true;
			this.DirtyValue = true;
			this.SortCollection();
			this.Invalidate();
		}

		#region Value follow segment sorting
		/// <summary>
		/// Builds cValueFollowSegmentsSorted as a fresh copy of each source segment's end, both
		/// colours and alpha, so the swaps below never touch the caller's items. When the source is
		/// null, the previous sorted copy is left as it is.
		/// </summary>
		void SortCollection()
		{
			if (this.mValueFollowSegments != null)
			{
				this.cValueFollowSegmentsSorted = new ValueFollowSegmentCollection();
				foreach (ValueFollowSegment VFSEnd in this.mValueFollowSegments)
				{
					ValueFollowSegment VFSEndItem = new ValueFollowSegment();
					VFSEndItem.EndFollowSegment = VFSEnd.EndFollowSegment;
					VFSEndItem.FillColor1 = VFSEnd.FillColor1;
					VFSEndItem.FillColor2 = VFSEnd.FillColor2;
					VFSEndItem.FillColorAlpha = VFSEnd.FillColorAlpha;
					this.cValueFollowSegmentsSorted.Add(VFSEndItem);
				}

				// sorting collection interval end values
				uint m_uiEnd = 0;
				byte m_btAlpha = 0;
				Color m_ClrFill1 = Color.White;
				Color m_ClrFill2 = Color.White;

				// For every i, any entry j whose end is larger than the end at i is swapped with i
				// field by field. This double pass leaves the copy in ascending EndFollowSegment
				// order. For ends 3, 1, 2: i=1 swaps with j=0 to give 1, 3, 2, and i=2 swaps with
				// j=1 to give 1, 2, 3.
				for (int i = 0; i < this.cValueFollowSegmentsSorted.Count; i++)
				{
					for (int j = 0; j < this.cValueFollowSegmentsSorted.Count; j++)
					{
						if (this.cValueFollowSegmentsSorted[j].EndFollowSegment > this.cValueFollowSegmentsSorted[i].EndFollowSegment)
						{
							m_uiEnd = this.cValueFollowSegmentsSorted[j].EndFollowSegment;
							m_btAlpha = this.cValueFollowSegmentsSorted[j].FillColorAlpha;
							m_ClrFill1 = this.cValueFollowSegmentsSorted[j].FillColor1;
							m_ClrFill2 = this.cValueFollowSegmentsSorted[j].FillColor2;

							this.cValueFollowSegmentsSorted[j].EndFollowSegment = this.cValueFollowSegmentsSorted[i].EndFollowSegment;
							this.cValueFollowSegmentsSorted[j].FillColorAlpha = this.cValueFollowSegmentsSorted[i].FillColorAlpha;
							this.cValueFollowSegmentsSorted[j].FillColor1 = this.cValueFollowSegmentsSorted[i].FillColor1;
							this.cValueFollowSegmentsSorted[j].FillColor2 = this.cValueFollowSegmentsSorted[i].FillColor2;

							this.cValueFollowSegmentsSorted[i].EndFollowSegment = m_uiEnd;
							this.cValueFollowSegmentsSorted[i].FillColorAlpha = m_btAlpha;
							this.cValueFollowSegmentsSorted[i].FillColor1 = m_ClrFill1;
							this.cValueFollowSegmentsSorted[i].FillColor2 = m_ClrFill2;
						}
					}
				}

				// remove double interval end values
				for (int i = 0; i < this.cValueFollowSegmentsSorted.Count; i++)
				{
					// Removes the entry at i when another entry has the same end, then moves on to
					// the next index. For example, sorted ends 2, 5, 5 become 2, 5, and 5, 5, 5
					// become 5.
					for (int j = 0; j < this.cValueFollowSegmentsSorted.Count; j++)
					{
						if (i != j && this.cValueFollowSegmentsSorted[i].EndFollowSegment == this.cValueFollowSegmentsSorted[j].EndFollowSegment)
						{
							this.cValueFollowSegmentsSorted.RemoveAt(i);
							break;
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// After the base scales the bounds, the three info text fonts are rescaled by the vertical
		/// factor. The scale description font keeps its size.
		/// </summary>
		protected override void ScaleControl(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			this.mChannelNameFont = Helper.ScaleFont(this.mChannelNameFont, factor.Height);
			this.mChannelUnitFont = Helper.ScaleFont(this.mChannelUnitFont, factor.Height);
			this.mValueTextFont = Helper.ScaleFont(this.mValueTextFont, factor.Height);
		}

		/// <summary>
		/// Marks all three flags because the info text bitmap is built at the control's pixel size;
		/// the square layers only need restretching, but they are rebuilt too.
		/// </summary>
		private void ResizeControl()
		{
			this.Dirty = true;
			this.DirtyValue = true;
			this.DirtyAlarm = true;
			this.Invalidate();
		}

		/// <summary>
		/// Composites cached layers: it refreshes the autoscale step and the value angle first, and
		/// runs each layer painter only when its flag or a missing bitmap calls for it. Each
		/// existing layer is then stretched over ClientRectangle, from the background up to the
		/// effect overlay. The flags are cleared last, so a layer built here is reused until a
		/// setter marks it again.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// A zero-size control has nowhere to draw. Returning before the flags are cleared
			// keeps them set for the next paint.
			if (this.Width <= 0 || this.Height <= 0) return;

			#region Autoscale
			// While an update batch is open nothing is drawn and the flags stay set; EndUpdate
			// invalidates afterwards.
			if (Updating)
				return;
			if (this.Dirty || this.DirtyAlarm)
			{
				// AutoScaleItem is reconfigured only when the scale or the alarm geometry changed.
				// It receives the angular span, a DrawingIntervalMinimum of 20, the label factor
				// and the value range.
				this.AutoScaleItem.DrawingRange = this.mScaleAngleDegrees;
				this.AutoScaleItem.DrawingIntervalMinimum = 20;
				this.AutoScaleItem.Factor = this.mScaleDescriptionConversion;
				this.AutoScaleItem.Minimum = this.mScaleMin;
				this.AutoScaleItem.Maximum = this.mScaleMax;
				// With AutoScale on, the helper chooses the interval and decimal places; otherwise
				// the configured values are handed over unchanged.
				if (this.mAutoScale)
				{
					this.AutoScaleItem.DoAutoScale();
				}
				else
				{
					this.AutoScaleItem.Interval = this.mScaleInterval;
					this.AutoScaleItem.DecimalPlaces = this.mScaleDecimalPlaces;
				}
			}
			#endregion

			// Converts the value into degrees along the scale using the helper's range: a span of
			// 240, a range of 0..100 and a value of 25 give 240 / 100 * 25 = 60. Values outside
			// ScaleMin..ScaleMax give NaN, and the arrow and value-follow painters then return
			// without a bitmap.
			if (this.mValue >= this.mScaleMin && this.mValue <= this.mScaleMax)
				this.CurrentDrawAngle = (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(this.mValue - this.AutoScaleItem.Minimum);
			else
				this.CurrentDrawAngle = Single.NaN;
			// The start angle is stored in radians here; 240 degrees becomes about 4.19. Painters
			// add each value angle to it, with 0 at twelve o'clock and angles growing clockwise.
			this.ScaleStartDegrees = (float)(this.mScaleAngleStart * Math.PI / 180.0);

			#region Draw settings
			// The same smoothing, text and pixel offset settings are applied here to the screen
			// graphics and, inside each layer painter, to the bitmap graphics.
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			#region Background
			// The background is rebuilt on Dirty or when it is missing, so a resource or rotation
			// change appears on the next paint.
			if (this.Dirty || this.ImageBackgroundDraw == null)
			{
				this.PaintBackground();
			}
			if (this.ImageBackgroundDraw != null)
				e.Graphics.DrawImage(ImageBackgroundDraw, this.ClientRectangle);
			#endregion

			#region Alarm Layer
			// The alarm ring is rebuilt when DirtyAlarm is set. Otherwise an idle alarm disposes
			// its leftover bitmap, so a stopped alarm no longer shows.
			if (this.DirtyAlarm)
				this.PaintAlarmLayer();
			else
			{
				if (!this.AlarmRunning)
				{
					if (this.ImageAlarm != null)
					{
						this.ImageAlarm.Dispose();
						this.ImageAlarm = null;
					}
				}
			}
			if (this.ImageAlarm != null)
				e.Graphics.DrawImage(ImageAlarm, this.ClientRectangle);
			#endregion

			#region Color Segments
			// Colour segments have no missing-bitmap fallback: after PaintColorSegments clears the
			// image for an empty or hidden collection, nothing is drawn until Dirty is set again.
			if (this.Dirty)
				this.PaintColorSegments();
			if (this.ImageColorSegments != null)
				e.Graphics.DrawImage(ImageColorSegments, this.ClientRectangle);
			#endregion

			#region Value Follow Segments
			// Follow segments track the value, so they are rebuilt on DirtyValue and otherwise
			// reused.
			if (this.DirtyValue)
				this.PaintValueFollowSegments();
			if (this.ImageValueFollowSegments != null)
				e.Graphics.DrawImage(ImageValueFollowSegments, this.ClientRectangle);
			#endregion

			#region Scale
			if (this.Dirty || this.ImageScale == null)
			{
				this.PaintScale();
			}
			if (this.ImageScale != null)
				e.Graphics.DrawImage(ImageScale, this.ClientRectangle);
			#endregion

			#region Alarm Frontiers
			// Frontier marks depend on both the scale range and the alarm settings, so either flag
			// rebuilds them.
			if (this.Dirty || this.DirtyAlarm)
				this.PaintAlarmFrontiers();
			if (this.ImageAlarmFrontiers != null)
				e.Graphics.DrawImage(ImageAlarmFrontiers, this.ClientRectangle);
			#endregion

			#region Info Text
			// The info text includes the value, so it is rebuilt on Dirty or DirtyValue.
			if (this.Dirty || this.DirtyValue)
				this.PaintInfoTexts();
			if (this.ImageInfoText != null)
				e.Graphics.DrawImage(ImageInfoText, this.ClientRectangle);
			#endregion

			#region Arrows
			// Only the layer of the selected arrow style is built and drawn. Either painter leaves
			// its image null for an out-of-range value, so the null check rebuilds it on each
			// paint until the value is back in range.
			switch (this.mArrowStyle)
			{
				case ValueStyles.Line:
					if (this.DirtyValue || this.ImageArrowLine == null)
						this.PaintArrowsLine();
					if (this.ImageArrowLine != null)
						e.Graphics.DrawImage(ImageArrowLine, this.ClientRectangle);
					break;
				case ValueStyles.Arrow:
					if (this.DirtyValue || this.ImageArrow == null)
						this.PaintArrow();
					if (this.ImageArrow != null)
						e.Graphics.DrawImage(ImageArrow, this.ClientRectangle);
					break;
			}
			// The circle bitmap is built even when hidden, and is drawn only when
			// ArrowCircleVisible is true. It is drawn after the arrow, so it sits on top as a hub.
			if (this.Dirty || this.ImageArrowCircle == null)
				this.PaintArrowCircle();
			if (this.ImageArrowCircle != null && this.mArrowCircleVisible)
				e.Graphics.DrawImage(ImageArrowCircle, this.ClientRectangle);
			#endregion

			#region Effects
			if (this.ImageEffect != null)
			{
				// The effect overlay is prepared on Dirty or when no drawing copy exists. Without
				// rotation the loaded image object itself is used; otherwise a clone is rotated.
				if (this.ImageEffectDraw == null || this.Dirty)
				{
					if (this.ImageEffect != null)
					{
						if (this.mGaugeImageRotate == RotateTypes.Rotate0)
						{
							this.ImageEffectDraw = this.ImageEffect;
						}
						else
						{
							this.ImageEffectDraw = this.ImageEffect.Clone() as Image;
							this.ImageEffectDraw.RotateFlip(RotateTypeToRotateFlipType(this.mGaugeImageRotate));
						}
					}
					else
					{
						this.ImageEffectDraw = null;
					}
				}
			}
			else
			{
				// With no effect image, a Dirty paint drops the drawing copy, so clearing the
				// effect index stops the overlay from showing.
				if (this.ImageEffect == null && this.Dirty)
				{
					this.ImageEffectDraw = null;
				}
			}
			if (this.ImageEffectDraw != null)
				e.Graphics.DrawImage(ImageEffectDraw, this.ClientRectangle);
			#endregion

			// Clearing all flags here marks every layer as current until the next setter or event
			// sets them again.
			this.Dirty = false;
			this.DirtyValue = false;
			this.DirtyAlarm = false;
			base.OnPaint(e);
		}
		#endregion

		#region Paint Methods

		/// <summary>
		/// Paints the arrow circle.
		/// </summary>
		private void PaintArrowCircle()
		{
			// create new image (necessary for discoloring)
			if (this.ImageArrowCircle != null) this.ImageArrowCircle.Dispose();
			// A new transparent bitmap replaces the old one on every call, even for radius 0. The
			// layer is then never null, so OnPaint rebuilds it only on Dirty.
			this.ImageArrowCircle = new Bitmap((int)this.mResolution, (int)this.mResolution);

			if (this.mArrowCircleRadius > 0)
			{
				// get graphics from image (necessary for discoloring)
				Graphics g = Graphics.FromImage(this.ImageArrowCircle);
				#region Draw settings
				switch (this.mDrawingMode)
				{
					case DrawingModes.HighQuality:
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						break;
					case DrawingModes.HighSpeed:
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
						break;
				}
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				#endregion

				// The hub is centred on the scale origin; for example, 50 percent of 250 is 125,
				// and radius 10 gives the square 115..135.
				float CircleXPos = this.mScalePositionPercent.X * this.mResolution / 100;
				float CircleYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

				RectangleF ArrowCircle = new RectangleF(
					CircleXPos - this.mArrowCircleRadius,
					CircleYPos - this.mArrowCircleRadius,
					this.mArrowCircleRadius * 2,
					this.mArrowCircleRadius * 2);

				// Fills with a 45-degree gradient from the circle colour to white, both at the
				// circle alpha, then outlines the circle in the circle colour.
				using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
					new Rectangle((int)(CircleXPos - this.mArrowCircleRadius), (int)(CircleYPos - this.mArrowCircleRadius), (int)(this.mArrowCircleRadius) * 2, (int)(this.mArrowCircleRadius) * 2),
					Color.FromArgb(this.mArrowCircleColorAlpha, this.mArrowCircleColor),
					Color.FromArgb(this.mArrowCircleColorAlpha, Color.White),
					45f))
				{
					g.FillEllipse(brush, ArrowCircle);
				}

				using (Pen pen = new Pen(Color.FromArgb(this.mArrowCircleColorAlpha, this.mArrowCircleColor), 1))
				{
					g.DrawEllipse(pen, ArrowCircle);
				}

				g.Dispose();
			}
		}

		/// <summary>
		/// Draws the low and high limit marks into their own layer. When both limits are disabled,
		/// the layer is removed entirely.
		/// </summary>
		private void PaintAlarmFrontiers()
		{
			if (this.ImageAlarmFrontiers != null) this.ImageAlarmFrontiers.Dispose();
			this.ImageAlarmFrontiers = null;
			if (!this.mAlarmLowEnabled && !this.mAlarmHighEnabled) return;

			this.ImageAlarmFrontiers = new Bitmap((int)this.mResolution, (int)this.mResolution);
			Graphics g = Graphics.FromImage(this.ImageAlarmFrontiers);

			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			double alarmLowFrontier = Double.NaN;
			double alarmHighFrontier = Double.NaN;

			// Each enabled limit is clamped into the helper's range, so a mark beyond the scale
			// sits on the nearer end; a disabled limit stays NaN. An enabled limit that is itself
			// NaN, the default, fails both comparisons and is copied as NaN, so no mark is drawn.
			if (this.mAlarmLowEnabled && this.mAlarmLow < this.AutoScaleItem.Minimum)
				alarmLowFrontier = this.AutoScaleItem.Minimum;
			else if (this.mAlarmLowEnabled && this.mAlarmLow > this.AutoScaleItem.Maximum)
				alarmLowFrontier = this.AutoScaleItem.Maximum;
			else if (this.mAlarmLowEnabled)
				alarmLowFrontier = this.mAlarmLow;

			if (this.mAlarmHighEnabled && this.mAlarmHigh > this.AutoScaleItem.Maximum)
				alarmHighFrontier = this.AutoScaleItem.Maximum;
			else if (this.mAlarmHighEnabled && this.mAlarmHigh < this.AutoScaleItem.Minimum)
				alarmHighFrontier = this.AutoScaleItem.Minimum;
			else if (this.mAlarmHighEnabled)
				alarmHighFrontier = this.mAlarmHigh;


			switch (this.mAlarmFrontiersStyle)
			{
				case AlarmFrontierStyles.Line:
					Pen penAlarmFrontier = null;

					// Line style draws a radial stroke from the frontier radius inward by the
					// frontier height, capped at the radius so it stops at the centre. Radius 110
					// with height 110 runs from the rim to the hub.
					float FrontierXPos = this.mScalePositionPercent.X * this.mResolution / 100;
					float FrontierYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

					if (this.mAlarmFrontiersRadius > 0)
					{
						uint FrontierHeight = this.mAlarmFrontiersHeight;
						if (FrontierHeight > this.mAlarmFrontiersRadius) FrontierHeight = this.mAlarmFrontiersRadius;

						if (!Double.IsNaN(alarmLowFrontier) && this.mAlarmFrontiersWidth > 0)
						{
							// Uses the same value-to-angle mapping as the arrow. x uses sine and y
							// uses minus cosine, so angle 0 points straight up from the origin.
							float LowAlarmFrontierDegrees = (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(alarmLowFrontier - this.AutoScaleItem.Minimum);
							using (Brush LowAlarmFrontierBrush = new SolidBrush(Color.FromArgb(this.mAlarmFrontierColorAlpha, this.mAlarmLowColor)))
							{
								penAlarmFrontier = new Pen(LowAlarmFrontierBrush, (float)this.mAlarmFrontiersWidth);
								penAlarmFrontier.DashStyle = this.mAlarmFrontiersDashStyle;

								g.DrawLine(
									penAlarmFrontier,
									FrontierXPos + (float)(this.mAlarmFrontiersRadius * Math.Sin(this.ScaleStartDegrees + LowAlarmFrontierDegrees * Math.PI / 180)),
									FrontierYPos + -(float)(this.mAlarmFrontiersRadius * Math.Cos(this.ScaleStartDegrees + LowAlarmFrontierDegrees * Math.PI / 180)),
									FrontierXPos + (float)((this.mAlarmFrontiersRadius - FrontierHeight) * Math.Sin(this.ScaleStartDegrees + LowAlarmFrontierDegrees * Math.PI / 180)),
									FrontierYPos + -(float)((this.mAlarmFrontiersRadius - FrontierHeight) * Math.Cos(this.ScaleStartDegrees + LowAlarmFrontierDegrees * Math.PI / 180)));
							}
						}

						if (!Double.IsNaN(alarmHighFrontier) && this.mAlarmFrontiersWidth > 0)
						{
							float HighAlarmFrontierDegrees = (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(alarmHighFrontier - this.AutoScaleItem.Minimum);
							using (Brush HighAlarmFrontierBrush = new SolidBrush(Color.FromArgb(this.mAlarmFrontierColorAlpha, this.mAlarmHighColor)))
							{
								penAlarmFrontier = new Pen(HighAlarmFrontierBrush, (float)this.mAlarmFrontiersWidth);
								penAlarmFrontier.DashStyle = this.mAlarmFrontiersDashStyle;
								g.DrawLine(
									penAlarmFrontier,
									FrontierXPos + (float)(this.mAlarmFrontiersRadius * Math.Sin(this.ScaleStartDegrees + HighAlarmFrontierDegrees * Math.PI / 180)),
									FrontierYPos + -(float)(this.mAlarmFrontiersRadius * Math.Cos(this.ScaleStartDegrees + HighAlarmFrontierDegrees * Math.PI / 180)),
									FrontierXPos + (float)((this.mAlarmFrontiersRadius - FrontierHeight) * Math.Sin(this.ScaleStartDegrees + HighAlarmFrontierDegrees * Math.PI / 180)),
									FrontierYPos + -(float)((this.mAlarmFrontiersRadius - FrontierHeight) * Math.Cos(this.ScaleStartDegrees + HighAlarmFrontierDegrees * Math.PI / 180)));
							}
						}
						if (penAlarmFrontier != null) penAlarmFrontier.Dispose();
					}
					break;
				// Arrow style draws one small triangle per limit through CalculateArrowFrontiers,
				// in the low or high colour.
				case AlarmFrontierStyles.Arrow:
					if (!Double.IsNaN(alarmLowFrontier)) CalculateArrowFrontiers(g, this.mAlarmLowColor, alarmLowFrontier);
					if (!Double.IsNaN(alarmHighFrontier)) CalculateArrowFrontiers(g, this.mAlarmHighColor, alarmHighFrontier);
					break;
			}

			g.Dispose();
		}

		/// <summary>
		/// Draws one triangular limit marker 10 pixels long and 8 degrees wide at the limit's
		/// angle. It is filled in the limit colour at the frontier alpha and outlined in black.
		/// </summary>
		private void CalculateArrowFrontiers(Graphics gr, Color colorAlarmFrontier, double alarmFontier)
		{
			// check fontier-radius
			int ArrowLength = 10;
			int ArrowRadius, ArrowHeight;
			float AlarmFrontierAngel;

			float FrontierXPos = this.mScalePositionPercent.X * this.mResolution / 100;
			float FrontierYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

			ArrowRadius = (int)this.mAlarmFrontiersRadius;
			// Frontier radii below the arrow length are raised to 10, so the triangle never
			// crosses the centre.
			if (ArrowRadius - ArrowLength < 0)
			{
				ArrowRadius = ArrowLength;
			}
			// If the triangle fits inside the scale ring, its base sits on the frontier radius and
			// the tip points outward to radius + 10. Otherwise the base moves out to radius + 10
			// and the tip points inward to the frontier radius. The defaults, 110 + 10 against a
			// scale radius of 110, take the inward branch.
			if (this.mAlarmFrontiersRadius + ArrowLength <= this.mScaleRadius)
			{
				AlarmFrontierAngel = (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(alarmFontier - this.AutoScaleItem.Minimum);
				using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
				{
					// The base corners sit 4 degrees either side of the limit angle, and the tip
					// lies on the limit angle itself.
					graphicsPath.AddLine(
						FrontierXPos + (float)(ArrowRadius * Math.Sin(this.ScaleStartDegrees + (AlarmFrontierAngel + 4) * Math.PI / 180)),
						FrontierYPos + (float)(ArrowRadius * -Math.Cos(this.ScaleStartDegrees + (AlarmFrontierAngel + 4) * Math.PI / 180)),
						FrontierXPos + (float)((ArrowRadius + ArrowLength) * Math.Sin(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)),
						FrontierYPos + (float)((-ArrowRadius - ArrowLength) * Math.Cos(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)));

					graphicsPath.AddLine(
						FrontierXPos + (float)((ArrowRadius + ArrowLength) * Math.Sin(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)),
						FrontierYPos + (float)((-ArrowRadius - ArrowLength) * Math.Cos(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)),
						FrontierXPos + (float)(ArrowRadius * Math.Sin(this.ScaleStartDegrees + (AlarmFrontierAngel - 4) * Math.PI / 180)),
						FrontierYPos + (float)(ArrowRadius * -Math.Cos(this.ScaleStartDegrees + (AlarmFrontierAngel - 4) * Math.PI / 180)));

					graphicsPath.CloseFigure();
					using (Brush brush = new SolidBrush(Color.FromArgb(this.mAlarmFrontierColorAlpha, colorAlarmFrontier)))
					{
						gr.FillPath(brush, graphicsPath);
					}
					using (Pen pen = new Pen(Color.Black, 1))
					{
						gr.DrawPath(pen, graphicsPath);
					}
				}
			}
			else
			{
				AlarmFrontierAngel = (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(alarmFontier - this.AutoScaleItem.Minimum);
				using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
				{
					graphicsPath.AddLine(
						FrontierXPos + (float)((ArrowRadius + ArrowLength) * Math.Sin(this.ScaleStartDegrees + (AlarmFrontierAngel + 4) * Math.PI / 180)),
						FrontierYPos + (float)((-ArrowRadius - ArrowLength) * Math.Cos(this.ScaleStartDegrees + (AlarmFrontierAngel + 4) * Math.PI / 180)),
						FrontierXPos + (float)(ArrowRadius * Math.Sin(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)),
						FrontierYPos + (float)(-ArrowRadius * Math.Cos(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)));

					graphicsPath.AddLine(
						FrontierXPos + (float)(ArrowRadius * Math.Sin(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)),
						FrontierYPos + (float)(-ArrowRadius * Math.Cos(this.ScaleStartDegrees + AlarmFrontierAngel * Math.PI / 180)),
						FrontierXPos + (float)((ArrowRadius + ArrowLength) * Math.Sin(this.ScaleStartDegrees + (AlarmFrontierAngel - 4) * Math.PI / 180)),
						FrontierYPos + (float)((-ArrowRadius - ArrowLength) * Math.Cos(this.ScaleStartDegrees + (AlarmFrontierAngel - 4) * Math.PI / 180)));

					graphicsPath.CloseFigure();
					using (Brush brush = new SolidBrush(Color.FromArgb(this.mAlarmFrontierColorAlpha, colorAlarmFrontier)))
					{
						gr.FillPath(brush, graphicsPath);
					}
					using (Pen pen = new Pen(Color.Black, 1))
					{
						gr.DrawPath(pen, graphicsPath);
					}
				}
			}
		}

		/// <summary>
		/// Builds the coloured alarm ring from the current alarm colour. An Empty colour, meaning
		/// no alarm or the dark blink phase, leaves the layer null.
		/// </summary>
		private void PaintAlarmLayer()
		{
			if (this.ImageAlarm != null) this.ImageAlarm.Dispose();
			this.ImageAlarm = null;
			Color alarmColor = this.GetAlarmColor();
			if (alarmColor.IsEmpty) return;

			this.ImageAlarm = new Bitmap((int)this.mResolution, (int)this.mResolution);
			Graphics g = Graphics.FromImage(this.ImageAlarm);

			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			// Top-left corner of the scale's bounding square; for example, 125 - 110 = 15 for the
			// default radius.
			float ScaleXPos = this.mScalePositionPercent.X * this.mResolution / 100 - this.mScaleRadius;
			float ScaleYPos = this.mScalePositionPercent.Y * this.mResolution / 100 - this.mScaleRadius;
			// An offset of radius - 1 shrinks the inner arc's square to 2 pixels, so the filled
			// shape reaches from the rim almost to the centre, a wedge over the scale angle. A
			// radius of 1 or less draws nothing.
			int Offset = (int)this.mScaleRadius - 1;

			if (Offset > 0)
			{
				#region Path
				using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
				using (System.Drawing.Drawing2D.GraphicsPath graphicsPathSub = new System.Drawing.Drawing2D.GraphicsPath())
				{
					// The shape is built from the outer arc, then the inner arc reversed and
					// appended connected, then closed. It sweeps one degree more than the scale.
					// Arc angles subtract 90 because GDI+ measures from three o'clock, so a start
					// of 240 becomes 150.
					Rectangle Scale = new Rectangle((int)(ScaleXPos + Offset), (int)(ScaleYPos + Offset), 2 * (int)this.mScaleRadius - 2 * Offset, 2 * (int)this.mScaleRadius - 2 * Offset);
					graphicsPath.AddArc(Scale, (float)(this.ScaleStartDegrees * 180 / Math.PI - 90), (float)(this.mScaleAngleDegrees + 1));
					PointF[] List = graphicsPath.PathPoints;
					Point Start = new Point((int)List[List.Length - 1].X, (int)List[List.Length - 1].Y);

					Scale = new Rectangle((int)ScaleXPos, (int)ScaleYPos, 2 * (int)this.mScaleRadius, 2 * (int)this.mScaleRadius);
					graphicsPath.Reset();
					graphicsPath.AddArc(Scale, (float)(this.ScaleStartDegrees * 180 / Math.PI - 90), (float)(this.mScaleAngleDegrees + 1));
					graphicsPath.PathData.Points[graphicsPath.PathPoints.Length - 1].X = (float)Start.X;
					graphicsPath.PathData.Points[graphicsPath.PathPoints.Length - 1].Y = (float)Start.Y;

					Scale = new Rectangle((int)(ScaleXPos + Offset), (int)(ScaleYPos + Offset), 2 * (int)this.mScaleRadius - 2 * Offset, 2 * (int)this.mScaleRadius - 2 * Offset);
					graphicsPathSub.AddArc(Scale, (float)(this.ScaleStartDegrees * 180 / Math.PI - 90), (float)(this.mScaleAngleDegrees + 1));
					graphicsPathSub.Reverse();
					graphicsPath.AddPath(graphicsPathSub, true);

					graphicsPath.CloseFigure();
					#endregion
					#region paint
					// The fill and the thin black outline share the alarm layer alpha.
					using (Brush brush = new SolidBrush(Color.FromArgb(this.mAlarmLayerColorAlpha, alarmColor)))
					{
						g.FillPath(brush, graphicsPath);
					}
					using (Pen pen = new Pen(Color.FromArgb(this.mAlarmLayerColorAlpha, Color.Black), 1))
					{
						g.DrawPath(pen, graphicsPath);
					}
					#endregion
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Draws the needle as a five-point polygon in the arrow colour. It then overlays one half
		/// with a gradient from slate grey at the tip to the arrow colour at the hub.
		/// </summary>
		private void PaintArrow()
		{
			// create new image (necessary for discoloring)
			if (this.ImageArrow != null)
			{
				this.ImageArrow.Dispose();
				this.ImageArrow = null;
			}

			// An out-of-range value leaves no bitmap, so no needle shows.
			if (Single.IsNaN(this.CurrentDrawAngle))
				return;

			this.ImageArrow = new Bitmap((int)this.mResolution, (int)this.mResolution);

			// get graphics from image (necessary for discoloring)
			Graphics g = Graphics.FromImage(this.ImageArrow);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			float ArrowXPos = this.mScalePositionPercent.X * this.mResolution / 100;
			float ArrowYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

			if (this.mArrowVisible && this.mArrowLength > 0)
			{
				// theta is the value angle shifted by -90 degrees, so cosine and sine here match
				// the sine and minus-cosine convention used elsewhere. The two tip points lie 0.02
				// radians apart at the arrow length.
				float theta = GetRadian(this.CurrentDrawAngle - 90) + this.ScaleStartDegrees;
				PointF[] Arrow = new PointF[5];
				Arrow[0].X = ArrowXPos + (float)(this.mArrowLength * Math.Cos(theta));
				Arrow[0].Y = ArrowYPos + (float)(this.mArrowLength * Math.Sin(theta));
				Arrow[4].X = ArrowXPos + (float)(this.mArrowLength * Math.Cos(theta - 0.02));
				Arrow[4].Y = ArrowYPos + (float)(this.mArrowLength * Math.Sin(theta - 0.02));

				theta = GetRadian(this.CurrentDrawAngle + 20 - 90) + this.ScaleStartDegrees;
				// The side corners sit 20 degrees either side of the value angle at 9 percent of
				// the resolution, which is 22.5 pixels at 250. The hub is the rear point.
				Arrow[1].X = (float)((ArrowXPos + this.mResolution * 0.09f * Math.Cos(theta)));
				Arrow[1].Y = (float)(ArrowYPos + this.mResolution * 0.09f * Math.Sin(theta));

				Arrow[2].X = ArrowXPos;
				Arrow[2].Y = ArrowYPos;

				theta = GetRadian(this.CurrentDrawAngle - 20 - 90) + this.ScaleStartDegrees;
				Arrow[3].X = (float)(ArrowXPos + this.mResolution * 0.09f * Math.Cos(theta));
				Arrow[3].Y = (float)(ArrowYPos + this.mResolution * 0.09f * Math.Sin(theta));

				using (Brush brush = new SolidBrush(Color.FromArgb(this.mArrowColorAlpha, this.mArrowColor)))
				{
					g.FillPolygon(brush, Arrow);
				}

				PointF[] Arrow2 = new PointF[3];
				theta = GetRadian(this.CurrentDrawAngle - 90) + this.ScaleStartDegrees;
				Arrow2[0].X = (float)(ArrowXPos + this.mArrowLength * Math.Cos(theta));
				Arrow2[0].Y = (float)(ArrowYPos + this.mArrowLength * Math.Sin(theta));

				theta = GetRadian(this.CurrentDrawAngle + 20 - 90) + this.ScaleStartDegrees;
				Arrow2[1].X = (float)((ArrowXPos + this.mResolution * 0.09f * Math.Cos(theta)));
				Arrow2[1].Y = (float)(ArrowYPos + this.mResolution * 0.09f * Math.Sin(theta));

				Arrow2[2].X = ArrowXPos;
				Arrow2[2].Y = ArrowYPos;

				// The gradient runs from the tip to the hub and fills only the triangle on one
				// side of the needle axis, shading that half.
				using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(Arrow2[0], Arrow2[2],
					Color.FromArgb(this.mArrowColorAlpha, Color.SlateGray),
					Color.FromArgb(this.mArrowColorAlpha, this.mArrowColor)))
					g.FillPolygon(brush, Arrow2);
			}
			g.Dispose();
		}

		/// <summary>
		/// Draws the line arrow from the origin outward for ArrowLength along the value angle. A
		/// hidden arrow, a zero width or a zero length leaves an empty bitmap; a NaN angle leaves
		/// none.
		/// </summary>
		private void PaintArrowsLine()
		{
			// create new image (necessary for discoloring)
			if (this.ImageArrowLine != null)
			{
				this.ImageArrowLine.Dispose();
				this.ImageArrowLine = null;
			}

			if (Single.IsNaN(this.CurrentDrawAngle))
				return;

			this.ImageArrowLine = new Bitmap((int)this.mResolution, (int)this.mResolution);

			// get graphics from image (necessary for discoloring)
			Graphics g = Graphics.FromImage(this.ImageArrowLine);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			float ArrowXPos = this.mScalePositionPercent.X * this.mResolution / 100;
			float ArrowYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

			if (this.mArrowVisible && this.mArrowLineWidth > 0 && this.mArrowLength > 0)
			{
				using (Brush brush = new SolidBrush(Color.FromArgb(this.mArrowColorAlpha, this.mArrowColor)))
				{
					Pen pen = new Pen(brush, (float)this.mArrowLineWidth);
					pen.DashStyle = this.mArrowDashStyle;
					// With start 240, angle 0 and length 90, the end point is 125 + 90 * sin(240°)
					// ≈ 47 across and 125 + 45 = 170 down, at the lower left.
					g.DrawLine(
						pen,
						ArrowXPos,
						ArrowYPos,
						(float)(ArrowXPos + this.mArrowLength * Math.Sin(this.ScaleStartDegrees + this.CurrentDrawAngle * Math.PI / 180)),
						(float)(ArrowYPos - this.mArrowLength * Math.Cos(this.ScaleStartDegrees + this.CurrentDrawAngle * Math.PI / 180)));
					if (pen != null) pen.Dispose();
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Draws the value bar. The scale angle is divided into ValueFollowSegmentsCount equal ring
		/// pieces, and every piece whose start lies below the current value angle is filled with
		/// the colour BitmapSegments holds for its index.
		/// </summary>
		private void PaintValueFollowSegments()
		{
			// A hidden, null or empty collection removes the layer.
			if (!this.mValueFollowSegmentsVisible || this.mValueFollowSegments == null || this.mValueFollowSegments.Count == 0)
			{
				// value follow segments is disabled or value follow is null or empty
				this.ImageValueFollowSegments = null;
				return;
			}

			// Re-sorts when the sorted copy is missing or empty, or when the radius is below 1.
			if (this.cValueFollowSegmentsSorted == null || this.cValueFollowSegmentsSorted.Count == 0 || !this.mValueFollowSegmentsVisible || this.mValueFollowSegmentsRadius < 1)
				this.SortCollection();

			// create new image (necessary for discoloring)
			if (this.ImageValueFollowSegments != null)
			{
				this.ImageValueFollowSegments.Dispose();
				this.ImageValueFollowSegments = null;
			}
			if (Single.IsNaN(this.CurrentDrawAngle))
				return;
			this.ImageValueFollowSegments = new Bitmap((int)this.mResolution, (int)this.mResolution);

			// get graphics from image (necessary for discoloring)
			Graphics g = Graphics.FromImage(this.ImageValueFollowSegments);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			// declarations
			int RadiusWidth;
			float SegmentXPos, SegmentYPos;
			float CurDegrees;
			float MaxGap, GapLength;
			uint Gap;
			Rectangle Segment;
			PointF[] List;
			Point Start;
			Drawing2D.GraphicsPath graphicsPath, graphicsPathSub;
			// start
			#region Preparation of interval coloring
			RadiusWidth = (int)this.mValueFollowSegmentsRadiusWidth;
			// The ring thickness is capped at radius - 1. A thickness of 0 after capping returns
			// with an empty bitmap.
			if (RadiusWidth >= this.mValueFollowSegmentsRadius)
			{
				RadiusWidth = (int)this.mValueFollowSegmentsRadius - 1;
			}
			if (RadiusWidth <= 0)
			{
				return;
			}
			SegmentXPos = this.mScalePositionPercent.X * this.mResolution / 100 - this.mValueFollowSegmentsRadius;
			SegmentYPos = this.mScalePositionPercent.Y * this.mResolution / 100 - this.mValueFollowSegmentsRadius;
			// MaxGap is the arc length of one segment and GapLength the arc taken by the gaps at
			// both ends. With the defaults (radius 60, span 240, 30 segments) they are about 8.38
			// and 2.09 pixels, so the gap of 1 degree is kept. If the gaps would fill the whole
			// segment, the gap is dropped.
			MaxGap = (float)((Math.PI * 2 * (this.mValueFollowSegmentsRadius / 360.0)) * this.mScaleAngleDegrees / this.mValueFollowSegmentsCount);
			GapLength = (float)((Math.PI * 2 * (this.mValueFollowSegmentsRadius / 360.0)) * (this.mValueFollowSegmentsGap * 2));
			Gap = this.mValueFollowSegmentsGap;
			if (MaxGap <= GapLength)
			{
				Gap = 0;
			}
			this.mValueFollowSegmentsGap = Gap;
			Segment = new Rectangle();
			List = null;
			Start = new Point(0, 0);
			graphicsPath = new Drawing2D.GraphicsPath();
			graphicsPathSub = new Drawing2D.GraphicsPath();
			// Each segment spans span / count degrees; for example, 240 / 30 = 8.
			CurDegrees = (float)this.mScaleAngleDegrees / (float)this.mValueFollowSegmentsCount;
			#endregion

			#region coloring
			int iSmallIntervals = 0;
			byte btAlpha = 0;

			// DrawIterval coloring
			this.PaintColorImage();

			// Segments start at 1, 9, 17 ... degrees and are drawn while the start is below the
			// value angle. A value angle of 60 draws starts 1 through 57, eight segments, each
			// sweeping 8 - 2 * gap degrees.
			for (float Angle = 1; Angle < this.CurrentDrawAngle; Angle = Angle + CurDegrees)
			{
				graphicsPath.Dispose();
				graphicsPathSub.Dispose();
				graphicsPath = new Drawing2D.GraphicsPath();
				graphicsPathSub = new Drawing2D.GraphicsPath();
				Segment = new Rectangle(
					System.Convert.ToInt32(SegmentXPos + RadiusWidth),
					System.Convert.ToInt32(SegmentYPos + RadiusWidth),
					2 * (int)this.mValueFollowSegmentsRadius - 2 * RadiusWidth,
					2 * (int)this.mValueFollowSegmentsRadius - 2 * RadiusWidth
					);
				// Uses the same outer-arc, reversed-inner-arc ring construction as the alarm
				// layer, shifted by the segment start plus the gap.
				graphicsPath.AddArc(Segment, (float)(this.ScaleStartDegrees * 180 / Math.PI - 90 + Angle + Gap), CurDegrees - (2 * Gap));

				List = graphicsPath.PathPoints;
				Start = new Point((int)List[List.Length - 1].X, (int)List[List.Length - 1].Y);

				Segment = new Rectangle((int)SegmentXPos, (int)SegmentYPos, 2 * (int)this.mValueFollowSegmentsRadius, 2 * (int)this.mValueFollowSegmentsRadius);
				graphicsPath.Dispose();
				graphicsPath = new Drawing2D.GraphicsPath();
				graphicsPath.AddArc(Segment, (float)(this.ScaleStartDegrees * 180 / Math.PI - 90 + Angle + Gap), CurDegrees - (2 * Gap));
				graphicsPath.PathData.Points[graphicsPath.PathPoints.Length - 1].X = (float)Start.X;
				graphicsPath.PathData.Points[graphicsPath.PathPoints.Length - 1].Y = (float)Start.Y;

				Segment = new Rectangle((int)(SegmentXPos + RadiusWidth), (int)(SegmentYPos + RadiusWidth), 2 * (int)this.mValueFollowSegmentsRadius - 2 * RadiusWidth, 2 * (int)this.mValueFollowSegmentsRadius - 2 * RadiusWidth);
				graphicsPathSub.AddArc(Segment, (float)(this.ScaleStartDegrees * 180 / Math.PI - 90 + Angle + Gap), CurDegrees - (2 * Gap));
				graphicsPathSub.Reverse();
				graphicsPath.AddPath(graphicsPathSub, true);

				// end
				graphicsPath.CloseFigure();

				// set color of segment
				Color color = this.BitmapSegments.GetPixel(iSmallIntervals, 1);

				// Walking from the last sorted entry down, the alpha ends as that of the smallest
				// end value above the segment index; with ends 10 and 20, segment 12 uses the
				// second entry's alpha. If no end is above the index, the alpha of the previous
				// segment is kept, which is 0 for the first.
				for (int i = this.cValueFollowSegmentsSorted.Count - 1; i >= 0; i--)
				{
					if (iSmallIntervals < this.cValueFollowSegmentsSorted[i].EndFollowSegment)
					{
						btAlpha = this.cValueFollowSegmentsSorted[i].FillColorAlpha;
					}
				}

				// set brush of segment
				using (Brush brush = new SolidBrush(Color.FromArgb(btAlpha, color)))
				{
					g.FillPath(brush, graphicsPath);
				}
				// set border of segment
				if (this.mValueFollowSegmentsBorderWidth > 0)
				{
					// set pen of segment
					using (Pen pen = new Pen(Color.FromArgb(btAlpha, this.mValueFollowSegmentsBorderColor), this.mValueFollowSegmentsBorderWidth))
					{
						g.DrawPath(pen, graphicsPath);
					}
				}

				// The segment index advances with each drawn segment and selects both the strip
				// pixel and the alpha entry.
				iSmallIntervals = iSmallIntervals + 1;
			}

			// end
			if (graphicsPath != null)
				graphicsPath.Dispose();
			if (graphicsPathSub != null)
				graphicsPathSub.Dispose();
			g.Dispose();
			#endregion
		}

		/// <summary>
		/// Copies the background resource into the square layer, rotated by the chosen quarter turn
		/// on a disposable clone. With no image, the layer stays fully transparent.
		/// </summary>
		private void PaintBackground()
		{
			if (this.ImageBackgroundDraw != null)
			{
				this.ImageBackgroundDraw.Dispose();
			}
			this.ImageBackgroundDraw = new Bitmap((int)this.mResolution, (int)this.mResolution);

			Graphics g = Graphics.FromImage(this.ImageBackgroundDraw);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			if (this.ImageBackground != null)
			{
				if (this.mGaugeImageRotate == RotateTypes.Rotate0)
				{
					g.DrawImage(this.ImageBackground, 0, 0, this.mResolution, this.mResolution);
				}
				else
				{
					using (var cloned = this.ImageBackground.Clone() as Image)
					{
						cloned.RotateFlip(RotateTypeToRotateFlipType(this.mGaugeImageRotate));
						g.DrawImage(cloned, 0, 0, this.mResolution, this.mResolution);
					}
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Draws each visible colour band as a ring sector between its start and end values, all
		/// into one layer.
		/// </summary>
		private void PaintColorSegments()
		{
			if (!this.mScaleColorSegmentsVisible || this.mScaleColorSegments == null || this.mScaleColorSegments.Count == 0)
			{
				// color segments is disabled or color segments is null or empty
				this.ImageColorSegments = null;
				return;
			}

			#region preparations
			// create new image (necessary for discoloring)
			if (this.ImageColorSegments != null)
			{
				this.ImageColorSegments.Dispose();
			}
			this.ImageColorSegments = new Bitmap((int)this.mResolution, (int)this.mResolution);

			// get graphics from image (necessary for discoloring)
			Graphics g = Graphics.FromImage(this.ImageColorSegments);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			// declarations
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = null, graphicsPathSub = null;
			float offsetStart, offsetEnd, ScaleXPos, ScaleYPos, outerPosition, widthReduction;
			Rectangle Scale;
			PointF[] List;
			Point Start;
			#endregion

			// start
			ScaleXPos = this.mScalePositionPercent.X * this.mResolution / 100;
			ScaleYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

			for (int i = 0; i < this.mScaleColorSegments.Count; i++)
			{
				if (this.mScaleColorSegments[i].Visible)
				{
					// Maps values to angles; with a range of 0..100 and a span of 240, a band from
					// 70 to 100 gives 168 to 240 degrees. The angles are then clamped into
					// 0..span, and bands that end up empty or inverted are skipped.
					offsetStart = (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * this.mScaleColorSegments[i].ValueStart + ((float)this.mScaleAngleDegrees) / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(-this.AutoScaleItem.Minimum);
					offsetEnd = ((float)this.mScaleAngleDegrees) / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * this.mScaleColorSegments[i].ValueEnd + (float)this.mScaleAngleDegrees / (float)(this.AutoScaleItem.Maximum - this.AutoScaleItem.Minimum) * (float)(-this.AutoScaleItem.Minimum);
					if (offsetEnd > mScaleAngleDegrees) offsetEnd = mScaleAngleDegrees;
					if (offsetStart < 0) offsetStart = 0;

					if (offsetStart < offsetEnd)
					{
						#region preparation (segment-diameter and color)
						// Bands with OuterPosition 0 are not drawn. The inner radius is
						// OuterPosition - Width when Width is smaller, else 1; an outer position
						// of 100 with width 10 gives a ring from 90 to 100.
						if (this.mScaleColorSegments[i].OuterPosition != 0)
						{
							outerPosition = (float)this.mScaleColorSegments[i].OuterPosition;
							{
								widthReduction = 1;

								if (this.mScaleColorSegments[i].Width < this.mScaleColorSegments[i].OuterPosition)
								{
									widthReduction = (float)(this.mScaleColorSegments[i].OuterPosition - this.mScaleColorSegments[i].Width);
								}
							}
							// Bands are drawn only while the origin lies farther from the left and
							// top edges than the inner radius.
							if ((ScaleXPos - widthReduction) > 0 && (ScaleYPos - widthReduction) > 0)
							{
								#region DrawSegmentXYPositon
								Scale = new Rectangle((int)(ScaleXPos - outerPosition), (int)(ScaleYPos - outerPosition), (int)(2 * outerPosition), (int)(2 * outerPosition));
								if (graphicsPath != null) graphicsPath.Dispose();
								if (graphicsPathSub != null) graphicsPathSub.Dispose();
								graphicsPath = new Drawing2D.GraphicsPath();
								graphicsPathSub = new Drawing2D.GraphicsPath();
								graphicsPath.AddArc(Scale, (float)(this.ScaleStartDegrees * 180 / Math.PI + offsetStart - 90), offsetEnd - offsetStart);

								List = graphicsPath.PathPoints;
								Start = new Point((int)List[List.Length - 1].X, (int)List[List.Length - 1].Y);

								Scale = new Rectangle((int)(ScaleXPos - widthReduction), (int)(ScaleYPos - widthReduction), (int)(2 * widthReduction), (int)(2 * widthReduction));
								graphicsPath.Dispose();
								graphicsPath = new Drawing2D.GraphicsPath();
								graphicsPath.AddArc(Scale, (float)(this.ScaleStartDegrees * 180 / Math.PI + offsetStart - 90), offsetEnd - offsetStart);
								graphicsPath.PathData.Points[graphicsPath.PathPoints.Length - 1].X = (float)Start.X;
								graphicsPath.PathData.Points[graphicsPath.PathPoints.Length - 1].Y = (float)Start.Y;

								Scale = new Rectangle((int)(ScaleXPos - outerPosition), (int)(ScaleYPos - outerPosition), (int)(2 * outerPosition), (int)(2 * outerPosition));
								graphicsPathSub.AddArc(Scale, (float)(this.ScaleStartDegrees * 180 / Math.PI + offsetStart - 90), offsetEnd - offsetStart);
								graphicsPathSub.Reverse();
								graphicsPath.AddPath(graphicsPathSub, true);

								graphicsPath.CloseFigure();
								#endregion
								#region DrawSegmentImage
								using (Brush brush = new SolidBrush(Color.FromArgb(this.mScaleColorSegments[i].ColorAlpha, this.mScaleColorSegments[i].Color)))
								{
									g.FillPath(brush, graphicsPath);
								}
								#endregion
							}
						}
						#endregion
					}
				}
			}
			#region End
			if (graphicsPath != null)
				graphicsPath.Dispose();
			if (graphicsPathSub != null)
				graphicsPathSub.Dispose();
			g.Dispose();
			#endregion
		}

		/// <summary>
		/// Draws the ticks and labels for each interval AutoScaleItem reports. Each has a major
		/// tick 10 pixels long, a halfway tick of 5 and ten minor ticks of 3, all reaching inward
		/// from the scale radius, with labels centred 30 pixels inside.
		/// </summary>
		private void PaintScale()
		{
			// create new image (necessary for discoloring)
			if (this.ImageScale != null)
			{
				this.ImageScale.Dispose();
			}
			this.ImageScale = new Bitmap((int)this.mResolution, (int)this.mResolution);

			// get graphics from image (necessary for discoloring)
			Graphics g = Graphics.FromImage(this.ImageScale);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			// declarations
			float ScaleXPos = this.mScalePositionPercent.X * this.mResolution / 100;
			float ScaleYPos = this.mScalePositionPercent.Y * this.mResolution / 100;

			// The label font size has a floor of 5 points.
			float fontSize = mScaleDescriptionFont.Size;
			if (fontSize < 5) fontSize = 5;

			// start
			if (this.mScaleInterval > 0 || this.mAutoScale)
			{
				// A new label font is built on each call from the description font's family and
				// style at the clamped size.
				this.DrawFont = new Font(this.mScaleDescriptionFont.FontFamily, fontSize, this.mScaleDescriptionFont.Style);
				{
					SizeF size;
					// Boundary indices run 0..IntervalCount inclusive, one major tick and label
					// each. Ticks for the space after a boundary stop at IntervalCount - 1, so the
					// last boundary gets only its major tick and label.
					for (int i = 0; i <= this.AutoScaleItem.IntervalCount; i++)
					{
						float IntervalDegrees = (float)this.AutoScaleItem.GetDrawingInterval(i);
						float StepDegrees, StepDegProp, StepDegSubProp;
						// The halfway step is interval 1's drawing angle halved, and the minor
						// step is the first interval's width over 10. Both come from the first
						// interval; the last interval uses its own width instead.
						StepDegrees = (float)this.AutoScaleItem.GetDrawingInterval(1) / 2;
						StepDegProp = (float)(this.AutoScaleItem.GetDrawingInterval(1) - this.AutoScaleItem.GetDrawingInterval(0)) / 10;

						// Draw Line
						if (this.mScaleRadius > 10)
						{
							using (Brush Brush_Scale = new SolidBrush(this.mScaleIntervalColor))
							using (Pen pen = new Pen(Brush_Scale, 3))
							{
								g.DrawLine(
									pen,
									ScaleXPos + (float)(this.mScaleRadius * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees) * Math.PI / 180)),
									ScaleYPos + (float)(-this.mScaleRadius * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees) * Math.PI / 180)),
									ScaleXPos + (float)((this.mScaleRadius - 10) * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees) * Math.PI / 180)),
									ScaleYPos + (float)(-(this.mScaleRadius - 10) * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees) * Math.PI / 180)));
							}
						}

						// Step Line
						if (i < this.AutoScaleItem.IntervalCount - 1 && this.mScaleRadius > 5)
						{
							using (Brush brush = new SolidBrush(this.mScaleIntervalColor))
							using (Pen pen = new Pen(brush, 2))
							{
								g.DrawLine(pen,
									ScaleXPos + (float)(this.mScaleRadius * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)),
									ScaleYPos + (float)(-this.mScaleRadius * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)),
									ScaleXPos + (float)((this.mScaleRadius - 5) * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)),
									ScaleYPos + (float)(-(this.mScaleRadius - 5) * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)));
							}
						}
						else if (i < this.AutoScaleItem.IntervalCount && this.mScaleRadius > 5)
						{
							StepDegrees = ((float)(this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount)) - (float)(this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount - 1))) / 2;
							using (Brush brush = new SolidBrush(this.mScaleIntervalColor))
							using (Pen pen = new Pen(brush, 2))
							{
								g.DrawLine(pen,
									ScaleXPos + (float)(this.mScaleRadius * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)),
									ScaleYPos + (float)(-this.mScaleRadius * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)),
									ScaleXPos + (float)((this.mScaleRadius - 5) * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)),
									ScaleYPos + (float)(-(this.mScaleRadius - 5) * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + StepDegrees) * Math.PI / 180)));
							}
						}

						// Step line prop
						if (i < this.AutoScaleItem.IntervalCount - 1 && this.mScaleRadius > 5)
						{
							using (Brush brush = new SolidBrush(this.mScaleIntervalColor))
							{
								for (int x = 0; x < 10; x++)
								{
									g.DrawLine(new Pen(brush, 2), ScaleXPos + (float)(this.mScaleRadius * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + (StepDegProp * x)) * Math.PI / 180)),
											ScaleYPos + (float)(-this.mScaleRadius * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + (StepDegProp * x)) * Math.PI / 180)),
											ScaleXPos + (float)((this.mScaleRadius - 3) * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + (StepDegProp * x)) * Math.PI / 180)),
											ScaleYPos + (float)(-(this.mScaleRadius - 3) * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + (StepDegProp * x)) * Math.PI / 180)));
								}
							}
						}
						else if (i < this.AutoScaleItem.IntervalCount && this.mScaleRadius > 5)
						{
							StepDegSubProp = ((float)(this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount)) - (float)(this.AutoScaleItem.GetDrawingInterval(this.AutoScaleItem.IntervalCount - 1))) / 10;
							using (Brush brush = new SolidBrush(this.mScaleIntervalColor))
							{
								for (int x = 0; x < 10; x++)
								{
									g.DrawLine(new Pen(brush, 2), ScaleXPos + (float)(this.mScaleRadius * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + (StepDegSubProp * x)) * Math.PI / 180)),
											ScaleYPos + (float)(-this.mScaleRadius * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + (StepDegSubProp * x)) * Math.PI / 180)),
											ScaleXPos + (float)((this.mScaleRadius - 3) * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees + (StepDegSubProp * x)) * Math.PI / 180)),
											ScaleYPos + (float)(-(this.mScaleRadius - 3) * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees + (StepDegSubProp * x)) * Math.PI / 180)));
								}
							}
						}

						// Draw Text
						if (this.mScaleDescriptionVisible)
						{
							// The label is the helper's interval value formatted with its decimal
							// places, plus a space and ScaleUnit. The measured size leaves out the
							// unit, so centring is based on the number alone.
							double Value = this.AutoScaleItem.GetInterval(i);
							string Text = StringConversion.ToDecimal(Value, this.AutoScaleItem.DecimalPlaces);
							size = g.MeasureString(Text, this.DrawFont);
							using (Brush brush = new SolidBrush(this.mScaleDescriptionColor))
								g.DrawString(Text + " " + this.mScaleUnit,
									this.DrawFont,
									brush,
									ScaleXPos + (float)(((this.mScaleRadius - 30) * Math.Sin(this.ScaleStartDegrees + (IntervalDegrees) * Math.PI / 180)) - (size.Width / 2)),
									ScaleYPos + (float)((-(this.mScaleRadius - 30) * Math.Cos(this.ScaleStartDegrees + (IntervalDegrees) * Math.PI / 180)) - (size.Height / 2)));
						}
					}
				}
			}
			#region End
			g.Dispose();
			#endregion
		}

		/// <summary>
		/// Renders the sorted follow segments into a strip one pixel per segment and two pixels
		/// high. Each entry fills from the previous end to its own end with a horizontal gradient
		/// between its two colours, and any rest is filled with the last entry's second colour.
		/// </summary>
		private void PaintColorImage()
		{
			#region color image creation
			if (this.cValueFollowSegmentsSorted != null)
			{
				// get graphics from image (necessary for discoloring)
				if (this.BitmapSegments != null) this.BitmapSegments.Dispose();
				this.BitmapSegments = new Bitmap((int)this.mValueFollowSegmentsCount, 2);
				Graphics g = Graphics.FromImage(this.BitmapSegments);
				#region Draw settings
				switch (this.mDrawingMode)
				{
					case DrawingModes.HighQuality:
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						break;
					case DrawingModes.HighSpeed:
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
						break;
				}
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				#endregion

				// declarations
				uint m_uiStart = 0, m_uiWidth = 0;
				// start
				for (int i = 0; i < this.cValueFollowSegmentsSorted.Count; i++)
				{
					// An end beyond the segment count stops the strip there. The copy is sorted,
					// so every later entry would overrun as well.
					if (this.cValueFollowSegmentsSorted[i].EndFollowSegment > this.mValueFollowSegmentsCount)
					{
						break;
					}

					if (i == 0)
					{
						m_uiWidth = this.cValueFollowSegmentsSorted[i].EndFollowSegment;
					}
					else
					{
						m_uiWidth = this.cValueFollowSegmentsSorted[i].EndFollowSegment - this.cValueFollowSegmentsSorted[i - 1].EndFollowSegment;
					}

					if (m_uiWidth > 0)
					{
						// set brush of segment
						using (Brush brush = new Drawing2D.LinearGradientBrush(
							new Rectangle((int)m_uiStart, 0, (int)m_uiWidth, 2),
							this.cValueFollowSegmentsSorted[i].FillColor1,
							this.cValueFollowSegmentsSorted[i].FillColor2,
							Drawing2D.LinearGradientMode.Horizontal))
							g.FillRectangle(brush, m_uiStart, 0, m_uiWidth, 2);
					}

					m_uiStart = m_uiStart + m_uiWidth;
				}

				// With 30 segments and ends 10 and 20, pixels 0..9 and 10..19 are gradients. The
				// fill then starts one pixel early at 19 with width 11, reaching pixel 29.
				if (m_uiStart < this.mValueFollowSegmentsCount)
				{
					using (Brush brush = new SolidBrush(cValueFollowSegmentsSorted[this.cValueFollowSegmentsSorted.Count - 1].FillColor2))
						g.FillRectangle(brush, m_uiStart - 1, 0, this.mValueFollowSegmentsCount - m_uiStart + 1, 2);
				}

				// end
				g.Dispose();
			}
			#endregion
		}

		/// <summary>
		/// Draws the value, channel name and unit into a bitmap of the control's own size, so the
		/// text is not stretched like the square layers.
		/// </summary>
		private void PaintInfoTexts()
		{
			// create new image (necessary for discoloring)
			if (!this.mValueTextVisible && !this.mChannelNameVisible && !this.mChannelUnitVisible)
			{
				// text is disabled
				this.ImageInfoText = null;
				return;
			}
			else if (this.Width <= 0 || this.Height <= 0)
			{
				this.ImageInfoText = null;
				return;
			}

			if (this.ImageInfoText != null)
			{
				this.ImageInfoText.Dispose();
			}
			// The text layer is the only one sized to the control instead of Resolution, which is
			// why resizing sets the dirty flags.
			this.ImageInfoText = new Bitmap(this.Width, this.Height);

			// get graphics from image (necessary for discoloring)
			Graphics g = Graphics.FromImage(this.ImageInfoText);
			#region Draw settings
			switch (this.mDrawingMode)
			{
				case DrawingModes.HighQuality:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					break;
				case DrawingModes.HighSpeed:
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					break;
			}
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			#endregion

			if (this.mValueTextVisible)
			{
				// The value uses ScaleDecimalPlaces even when autoscaling picks other decimals for
				// the scale labels.
				string valueText = StringConversion.ToDecimal(this.mValue, (int)this.mScaleDecimalPlaces);
				this.CreateInfoText(g, valueText, this.mValueTextFont, this.mValueTextPositionPercent);
			}

			if (this.mChannelNameVisible)
			{
				this.CreateInfoText(g, this.mChannelName, this.mChannelNameFont, this.mChannelNamePositionPercent);
			}

			if (mChannelUnitVisible)
			{
				this.CreateInfoText(g, this.mChannelUnit, this.mChannelUnitFont, this.mChannelUnitPositionPercent);
			}

			g.Dispose();
		}

		/// <summary>
		/// Places text by percent of the room left after its own size, and draws it in ForeColor.
		/// With width 150, text 30 wide and X at 50, the left edge is at 60, centring the text on
		/// 75.
		/// </summary>
		private void CreateInfoText(Graphics gr, string value, Font font, Point location)
		{
			if (gr == null)
				return;

			SizeF textSizeValue = gr.MeasureString(value, font);
			SizeF area = new SizeF(this.Width - textSizeValue.Width, this.Height - textSizeValue.Height);
			PointF textPos = new PointF(location.X / 100.0f * area.Width, location.Y / 100.0f * area.Height);

			using (Brush brush = new SolidBrush(this.ForeColor))
				gr.DrawString(value, font, brush, textPos);
		}

		/// <summary>
		/// Converts degrees to radians; 90 gives about 1.571.
		/// </summary>
		private static float GetRadian(float theta)
		{
			return theta * (float)Math.PI / 180;
		}

		/// <summary>
		/// Maps the four quarter-turn settings to GDI+ rotations without flipping. Any other value
		/// throws NotSupportedException.
		/// </summary>
		private static RotateFlipType RotateTypeToRotateFlipType(RotateTypes rotateType)
		{
			if (rotateType == RotateTypes.Rotate0)
				return RotateFlipType.RotateNoneFlipNone;

			if (rotateType == RotateTypes.Rotate90)
				return RotateFlipType.Rotate90FlipNone;

			if (rotateType == RotateTypes.Rotate180)
				return RotateFlipType.Rotate180FlipNone;

			if (rotateType == RotateTypes.Rotate270)
				return RotateFlipType.Rotate270FlipNone;

			throw new NotSupportedException("Unknown enum value " + rotateType.ToString());
		}

		/// <summary>
		/// Returns Empty when no alarm is running or during the dark half of blinking, and
		/// PaintAlarmLayer then draws no ring. Otherwise it returns the high or low colour, chosen
		/// by the last SetAlarm.
		/// </summary>
		private Color GetAlarmColor()
		{
			if (!this.AlarmRunning)
				return Color.Empty;
			else if (this.mAlarmBlinking && !this.BlinkState) // if color-off while flashing
				return Color.Empty;
			else if (this.IsAlarmHigh)
				return this.mAlarmHighColor;
			else
				return this.mAlarmLowColor;
		}

		/// <summary>
		/// The high limit is checked first and wins when both apply. NaN limits or values fail both
		/// comparisons and stop the alarm. Each call goes through StartAlarm again, so AlarmCalling
		/// fires on every Value change beyond a limit, not only when a limit is first crossed.
		/// </summary>
		private void SetAlarm(bool sendEvent)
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
			{
				this.StopAlarm();
			}
		}

		/// <summary>
		/// Blinking alarms are registered with FlashGenerator and steady ones are removed from it.
		/// Either way DirtyAlarm rebuilds the ring on the next paint.
		/// </summary>
		private void StartAlarm()
		{
			if (this.AlarmRunning && this.mAlarmBlinking)
				NORREFEN.FlashGenerator.Start(this, 0);
			else
				NORREFEN.FlashGenerator.Stop(this);

			DirtyAlarm = true;
			this.Invalidate();
		}

		/// <summary>
		/// Resets the blink phase to false, so a later blinking alarm starts in its dark phase
		/// until FlashGenerator signals.
		/// </summary>
		private void StopAlarm()
		{
			NORREFEN.FlashGenerator.Stop(this);
			this.BlinkState = false;
			this.AlarmRunning = false;
			DirtyAlarm = true;
			this.Invalidate();
		}

		/// <summary>
		/// Opens the wizard on this gauge. On OK, the properties captured from the wizard's gauge
		/// are applied to this control and to every other Gauge selected in the designer, inside
		/// one designer transaction.
		/// </summary>
		public void ShowWizard()
		{
			// No wizard opens for a read-only designer or while InWizard is set.
			if (this.Designer != null && this.Designer.ReadOnly)
				return;

			if (this.mInWizard)
				return;

			using (var dlg = new GaugeWizard(this))
			{
				if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return;

				// Without a result gauge there is nothing to copy, so nothing is changed.
				if (dlg.Gauge == null)
					return;

				System.ComponentModel.Design.DesignerTransaction transaction = null;
				if (this.Designer != null)
				{
					transaction = this.Designer.CreateTransaction("Gauge Wizard");
				}
				// The store captures the wizard gauge's properties once and then applies them to
				// each target through the ordinary setters, so dirty flags and change events fire
				// as usual.
				var store = new System.Windows.Forms.ControlPropertyStore();
				store.Store(dlg.Gauge);
				store.SetProperties(this);

				if (this.Designer != null)
				{
					foreach (Control c in this.Designer.SelectedControls)
					{
						if ((c is Gauge) && (c != this))
							store.SetProperties(c);
					}
				}

				// Committing after all targets are set keeps every copied change in the one
				// transaction.
				if (transaction != null)
				{
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// FlashGenerator callback: it stores the phase and marks the ring for rebuilding, and
		/// GetAlarmColor then shows or hides the ring by this phase.
		/// </summary>
		void NORREFEN.IStateFlashing.SetFlashSignal(bool state)
		{
			this.BlinkState = state;
			this.DirtyAlarm = true;
			this.Invalidate();
		}

		/// <summary>
		/// Empty: the gauge keeps no state to reset when flashing ends.
		/// </summary>
		void NORREFEN.IStateFlashing.Finished()
		{
		}
		#endregion
	}
}
