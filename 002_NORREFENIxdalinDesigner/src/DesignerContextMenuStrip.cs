/*
 * Declares a context menu strip subclass whose constructor adds nothing to the base strip.
 */
namespace NORREFEN.Ixdalin.Designer
{
    internal sealed class DesignerContextMenuStrip : System.Windows.Forms.ContextMenuStrip
    {
        public DesignerContextMenuStrip()
        {
        }
    }
}
