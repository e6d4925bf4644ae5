/*
 * Holds the settings of a two-dimensional lookup table and moves them between three forms: rows of
 * a DataTable, the typed properties here, and a Map control model. The constructor copies rows
 * into properties by matching each row's Name to a public property, and ApplyChangesToDataTable
 * writes those properties back into the same retained table. ApplyChangesFromMap flattens a map's
 * axes and value grid into breakpoint arrays and TableData. InitializeSavedSettingsOnMap and
 * CreateNewMap go the other way, and each resets the map to defaults on the way. Table values are
 * held in four chunks of at most 64 floats, which caps a table at 256 cells.
 */
using NORREFEN.Ixdalin.Controls;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace NORREFEN.SelraTor.Designer
{
    using Convert = System.Convert;
    public class FunctionBlockSettings
    {
        public const int MAXCOUNTTABLEDATA_N = 64;
        /// <summary>
        /// 256 cells in all. The setup dialog checks Columns * Rows against this value, and the
        /// TableData setter keeps no more than this.
        /// </summary>
        public const int MAXCOUNTTABLEDATA = 4 * MAXCOUNTTABLEDATA_N;

        /// <summary>
        /// Only rows whose Name matches a public property of this class are used. DataType 3 cells
        /// must hold a boxed long, or the cast throws. DataType 4 cells are parsed from a hex
        /// string into a float array. Other types and unmatched names are ignored, so a property
        /// with no row keeps its default: a null array or a zero count.
        /// </summary>
        public FunctionBlockSettings (DataTable dataTable)
        {
            OriginalDataTable = dataTable;
            Type theType = typeof(FunctionBlockSettings);
            foreach (DataRow row in dataTable.Rows)
            {
                PropertyInfo propInfo = theType.GetProperty((string)row["Name"]);
                if (propInfo != null)
                {
                    switch ((int)row["DataType"])
                    {
                        case 3:
                            propInfo.SetValue(this, (long)row["Value"]);
                            break;
                        case 4:
                            propInfo.SetValue(this, Conversion.Conversion.FromHexStringArray((string)row["Value"]));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Kept so that ApplyChangesToDataTable can update these same rows in place and return this
        /// instance.
        /// </summary>
        private DataTable OriginalDataTable;
        /// <summary>
        /// Names of display properties saved per function block. ApplySavedPropertiesOnMap reads
        /// each one under a Wizard2D$ prefix and sets it on the Map, or on the CharacteristicView
        /// if the Map lacks it.
        /// </summary>
        private HashSet<string> saveProperties = new HashSet<string>()
        {
            "DecimalPlaces",
            "YAxisDecimalPlaces",
            "XAxisDecimalPlaces",
            "XAxisIncrement",
            "YAxisIncrement",
            "Increment",
            "DataGridViewShowColorSpectrum",
            "Font",
            "PanelBackColor",
            "ChartMapLegendVisible",
            "ChartMapLegendAlignment",
            "ChartSwapAxis",
            "ChartXAxisOrder",
            "ChartYAxisOrder",
            "ChartMapFlipAxis",
            "ChartMapFlipAxisAnimations",
            "ChartMapShowSurfaceBrushAtAxis",
            "ChartMapWireframe",
            "ChartMapWireframeThickness",
            "AutoScale",
            "ScaleMinimum",
            "ScaleMaximum",
            "Interval",
            "ChartMapXAxisColor",
            "ChartMapYAxisColor",
            "ChartMapZAxisColor"
        };

        public HashSet<string> SaveProperties {
            get { return saveProperties; }
        }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[]  BreakpointsColumn { get; set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public long     BreakpointsColumnCount { get; set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[]  BreakpointsRow { get; set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public long     BreakpointsRowCount { get; set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public long     CatalogId { get; private set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public long     LookupMethod { get; set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public long     MemorySize { get; private set; }
        /// <summary>
        /// Reading joins the four chunks in order, so TableData1 to TableData4 must all be assigned
        /// first, and only this setter assigns them. Before that, Concat receives null and throws.
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[]  TableData {
            get { return TableData1.Concat(TableData2).Concat(TableData3).Concat(TableData4).ToArray(); }
            // Writing splits the array into chunks of 64 and leaves the unused chunks empty. For
            // example, 200 values give chunks of 64, 64, 64 and 8, and 300 values give four full
            // chunks with the last 44 values dropped.
            set {
                TableData1 = value.Take(MAXCOUNTTABLEDATA_N).ToArray();
                if (value.Length > MAXCOUNTTABLEDATA_N)
                    TableData2 = value.Skip(MAXCOUNTTABLEDATA_N).Take(MAXCOUNTTABLEDATA_N).ToArray();
                else
                    TableData2 = new float[0];
                if(value.Length > 2 * MAXCOUNTTABLEDATA_N)
                    TableData3 = value.Skip(2 * MAXCOUNTTABLEDATA_N).Take(MAXCOUNTTABLEDATA_N).ToArray();
                else
                    TableData3 = new float[0];
                if(value.Length > 3 * MAXCOUNTTABLEDATA_N)
                    TableData4 = value.Skip(3 * MAXCOUNTTABLEDATA_N).Take(MAXCOUNTTABLEDATA_N).ToArray();
                else
                    TableData4 = new float[0];
            }
        }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[] TableData1 { get; private set;}
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[] TableData2 { get; private set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[] TableData3 { get; private set; }
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public float[] TableData4 { get; private set; }
        /// <summary>
        /// True only while SetDefaultMapSettings is writing defaults onto a map, so code that reads
        /// it can tell those writes apart from other writes.
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public bool SettingProperties {get { return settingValues; }}

        private bool settingValues = false;
        /// <summary>
        /// X axis values become the column breakpoints and Y axis values become the row
        /// breakpoints, both narrowed from double to float.
        /// </summary>
        public void ApplyChangesFromMap(Map map)
        {
            BreakpointsColumn   = Array.ConvertAll(map.XAxisValue, x => (float)x);
            BreakpointsColumnCount  = map.XAxisValue.Length;
            BreakpointsRow      = Array.ConvertAll(map.YAxisValue, x => (float)x);
            BreakpointsRowCount = map.YAxisValue.Length;
            // The array is sized from the whole grid and filled with X as the outer index. With 3
            // columns and 2 rows, Value[1,0] lands at index 1 * 2 + 0 = 2.
            float[] tableData   = new float[map.Value.Length];
            for(int i = 0; i < BreakpointsColumnCount; i++)
            {
                for(int j = 0; j < BreakpointsRowCount; j++)
                {
                    tableData[i * BreakpointsRowCount + j] = (float)map.Value[i, j];
                }
            }
            // Assigning through TableData splits the flat array into chunks and drops anything
            // past 256 values.
            TableData           = tableData;
        }

        /// <summary>
        /// Rows are matched the same way as in the constructor, and DataType 4 arrays are turned
        /// back into hex strings. The table given to the constructor is changed in place and then
        /// returned.
        /// </summary>
        public DataTable ApplyChangesToDataTable()
        {
            Type theType = typeof(FunctionBlockSettings);
            foreach (DataRow row in OriginalDataTable.Rows)
            {
                PropertyInfo propInfo = theType.GetProperty((string)row["Name"]);
                if (propInfo != null)
                {
                    switch ((int) row["DataType"])
                    {
                        case 3:
                            row["Value"] = propInfo.GetValue(this);
                            break;
                        case 4:
                            var val = (float[])propInfo.GetValue(this);
                            row["Value"] = Conversion.Conversion.ToHexStringArray(val);
                            break;
                        default:
                            break;
                    }
                }
            }
            return OriginalDataTable;
        }

        /// <summary>
        /// Returns a bare Map without the defaults that SetDefaultMapSettings applies.
        /// </summary>
        public Map CreateMap(string channelName = "", string channelUnit = "")
        {
            Map fb = new Map(channelName, channelUnit);
            return fb;
        }

        /// <summary>
        /// The order matters. Defaults are written first, saved properties then override them, and
        /// display strings are built last so they use any saved decimal places.
        /// </summary>
        public void InitializeSavedSettingsOnMap(SelraTorFunctionBlock currentBlock, Map result, CharacteristicView view)
        {
            SetDefaultMapSettings(result);
            ApplySavedPropertiesOnMap(currentBlock, result, view);

            // Without breakpoints the map keeps only the defaults and the saved settings, with no
            // axes or values.
            if (BreakpointsColumn == null || BreakpointsRow == null)
                return;

            result.XAxisValue = Array.ConvertAll(BreakpointsColumn, xCell => (double)xCell);
            result.YAxisValue = Array.ConvertAll(BreakpointsRow, yCell => (double)yCell);

            double[] tableData = Array.ConvertAll(TableData, x => (double)x);
            // TableData is rebuilt into a grid of column count by row count. Convert.ToInt32
            // throws if either count exceeds the int range.
            result.Value = Conversion.Conversion.Make2DArray(tableData, Convert.ToInt32(BreakpointsColumnCount), Convert.ToInt32(BreakpointsRowCount));
            // The format string comes from the decimal places. For example, 2 gives F2, so 1.5
            // shows as 1.50, with the current culture's decimal separator.
            result.XAxisDisplayValue = Array.ConvertAll(result.XAxisValue, xCell => xCell.ToString(string.Format("F{0}", result.XAxisDecimalPlaces), CultureInfo.CurrentCulture));
            result.YAxisDisplayValue = Array.ConvertAll(result.YAxisValue, yCell => yCell.ToString(string.Format("F{0}", result.YAxisDecimalPlaces), CultureInfo.CurrentCulture));

            result.DisplayValue = Conversion.Conversion.Convert2DArrayType(result.Value, Convert.ToInt32(BreakpointsColumnCount), Convert.ToInt32(BreakpointsRowCount), result.DecimalPlaces);
        }

        /// <summary>
        /// Creates an x by y table whose axes are numbered from 1 and whose values are all zero.
        /// The display value cells start as null.
        /// </summary>
        public Map CreateNewMap(int x, int y, string channelName = "", string channelUnit = "")
        {
            Map fb = new Map(channelName, channelUnit);
            fb.XAxisValue = setAxisValues(new double[x]);
            fb.YAxisValue = setAxisValues(new double[y]);
            // Defaults are applied before the axis strings are built, so those strings use the
            // default of 2 decimal places.
            SetDefaultMapSettings(fb);
            fb.XAxisDisplayValue = Array.ConvertAll(fb.XAxisValue, xCell => xCell.ToString(string.Format("F{0}", fb.XAxisDecimalPlaces), CultureInfo.CurrentCulture));
            fb.YAxisDisplayValue = Array.ConvertAll(fb.YAxisValue, yCell => yCell.ToString(string.Format("F{0}", fb.YAxisDecimalPlaces), CultureInfo.CurrentCulture));
            fb.Value = new double[x, y];
            fb.DisplayValue = new string[x, y];

            return fb;
        }

        /// <summary>
        /// Both counts must be zero. A table with only one empty axis is not treated as default.
        /// </summary>
        public static bool CheckIfDefault(FunctionBlockSettings functionBlockSettings)
        {
            if(functionBlockSettings.BreakpointsColumnCount == 0 && functionBlockSettings.BreakpointsRowCount == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Each saved value is looked up on the Map first and only then on the view, so a name that
        /// both types have always goes to the Map.
        /// </summary>
        public void ApplySavedPropertiesOnMap(SelraTorFunctionBlock currentBlock, Map map, CharacteristicView view)
        {
            foreach(var item in SaveProperties)
            {
                object objOfProperty = map;
                var savedProperty = SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.ReadPropertyFromFB<object>("Wizard2D$" + item, currentBlock);
                // A name with nothing saved on the block is skipped and keeps its current value.
                if(savedProperty == null)
                    continue;
                PropertyInfo propInfo = ((object)map).GetType().GetProperty(item);
                if (propInfo == null)
                {
                    propInfo = ((object)view).GetType().GetProperty(item);
                    objOfProperty = view;
                }
                // A name found on neither object ends the whole loop, so any names not yet visited
                // are left unapplied.
                if (propInfo == (PropertyInfo)null)
                    return;
                // The saved object must match the property's type, or reflection throws.
                propInfo.SetValue(objOfProperty, savedProperty);
            }
        }

        /// <summary>
        /// Minimums, maximums and alarm bounds are set to the full float range. The same map is
        /// returned.
        /// </summary>
        Map SetDefaultMapSettings(Map map)
        {
            // Set for the duration of the writes below and cleared after them.
            settingValues = true;
            map.Increment = 1;
            map.FormatVisible = false;
            map.Format = ValueObjectTypes.Physical;
            map.XAxisFormat = ValueObjectTypes.Physical;
            map.YAxisFormat = ValueObjectTypes.Physical;
            map.XAxisState = AxisStates.Editable;
            map.YAxisState = AxisStates.Editable;
            map.AutoScale = true;
            map.IsReadOnly = false;
            map.XAxisMinimum = Single.MinValue;
            map.XAxisMaximum = Single.MaxValue;
            map.XAxisAlarmLow = Single.MinValue;
            map.XAxisAlarmHigh = Single.MaxValue;
            map.YAxisMinimum = Single.MinValue;
            map.YAxisMaximum = Single.MaxValue;
            map.YAxisAlarmLow = Single.MinValue;
            map.YAxisAlarmHigh = Single.MaxValue;
            map.DecimalPlaces = 2;
            map.XAxisDecimalPlaces = 2;
            map.YAxisDecimalPlaces = 2;
            map.Minimum = Single.MinValue;
            map.Maximum = Single.MaxValue;
            map.AlarmLow = Single.MinValue;
            map.AlarmHigh = Single.MaxValue;
            map.ScaleMinimum = -10000;
            map.ScaleMaximum = 10000;
            settingValues = false;

            return map;
        }

        /// <summary>
        /// Fills the array in place with 1, 2, 3 and so on, and returns the same array. For
        /// example, a length of 3 gives [1, 2, 3].
        /// </summary>
        internal static double[] setAxisValues(double[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = i + 1;
            }
            return array;
        }
    }
}
