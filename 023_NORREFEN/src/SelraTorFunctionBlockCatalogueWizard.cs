/*
 * Builds resultTable as a chart series from the rows of catalogueTable, then fits the chart axes
 * to it. It copies the rows and inserts extra rows according to chartTypeSelector. Index 0 extends
 * the series linearly at both ends, index 1 only pads both ends, and indexes 2 to 4 insert step
 * rows between neighbours and then pad. ComputeStep and UpdateChartAxes read the current first and
 * last rows.
 */
namespace NORREFEN
{
	namespace SelraTor
	{
		namespace Designer
		{
			public partial class SelraTorFunctionBlockCatalogueWizard : System.Windows.Forms.Form, NORREFEN.SelraTor.Data.IFunctionBlockCatalogueWizard, NORREFEN.SelraTor.Data.IStructureEditorWizard
			{
				private void BuildResultTable()
				{
					// Clearing first makes each call rebuild from catalogueTable alone, so
					// repeated calls do not stack inserted rows.
					resultTable.Rows.Clear();
					foreach (System.Data.DataRow r0 in catalogueTable.Rows)
						resultTable.Rows.Add(r0.ItemArray);

					// Needs at least two rows, because the slopes come from the first two and the
					// last two rows.
					if (chartTypeSelector.SelectedIndex == 0)
					{
						double x0 = (double)resultTable.Rows[0][Module1.t<string>(3670280632u)];
						double x1 = (double)resultTable.Rows[1][Module1.w<string>(63600247u)];
						double y0 = (double)resultTable.Rows[0][Module1.w<string>(3345431753u)];
						double y1 = (double)resultTable.Rows[1][Module1.s<string>(4137958441u)];

						System.Data.DataRow t1 = resultTable.NewRow();
						// Example: x0 = 1, x1 = 2, y0 = 4, y1 = 6 give slope 2, so a step of 0.5
						// gives 4 - 2 * 0.5 = 3.
						t1[Module1.w<string>(3345431753u)] = (double)resultTable.Rows[0][Module1.u<string>(2790358389u)] - ComputeSlope(x0, x1, y0, y1) * ComputeStep(true);
						t1[Module1.s<string>(1847360791u)] = (double)resultTable.Rows[0][Module1.t<string>(3670280632u)] - ComputeStep(true);
						resultTable.Rows.InsertAt(t1, 0);

						// Count already includes the prepended row, but the last two rows are
						// still copied ones.
						x0 = (double)resultTable.Rows[resultTable.Rows.Count - 2][Module1.v<string>(38465239u)];
						x1 = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.w<string>(63600247u)];
						y0 = (double)resultTable.Rows[resultTable.Rows.Count - 2][Module1.t<string>(2167656058u)];
						y1 = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.t<string>(2167656058u)];

						System.Data.DataRow t4 = resultTable.NewRow();
						t4[Module1.u<string>(3612648651u)] = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.s<string>(1847360791u)] + ComputeStep(false);
						t4[Module1.v<string>(3669168489u)] = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.s<string>(4137958441u)] + ComputeSlope(x0, x1, y0, y1) * ComputeStep(false);
						resultTable.Rows.Add(t4);
					}

					if (chartTypeSelector.SelectedIndex == 1)
					{
						AddEdgeRows();
					}

					if (chartTypeSelector.SelectedIndex == 2)
					{
						int i = 0;
						// The loop re-reads Count as it grows by two each pass. i += 3 skips the
						// original row and its two new rows. Example: A, B, C become A, n, n, B,
						// n, n, C, with i taking 0, 3 and 6.
						while (i < resultTable.Rows.Count - 1)
						{
							System.Data.DataRow t2 = resultTable.NewRow();
							t2[Module1.t<string>(2167656058u)] = resultTable.Rows[i][Module1.s<string>(4137958441u)];
							System.Data.DataRow t3 = resultTable.NewRow();
							// Both new rows share the midpoint of their neighbours, so 2 and 4
							// give 3 and the step falls halfway.
							t2[Module1.t<string>(3670280632u)] = t3[Module1.u<string>(3612648651u)] = ((double)resultTable.Rows[i][Module1.s<string>(1847360791u)] + (double)resultTable.Rows[i + 1][Module1.t<string>(3670280632u)]) / 2d;
							t3[Module1.u<string>(2790358389u)] = resultTable.Rows[i + 1][Module1.s<string>(4137958441u)];
							resultTable.Rows.InsertAt(t2, i + 1);
							resultTable.Rows.InsertAt(t3, i + 2);
							i += 3;
						}
						AddEdgeRows();
					}

