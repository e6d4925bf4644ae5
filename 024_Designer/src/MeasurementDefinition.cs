/*
 * Holds one channel's measurement settings and renders them as text by filling a template's
 * placeholders. Setting FbName picks the value range and, through GetCharacteristicTemplate, the
 * template. WriteDefinition fills that template and computes the address with CalculateAddress,
 * which offsets a base hex address by ChannelId times the type's byte size. SetMinimum and
 * SetMaximum must run after FbName is assigned, because the setter overwrites Min and Max.
 */
using NORREFEN.SelraTor.Data.PBXCommon;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal class MeasurementDefinition {

    private const string NonVolatileInteger = "NonVolatile_I";

    private const string NonVolatileFloat = "NonVolatile_F";

    private const string NonVolatileBoolean = "NonVolatile_B";

    /// <summary>
    /// Size in bytes of each slot, looked up by FbName; a name that is not one of its keys makes
    /// the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, int> byteSizes = new Dictionary<string, int>() {
        { 
            ResourceStrings.Nv_I,
            4},
        { 
            ResourceStrings.Nv_B,
            1},
        { 
            ResourceStrings.Nv_F,
            4}};

    private const string ReadOnlyKeyword = "READ_ONLY";

    /// <summary>
    /// Keyed by Info.Name; the value is spliced into the base address string before it is parsed.
    /// </summary>
    private Dictionary<string, string> addressPrefixes = new Dictionary<string, string>() {
        { 
            "KP650i",
            NonVolatileInteger},
        { 
            "CMDZ50",
            ReadOnlyKeyword}};

    private string fbName;

    public MeasurementDefinition(PBXInformation info, int channelId, string fbName, string name, string correctedName) {
        this.Info = info;
        this.ChannelId = channelId;
        this.FbName = fbName;
        this.Name = name;
        this.CorrectedName = correctedName;
    }

    public PBXInformation Info {
        get;
    }

    public int ChannelId {
        get;
    }

    public string FbName {
        get {
            return this.fbName;
        }
        // Unknown names show a message but are still stored, and Min and Max keep their earlier
        // values.
        set {
            if (value == NonVolatileFloat) {
                this.Min = System.Single.MinValue.ToString(CultureInfo.InvariantCulture);
                this.Max = System.Single.MaxValue.ToString(CultureInfo.InvariantCulture);
            }
            else if (value == NonVolatileInteger) {
                this.Min = System.Int32.MinValue.ToString(CultureInfo.InvariantCulture);
                this.Max = System.Int32.MaxValue.ToString(CultureInfo.InvariantCulture);
            }
            else if (value == NonVolatileBoolean) {
                // Boolean ranges are literal text, not numbers, and are copied into the template
                // unchanged.
                this.Min = "BooleanMin";
                this.Max = "BooleanMax";
            }
            else {
                MessageBox.Show(value + " is not a known/supported group");
            }
            this.fbName = value;
        }
    }

    public string Min {
        get;
        private set;
    }

    public string Max {
        get;
        private set;
    }

    public string Name {
        get;
    }

    public string CorrectedName {
        get;
    }

    public void SetMinimum(string val) {
        // Null or empty input is ignored, so the range set by FbName stays.
        if (!String.IsNullOrEmpty(val)) {
            this.Min = val;
        }
    }

    public void SetMaximum(string val) {
        if (!System.String.IsNullOrEmpty(val)) {
            this.Max = val;
        }
    }

    /// <summary>
    /// Returns an empty string for any other group name, including null.
    /// </summary>
    private string GetCharacteristicTemplate() {
        string charIdentifier = String.Empty;
        string fbName = this.FbName;
        if (fbName != null) {
            if (fbName == NonVolatileBoolean) {
                charIdentifier = ResourceStrings.CHAR_NonVolatile_B;
            }
            else if (fbName == NonVolatileFloat) {
                charIdentifier = ResourceStrings.CHAR_NonVolatile_F;
            }
            else if (fbName == NonVolatileInteger) {
                charIdentifier = ResourceStrings.CHAR_NonVolatile_I;
            }
        }

        return charIdentifier;
    }

    public void WriteDefinition(StringBuilder builder, Dictionary<string, string> startAddressList, bool readOnly) {
        string startAddress = null;
        string measurementPattern = this.GetCharacteristicTemplate();
        // If there is no start address for this group, the template is appended with its
        // placeholders unfilled.
        if (startAddressList.ContainsKey(this.FbName))
        {
            startAddress = CalculateAddress(startAddressList[this.FbName]);
            measurementPattern = measurementPattern.Replace(ResourceStrings.MeasurementNameIdentifier, this.CorrectedName);
            measurementPattern = measurementPattern.Replace(ResourceStrings.MeasurementDescriptionIdentifier, this.Name);
            measurementPattern = measurementPattern.Replace(ResourceStrings.MeasurementAddressIdentifier, startAddress);
            measurementPattern = measurementPattern.Replace(ResourceStrings.CharMinIdentifier, this.Min);
            measurementPattern = measurementPattern.Replace(ResourceStrings.CharMaxIdentifier, this.Max);
            // The read-only placeholder is always consumed, either with the keyword or with
            // nothing.
            if (readOnly) {
                measurementPattern = measurementPattern.Replace(ResourceStrings.ReadOnlyIdentifier, "READ_ONLY");
            }
            else {
                measurementPattern = measurementPattern.Replace(ResourceStrings.ReadOnlyIdentifier, String.Empty);
            }
            // Multiline mode lets ^ and $ match at each line, so lines with only whitespace are
            // dropped, such as one left by an emptied read-only placeholder, and every carriage
            // return is removed.
            measurementPattern = Regex.Replace(measurementPattern, @"^\s*$\n|\r", String.Empty, RegexOptions.Multiline);
        }
        builder.Append(measurementPattern);
        builder.Append(Environment.NewLine);
        builder.Append(Environment.NewLine);
    }

    private string CalculateAddress(string x) {
        BigInteger baseAdress, length;
        // For example, ChannelId 3 with a 4-byte type gives an offset of 12.
        int byteSize = this.ChannelId * this.byteSizes[this.FbName];
        if (this.addressPrefixes.ContainsKey(this.Info.Name))
        {
            // StringExtensions.ReplaceRange is given position 2 and a count of 1, so the inserted
            // text goes after the first two characters, which are normally "0x".
            x = StringExtensions.ReplaceRange(x, 2, 1, this.addressPrefixes[this.Info.Name]);
        }
        // On failure the message is shown but execution continues; TryParse leaves baseAdress at
        // zero, so the result is just the offset.
        if (!System.Numerics.BigInteger.TryParse(x.Replace("0x", ""), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out baseAdress)) {
            MessageBox.Show(x + " is not a valid hexadecimal address.");
        }
        // Converts the int offset to BigInteger so the addition below cannot overflow.
        if (!System.Numerics.BigInteger.TryParse(byteSize.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out length)) {
            MessageBox.Show("Failed to parse '" + x + "'. Abort.");
        }

        var result = System.Numerics.BigInteger.Add(baseAdress, length);
        
        // Tracing base "0x1000" with offset 12 gives 4108, returned as "0x100C".
        return "0x" + result.ToString("X");
    }
}
