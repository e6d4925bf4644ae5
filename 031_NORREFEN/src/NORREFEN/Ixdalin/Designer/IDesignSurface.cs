using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Defines services for a context component in a designer
    /// </summary>
    public interface IDesignSurface
    {
        /// <summary>
        /// Gets all the active <see cref="Control">designers</see>
        /// </summary>
        ReadOnlyCollection<Control> DesignerControls { get; }

        /// <summary>
        /// The currently selected <see cref="Control"/>s
        /// </summary>
        ReadOnlyCollection<Control> SelectedControls { get; }

        /// <summary>
        /// Denotes whether the designer behaves in "read-only" mode,
        /// that is, whether it allows modifications.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Denotes whether the designer surface will scroll
        /// </summary>
        bool Scrolling { get; }

        /// <summary>
        /// The current zoom factor
        /// </summary>
        float Zoom { get; }

        /// <summary>
        /// Denotes whether the designer is zoomed
        /// </summary>
        bool Zooming { get; }

        /// <summary>
        /// Creates a <see cref="DesignerTransaction"/> with the given description
        /// </summary>
        /// <param name="description">A description for the transaction</param>
        /// <returns>An transaction instance</returns>
        DesignerTransaction CreateTransaction(string description);
        
        /// <summary>
        /// Creates a <see cref="DesignerTransaction"/> with an empty description
        /// </summary>
        /// <returns>An transaction instance</returns>
        DesignerTransaction CreateTransaction();

        /// <summary>
        /// Triggers a <em>Property Changing</em> event
        /// </summary>
        /// <param name="instance">The instance for which a property is changing</param>
        /// <param name="propertyName">The name of a property</param>
        void OnPropertyChanging(object instance, string propertyName);

        /// <summary>
        /// Triggers a <em>Property Changed</em> event
        /// </summary>
        /// <param name="instance">The instance for which a property is changed</param>
        /// <param name="propertyName">The name of a property</param>
        void OnPropertyChanged(object instance, string propertyName);

        /// <summary>
        /// Selects the given <see cref="Control">controls</see>
        /// </summary>
        /// <param name="controls">A number of controls as parameter array</param>
        void SelectControls(params Control[] controls);

        /// <summary>
        /// Selects the given <see cref="Control">controls</see>
        /// </summary>
        /// <param name="extendSelection"><see langword="true"/> to extend the combined selection;
        /// <see langword="false"/> to replace the current selection with the new one,</param>
        /// <param name="controls">A number of controls as parameter array</param>
        void SelectControls(bool extendSelection, params Control[] controls);

        /// <summary>
        /// This event gets triggered when the scrolling state of the design surface has changed.
        /// </summary>
        event System.EventHandler ScrollingChanged;
    }
}
