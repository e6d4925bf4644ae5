using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// A y-channel of the <see cref="Oscilloscope" />: its look, its axis range and alarm limits,
    /// and the values it has cached. Colours are kept as ARGB numbers so that a channel goes
    /// through binary serialization (control cloning) without WPF objects.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ChannelTypeConverter))]
    public class Channel
    {
        private string mName = "Channel";
        private string mUnit = string.Empty;
        private double mNameFontSize = 11.0;
        private double mUnitFontSize = 9.0;
        private int mDecimalPlaces = 3;
        private bool mEllipseVisible;
        private double mEllipseSize = 6.0;
        private uint mEllipseFill = 0xFFFFA500;
        private uint mEllipseStroke = 0xFF000000;
        private double mEllipseStrokeThickness = 1.0;
        private bool mEnabled = true;
        private uint mScaleBrush = 0xFF000000;
        private double mLineThickness = 1.0;
        private double mMinimum;
        private double mMaximum = 100.0;
        private uint mAlarmColor = 0xFFFF0000;
        private double mAlarmLow = double.NaN;
        private bool mAlarmLowEnabled;
        private double mAlarmHigh = double.NaN;
        private bool mAlarmHighEnabled;
        private double mOpacity = 1.0;
        private int mAxisIndex;
        private bool mAlarm;

        [NonSerialized]
        private Brush mAlarmBrush;

        [NonSerialized]
        private List<Point> mValues;

        public string Name { get { return mName; } set { mName = value; } }

        public string Unit { get { return mUnit; } set { mUnit = value; } }

        public double NameFontSize { get { return mNameFontSize; } set { mNameFontSize = value; } }

        public double UnitFontSize { get { return mUnitFontSize; } set { mUnitFontSize = value; } }

        public int DecimalPlaces { get { return mDecimalPlaces; } set { mDecimalPlaces = value; } }

        public bool EllipseVisible { get { return mEllipseVisible; } set { mEllipseVisible = value; } }

        public double EllipseSize { get { return mEllipseSize; } set { mEllipseSize = value; } }

        public Color EllipseFill { get { return FromArgb(mEllipseFill); } set { mEllipseFill = ToArgb(value); } }

        public Color EllipseStroke { get { return FromArgb(mEllipseStroke); } set { mEllipseStroke = ToArgb(value); } }

        public double EllipseStrokeThickness { get { return mEllipseStrokeThickness; } set { mEllipseStrokeThickness = value; } }

        public bool Enabled { get { return mEnabled; } set { mEnabled = value; } }

        /// <summary>
        /// Gets or sets the colour of the channel's line and scale.
        /// </summary>
        public Color ScaleBrush { get { return FromArgb(mScaleBrush); } set { mScaleBrush = ToArgb(value); } }

        public double LineThickness { get { return mLineThickness; } set { mLineThickness = value; } }

        /// <summary>
        /// Gets or sets the lower end of the channel's axis when it is not auto-scaled.
        /// </summary>
        public double Minimum { get { return mMinimum; } set { mMinimum = value; } }

        /// <summary>
        /// Gets or sets the upper end of the channel's axis when it is not auto-scaled.
        /// </summary>
        public double Maximum { get { return mMaximum; } set { mMaximum = value; } }

        /// <summary>
        /// Gets or sets the brush of values outside an enabled alarm limit. The same brush object
        /// is returned until another is set.
        /// </summary>
        public Brush AlarmBrush
        {
            get
            {
                if (mAlarmBrush == null)
                {
                    mAlarmBrush = new SolidColorBrush(FromArgb(mAlarmColor));
                }
                return mAlarmBrush;
            }
            set
            {
                mAlarmBrush = value;
                mAlarmColor = ToArgb(NORREFEN.TechnologyConverter.GetWpfColor(value));
            }
        }

        public double AlarmLow { get { return mAlarmLow; } set { mAlarmLow = value; } }

        public bool AlarmLowEnabled { get { return mAlarmLowEnabled; } set { mAlarmLowEnabled = value; } }

        public double AlarmHigh { get { return mAlarmHigh; } set { mAlarmHigh = value; } }

        public bool AlarmHighEnabled { get { return mAlarmHighEnabled; } set { mAlarmHighEnabled = value; } }

        public double Opacity { get { return mOpacity; } set { mOpacity = value; } }

        /// <summary>
        /// Gets or sets the 0-based index of the axis the channel is scaled on.
        /// </summary>
        public int AxisIndex { get { return mAxisIndex; } set { mAxisIndex = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether a value of the channel has crossed an enabled
        /// alarm limit since the flag was last cleared.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Alarm { get { return mAlarm; } set { mAlarm = value; } }

        /// <summary>
        /// The cached values as (x, y) points in the order they were added.
        /// </summary>
        internal List<Point> Values
        {
            get
            {
                if (mValues == null)
                {
                    mValues = new List<Point>();
                }
                return mValues;
            }
        }

        /// <summary>
        /// Adds a value, drops the oldest ones beyond <paramref name="cache" /> and raises the alarm
        /// flag when the value lies outside an enabled limit.
        /// </summary>
        internal void AddValue(double x, double y, int cache)
        {
            Values.Add(new Point(x, y));
            if (cache > 0 && Values.Count > cache)
            {
                Values.RemoveRange(0, Values.Count - cache);
            }
            if (IsAlarm(y))
            {
                mAlarm = true;
            }
        }

        internal bool IsAlarm(double y)
        {
            return (mAlarmLowEnabled && y < mAlarmLow) || (mAlarmHighEnabled && y > mAlarmHigh);
        }

        /// <summary>
        /// Returns the cached points whose value is less than or equal to (or greater than or equal
        /// to) the given value, in the order they were added.
        /// </summary>
        public IEnumerable<Point> Search(double value, bool lessOrEqual)
        {
            foreach (Point point in Values.ToArray())
            {
                if (lessOrEqual ? point.Y <= value : point.Y >= value)
                {
                    yield return point;
                }
            }
        }

        public override string ToString()
        {
            return mName;
        }

        private static Color FromArgb(uint argb)
        {
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        private static uint ToArgb(Color color)
        {
            return ((uint)color.A << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;
        }
    }
}
