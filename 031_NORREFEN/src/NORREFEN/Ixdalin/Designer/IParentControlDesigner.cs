using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Defines an interface for parenting controls.
    /// </summary>
    public interface IParentControlDesigner : IControlDesigner
    {
        /// <summary>
        /// Gets a value indicating whether the index of child controls in the
        /// parent may be changed by the user.
        /// </summary>
        bool AllowSetChildIndex { get; }

        /// <summary>
        /// Gets a value indicating whether the location of its child controls
        /// may be changed.
        /// </summary>
        bool AllowSetLocation { get; }

        /// <summary>
        /// Determines whether this parental designer can parent controls of the given <paramref name="type">instance type</paramref>.
        /// </summary>
        /// <param name="type">The type of an instance to parent</param>
        /// <returns><see langword="true" /> if the receiving designer can parent instances of the given <paramref name="type">instance type</paramref>;
        /// <see langword="false" /> otherwise.</returns>
        bool CanParent(Type type);

        /// <summary>
        /// Informs the designer that a drag-and-drop operation has
        /// entered its control boundaries.
        /// </summary>
        /// <param name="controls">The controls that are being dragged.</param>
        /// <param name="location">The new location of the controls.</param>
        void OnControlsDragEnter(IEnumerable<Control> controls, Point location);

        /// <summary>
        /// Informs the designer that a drag-and-drop operation has
        /// moved within its control boundaries.
        /// </summary>
        /// <param name="controls">The controls that are being dragged.</param>
        /// <param name="location">The new location of the controls.</param>
        void OnControlsDragOver(IEnumerable<Control> controls, Point location);

        /// <summary>
        /// Informs the designer that a drag-and-drop operation has left
        /// its control boundaries.
        /// </summary>
        /// <param name="controls">The controls that are being dragged.</param>
        /// <param name="location">The new location of the controls.</param>
        void OnControlsDragLeave(IEnumerable<Control> controls, Point location);

        /// <summary>
        /// Informs the designer that a drag-and-drop operation has ended
        /// in the designer control.
        /// </summary>
        /// <param name="controls">The controls that are being dragged.</param>
        /// <param name="location">The new location of the controls.</param>
        void OnControlsDragDrop(IEnumerable<Control> controls, Point location);
    }
}
