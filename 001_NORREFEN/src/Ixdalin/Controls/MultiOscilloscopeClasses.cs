/*
 * Event argument types for axis notifications. All four derive from CancelEventArgs, so a handler
 * can set Cancel. Each carries the axis type, and all but the points variant also carry an axis
 * index. The changed and changing variants default Format to Physical unless a format is passed,
 * and each longer constructor chains to the shorter one before setting its extra field.
 */
using System;
using System.ComponentModel;

namespace NORREFEN.Ixdalin.Controls
{
    public class AxisChangedEventArgs : CancelEventArgs
    {
        public AxisTypes Type { get; private set; }

        public int Index { get; private set; }

        public object Value { get; private set; }

        public ValueObjectTypes Format { get; private set; }

        /// <summary>
        /// False unless the four- or five-argument constructor is used.
        /// </summary>
        public bool LastEvent { get; private set; }

        public AxisChangedEventArgs(AxisTypes type, int index, object value)
        {
            this.Type = type;
            this.Index = index;
            this.Value = value;
            this.Format = ValueObjectTypes.Physical;
        }

        public AxisChangedEventArgs(AxisTypes type, int index, object value, bool lastEvent)
            : this(type, index, value)
        {
            this.LastEvent = lastEvent;
        }

        public AxisChangedEventArgs(AxisTypes type, int index, object value, bool lastEvent, ValueObjectTypes format)
            : this(type, index, value, lastEvent)
        {
            this.Format = format;
        }
    }

    public class AxisCancelEventArgs : CancelEventArgs
    {
        public AxisTypes Type { get; private set; }

        public int Index { get; private set; }

        public AxisCancelEventArgs(AxisTypes type, int index)
        {
            this.Type = type;
            this.Index = index;
        }
    }

    public class AxisChangingEventArgs : CancelEventArgs
    {
        public AxisTypes Type { get; private set; }

        public int Index { get; private set; }

        /// <summary>
        /// NewValue has a public setter, so a handler can replace the value being applied, while
        /// OldValue can only be changed within this assembly.
        /// </summary>
        public object OldValue { get; internal set; }

        public object NewValue { get; set; }

        public ValueObjectTypes Format { get; private set; }

        public AxisChangingEventArgs(AxisTypes type, int index, object oldValue, object newValue)
            : base()
        {
            this.Type = type;
            this.Index = index;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.Format = ValueObjectTypes.Physical;
        }

        public AxisChangingEventArgs(AxisTypes type, int index, object oldValue, object newValue, ValueObjectTypes format)
            : this(type, index, oldValue, newValue)
        {
            this.Format = format;
        }
    }

    public class AxisPointsEventsArgs : CancelEventArgs
    {
        /// <summary>
        /// Both values are fixed once the object is constructed, since they have no setters.
        /// </summary>
        public AxisTypes Type { get; }

        public int DecimalPlaces { get; }

        public AxisPointsEventsArgs(AxisTypes type, int decimalPlaces)
        {
            this.Type = type;
            this.DecimalPlaces = decimalPlaces;
        }
    }
}
