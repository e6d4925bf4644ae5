using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Defines special services to a grid editing control
    /// </summary>
    public interface IEditingControl
    {
        /// <summary>
        /// Determines whether the editing control is an input key
        /// </summary>
        /// <param name="keys">The <see cref="Keys"/> value</param>
        /// <returns><see langword="true"/> if the key from <paramref name="keys"/> is an input key;
        /// <see langword="false"/> otherwise.</returns>
        bool IsInputKey(Keys keys);
    }
}
