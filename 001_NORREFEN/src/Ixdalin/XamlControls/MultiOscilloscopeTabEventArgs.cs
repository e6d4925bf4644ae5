using System;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Provides data for events related to <see cref="MultiOscilloscopeTab" />s.
    /// </summary>
    public class MultiOscilloscopeTabEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so every handler of one event sees the same tab, which may
        /// be null.
        /// </summary>
        private MultiOscilloscopeTab mTab;

        /// <summary>
        /// Gets the <see cref="MultiOscilloscopeTab" /> related to the event.
        /// </summary>
        public MultiOscilloscopeTab Tab
        {
            get
            {
                return mTab;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiOscilloscopeTabEventArgs" /> class.
        /// </summary>
        /// <param name="tab">The tab associated with this event.</param>
        public MultiOscilloscopeTabEventArgs(MultiOscilloscopeTab tab)
        {
            mTab = tab;
        }
    }
}
