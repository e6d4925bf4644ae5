/*
 * Exposes the base class's content panel as the only designer surface through
 * IControlDesignerContainer. Handlers on that panel start focus-on-click for each added child. For
 * each removed child they call the base drag and mouse blocking helpers with true and stop
 * focus-on-click. Dispose detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    [ToolboxBitmap(typeof(Panel))]
    public class Container : HeaderedRaceConControl, IControlDesignerContainer
    {
        public Container(bool createDynamicContextMenu)
            : base(createDynamicContextMenu)
        {
            PanelContent.ControlAdded += PanelContent_ControlAdded;
            PanelContent.ControlRemoved += PanelContent_ControlRemoved;
        }
        
        public Container()
            : this(false)
        {
        }

        void PanelContent_ControlRemoved(object sender, ControlEventArgs e)
        {
            // ControlRemoved is raised after the child has left PanelContent, so these helpers act
            // on a control no longer hosted here.
            BlockDragEvents(e.Control, true);
            BlockMouseEvents(e.Control, true);
            StopFocusOnClick(e.Control);
        }

        void PanelContent_ControlAdded(object sender, ControlEventArgs e)
        {
            StartFocusOnClick(e.Control);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detached only on managed disposal, matching the two subscriptions made in the
                // constructor.
                PanelContent.ControlRemoved -= PanelContent_ControlRemoved;
                    PanelContent.ControlAdded -= PanelContent_ControlAdded;
            }
            
            base.Dispose(disposing);
        }

        Control IControlDesignerContainer.PrimaryDesigner
        {
            get { return PanelContent; }
        }

        IEnumerable<Control> IControlDesignerContainer.Designers
        {
            // A new one-element array is built on each read, so PanelContent is both the primary
            // and the only designer.
            get { return new Panel[] { PanelContent }; }
        }
    }

}
