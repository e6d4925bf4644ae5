using System.Drawing;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Defines service for calculating display sizes
    /// </summary>
    public interface IDisplayValue
    {
        /// <summary>
        /// Calculates the width of the display string in pixels
        /// </summary>
        /// <param name="g"><see cref="Graphics"/> context. Can be <see langword="null"/>.</param>
        /// <returns>The width of the display string in pixels</returns>
        int CalculateDisplayValueLength(Graphics g);

        /// <summary>
        /// Calculates the height of the display string in pixels
        /// </summary>
        /// <param name="g"><see cref="Graphics"/> context. Can be <see langword="null"/>.</param>
        /// <returns>The height of the display string in pixels</returns>
        int CalculateDisplayValueHeight(Graphics g);
    }
}
