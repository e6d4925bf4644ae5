/*
 * Describes one CAN input channel through getter-only properties: its name, value range,
 * conversion coefficients, unit, byte order and data type, and where the signal sits in a CAN
 * frame. The CAN ID and frame position live in a nested SChannelSource. The BitOrByte mode decides
 * whether DataStart and DataLength count bits or whole bytes, and the get*Bit methods turn both
 * into bit counts. GetDataType picks a DataTypes value from a DBC signal's kind and size.
 * CanInMultiplexerConfig copies only a signal's layout fields, either from a DBC signal or from a
 * channel, and CanInConfig adds the CAN ID and extended flag on top.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.DBC {
    using NORREFEN.SelraTor.Data.PBXCommon.Properties;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    /// <summary>
    /// The shown properties have only getters, so a channel's values come from the field
    /// initialisers below or from the internal constructor.
    /// </summary>
    public sealed class ChannelCan {
        
        private string mName = string.Empty;
        
        private string mDescription = string.Empty;
        
        private double mMin;
        
        /// <summary>
        /// The default range 0 to 255 covers every value of the default BYTE data type.
        /// </summary>
        private double mMax = 255D;
        
        /// <summary>
        /// Shared template for the coefficients, copied into each new instance by the mCoeffs
        /// initialiser.
        /// </summary>
        public static readonly double[] mStandardCoeffs = new double[] {
                0,
                1,
                0,
                0,
                0,
                1};
        
        /// <summary>
        /// Cloning gives each channel its own array, so writing into one channel's Coeffs does not
        /// change mStandardCoeffs or any other channel.
        /// </summary>
        private double[] mCoeffs = ((double[])(mStandardCoeffs.Clone()));
        
        /// <summary>
        /// The unit and unit group start from resource strings, not from literals in this class.
        /// </summary>
        private string mUnit = NORREFEN.SelraTor.Data.PBXCommon.Properties.Resources.strDefUnitDefault;
        
        private string mUnitGroup = NORREFEN.SelraTor.Data.PBXCommon.Properties.Resources.strDefUnitGroupDefault;
        
        private ByteOrders mByteOrder = ByteOrders.LittleEndian;
        
        private DataTypes mDataType = DataTypes.BYTE;
        
        /// <summary>
        /// Created eagerly, so with either constructor the getters that read mConfig find an object
        /// to read from.
        /// </summary>
        private SChannelSource mConfig = new SChannelSource();
        
        private string mMeasSheet;
        
        private uint mMultiplexerValue;
        
        /// <summary>
        /// Null means the channel is not multiplexed; SignalType and the getMultiplexer* methods
        /// branch on this.
        /// </summary>
        private CanInMultiplexerConfig mMultiplexerConfig;
        
        private bool mAdjustAutomaically;
        
        public ChannelCan() {
        }
        
        /// <summary>
        /// Sets only the name and description; every other field keeps its initialiser value.
        /// </summary>
        internal ChannelCan(string name, string description) {
            this.mName = name;
            this.mDescription = description;
        }
        
        #region Signed getter
        /// <summary>
        /// Gets whether or not the signal type is signed (signed or float). 
        /// </summary>
        /// <returns>A boolean value indicating wether or not the signal is signed.</returns>
        public bool isSigned() {
            // Floats count as signed here; BOOL, BYTE, WORD, LONG and UNKNOWN fall through to
            // false.
            switch (DataType) {
                case ChannelCan.DataTypes.SBYTE:
                case ChannelCan.DataTypes.SWORD:
                case ChannelCan.DataTypes.SLONG:
                case ChannelCan.DataTypes.FLOAT32:
                case ChannelCan.DataTypes.FLOAT64:
                    return true;
                default:
                    return false;
            }
        }
        #endregion
        #region Adjust automatically getter
        /// <summary>
        /// Gets whether or not the conversion should be recalculated after a coefficient change (on save).
        /// </summary>
        [Browsable(false)]
        [XmlAttribute()]
        [DefaultValue(false)]
        public bool AdjustAutomatically {
            get {
                return this.mAdjustAutomaically;
            }
        }
        #endregion
        
        #region Name getter
        public string Name {
            get {
                return this.mName;
            }
        }
        #endregion
        #region Description getter
        [DefaultValue("")]
        public string Description {
            get {
                return this.mDescription;
            }
        }
        #endregion
        #region Minimum getter
        public double Min {
            get {
                return this.mMin;
            }
        }
        #endregion
        #region Maximum getter
        public double Max {
            get {
                return this.mMax;
            }
        }
        #endregion
        #region Coefficient getter
        /// <summary>
        /// Returns the channel's own array, not a copy; GetChannelCoeffs returns a copy.
        /// </summary>
        public double[] Coeffs {
            get {
                return this.mCoeffs;
            }
        }
        #endregion
        #region Unit getter
        public string Unit {
            get {
                return this.mUnit;
            }
        }
        #endregion
        #region Unit group getter
        [ReadOnly(true)]
        [DefaultValue("none")]
        public string UnitGroup {
            get {
                return this.mUnitGroup;
            }
        }
        #endregion
        #region Byte order getter
        public ByteOrders ByteOrder {
            get {
                return this.mByteOrder;
            }
        }
        #endregion
        #region Data type getter
        [ReadOnly(true)]
        public DataTypes DataType {
            get {
                return this.mDataType;
            }
        }
        #endregion
        #region CANID getter
        [XmlIgnore()]
        [Browsable(false)]
        public uint CanId {
            get {
                return this.mConfig.id;
            }
        }
        #endregion
        #region Extended CANID getter
        public bool ExtendedCanId {
            get {
                return this.mConfig.extendedCanId;
            }
        }
        #endregion
        #region Extended CANID getter
        /// <summary>
        /// Reads the same flag as ExtendedCanId; CanInConfig copies its value from this property.
        /// </summary>
        public bool Extended {
            get {
                return this.mConfig.extendedCanId;
            }
        }
        #endregion
        #region Signal timeout getter
        public uint Timeout {
            get {
                return this.mConfig.timeout;
            }
        }
        #endregion
        #region Signal default value getter
        public double DefaultValue {
            get {
                return this.mConfig.defaultValue;
            }
        }
        #endregion
        #region In datastart selection mode getter
        public BitOrByteType BitOrByte {
            get {
                return this.mConfig.bitOrByte;
            }
        }
        #endregion
        
        #region Datastart byte getter
        /// <summary>
        /// dataStart is a ushort, and the cast keeps only the low 8 bits, so for example 256 comes
        /// back as 0.
        /// </summary>
        public byte DataStart {
            get {
                return ((byte)(this.mConfig.dataStart));
            }
        }
        #endregion
        #region Datalength byte getter
        public byte DataLength {
            get {
                return ((byte)(this.mConfig.dataLength));
            }
        }
        #endregion
        #region Multiplexer value getter
        public uint MultiplexerValue {
            get {
                return this.mMultiplexerValue;
            }
        }
        #endregion
        #region Signal type getter
        public CanSignalTypes SignalType {
            get {
                // The type is derived, not stored: only Signal or MultiplexedSignal can come back
                // from this getter.
                if ((this.mMultiplexerConfig != null)) {
                    return CanSignalTypes.MultiplexedSignal;
                }
                else {
                    return CanSignalTypes.Signal;
                }
            }
        }
        #endregion
        #region Multiplexer config getter
        [Browsable(false)]
        [DefaultValue(null)]
        public CanInMultiplexerConfig MultiplexerConfig {
            get {
                return this.mMultiplexerConfig;
            }
        }
        #endregion
        #region Config getter
        [XmlIgnore()]
        [Browsable(false)]
        public CanInConfig Config {
            get {
                // Builds a new snapshot on every read, so changing the returned object does not
                // change this channel.
                return new CanInConfig(this);
            }
        }
        #endregion
        /// <summary>
        /// Turns a DBC signal kind and length into a DataTypes value; bitOrByte says whether
        /// dataLength counts bits or bytes.
        /// </summary>
        internal static DataTypes GetDataType(DBCFile.SignalType signalType, BitOrByteType bitOrByte, byte dataLength) {
            // Float signals longer than 32 bits become FLOAT64, all other float signals become
            // FLOAT32.
            if ((signalType == DBCFile.SignalType.Float)) {
                // The length is converted to bits first: byte mode with length 8 gives 64 bits, so
                // FLOAT64; bit mode with length 32 stays 32, so FLOAT32.
                return ((((bitOrByte == BitOrByteType.BYTE) ? (dataLength * 8) : dataLength) > 32) ? DataTypes.FLOAT64 : DataTypes.FLOAT32);
            }
            else {
                // Only DBC Signed maps to the signed integer types; any other non-float kind maps
                // to the unsigned ones.
                return getDataType((signalType == DBCFile.SignalType.Signed), bitOrByte, dataLength);
            }
        }
        
        private static DataTypes getDataType(bool signed, BitOrByteType bitOrByte, byte dataLength) {
            // vermeintliche Anzahl von Datenbytes ermitteln
            int dataBytes = ((bitOrByte == BitOrByteType.BYTE) ? dataLength : ((dataLength / 8) + ((dataLength % 8) > 0 ? 1 : 0)));
            // Bit lengths are rounded up to whole bytes: 12 bits gives 1 + 1 = 2 bytes, so WORD or
            // SWORD. A length of 0 gives BYTE, and anything above 2 bytes, including more than 4,
            // gives LONG or SLONG.
            switch (dataBytes) {
                case 0:
                case 1:
                    return (signed ? DataTypes.SBYTE : DataTypes.BYTE);
                case 2:
                    return (signed ? DataTypes.SWORD : DataTypes.WORD);
                default:
                    return (signed ? DataTypes.SLONG : DataTypes.LONG);
            }
        }
        
        public double[] GetChannelCoeffs() {
            // Returns a copy so that callers can edit it without changing the channel's
            // coefficients.
            return (this.Coeffs.Clone() as double[]);
        }
        
        public byte getStartBit() {
            // In byte mode the start byte is multiplied by 8, so byte 3 gives bit 24. The cast to
            // byte wraps from byte 32 on, since 32 * 8 = 256 gives 0.
            return ((this.BitOrByte != BitOrByteType.BIT) ? ((byte)((this.DataStart * 8))) : this.DataStart);
        }
        
        public byte getBitLength() {
            return ((this.BitOrByte != BitOrByteType.BIT) ? ((byte)((this.DataLength * 8))) : this.DataLength);
        }
        
        public byte getMultiplexerStartByte() {
            if ((this.mMultiplexerConfig != null)) {
                // In bit mode the start bit is divided by 8 with integer division, so bit 13 gives
                // byte 1; byte mode returns DataStart unchanged.
                return ((this.mMultiplexerConfig.BitOrByte == BitOrByteType.BIT) ? ((byte)((this.mMultiplexerConfig.DataStart / 8))) : this.mMultiplexerConfig.DataStart);
            }
            else {
                // 255 is returned when there is no multiplexer config; getMultiplexerStartBit does
                // the same.
                return ((byte)(255));
            }
        }
        
        public byte getMultiplexerStartBit() {
            if ((this.mMultiplexerConfig != null)) {
                return ((this.mMultiplexerConfig.BitOrByte != BitOrByteType.BIT) ? ((byte)((this.mMultiplexerConfig.DataStart * 8))) : this.mMultiplexerConfig.DataStart);
            }
            else {
                return ((byte)(255));
            }
        }
        
        public byte getMultiplexerBitLength() {
            if ((this.mMultiplexerConfig != null)) {
                return ((this.mMultiplexerConfig.BitOrByte != BitOrByteType.BIT) ? ((byte)((this.mMultiplexerConfig.DataLength * 8))) : this.mMultiplexerConfig.DataLength);
            }
            else {
                // A channel without a multiplexer config reports a length of 0 bits.
                return ((byte)(0));
            }
        }
        
        /// <summary>
        /// Lowers values from 1 to 254 by one and returns 0 and 255 unchanged, so 5 gives 4 and 255
        /// stays 255.
        /// </summary>
        private byte getRowCtrVal(byte val) {
            if (((val > 0) 
                        && (val < 255))) {
                return ((byte)((val - 1)));
            }
            else {
                return val;
            }
        }
        
        public string MeasSheet {
            get {
                return this.mMeasSheet;
            }
        }
        
        /// <summary>
        /// Public fields hold the CAN ID, timeout, default value and frame position. With the
        /// defaults, a new source describes one byte starting at byte 0.
        /// </summary>
        public sealed class SChannelSource {
            
            public uint id;
            
            [DefaultValue(false)]
            public bool extendedCanId;
            
            [DefaultValue(0)]
            public uint timeout;
            
            [DefaultValue(0)]
            public double defaultValue;
            
            [DefaultValue(BitOrByteType.BYTE)]
            public BitOrByteType bitOrByte;
            
            [DefaultValue(((byte)(255)))]
            public byte rowCtrPos = 255;
            
            [DefaultValue(0)]
            public byte rowCtrVal;
            
            public ushort dataStart;
            
            /// <summary>
            /// dataStart is left at 0 and dataLength starts at 1, both counted in bytes because
            /// bitOrByte defaults to BYTE.
            /// </summary>
            public ushort dataLength = 1;
        }
        
        /// <summary>
        /// Adds the CAN ID and extended flag to the layout fields. The base constructor runs first
        /// and copies the channel's byte order, data type, bit/byte mode, start and length.
        /// </summary>
        public sealed class CanInConfig : CanInMultiplexerConfig {
            
            public uint CanId;
            
            public bool Extended;
            
            public CanInConfig(ChannelCan chn) : 
                    base(chn) {
                this.CanId = chn.CanId;
                this.Extended = chn.Extended;
            }
        }
        
        public class CanInMultiplexerConfig {
            
            public ByteOrders ByteOrder = ByteOrders.LittleEndian;
            
            public DataTypes DataType = DataTypes.BYTE;
            
            public BitOrByteType BitOrByte;
            
            public byte DataStart;
            
            public byte DataLength = 1;
            
            public CanInMultiplexerConfig() {
            }
            
            /// <summary>
            /// Describes a single-byte layout in byte mode that starts at the given byte.
            /// </summary>
            public CanInMultiplexerConfig(ByteOrders byteOrder, byte dataStart) {
                this.ByteOrder = byteOrder;
                this.DataType = DataTypes.BYTE;
                this.BitOrByte = BitOrByteType.BYTE;
                this.DataStart = dataStart;
                this.DataLength = 1;
            }
            
            internal CanInMultiplexerConfig(DBCFile.DBCSignal chn) {
                // Only the byte order is taken from the DBC signal as is; the data type is always
                // BYTE, whatever the length.
                this.ByteOrder = ((chn.BigEndian ? ChannelCan.ByteOrders.BigEndian : ChannelCan.ByteOrders.LittleEndian));
                this.DataType = DataTypes.BYTE;
                // Byte mode is chosen only when both length and start are multiples of 8. For
                // example, start 16 with length 8 gives byte mode, while start 4 with length 8
                // gives bit mode.
                this.BitOrByte = (((chn.DataLength % 8) <= 0) 
                            && ((chn.DataStart % 8) <= 0) ? ChannelCan.BitOrByteType.BYTE : ChannelCan.BitOrByteType.BIT);
                // In byte mode start and length are divided by 8, so start 16 and length 8 become
                // 2 and 1. The byte casts keep only the low 8 bits.
                this.DataStart = ((byte)((this.BitOrByte != BitOrByteType.BIT ? (chn.DataStart / 8) : chn.DataStart)));
                this.DataLength = ((byte)((this.BitOrByte != BitOrByteType.BIT ? (chn.DataLength / 8) : chn.DataLength)));
            }
            
            internal CanInMultiplexerConfig(ChannelCan chn) {
                this.ByteOrder = chn.ByteOrder;
                this.DataType = chn.DataType;
                this.BitOrByte = chn.BitOrByte;
                this.DataStart = chn.DataStart;
                this.DataLength = chn.DataLength;
            }
            
            #region Signed getter
            /// <summary>
            /// Gets whether or not the signal type is signed (signed or float). 
            /// </summary>
            /// <returns>A boolean value indicating wether or not the signal is signed.</returns>
            public bool isSigned() {
                switch (DataType) {
                    case DataTypes.SBYTE:
                    case DataTypes.SWORD:
                    case DataTypes.SLONG:
                    case DataTypes.FLOAT32:
                    case DataTypes.FLOAT64:
                        return true;
                    default:
                        return false;
                }
            }
            #endregion
            /// <summary>
            /// Copies the five layout fields into a new base-class instance. Cloning a CanInConfig
            /// therefore yields an object without CanId or Extended.
            /// </summary>
            public object Clone() {
                CanInMultiplexerConfig result = new CanInMultiplexerConfig();
                result.ByteOrder = this.ByteOrder;
                result.DataType = this.DataType;
                result.BitOrByte = this.BitOrByte;
                result.DataStart = this.DataStart;
                result.DataLength = this.DataLength;
                return result;
            }
            
            public override bool Equals(object obj) {
                // The is test accepts subclasses, so a CanInConfig compares equal to a base config
                // with the same five layout fields; CanId and Extended are not compared.
                if ((obj is CanInMultiplexerConfig)) {
                    CanInMultiplexerConfig mc = (obj as CanInMultiplexerConfig);
                    return (((((mc.ByteOrder == this.ByteOrder) 
                                && (mc.DataType == this.DataType)) 
                                && (mc.BitOrByte == this.BitOrByte)) 
                                && (mc.DataStart == this.DataStart)) 
                                && (mc.DataLength == this.DataLength));
                }
                else {
                    return false;
                }
            }
            
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            
            public byte getStartBit() {
                // Uses the same bit conversion as the channel's getStartBit, applied to this
                // config's own fields.
                return ((this.BitOrByte != BitOrByteType.BIT) ? ((byte)((this.DataStart * 8))) : this.DataStart);
            }
            
            public byte getBitLength() {
                return ((this.BitOrByte != BitOrByteType.BIT) ? ((byte)((this.DataLength * 8))) : this.DataLength);
            }
            
            /// <summary>
            /// The largest value the multiplexer field can hold is 2^bits − 1: byte mode with
            /// length 1 gives 8 bits and 255, and bit mode with length 4 gives 15.
            /// </summary>
            internal uint getMaxMuxValue() {
                int bitLength = (((this.BitOrByte == BitOrByteType.BIT)) ? this.DataLength : this.DataLength * 8);
                return (((uint)(Math.Pow(2, bitLength))) - 1);
            }
        }

        #region BitOrByteType Enumeration
        /// <summary>
        /// Chooses the unit of DataStart and DataLength. BYTE is 0, so an unset field of this type
        /// means byte mode.
        /// </summary>
        public enum BitOrByteType : int {
            
            BYTE = 0,
            
            BIT = 1,
        }
        #endregion
        #region ByteOrders Enumeration
        /// <summary>
        /// BigEndian is 0, so default(ByteOrders) is BigEndian; that is why the fields above set
        /// LittleEndian explicitly.
        /// </summary>
        public enum ByteOrders : int {
            
            BigEndian = 0,
            
            LittleEndian = 1,
        }
        #endregion
        #region CanSignalTypes Enumeration
        public enum CanSignalTypes : int {
            
            /// <summary>
            /// The Description texts are display names; SignalType never returns MultiplexerSignal.
            /// </summary>
            [Description("Signal")]
            Signal = 0,
            
            [Description("Multiplexer signal")]
            MultiplexerSignal = 1,
            
            [Description("Multiplexed signal")]
            MultiplexedSignal = 2,
        }
        #endregion
        #region DataTypes Enumeration
        /// <summary>
        /// The Description attributes give display text, and BOOL has none. GetDataType only
        /// produces values from BYTE to FLOAT64.
        /// </summary>
        public enum DataTypes : int {
            
            BOOL = 0,
            
            [Description("8 Bit unsigned")]
            BYTE = 1,
            
            [Description("8 Bit signed")]
            SBYTE = 2,
            
            [Description("16 Bit unsigned")]
            WORD = 3,
            
            [Description("16 Bit signed")]
            SWORD = 4,
            
            [Description("32 Bit unsigned")]
            LONG = 5,
            
            [Description("32 Bit signed")]
            SLONG = 6,
            
            [Description("32 Bit float")]
            FLOAT32 = 7,
            
            [Description("64 Bit float")]
            FLOAT64 = 8,
            
            [Description("Unkown")]
            UNKNOWN = 9,
        }
        #endregion
    }
}
