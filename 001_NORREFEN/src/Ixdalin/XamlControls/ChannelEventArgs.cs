using System;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Provides data for events related to <see cref="Channel" />s.
    /// </summary>
    public class ChannelEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the channel associated with the event.
        /// </summary>
        public Channel Channel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelEventArgs" /> class.
        /// </summary>
        public ChannelEventArgs(Channel channel)
        {
            // The channel is stored as given, null included. The public setter lets a handler
            // replace it later.
            this.Channel = channel;
        }
    }
}
