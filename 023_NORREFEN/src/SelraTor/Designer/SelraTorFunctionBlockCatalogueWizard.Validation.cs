/*
 * Checks a catalogue table edited in a grid and switches the wizard between an error overlay and
 * the chart. ConfigureGridLayout sets numeric editing rules on the grid's first band when its
 * layout is initialized. DetermineWizardStep scans catalogueTable for missing values, a row-count
 * limit and ascending order, then passes the resulting LevelKind to ApplyStepState. ApplyStepState
 * toggles runButton and statusLabel and brings overlayPanel or chart to the front. Three static
 * helpers convert between separator-delimited strings and typed arrays using the invariant
 * culture.
 */
using System.Runtime.CompilerServices;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Designer;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Globalization;

namespace NORREFEN.SelraTor.Designer
{
    using Convert = System.Convert;
    using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

    public partial class SelraTorFunctionBlockCatalogueWizard : Form, NORREFEN.SelraTor.Data.IFunctionBlockCatalogueWizard, NORREFEN.SelraTor.Data.IStructureEditorWizard
    {

        /// <summary>
        /// Handles the grid's InitializeLayout. It fixes editor styles, value bounds, mask modes
        /// and formats on columns of band 0, looked up by key, and allows multi-cell operations
        /// with extended row selection.
        /// </summary>
        private void ConfigureGridLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns[Module1.s<string>(1847360791u)].Style = ColumnStyle.Double;
            e.Layout.Bands[0].Columns[Module1.u<string>(2790358389u)].Style = ColumnStyle.Double;
            // This column's bounds of ±999999.999 reject larger entries in the editor. Its key is
            // the same one DetermineWizardStep tests for null and for ascending order.
            e.Layout.Bands[0].Columns[Module1.v<string>(38465239u)].MinValue = -999999.999D;
            e.Layout.Bands[0].Columns[Module1.v<string>(38465239u)].MaxValue = 999999.999D;
            e.Layout.Bands[0].Columns[Module1.v<string>(3669168489u)].MinValue = -999999.999D;
            e.Layout.Bands[0].Columns[Module1.w<string>(3345431753u)].MaxValue = 999999.999D;
            e.Layout.Bands[0].Columns[Module1.t<string>(3670280632u)].MaskDisplayMode = MaskMode.IncludeBoth;
            e.Layout.Bands[0].Columns[Module1.s<string>(4137958441u)].MaskDataMode = MaskMode.Raw;
            e.Layout.Bands[0].Columns[Module1.s<string>(4137958441u)].Format = Module1.v<string>(3365636190u);
            e.Layout.Bands[0].Columns[Module1.w<string>(63600247u)].MaskInput = Module1.t<string>(4116652377u);
            e.Layout.Bands[0].Columns[Module1.u<string>(3612648651u)].MaskDataMode = MaskMode.Raw;
            e.Layout.Bands[0].Columns[Module1.w<string>(3345431753u)].MaskInput = Module1.t<string>(4116652377u);
            e.Layout.Bands[0].Columns[Module1.w<string>(63600247u)].Format = Module1.u<string>(340388666u);
            e.Layout.Bands[0].Columns[Module1.w<string>(3345431753u)].MaskDisplayMode = MaskMode.IncludeBoth;
            e.Layout.Override.AllowMultiCellOperations = AllowMultiCellOperation.All;
            e.Layout.Override.SelectTypeRow = SelectType.Extended;
        }

        /// <summary>
        /// Checks run in order, and later checks overwrite earlier ones. Row count therefore wins
        /// over missing values: 43 rows with blanks yield TooManyRows, and 0 or 1 row yields
        /// TooFewRows.
        /// </summary>
        private LevelKind DetermineWizardStep()
        {
            LevelKind result = LevelKind.Valid;
            int i = 0;
            while (i < this.catalogueTable.Rows.Count)
            {
                bool isX1Null = this.catalogueTable.Rows[i][Module1.v<string>(38465239u)] == DBNull.Value;
                if (isX1Null)
                {
                    result = LevelKind.MissingValues;
                }
                bool isX2Null = this.catalogueTable.Rows[i][Module1.v<string>(3669168489u)] == DBNull.Value;
                if (isX2Null)
                {
                    result = LevelKind.MissingValues;
                }
                i++;
            }
            // The upper limit of 42 must match the number shown in the TooManyRows message in
            // ApplyStepState.
            if (this.catalogueTable.Rows.Count < 2)
            {
                result = LevelKind.TooFewRows;
            }
            else
            {
                bool isTooMuch = this.catalogueTable.Rows.Count > 42;
                if (isTooMuch)
                {
                    result = LevelKind.TooManyRows;
                }
            }

            if (result == LevelKind.Valid)
            {
                int j = 1;
                while (j < this.catalogueTable.Rows.Count)
                {
                    // Requires a strictly greater value. If row 0 holds 2.0 in the compared column
                    // and row 1 holds 2.0, then 2.0 <= 2.0 and the result is NotAscending.
                    if (Convert.ToDouble(this.catalogueTable.Rows[j][Module1.v<string>(38465239u)]) <= Convert.ToDouble(this.catalogueTable.Rows[j - 1][Module1.t<string>(3670280632u)]))
                    {
                        result = LevelKind.NotAscending;
                    }
                    j++;
                }
            }

            this.ApplyStepState(result);
            return result;
        }

