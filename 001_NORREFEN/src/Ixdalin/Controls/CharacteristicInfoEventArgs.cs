using System;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Contains event data for events that involve 
    /// <see cref="CharacteristicInfo"/> objects.
    /// </summary>
    public class CharacteristicInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the characteristic information.
        /// </summary>
        /// <value>The characteristic information.</value>
        public CharacteristicInfo CharacteristicInfo { get; set; }

        /// <summary>
        /// Gets or sets the group tag.
        /// </summary>
        /// <value>The group tag.</value>
        public Object GroupTag { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacteristicInfoEventArgs"/> class.
        /// </summary>
        /// <param name="characteristicInfo">The characteristic information.</param>
        public CharacteristicInfoEventArgs(CharacteristicInfo characteristicInfo)
        {
            // GroupTag is left null with this constructor. The value is not checked, so a null
            // CharacteristicInfo can reach handlers.
            this.CharacteristicInfo = characteristicInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacteristicInfoEventArgs"/> class.
        /// </summary>
        /// <param name="characteristicInfo">The characteristic information.</param>
        /// <param name="groupTag">The group tag.</param>
        public CharacteristicInfoEventArgs(CharacteristicInfo characteristicInfo, Object groupTag)
        {
            // This constructor does not chain to the single-argument one, so any setup added there
            // must be repeated here as well.
            this.CharacteristicInfo = characteristicInfo;
            GroupTag = groupTag;
        }
    }
}
