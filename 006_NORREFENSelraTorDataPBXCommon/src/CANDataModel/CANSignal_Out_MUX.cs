/*
 * Transmit-side multiplexer signal that owns a list of CANSignal_Out_MSIG children. It exposes
 * them as generic child signals and through ICANSignal_MUX. Both type and mask are computed from
 * len, so whatever is assigned to them is ignored, and the children can be sorted by RCValue.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    public class CANSignal_Out_MUX : CANSignal_Out_SIG, IHasChildCANSignals, ICANSignal_MUX
    {
        [XmlAttributeOrder(9000)]
        public override string type
        {
            // For example, len 16 unsigned gives "UINT32", and len 8 signed gives "SINT8".
            get { return CANSignal.GetMUXTypeText(this.len, this.signed); }
            set { } // added for XML serialization
        }
        
        [XmlAttributeOrder(11000)]
        public override string mask
        {
            // len 8 or less gives "FF", and longer signals give "FFFFFFFF", whatever was stored or
            // deserialized.
            get { return GetMUXMask(this.len); }
            set { } // only added for XML serialization
        }

        [NoXmlAttributeCreation]
        public List<CANSignal_Out_MSIG> MultiplexedSignals { get; }

        [NoXmlAttributeCreation]
        IEnumerable<ICANSignal_MSIG> ICANSignal_MUX.MultiplexedSignals => this.MultiplexedSignals.Cast<ICANSignal_MSIG>();

        [NoXmlAttributeCreation]
        public IEnumerable<CANSignal> ChildSignals => this.MultiplexedSignals;

        public CANSignal_Out_MUX()
        {
            this.MultiplexedSignals = new List<CANSignal_Out_MSIG>();
        }

        void ICANSignal_MUX.AddMultiplexedSignal(ICANSignal_MSIG signal)
        {
            // The cast throws InvalidCastException for a receive MSIG.
            this.MultiplexedSignals.Add((CANSignal_Out_MSIG)signal);
        }

        void ICANSignal_MUX.RemoveMultiplexedSignal(ICANSignal_MSIG signal)
        {
            this.MultiplexedSignals.Remove((CANSignal_Out_MSIG)signal);
        }

        ICANSignal_MUX ICANSignal_MUX.CreateNewFromThis()
        {
            return this.CreateNewFromThis();
        }

        public void SortMultiplexedSignals()
        {
            // Sorts ascending by RCValue; the order of equal values is not kept.
            this.MultiplexedSignals.Sort(MSIGComparer.Instance);
        }

        public virtual CANSignal_Out_MUX CreateNewFromThis()
        {
            var newSignal = new CANSignal_Out_MUX();
            // Resolves to the CANSignal_Out_SIG overload. The type and mask assignments are
            // dropped by the empty setters, and the children are not copied.
            this.CopyPropertiesTo(newSignal);
            return newSignal;
        }

        private static string GetMUXMask(int length)
        {
            return (length <= 8) ? Mask8 : Mask32;
        }
    }
}
