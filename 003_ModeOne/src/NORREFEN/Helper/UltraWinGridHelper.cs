using Infragistics.Win.UltraWinGrid;

namespace NORREFEN.Helper.Infragistics
{
	/// <summary>Layout helpers for UltraGrid.</summary>
	internal static class UltraWinGridHelper
	{
		/// <summary>
		/// Stretches the named ("glued") column of the first band so that the visible columns fill
		/// the grid's width.
		/// </summary>
		public static void ResizeGluedColumn(ref UltraGrid grid, string columnName)
		{
			if (grid == null || grid.DisplayLayout.Bands.Count == 0)
				return;
			UltraGridColumn glued = null;
			foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
				if (column.Key == columnName)
					glued = column;
			if (glued == null)
				return;
			int width = grid.ClientSize.Width - 24;
			foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
			{
				if (!column.Hidden && column != glued)
					width -= column.Width;
			}
			if (width > 20)
				glued.Width = width;
		}
	}
}
