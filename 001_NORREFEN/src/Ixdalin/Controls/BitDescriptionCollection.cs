namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The bit description collection class.
    /// </summary>
    [Serializable]
    public class BitDescriptionCollection : ObservableCollection<BitDescription>
    {
    }
}
