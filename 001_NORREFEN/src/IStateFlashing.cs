namespace NORREFEN
{
    /// <summary>
    /// Provides the implementation of StateFlashing element
    /// </summary>
    public interface IStateFlashing
    {
        /// <summary>
        /// Sets the flash signal
        /// </summary>
        /// <param name="state">Set true or false</param>
        void SetFlashSignal(bool state);

        /// <summary>
        /// Finish flashing
        /// </summary>
        void Finished();
    }
}
