/*
 * Window that searches the given channels for points meeting a value condition and steps through
 * the hits in X order, asking the oscilloscope to jump to each. SetParameter supplies the channels
 * and a start time; each Find Next click pauses the oscilloscope, reruns the search when inputs or
 * the oscilloscope changed, and otherwise advances to the next hit, wrapping at the end. Size
 * changes of the oscilloscope, watched between OnLoad and OnClosing, mark the cached results
 * stale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace NORREFEN.Ixdalin.XamlControls
{
	internal partial class SearchForm : Form
	{
		private sealed class SearchPoint
		{
			internal Channel Channel;

			internal System.Windows.Point DataPoint;
		}

		private Oscilloscope Oscilloscope;
		
		/// <summary>
		/// Start position for the first results, cleared to NaN once a hit at or after it has been
		/// chosen.
		/// </summary>
		private double StartTime;

		private bool OscilloscopeDirty;

		private bool ParameterChanged;

		private double SearchedValue;

		/// <summary>
		/// True when the last search used the first combo box item.
		/// </summary>
		private bool SearchedCondition;

		private int SearchedPointsIndex;

		private List<Channel> Channels = new List<Channel>();

		private List<SearchPoint> SearchedPoints = new List<SearchPoint>();

		public SearchForm(Oscilloscope oscilloscope)
		{
			if (oscilloscope == null)
			{
				throw new ArgumentNullException("oscilloscope");
			}

			Oscilloscope = oscilloscope;

			InitializeComponent();

			// Set after InitializeComponent, because the combo box exists only from then on.
			ComboBox_Condition.SelectedIndex = 0;
		}

		private void DisposeInternal(bool disposing)
		{
			if (disposing)
			{
				Oscilloscope = null;

				if (Channels != null)
				{
					Channels.Clear();
					Channels = null;
				}

				if (SearchedPoints != null)
				{
					SearchedPoints.Clear();
					SearchedPoints = null;
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			Oscilloscope.SizeChanged += Oscilloscope_SizeChanged;

			// Selecting the text in the up-down's second child control lets typing replace the
			// current value; other layouts are skipped.
			TextBox text_box = num_Value.Controls[1] as TextBox;
			if (text_box != null)
			{
				text_box.SelectAll();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			Oscilloscope.SizeChanged -= Oscilloscope_SizeChanged;

			base.OnClosing(e);
		}

		/// <summary>
		/// KeyPreview in the designer lets the form see these keys before the focused control.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					btn_Abort.PerformClick();
					break;

				case Keys.Return:
					btn_FindNext.PerformClick();
					break;

				default:
					base.OnKeyDown(e);
					break;
			}
		}

		public void SetParameter(IEnumerable<Channel> channels, double startTime)
		{
			if (channels == null)
			{
				return;
			}

			Channels.Clear();
			Channels.AddRange(channels);
			StartTime = startTime;
			ConcatText();
			ParameterChanged = true;
		}

		internal void TitleChanged()
		{
			ConcatText();
		}

		private void ConcatText()
		{
			string text = Oscilloscope.WrappedParent.Title;

			text += " | Search ";

			// Zero or several channels read as All.
			if (Channels.Count == 1)
			{
				text += Channels[0].Name;
			}
			else
			{
				text += "All";
			}

			Text = text;
		}

		private int SearchPointSorter(SearchPoint left, SearchPoint right)
		{
			if (left.DataPoint.X < right.DataPoint.X)
			{
				return -1;
			}
			if (left.DataPoint.X > right.DataPoint.X)
			{
				return 1;
			}
			return 0;
		}

		private void btn_FindNext_Click(object sender, EventArgs e)
		{
			bool running = Oscilloscope.Running;
			lbl_Hints.Text = null;
			Oscilloscope.Running = false;
			// Results are rebuilt if the oscilloscope was running or resized, the channels
			// changed, or the value or condition differs from the last search.
			bool search = OscilloscopeDirty || running || ParameterChanged || SearchedValue != num_Value.Value || ((ComboBox_Condition.SelectedIndex == 0) != SearchedCondition);
			if (search)
			{
				SearchedPoints.Clear();
				for (int i = 0; i < Channels.Count; i++)
				{
					Channel channel = Channels[i];
					foreach (System.Windows.Point point in channel.Search((double)num_Value.Value, ComboBox_Condition.SelectedIndex == 0))
					{
						SearchedPoints.Add(new SearchPoint
						{
							Channel = channel,
							DataPoint = point
						});
					}
				}
				
				SearchedPoints.Sort(SearchPointSorter);
				if (!double.IsNaN(StartTime))
				{
					for (int i = 0; i < SearchedPoints.Count; i++)
					{
						// Points are sorted by X, so this picks the first hit at or after the
						// start time; if none qualifies, the index and start time stay as they
						// were.
						if (SearchedPoints[i].DataPoint.X >= StartTime)
						{
							SearchedPointsIndex = i;
							StartTime = double.NaN;
							break;
						}
					}
				}
				SearchedValue = (double)num_Value.Value;
				SearchedCondition = ComboBox_Condition.SelectedIndex == 0;
				ParameterChanged = false;
				OscilloscopeDirty = false;
			}
			if (SearchedPoints.Count == 0)
			{
				lbl_Hints.Text = "The specified value can't be found.";
				Oscilloscope.JumpToDataPoint(null, null);
			}
			else
			{
				if (!search)
				{
					// A fresh search shows the chosen index itself; only a repeated click
					// advances, e.g. with three hits an index of 2 becomes 3, which wraps to 0
					// with a hint.
					SearchedPointsIndex++;
				}
				if (SearchedPointsIndex >= SearchedPoints.Count)
				{
					lbl_Hints.Text = "The end of the search was reached.";
					SearchedPointsIndex = 0;
				}
				SearchPoint searchPoint = SearchedPoints[SearchedPointsIndex];
				Oscilloscope.JumpToDataPoint(searchPoint.Channel, searchPoint.DataPoint);
			}
		}

		private void btn_Abort_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Oscilloscope_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
			OscilloscopeDirty = true;
		}
	}
}
