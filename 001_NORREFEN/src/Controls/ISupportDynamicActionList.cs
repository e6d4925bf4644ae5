using System.Windows.Forms;

namespace NORREFEN.Controls
{
    /// <summary>
    /// Provides a method to get the dynamic action list.
    /// </summary>
    internal interface ISupportDynamicActionList
    {
        /// <summary>
        /// Gets the dynamic action list.
        /// </summary>
        /// <returns>The dynamic action list.</returns>
        ToolStripItem[] GetActionList();
    }
}
