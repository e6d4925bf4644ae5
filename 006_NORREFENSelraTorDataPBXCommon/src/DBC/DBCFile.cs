/*
 * Turns a CAN database text file into a flat list of signals. parse walks the lines in order: each
 * message line sets the current id, extended flag and DLC, and each later SG_ line is collected
 * with its multiplexer tag. At every new message and at the end of the file, AddMessageSignals
 * resolves multiplexing and moves the batch into Signals, so a tag only ever refers to its own
 * message. Signal comments and value types are then matched over the whole text through
 * FindSignals, so Signals must be complete first.
 */
using NORREFEN.SelraTor.Data.PBXCommon.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace NORREFEN.SelraTor.Data.PBXCommon.DBC
{
	/// <summary>
	/// The signals of a CAN database (.dbc) file: messages (BO_), their signals (SG_), signal
	/// comments (CM_ SG_) and float value types (SIG_VALTYPE_). A multiplexed signal (m&lt;value&gt;)
	/// carries the multiplexer (M) of its message as RowCtrSignal.
	/// </summary>
	[Serializable]
	public class DBCFile
	{
		/// <summary>
		/// The top bit of a raw message id flags an extended id and is masked off. For example, raw
		/// 0x80000123 gives Id 0x123 with ExtendedId true.
		/// </summary>
		private const uint ExtendedIdFlag = 0x80000000;
		/// <summary>
		/// A message whose raw id equals this value is skipped together with all of its SG_ lines.
		/// </summary>
		private const uint IndependentSignalsMessageId = 0xC0000000;

		public enum SignalType
		{
			Unsigned,
			Signed,
			Float
		}

		[Serializable]
		public class DBCSignal
		{
			public uint Id { get; set; }
			public bool ExtendedId { get; set; }
			public int canDlc { get; set; }
			public string Name { get; set; }
			public uint DataStart { get; set; }
			public uint DataLength { get; set; }
			public bool BigEndian { get; set; }
			public bool Signed { get; set; }
			/// <summary>
			/// The SIG_VALTYPE_ of the signal: 0 integer, 1 32-bit float, 2 64-bit float.
			/// </summary>
			public int IsFloat { get; set; }
			public double Factor { get; set; }
			public double Offset { get; set; }
			public double Max { get; set; }
			public string Unit { get; set; }
			public string Description { get; set; }
			/// <summary>
			/// Set only for multiplexed signals, and stays null otherwise.
			/// </summary>
			public DBCSignal RowCtrSignal { get; set; }
			/// <summary>
			/// The digits after the "m" tag, so "m3" gives 3.
			/// </summary>
			public uint RowCtrVal { get; set; }

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Filled only by AddMessageSignals, in file order.
		/// </summary>
		public List<DBCSignal> Signals { get; } = new List<DBCSignal>();

		/// <summary>
		/// Reads the file; lines that cannot be read as signals, multiplexed signals without a
		/// multiplexer and the pseudo message of independent signals are skipped and reported on
		/// the trace.
		/// </summary>
		public static DBCFile parse(string path, out int messagesParsed, out int channelsParsed, out int channelsSkipped)
		{
			DBCFile result = new DBCFile();
			messagesParsed = 0;
			channelsSkipped = 0;
			Regex messageRegex = new Regex(Resources.strDBC_BO_Regex);
			Regex signalRegex = new Regex(Resources.strDBC_SG_Regex);
			string content = File.ReadAllText(path, Encoding.Default);

			// Stays false until the first message line and after the skipped pseudo message, so
			// SG_ lines there are dropped without being counted.
			bool inMessage = false;
			uint id = 0;
			bool extended = false;
			int dlc = 0;
			List<Tuple<DBCSignal, string>> messageSignals = new List<Tuple<DBCSignal, string>>();
			foreach (string line in content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
			{
				Match message = messageRegex.Match(line);
				if (message.Success)
				{
					// The previous message is flushed before the state changes, which also covers
					// a following pseudo message.
					channelsSkipped += result.AddMessageSignals(messageSignals);
					uint rawId = uint.Parse(message.Groups["id"].Value, CultureInfo.InvariantCulture);
					inMessage = rawId != IndependentSignalsMessageId;
					if (!inMessage)
					{
						Trace.WriteLine(string.Format(Resources.strDBCIgnoreMeasurementMessage, message.Groups["name"].Value));
						continue;
					}
					messagesParsed++;
					extended = (rawId & ExtendedIdFlag) != 0;
					id = rawId & ~ExtendedIdFlag;
					dlc = int.Parse(message.Groups["dlc"].Value, CultureInfo.InvariantCulture);
					continue;
				}
				// The prefix check keeps lines that are not signals out of the skipped count.
				if (!inMessage || !line.TrimStart().StartsWith("SG_ "))
				{
					continue;
				}
				Match signal = signalRegex.Match(line);
				if (!signal.Success)
				{
					Trace.WriteLine(string.Format(Resources.strDBCFailed2ParseChannelFormat, line.Trim()));
					channelsSkipped++;
					continue;
				}
				// Only FormatException is caught here, so a number that overflows its type leaves
				// parse.
				try
				{
					// The tag is kept beside the signal because the multiplexer may come later in
					// the same message.
					messageSignals.Add(Tuple.Create(new DBCSignal
					{
						Id = id,
						ExtendedId = extended,
						canDlc = dlc,
						Name = signal.Groups["name"].Value,
						DataStart = uint.Parse(signal.Groups["start"].Value, CultureInfo.InvariantCulture),
						DataLength = uint.Parse(signal.Groups["length"].Value, CultureInfo.InvariantCulture),
						BigEndian = signal.Groups["order"].Value == "0",
						Signed = signal.Groups["sign"].Value == "-",
						Factor = double.Parse(signal.Groups["factor"].Value, CultureInfo.InvariantCulture),
						Offset = double.Parse(signal.Groups["offset"].Value, CultureInfo.InvariantCulture),
						Max = double.Parse(signal.Groups["max"].Value, CultureInfo.InvariantCulture),
						Unit = signal.Groups["unit"].Value
					}, signal.Groups["mux"].Value));
				}
				catch (FormatException)
				{
					Trace.WriteLine(Resources.strDBCFailed2ParseChannel + " " + line.Trim());
					channelsSkipped++;
				}
			}
			// Flushes the last message, which no following message line would do.
			channelsSkipped += result.AddMessageSignals(messageSignals);

			foreach (Match comment in new Regex(Resources.strDBC_CMSG_Regex, RegexOptions.Multiline).Matches(content))
			{
				foreach (DBCSignal signal in result.FindSignals(comment))
				{
					signal.Description = comment.Groups["text"].Value;
				}
			}
			foreach (Match valueType in new Regex(Resources.strDBC_SIGVAL_Regex, RegexOptions.Multiline).Matches(content))
			{
				foreach (DBCSignal signal in result.FindSignals(valueType))
				{
					// Signals without an entry keep IsFloat 0.
					signal.IsFloat = int.Parse(valueType.Groups["type"].Value, CultureInfo.InvariantCulture);
				}
			}
			// Counts only the signals that were kept.
			channelsParsed = result.Signals.Count;
			return result;
		}

		/// <summary>
		/// Adds the collected signals of one message, joining each multiplexed signal to the
		/// message's multiplexer, and empties the list. Returns the number of signals skipped.
		/// </summary>
		private int AddMessageSignals(List<Tuple<DBCSignal, string>> messageSignals)
		{
			int skipped = 0;
			// Only the first signal tagged "M" serves as the multiplexer. With tags "M", "m0" and
			// "m1", the last two are joined to it with the values 0 and 1.
			DBCSignal multiplexer = messageSignals.Where(x => x.Item2 == "M").Select(x => x.Item1).FirstOrDefault();
			foreach (Tuple<DBCSignal, string> item in messageSignals)
			{
				string mux = item.Item2;
				if (mux.StartsWith("m"))
				{
					// A tag such as "m2M" ends with "M", and it is skipped just like an "m" tag in
					// a message without a multiplexer.
					if (multiplexer == null || mux.EndsWith("M"))
					{
						Trace.WriteLine(string.Format(Resources.strDBCUnsupportedRowCtr, item.Item1.Name));
						skipped++;
						continue;
					}
					item.Item1.RowCtrSignal = multiplexer;
					// A non-numeric suffix throws here, and nothing in this method or its callers
					// catches it.
					item.Item1.RowCtrVal = uint.Parse(mux.Substring(1), CultureInfo.InvariantCulture);
				}
				Signals.Add(item.Item1);
			}
			// The caller reuses the same list for the next message.
			messageSignals.Clear();
			return skipped;
		}

		private IEnumerable<DBCSignal> FindSignals(Match match)
		{
			// Masking matches the way Id was stored, so extended and plain forms of an id find the
			// same signals.
			uint id = uint.Parse(match.Groups["id"].Value, CultureInfo.InvariantCulture) & ~ExtendedIdFlag;
			List<DBCSignal> found = Signals.Where(x => x.Id == id && x.Name == match.Groups["name"].Value).ToList();
			// Traces only when no signal has this id at all. An unknown name under a known id
			// returns an empty list without a trace.
			if (!Signals.Any(x => x.Id == id))
			{
				Trace.WriteLine(string.Format(Resources.strDBCUnknownCANIDMessage, match.Groups["id"].Value));
			}
			return found;
		}
	}
}
