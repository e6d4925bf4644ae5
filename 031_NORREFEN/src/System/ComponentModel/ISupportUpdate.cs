namespace System.ComponentModel
{
    /// <summary>
    /// This interface is used to allow a instance to improve
    /// update performance during initialization.
    /// </summary>
    public interface ISupportUpdate
    {
        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        void EndUpdate();
    }
}