					if (chartTypeSelector.SelectedIndex == 3)
					{
						int i0 = 0;
						// Each pass inserts one row, so i0 += 2 moves to the next original row.
						while (i0 < resultTable.Rows.Count - 1)
						{
							System.Data.DataRow t5 = resultTable.NewRow();
							t5[Module1.t<string>(3670280632u)] = resultTable.Rows[i0][Module1.w<string>(63600247u)];
							t5[Module1.s<string>(4137958441u)] = resultTable.Rows[i0 + 1][Module1.w<string>(3345431753u)];
							resultTable.Rows.InsertAt(t5, i0 + 1);
							i0 += 2;
						}
						AddEdgeRows();
					}

					if (chartTypeSelector.SelectedIndex == 4)
					{
						// Starts at 1 because each new row goes before row i1. That row then sits
						// at i1 + 1, which i1 += 2 moves past.
						int i1 = 1;
						while (i1 < resultTable.Rows.Count)
						{
							System.Data.DataRow t6 = resultTable.NewRow();
							t6[Module1.w<string>(63600247u)] = resultTable.Rows[i1][Module1.v<string>(38465239u)];
							t6[Module1.t<string>(2167656058u)] = resultTable.Rows[i1 - 1][Module1.v<string>(3669168489u)];
							resultTable.Rows.InsertAt(t6, i1);
							i1 += 2;
						}
						AddEdgeRows();
					}

					UpdateChartAxes();
				}

				private void AddEdgeRows()
				{
					// Needs at least one row. The appended row's step is computed after the
					// prepend, so its span includes the new first row.
					System.Data.DataRow t = resultTable.NewRow();
					t[Module1.t<string>(2167656058u)] = (double)resultTable.Rows[0][Module1.s<string>(4137958441u)];
					t[Module1.t<string>(3670280632u)] = (double)resultTable.Rows[0][Module1.w<string>(63600247u)] - ComputeStep(true);
					resultTable.Rows.InsertAt(t, 0);

					System.Data.DataRow t0 = resultTable.NewRow();
					t0[Module1.w<string>(63600247u)] = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.w<string>(63600247u)] + ComputeStep(false);
					t0[Module1.u<string>(2790358389u)] = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.v<string>(3669168489u)];
					resultTable.Rows.Add(t0);
				}

				private static double ComputeSlope(double x0, double x1, double y0, double y1)
				{
					// When x1 equals x0 the double division gives infinity or NaN and does not
					// throw.
					return (y1 - y0) / (x1 - x0);
				}

				private double ComputeStep(bool d)
				{
					// A tenth of the span from the first to the last row, e.g. 10 to 60 gives 5.
					double step = ((double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.v<string>(38465239u)] - (double)resultTable.Rows[0][Module1.s<string>(1847360791u)]) * 0.1;
					double result;
					// For a leading step, if stepping back stays above zero, the first row's value
					// is returned instead.
					if (d && (double)resultTable.Rows[0][Module1.v<string>(38465239u)] - step > 0d)
					{
						result = (double)resultTable.Rows[0][Module1.u<string>(3612648651u)];
					}
					else
					{
						result = step;
					}
					return result;
				}

				private void UpdateChartAxes()
				{
					double r;
					// The X range starts at zero unless the first value is zero or negative.
					if ((r = (double)resultTable.Rows[0][Module1.v<string>(38465239u)]) > 0d)
					{
						chart.Axis.X.RangeMin = 0d;
					}
					else
					{
						chart.Axis.X.RangeMin = r;
					}
					chart.Axis.X.RangeMax = (double)resultTable.Rows[resultTable.Rows.Count - 1][Module1.u<string>(3612648651u)];

					// Y is padded by 0.5 and always reaches down to -0.5, e.g. 2 to 8 gives -0.5
					// to 8.5, and -3 to 4 gives -3.5 to 4.5.
					if ((r = System.Linq.Enumerable.Min(System.Data.DataTableExtensions.AsEnumerable(resultTable), new System.Func<System.Data.DataRow, double>(RowColumnReaders.Instance.ReadSecondColumn))) > 0d)
					{
						chart.Axis.Y.RangeMin = -0.5;
					}
					else
					{
						chart.Axis.Y.RangeMin = r - 0.5;
					}
					chart.Axis.Y.RangeMax = System.Linq.Enumerable.Max(System.Data.DataTableExtensions.AsEnumerable(resultTable), new System.Func<System.Data.DataRow, double>(RowColumnReaders.Instance.ReadSecondColumn)) + 0.5;
				}

				protected override void Dispose(bool disposing)
				{
					// The components container is disposed only on an explicit Dispose, before the
					// base form releases its own resources.
					if (disposing && components != null)
					{
						components.Dispose();
					}
					base.Dispose(disposing);
				}
			}
		}
	}
}
