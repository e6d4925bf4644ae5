namespace System.Windows.Forms
{
    /// <summary>
    /// Defines a service for designers
    /// </summary>
    public interface ISupportResize
    {
        /// <summary>
        /// Indicates that a resize operation is starting.
        /// </summary>
        void BeginResize();

        /// <summary>
        /// Indicates that the resize operation has finished.
        /// </summary>
        void EndResize();
    }
}
