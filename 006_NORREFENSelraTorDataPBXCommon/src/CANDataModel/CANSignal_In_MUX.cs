/*
 * Receive-side multiplexer signal that owns a list of CANSignal_In_MSIG children. It exposes them
 * as generic child signals and through ICANSignal_MUX. Its output type is computed from len and
 * signed, and its children can be sorted by RCValue.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    public class CANSignal_In_MUX : CANSignal_In_SIG, IHasChildCANSignals, ICANSignal_MUX
    {
        [XmlAttributeOrder(10000)]
        public override string outType
        {
            // For example, len 8 and signed give "SINT8", while len 9 gives "SINT32". The empty
            // setter discards assigned or deserialized values.
            get { return CANSignal.GetMUXTypeText(this.len, this.signed); }
            set { } // only added for XML serialization
        }

        [NoXmlAttributeCreation]
        public List<CANSignal_In_MSIG> MultiplexedSignals { get; }

        [NoXmlAttributeCreation]
        IEnumerable<ICANSignal_MSIG> ICANSignal_MUX.MultiplexedSignals => this.MultiplexedSignals.Cast<ICANSignal_MSIG>();

        [NoXmlAttributeCreation]
        public IEnumerable<CANSignal> ChildSignals => this.MultiplexedSignals;

        public CANSignal_In_MUX()
        {
            this.MultiplexedSignals = new List<CANSignal_In_MSIG>();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other ICANSignal_MSIG, such as a transmit
        /// MSIG.
        /// </summary>
        void ICANSignal_MUX.AddMultiplexedSignal(ICANSignal_MSIG signal)
        {
            this.MultiplexedSignals.Add((CANSignal_In_MSIG)signal);
        }

        void ICANSignal_MUX.RemoveMultiplexedSignal(ICANSignal_MSIG signal)
        {
            this.MultiplexedSignals.Remove((CANSignal_In_MSIG)signal);
        }
        
        ICANSignal_MUX ICANSignal_MUX.CreateNewFromThis()
        {
            return this.CreateNewFromThis();
        }

        public void SortMultiplexedSignals()
        {
            // List.Sort is not stable, so children with equal RCValue may change their relative
            // order.
            this.MultiplexedSignals.Sort(MSIGComparer.Instance);
        }

        /// <summary>
        /// Copies the signal fields but not MultiplexedSignals, so the copy starts with no
        /// children.
        /// </summary>
        public virtual CANSignal_In_MUX CreateNewFromThis()
        {
            var newSignal = new CANSignal_In_MUX();
            this.CopyPropertiesTo(newSignal);
            return newSignal;
        }
    }
}
