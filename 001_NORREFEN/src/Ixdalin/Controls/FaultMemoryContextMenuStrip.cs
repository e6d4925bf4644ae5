/*
 * Context menu for a FaultMemory control; it adds nothing, so all of its entries come from
 * ActionListContextMenuStrip.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class FaultMemoryContextMenuStrip : NORREFEN.Controls.ActionListContextMenuStrip
    {
        public FaultMemoryContextMenuStrip(FaultMemory control)
            : base(control)
        {
        }
    }
}
