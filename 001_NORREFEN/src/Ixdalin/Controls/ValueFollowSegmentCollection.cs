namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The value follow segment collection class.
    /// </summary>
    [Serializable]
    public class ValueFollowSegmentCollection : ObservableCollection<ValueFollowSegment>
    {
    }
}
