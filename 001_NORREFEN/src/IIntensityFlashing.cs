namespace NORREFEN
{

    /// <summary>
    /// Provides the implementation of IntensityFlashing element
    /// </summary>
    public interface IIntensityFlashing
    {
        /// <summary>
        /// Sets the flash signal
        /// </summary>
        void SetFlashSignal(double intensity);

        /// <summary>
        /// Indication that flashing was finished
        /// </summary>
        void Finished();
    }
}
