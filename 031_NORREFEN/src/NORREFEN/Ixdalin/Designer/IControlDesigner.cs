using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Defines designer services for a control designer.
    /// </summary>
    public interface IControlDesigner
    {
        /// <summary>
        /// Describes behavior settings for the designer in cooperation
        /// with the <see cref="DesignerControl"/> implementation.
        /// </summary>
        DesignBehaviorSettings DesignBehaviorSettings { get; }

        /// <summary>
        /// The <see cref="IDesignSurface"/> for the designer, if available; otherwise <see langword="null"/>
        /// </summary>
        IDesignSurface Designer { get; set; }

        /// <summary>
        /// The <see cref="SelectionRules"/> for the designer
        /// </summary>
        SelectionRules SelectionRules { get; }

        /// <summary>
        /// The <see cref="SnapLine"/>s that define the snap points for the designer 
        /// </summary>
        ICollection<SnapLine> SnapLines { get; }
    }
}
