// Stand-in for the Infragistics WinForms suite: form chrome. The form keeps its own Windows Forms
// frame, so the manager and its dock areas show nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
	public enum DockedPosition { Left, Right, Top, Bottom }
	public enum UltraFormStyle { Default, Office2007, Office2010, Office2013 }

	public class FormStyleSettings
	{
		public UltraFormStyle Style { get; set; }
	}

	public class UltraFormManager : Component, ISupportInitialize
	{
		public UltraFormManager() { FormStyleSettings = new FormStyleSettings(); }
		public UltraFormManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public Form Form { get; set; }
		public FormStyleSettings FormStyleSettings { get; private set; }

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>The frame strip along one edge of a managed form: takes no room.</summary>
	public class UltraFormDockArea : Control
	{
		public DockedPosition DockedPosition { get; set; }
		public UltraFormManager FormManager { get; set; }
		public int InitialResizeAreaExtent { get; set; }

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, 0, 0, specified);
		}
	}
}
