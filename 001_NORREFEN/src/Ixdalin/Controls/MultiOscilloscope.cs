using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// A headered control that hosts the WPF tab control <see cref="XamlControls.MultiOscilloscope" />,
    /// whose tabs each hold a grid of oscilloscopes.
    /// </summary>
    [Serializable]
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    public class MultiOscilloscope : HeaderedRaceConControl
    {
        [NonSerialized]
        private NORREFEN.Ixdalin.WindowsFormsIntegration.ElementHost ElementHost;

        public MultiOscilloscope()
            : base(false)
        {
            // The hosted tab control reports property changes and hands this control to its tabs
            // as their parent, so both references are set before any tab is created.
            ElementHost = new NORREFEN.Ixdalin.WindowsFormsIntegration.ElementHost();
            ElementHost.Dock = DockStyle.Fill;
            ElementHost.Name = "ElementHost";
            ElementHost.Child = new XamlControls.MultiOscilloscope();
            PanelContent.Controls.Add(ElementHost);
            HostedElement.NotifyPropertyChange = this;
            HostedElement.WrappedParent = this;
            ContextMenuStrip = new MultiOscilloscopeContextMenuStrip(this);
        }

        internal XamlControls.MultiOscilloscope HostedElement { get { return (XamlControls.MultiOscilloscope)ElementHost.Child; } }

        /// <summary>
        /// Gets the tabs.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReadOnlyCollection<XamlControls.MultiOscilloscopeTab> Tabs { get { return HostedElement.Tabs; } }

        /// <summary>
        /// Gets or sets the selected tab.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XamlControls.MultiOscilloscopeTab SelectedTab
        {
            get { return HostedElement.SelectedTab; }
            set { HostedElement.SelectedTab = value; }
        }

        public XamlControls.MultiOscilloscopeTab AddTab1Osci() { return HostedElement.AddTab1Osci(); }

        public XamlControls.MultiOscilloscopeTab AddTab2Osci() { return HostedElement.AddTab2Osci(); }

        public XamlControls.MultiOscilloscopeTab AddTab4Osci() { return HostedElement.AddTab4Osci(); }

        public XamlControls.MultiOscilloscopeTab AddTab8Osci() { return HostedElement.AddTab8Osci(); }

        public XamlControls.MultiOscilloscopeTab AddTab16Osci() { return HostedElement.AddTab16Osci(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ElementHost?.Child != null)
                {
                    HostedElement.NotifyPropertyChange = null;
                    HostedElement.WrappedParent = null;
                    HostedElement.Dispose();
                }
                ContextMenuStrip?.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }
    }
}
