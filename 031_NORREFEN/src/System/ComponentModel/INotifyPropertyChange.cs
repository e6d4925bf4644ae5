namespace System.ComponentModel
{
    /// <summary>
    /// This interface is used to mark controls, which allow change notifications for
    /// properties.
    /// </summary>
    public interface INotifyPropertyChange : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Performs a "Property Changing" notification.
        /// </summary>
        /// <param name="propertyName">The name of a changing property.</param>
        void OnPropertyChanging(string propertyName);


        /// <summary>
        /// Performs a "Property Changed" notification.
        /// </summary>
        /// <param name="propertyName">The name of a changed property.</param>
        void OnPropertyChanged(string propertyName);
    }
}
