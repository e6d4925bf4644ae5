using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.ComponentModel;
using NORREFEN.Ixdalin.Controls.Properties;


namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Base class for various types of visu characteristic objects.
    /// </summary>
    [Serializable()]
    public abstract class CharacteristicInfo : IDisposable, ICloneable
    {
        #region Properties

        /// <summary>
        /// SystemFont used for ChannelName
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static Font ChannelNameFont
        {
            get
            { return SystemFonts.MessageBoxFont; }
        }

        /// <summary>
        /// SystemFont used for ChannelUnit
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static Font ChannelUnitFont
        {
            get
            {
                Font F = SystemFonts.MessageBoxFont;
                // Returns a new Font on every call, 2 points below the message box font, so the
                // caller owns and disposes it. For example, a 9 pt system font gives 7 pt. A
                // system font of 2 pt or less would make the Font constructor throw.
                return new Font(F.FontFamily, F.Size - 2);
            }
        }

        /// <summary>
        /// Gets or sets the name of the characteristic.
        /// </summary>
        public abstract string ChannelName { get; set; }

        /// <summary>
        /// Gets or sets the physical unit of the characteristic.
        /// </summary>
        public abstract string ChannelUnit { get; set; }

        /// <summary>
        /// Image of tree node.
        /// </summary>
        public Image Image
        {
            get
            {
                if (mImage != null)
                {
                    return mImage;
                }
                else
                {
                    // The check is on the exact type, so subclasses of Curve or Map fall through
                    // to the folder icon. An image set explicitly always wins over these defaults.
                    if (GetType() == typeof(Curve))
                    {
                        return Resources.IconCurve;
                    }
                    else
                    {
                        if (GetType() == typeof(Map))
                        {
                            return Resources.IconMap;
                        }
                        else
                        {
                            return Resources.IconFolder;
                        }
                    }
                }
            }
            set
            {
                mImage = value;
            }
        }

        /// <summary>
        /// CharacteristicView which contains this 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CharacteristicView Parent
        {
            get
            {
                return mParent;
            }
            set
            {
                mParent = value;
            }
        }

        /// <summary>
        /// Stores custom data for the characteristic.
        /// </summary>
        [Description("Gets or sets the object that contains data about the channel.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(StringConverter))]
        public object Tag
        {
            get
            {
                return mTag;
            }
            set
            {
                mTag = value;
            }
        }

        /// <summary>
        /// Gets or sets the fixed panel of the container.
        /// </summary>
        public FixedPanel ContainerFixedPanel
        {
            get
            {
                return mContainerFixedPanel;
            }
            set
            {
                if (mContainerFixedPanel != value)
                {
                    // Changing and changed notifications bracket the assignment and are raised
                    // only when the value actually differs. Without a Parent or Designer the value
                    // changes with no notification.
                    Parent?.Designer?.OnPropertyChanging(this, nameof(ContainerFixedPanel));
                    mContainerFixedPanel = value;
                    Parent?.Designer?.OnPropertyChanged(this, nameof(ContainerFixedPanel));
                }
            }
        }

        /// <summary>
        /// Gets or sets the fixed operation points of the component. 
        /// </summary>
        public abstract Collection<FixedOperationPoint> FixedOperationPoints { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised, when the visu characteristic gets the focus.
        /// </summary>
        public event EventHandler GotFocus;

        /// <summary>
        /// Raised, when the visu characteristic lost the focus.
        /// </summary>
        public event EventHandler LostFocus;

        #endregion

        #region Event handling

        /// <summary>
        /// Fires the GotFocus event and consumers can catch this event.
        /// </summary>
        protected void OnGotFocus(object sender, EventArgs e)
        {
            // The sender is forwarded as given rather than replaced with this instance, so
            // handlers see whichever object the subtype passes in.
            if (GotFocus != null)
            {
                GotFocus(sender, e);
            }
        }

        /// <summary>
        /// Fires the LostFocus event and consumers can catch this event.
        /// </summary>
        protected void OnLostFocus(object sender, EventArgs e)
        {
            if (LostFocus != null)
            {
                LostFocus(sender, e);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clone a string array.
        /// </summary>
        /// <param name="value">The string array to clone.</param>
        /// <returns>The cloned array.</returns>
        public static string[] CloneStringArray(string[] value)
        {
            // Null in gives null out, and an empty array gives a new empty array. The copy is
            // shallow, so the same string instances are shared.
            if (value == null) return null;
            string[] result = new string[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                result[i] = value[i];
            }
            return result;
        }

        /// <summary>
        /// Clones a 2-dimensional string array.
        /// </summary>
        /// <returns>The cloned array.</returns>
        /// <param name="stringArray">The array to clone.</param>
        public static string[,] CloneStringArray(string[,] stringArray)
        {
            if (stringArray == null) return null;
            // The result keeps both dimensions of the source, so a 3x4 array gives a 3x4 copy.
            string[,] result = new string[stringArray.GetLength(0), stringArray.GetLength(1)];
            for (int j = 0; j < stringArray.GetLength(0); j++)
            {
                for (int k = 0; k < stringArray.GetLength(1); k++)
                {
                    result[j, k] = stringArray[j, k];
                }
            }
            return result;
        }

        /// <summary>
        /// Clones the double array.
        /// </summary>
        /// <returns>The cloned double array.</returns>
        /// <param name="doubleArray">Double array to clone.</param>
        public static double[] CloneDoubleArray(double[] doubleArray)
        {
            // Null in gives null out. Because doubles are values, the result is fully independent
            // of the source.
            if (doubleArray == null) return null;
            double[] result = new double[doubleArray.Length];
            for (int i = 0; i < doubleArray.Length; i++)
            {
                result[i] = doubleArray[i];
            }
            return result;
        }

        /// <summary>
        /// Clones a 2-dimensional double array.
        /// </summary>
        /// <param name="doubleArray">Double array to clone.</param>
        /// <returns>The cloned array.</returns>
        public static double[,] CloneDoubleArray(double[,] doubleArray)
        {
            if (doubleArray == null) return null;
            // Both dimensions are preserved. Row j and column i map to the same position in the
            // copy.
            double[,] result = new double[doubleArray.GetLength(0), doubleArray.GetLength(1)];
            for (int j = 0; j < doubleArray.GetLength(0); j++)
            {
                for (int i = 0; i < doubleArray.GetLength(1); i++)
                {
                    result[j, i] = doubleArray[j, i];
                }
            }
            return result;
        }

        /// <summary>
        /// Fixes the operation point in the associated axis PointSets.
        /// </summary>
        public abstract void FixOperationPoint();

        /// <summary>
        ///  Clears all fixed operation points.
        /// </summary>
        public abstract void ClearFixedOperationPoints();

        /// <summary>
        /// Clones the characteristic.
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Returns a string representation of the characteristic.
        /// </summary>
        public override string ToString()
        {
            // A null name or unit concatenates as an empty string, so "Speed" and "rpm" give
            // "Speed rpm" and a null unit leaves a trailing space.
            return ChannelName + " " + ChannelUnit;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes the instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This suppresses finalization for subtypes too, so a finalizer declared in a subtype
            // will not run after Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the current instance.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the link to the owning view is released. The Image and Tag are left as they
                // are.
                mParent = null;
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Null means the icon is chosen from the runtime type.
        /// </summary>
        private Image mImage;
        private CharacteristicView mParent;
        private object mTag;
        /// <summary>
        /// Defaults to FixedPanel.None until it is set.
        /// </summary>
        private FixedPanel mContainerFixedPanel;
        #endregion
    }
}
