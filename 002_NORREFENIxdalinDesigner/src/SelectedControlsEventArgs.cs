using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Carries the selection a change would leave; setting Cancel keeps the current selection.
    /// </summary>
    public class SelectedControlsEventArgs : CancelEventArgs
    {
        public SelectedControlsEventArgs(IList<Control> preliminarySelectedControls)
        {
            PreliminarySelectedControls = new ReadOnlyCollection<Control>(new List<Control>(preliminarySelectedControls));
        }

        public ReadOnlyCollection<Control> PreliminarySelectedControls { get; }
    }
}
