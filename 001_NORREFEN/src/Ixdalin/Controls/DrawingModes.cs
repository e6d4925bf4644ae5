namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// This enumeration holds the available modes for plot drawing.
    /// </summary>
    public enum DrawingModes
    {
        /// <summary>
        /// Draw with high level of detail.
        /// </summary>
        HighQuality,

        /// <summary>
        /// Draw with high performance and less details.
        /// </summary>
        HighSpeed,
    }
}
