/*
 * Defines the CAN signal hierarchy. The base class holds the channel index, the index of the
 * owning box, start bit, length, byte order, sign and float flags. The receive and transmit
 * branches add RCType and scaling values, and the MSIG leaves add an RCValue used for sorting.
 * Each level declares its own CopyPropertiesTo overload, which first calls its parent's, so
 * copying a derived signal fills every inherited field. GetMessageBox finds the owning box by
 * matching msgIdx against idx in the model's receive or transmit list.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    public abstract class CANSignal : ICANSignal_HasStartBit
    {
        public const string XmlElementName = "CanSignal";
        protected const string TypeSignedIndicator = "S";
        protected const string TypeUnsignedIndicator = "U";
        protected const string TypeTextInteger8 = "INT8";

        protected const string TypeTextInteger32 = "INT32";

        protected const string TypeTextFloat = "FLOAT";

        public abstract CANMb GetMessageBox(CANConfigModel model);

        [NoXmlAttributeCreation]
        public string Name { get; set; }

        [XmlAttributeOrder(1000)]
        public Int64 chIdx { get; set; } = -1;

        /// <summary>
        /// Not written as an XML attribute; implements IHasFbAssociated.
        /// </summary>
        [NoXmlAttributeCreation]
        public Int32 FBIDSimple { get; set; }

        [XmlAttributeOrder(2000)]
        public UInt32 msgIdx { get; set; }

        [XmlAttributeOrder(3000)]
        public Byte sBit { get; set; }

        [XmlAttributeOrder(4000)]
        public Byte len { get; set; }

        [XmlAttributeOrder(5000)]
        public bool bigEndian { get; set; }

        [XmlAttributeOrder(6000)]
        public bool signed { get; set; }

        [XmlAttributeOrder(7000)]
        public bool @float { get; set; }

        /// <summary>
        /// Copies every base field, including Name and FBIDSimple, which are not written to XML.
        /// </summary>
        protected void CopyPropertiesTo(CANSignal destination)
        {
            destination.Name = this.Name;
            destination.FBIDSimple = this.FBIDSimple;
            destination.chIdx = this.chIdx;
            destination.msgIdx = this.msgIdx;
            destination.sBit = this.sBit;
            destination.len = this.len;
            destination.bigEndian = this.bigEndian;
            destination.signed = this.signed;
            destination.@float = this.@float;
        }

        /// <summary>
        /// For example, Int8 with signed true gives "SINT8", and Int32 with signed false gives
        /// "UINT32".
        /// </summary>
        public static string GetTypeText(SelraTorDataType dataType, bool signed)
        {
            var indicator = signed ? TypeSignedIndicator : TypeUnsignedIndicator;
            if (dataType == SelraTorDataType.Int8)
            {
                return indicator + TypeTextInteger8;
            }

            if (dataType == SelraTorDataType.Int32)
            {
                return indicator + TypeTextInteger32;
            }


            // Every other data type gives "FLOAT", and the signed flag is ignored.
            return TypeTextFloat;
        }

        /// <summary>
        /// The length alone picks the width: 8 or fewer bits give INT8, anything longer gives
        /// INT32. For example, 12 unsigned bits give "UINT32".
        /// </summary>
        protected static string GetMUXTypeText(Byte length, bool signed)
        {
            var indicator = signed ? TypeSignedIndicator : TypeUnsignedIndicator;
            return (length <= 8) ? indicator + TypeTextInteger8 : indicator + TypeTextInteger32;
        }

        /// <summary>
        /// The runtime types must match. The list Remove calls on signals depend on this equality,
        /// not on reference identity.
        /// </summary>
        public override bool Equals(object obj)
        {
            var comparedObj = obj as CANSignal;
            if (comparedObj == null)
            {
                return false;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // A null Name is compared like any other value, just as GetHashCode
            // accepts a null Name.
            return (this.sBit == comparedObj.sBit) && string.Equals(this.Name, comparedObj.Name);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.Name != null ? this.Name.GetHashCode() : 0) * 397) ^ this.sBit.GetHashCode();
            }
        }
    }

    [Serializable]
    public abstract class CANSignal_In : CANSignal
    {
        [XmlAttributeOrder(8000)]
        public UInt32 timeout { get; set; }

        [XmlAttributeOrder(9000)]
        public RCType RCType { get; set; }

        /// <summary>
        /// Returns the first CanIn box whose idx equals msgIdx, or null when there is none. The
        /// match uses idx, not CANMb.Equals.
        /// </summary>
        public override CANMb GetMessageBox(CANConfigModel model)
        {
                    return model.CanIn.Where(x => x.idx == this.msgIdx).FirstOrDefault();
        }

        /// <summary>
        /// Overloads rather than overrides; the base call fills the CANSignal fields first.
        /// </summary>
        protected void CopyPropertiesTo(CANSignal_In destination)
        {
            base.CopyPropertiesTo(destination);
            destination.timeout = this.timeout;
            destination.RCType = this.RCType;
        }
    }

    [Serializable]
    public class CANSignal_In_SIG : CANSignal_In
    {
        [XmlAttributeOrderAttribute(10000)]
        public virtual string outType { get; set; }
        [XmlAttributeOrderAttribute(11000)]
        public double outFact { get; set; }
        [XmlAttributeOrderAttribute(12000)]
        public double outOffs { get; set; }

        /// <summary>
        /// outType is set through a virtual property, so on CANSignal_In_MUX the copied value is
        /// discarded and recomputed from len.
        /// </summary>
        protected void CopyPropertiesTo(CANSignal_In_SIG destination)
        {
            base.CopyPropertiesTo(destination);
            destination.outType = this.outType;
            destination.outFact = this.outFact;
            destination.outOffs = this.outOffs;
        }
    }

    /// <summary>
    /// ValueToBeSorted exposes RCValue so MSIGComparer can order these signals.
    /// </summary>
    [Serializable]
    public class CANSignal_In_MSIG : CANSignal_In_SIG, ISingleValueSortable, ICANSignal_MSIG
    {
        [XmlAttributeOrderAttribute(13000)]
        public int RCValue { get; set; }

        [NoXmlAttributeCreation]
        public int ValueToBeSorted => this.RCValue;
    }

    [Serializable]
    public abstract class CANSignal_Out : CANSignal
    {
        [XmlAttributeOrder(8000)]
        public RCType RCType { get; set; }

        /// <summary>
        /// Looks up CanOut by idx; the result is null when no box matches.
        /// </summary>
        public override CANMb GetMessageBox(CANConfigModel model)
        {
            return model.CanOut.Where(x => x.idx == this.msgIdx).FirstOrDefault();
        }

        protected void CopyPropertiesTo(CANSignal_Out destination)
        {
            base.CopyPropertiesTo(destination);
            destination.RCType = this.RCType;
        }
    }


    [Serializable]
    public class CANSignal_Out_SIG : CANSignal_Out
    {
        protected const string Mask8 = "FF";
        protected const string Mask32 = "FFFFFFFF";

        [XmlAttributeOrder(9000)]
        public virtual string type { get; set; }

        /// <summary>
        /// adr and mask start as empty strings, not null.
        /// </summary>
        [XmlAttributeOrder(10000)]
        public string adr { get; set; } = String.Empty;
        [XmlAttributeOrder(11000)]
        public virtual string mask { get; set; } = String.Empty;

        [XmlAttributeOrder(12000)]
        public double fact { get; set; }

        [XmlAttributeOrder(13000)]
        public double offs { get; set; }

        protected void CopyPropertiesTo(CANSignal_Out_SIG destination)
        {
            base.CopyPropertiesTo(destination);
            destination.type = this.type;
            destination.adr = this.adr;
            destination.mask = this.mask;
            destination.fact = this.fact;
            destination.offs = this.offs;
        }

        /// <summary>
        /// Int8 gives "FF"; every other data type gives "FFFFFFFF".
        /// </summary>
        public static string GetMask(SelraTorDataType dataType)
        {
            return dataType == SelraTorDataType.Int8 ? Mask8 : Mask32;
        }
    }

    [Serializable]
    public class CANSignal_Out_MSIG : CANSignal_Out_SIG, ISingleValueSortable, ICANSignal_MSIG
    {
        [XmlAttributeOrderAttribute(14000)]
        public int RCValue { get; set; }

        [NoXmlAttributeCreation]
        public int ValueToBeSorted => this.RCValue;
    }
}
