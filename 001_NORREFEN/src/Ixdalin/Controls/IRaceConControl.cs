/*
 * Contract for a selectable control with a focus-change event and a highlight layer shown in a
 * given System.Drawing color.
 */
using System;
using System.Drawing;

namespace NORREFEN.Ixdalin.Controls
{
    public interface IRaceConControl
    {
        event EventHandler FocusChanged;
        bool Selected { get; set; }
        void ShowHighlightLayer(Color color);
        void HideHighlightLayer();
    }
}