        /// <summary>
        /// Every error case disables runButton, shows statusLabel with a message and puts
        /// overlayPanel over the chart. DetermineWizardStep never produces InvalidRange or
        /// InvalidEntry.
        /// </summary>
        private void ApplyStepState(LevelKind mode)
        {
            switch (mode)
            {
                case LevelKind.TooFewRows:
                    this.runButton.Enabled = false;
                    this.statusLabel.Text = Module1.w<string>(460989018u);
                    this.statusLabel.Visible = true;
                    this.overlayPanel.BringToFront();
                    break;
                case LevelKind.MissingValues:
                    this.statusLabel.Visible = true;
                    this.runButton.Enabled = false;
                    this.statusLabel.Text = Module1.t<string>(2107219903u);
                    this.overlayPanel.BringToFront();
                    break;
                case LevelKind.InvalidRange:
                    this.statusLabel.Visible = true;
                    this.statusLabel.Text = Module1.t<string>(1053726841u);
                    this.runButton.Enabled = false;
                    this.overlayPanel.BringToFront();
                    break;
                case LevelKind.TooManyRows:
                    this.statusLabel.Text = Module1.u<string>(3303383218u) + 42.ToString() + Module1.t<string>(4027378028u);
                    this.runButton.Enabled = false;
                    this.statusLabel.Visible = true;
                    this.overlayPanel.BringToFront();
                    break;
                case LevelKind.NotAscending:
                    this.statusLabel.Visible = true;
                    this.statusLabel.Text = Module1.t<string>(4119412144u);
                    this.runButton.Enabled = false;
                    this.overlayPanel.BringToFront();
                    break;
                case LevelKind.InvalidEntry:
                    this.overlayPanel.BringToFront();
                    this.statusLabel.Text = Module1.s<string>(1621106297u);
                    this.statusLabel.Visible = true;
                    this.runButton.Enabled = false;
                    break;
                // Reached for Valid and any unlisted value. It reveals the chart and enables
                // running.
                default:
                    this.chart.BringToFront();
                    this.statusLabel.Visible = false;
                    this.runButton.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Keeps empty entries because of StringSplitOptions.None and trims each piece before
        /// conversion. For example, "1.5; 2" split on ";" gives [1.5, 2.0] as doubles. An empty
        /// piece such as one from "1;;2" makes the conversion throw.
        /// </summary>
        private static T1[] SplitAndConvert<T1>(string value, string seperator) where T1 : IConvertible
        {
            string[] stringArray = value.Split(new string[]
            {
                seperator
            }, StringSplitOptions.None).Select(x => x.Trim()).ToArray<string>();
            return Array.ConvertAll<string, T1>(stringArray, ConvertValue<string, T1>);
        }

        /// <summary>
        /// Formats each value with the invariant culture and adds no spaces, so [1.5, 2.0] joined
        /// with ";" gives "1.5;2". SplitAndConvert reads that string back.
        /// </summary>
        private static string JoinValues<T1>(T1[] values, string seperator) where T1 : IConvertible
        {
            string[] valueString = Array.ConvertAll<T1, string>(values, ConvertValue<T1, string>);
            return string.Join(seperator, valueString);
        }

        /// <summary>
        /// Convert.ChangeType with InvariantCulture makes '.' the decimal separator whatever the UI
        /// culture is. Text that won't parse raises a FormatException, and a type that can't
        /// convert raises an InvalidCastException.
        /// </summary>
        private static T2 ConvertValue<T1, T2>(T1 value) where T1 : IConvertible
        {
            return (T2)Convert.ChangeType(value, typeof(T2), CultureInfo.InvariantCulture);
        }
    }
}
