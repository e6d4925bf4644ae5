using System;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Describes settings for the <see cref="DesignerControl"/>
    /// implementation for a <see cref="IControlDesigner"/>.
    /// </summary>
    [Flags]
    public enum DesignBehaviorSettings
    {
        /// <summary>
        /// Disabled behavior
        /// </summary>
        None = 0,

        /// <summary>
        /// The designer can be moved using the mouse
        /// </summary>
        CanInitiateMoveByMouse = 1,

        /// <summary>
        /// Default behavior
        /// </summary>
        Default = CanInitiateMoveByMouse,

        /// <summary>
        /// The name the design surface reads for the same flag: mouse moves and resizes run in a transaction
        /// </summary>
        TransactionSupport = CanInitiateMoveByMouse,
    }
}
