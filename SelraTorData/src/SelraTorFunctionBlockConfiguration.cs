using NORREFEN.SelraTor.Data.Elements;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace NORREFEN.SelraTor.Data
{
	/// <summary>
	/// The settings of a function block, kept on the block as one pipe string of
	/// "Name|DataType|Value" triples and handed to the wizards as a table with the columns Name
	/// (string), DataType (int) and Value. Values of DataType 3 are integers and come as long, values
	/// of DataType 2 are real numbers and come as double; all other values come as their text (e.g.
	/// DataType 4, the hexadecimal arrays of a table).
	/// </summary>
	public static class SelraTorFunctionBlockConfiguration
	{
		private const char Separator = '|';
		private const int IntegerDataType = 3;
		private const int RealDataType = 2;
		public const string SETTINGS_PROPERITY = "Name";
		public const string SETTINGS_VALUE = "Value";

		public static DataTable GetSettingDataTable(SelraTorFunctionBlock functionBlock)
		{
			DataTable table = new DataTable("Settings");
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("DataType", typeof(int));
			table.Columns.Add("Value", typeof(object));
			if (string.IsNullOrEmpty(functionBlock.SettingPipeString))
			{
				return table;
			}

			string[] parts = functionBlock.SettingPipeString.Split(Separator);
			if (parts.Length % 3 != 0)
			{
				throw new FormatException("The settings of " + functionBlock.Name + " are not made of Name|DataType|Value triples.");
			}
			for (int i = 0; i < parts.Length; i += 3)
			{
				int dataType = int.Parse(parts[i + 1], CultureInfo.InvariantCulture);
				object value = dataType == IntegerDataType ? (object)long.Parse(parts[i + 2], CultureInfo.InvariantCulture)
					: dataType == RealDataType ? (object)double.Parse(parts[i + 2], CultureInfo.InvariantCulture) : parts[i + 2];
				table.Rows.Add(parts[i], dataType, value);
			}
			table.AcceptChanges();
			return table;
		}

		public static string GetSettingPipeString(SelraTorFunctionBlock functionBlock)
		{
			return functionBlock.SettingPipeString;
		}

		/// <summary>
		/// Writes all rows of settings back to the block; acceptChanges marks the table's rows as
		/// unchanged afterwards.
		/// </summary>
		public static void SetSettingPipeString(SelraTorFunctionBlock functionBlock, DataTable settings, bool acceptChanges = true)
		{
			List<string> parts = new List<string>();
			foreach (DataRow row in settings.Rows)
			{
				if (row.RowState == DataRowState.Deleted)
				{
					continue;
				}
				foreach (object field in new[] { row["Name"], row["DataType"], row["Value"] })
				{
					string text = Convert.ToString(field, CultureInfo.InvariantCulture);
					if (text.IndexOf(Separator) >= 0)
					{
						throw new ArgumentException("A setting must not contain '" + Separator + "': " + text, "settings");
					}
					parts.Add(text);
				}
			}
			functionBlock.SettingPipeString = string.Join(Separator.ToString(), parts.ToArray());
			if (acceptChanges)
			{
				settings.AcceptChanges();
			}
		}
	}
}
