using System.Collections.Generic;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Defines designer capabilities for a designer control which is composed of one or
    /// multiple parts that have a primary designer controls with designers that can parent
    /// other controls.
    /// </summary>
    public interface IControlDesignerContainer : IControlDesigner
    {
        /// <summary>
        /// The primary <see cref="Control"/> of the designer container.
        /// </summary>
        Control PrimaryDesigner { get; }

        /// <summary>
        /// The assigned <see cref="DesignerControl"/> instances that form the container.
        /// </summary>
        /// <remarks>The instances are returned in the order, which is relevant for operations.</remarks>
        IEnumerable<Control> Designers { get; }
    }
}
