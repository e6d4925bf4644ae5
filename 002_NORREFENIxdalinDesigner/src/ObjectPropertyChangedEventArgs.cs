/*
 * Extends the standard property-change event args with the affected object instance; the changed
 * variant also carries the old and new values. All values are stored exactly as passed, without
 * checks.
 */
using System;

using System.ComponentModel;
using System.Diagnostics;

namespace NORREFEN.Ixdalin.Designer
{
    #region class ObjectPropertyChangingEventArgs
    /// <summary>
    /// The debugger shows an instance as Object.PropertyName.
    /// </summary>
    [DebuggerDisplay("{Object}.{PropertyName}")]
    public class ObjectPropertyChangingEventArgs : PropertyChangingEventArgs
    {
        private object mObject;
        public object Object { get { return mObject; } }
        public ObjectPropertyChangingEventArgs(object instance, string propertyName)
            : base(propertyName)
        {
            mObject = instance;
        }
    }
    #endregion

    #region class ObjectPropertyChangedEventArgs
    /// <summary>
    /// The debugger shows the property and its old-to-new value change on one line.
    /// </summary>
    [DebuggerDisplay("{Object}.{PropertyName}: '{OldValue}' -> '{NewValue}'")]
    public class ObjectPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        private object mObject;
        private object mOldValue;
        private object mNewValue;

        public object Object { get { return mObject; } }
        public object OldValue { get { return mOldValue; } }
        public object NewValue { get { return mNewValue; } }

        public ObjectPropertyChangedEventArgs(object instance, string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            mObject = instance;
            mOldValue = oldValue;
            mNewValue = newValue;
        }
    }
    #endregion
}
