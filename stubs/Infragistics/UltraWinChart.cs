// Stand-in for the Infragistics WinForms suite: the chart members the wizards call. A plain chart that
// draws each XY series as a line through its points on GDI+, with a small mark at each visible point.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;

namespace Infragistics.UltraChart.Core.Primitives
{
	/// <summary>Something the chart draws.</summary>
	public class Primitive
	{
		public bool Visible { get; set; } = true;
	}

	/// <summary>A point of a series, in data and in screen coordinates.</summary>
	public class DataPoint : Primitive
	{
		public double X { get; set; }
		public double Y { get; set; }
		public Point point { get; set; }
	}

	/// <summary>The points of one series, handed to ChartDrawItem before they are drawn.</summary>
	public class PointSet : Primitive
	{
		public DataPoint[] points { get; set; }
	}
}

namespace Infragistics.UltraChart.Shared.Events
{
	public class ChartDrawItemEventArgs : EventArgs
	{
		public ChartDrawItemEventArgs(Primitive primitive) { Primitive = primitive; }
		public Primitive Primitive { get; private set; }
	}

	public delegate void ChartDrawItemEventHandler(object sender, ChartDrawItemEventArgs e);
}

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>A series of (x, y) points read from two columns of a table.</summary>
	public class XYSeries
	{
		private DataTable table;
		private string xColumn, yColumn;
		internal Control Owner;
		internal readonly List<DataPoint> Points = new List<DataPoint>();

		public void DataBind(DataTable table, string xColumn, string yColumn)
		{
			this.table = table;
			this.xColumn = xColumn;
			this.yColumn = yColumn;
			DataBind();
		}

		/// <summary>Reads the table's rows again; rows without both values are left out.</summary>
		public void DataBind()
		{
			Points.Clear();
			foreach (DataRow row in table.Rows) {
				if (row.RowState == DataRowState.Deleted || row[xColumn] == DBNull.Value || row[yColumn] == DBNull.Value) continue;
				Points.Add(new DataPoint { X = Convert.ToDouble(row[xColumn]), Y = Convert.ToDouble(row[yColumn]) });
			}
			if (Owner != null) Owner.Invalidate();
		}
	}
}

namespace Infragistics.Win.UltraWinChart
{
	public class AxisRange
	{
		public double RangeMin { get; set; }
		public double RangeMax { get; set; }
	}

	public class AxisAppearances
	{
		public AxisRange X { get; } = new AxisRange();
		public AxisRange Y { get; } = new AxisRange();
	}

	public class SeriesCollection
	{
		private readonly UltraChart chart;
		internal readonly List<XYSeries> List = new List<XYSeries>();

		internal SeriesCollection(UltraChart chart) { this.chart = chart; }

		public int Add(XYSeries series)
		{
			series.Owner = chart;
			List.Add(series);
			chart.Invalidate();
			return List.Count - 1;
		}
	}

	public class UltraChart : Control
	{
		public UltraChart()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			BackColor = Color.White;
			Axis = new AxisAppearances();
			Series = new SeriesCollection(this);
		}

		public event ChartDrawItemEventHandler ChartDrawItem;

		public AxisAppearances Axis { get; private set; }
		public SeriesCollection Series { get; private set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle area = Rectangle.Inflate(ClientRectangle, -10, -10);
			e.Graphics.DrawRectangle(Pens.Gray, area);
			double dx = Axis.X.RangeMax - Axis.X.RangeMin, dy = Axis.Y.RangeMax - Axis.Y.RangeMin;
			if (area.Width <= 0 || area.Height <= 0 || dx <= 0 || dy <= 0) return;
			foreach (XYSeries series in Series.List) {
				PointSet set = new PointSet { points = series.Points.ToArray() };
				foreach (DataPoint p in set.points) {
					p.Visible = true;
					p.point = new Point(area.Left + (int)((p.X - Axis.X.RangeMin) / dx * area.Width), area.Bottom - (int)((p.Y - Axis.Y.RangeMin) / dy * area.Height));
				}
				if (ChartDrawItem != null) ChartDrawItem(this, new ChartDrawItemEventArgs(set));
				if (!set.Visible) continue;
				if (set.points.Length > 1) e.Graphics.DrawLines(Pens.Blue, Array.ConvertAll(set.points, p => p.point));
				foreach (DataPoint p in set.points) if (p.Visible) e.Graphics.FillRectangle(Brushes.Blue, p.point.X - 2, p.point.Y - 2, 5, 5);
			}
		}
	}
}
