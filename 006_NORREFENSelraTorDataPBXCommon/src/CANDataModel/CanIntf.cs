namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// This class represents an interface register in the DBX node controlling a CAN interface.
    /// It consists of a register index as CommunicationModel as well as the setting of
    /// sample rate limit, start-up delay and resitor of the CAN interface
    /// </summary>
    [Serializable]
    public class CanIntf : IDeserializationCallback
    {
        public const string XmlElementName = "CanIntf";
        [NoXmlAttributeCreation]
        public List<UInt32> PossibleBraudrates { get; set; }

        [NoXmlAttributeCreation]
        public bool IsResistorSwitchable { get; set; }

        public UInt32 idx { get; set; }
        public UInt32 rateLimt { get; set; }

        public UInt32 startDelay { get; set; }

        public UInt32 baudrate { get; set; }

        public bool resistor { get; set; }

        [NoXmlAttributeCreation]
        public String name { get; set; }

        public CanIntf()
        {
            this.PossibleBraudrates = new List<uint>();
        }

        #region IDeserializationCallback Members 
        /// <summary>
        /// This eventhandler is called per serializer after deserialization is done.
        /// Hereafter the IntfReg can be used with the serialized content from CommunicationModel
        /// </summary>
        /// <param name="sender">sender object for callback event</param>
        void IDeserializationCallback.OnDeserialization(Object sender)
        {
            // Restores the empty list when the serialized data carried none, so ApplySettings can
            // call Count without a null check.
            if (this.PossibleBraudrates == null)
            {
                this.PossibleBraudrates = new List<uint>();
            }
            // A null name falls back to "IF " plus the index, e.g. idx 2 gives "IF 2".
            if( this.name == null )
            {
                this.name = "IF " + this.idx;
            }
        }
        #endregion
        
        public CanIntf Clone()
        {
            var ret = new CanIntf
            {
                PossibleBraudrates = this.PossibleBraudrates == null ? null : new List<uint>(this.PossibleBraudrates),
                IsResistorSwitchable = this.IsResistorSwitchable,
                idx = this.idx,
                rateLimt = this.rateLimt,
                startDelay = this.startDelay,
                baudrate = this.baudrate,
                resistor = this.resistor,
                name = this.name
            };
            ((IDeserializationCallback)ret).OnDeserialization(this);
            return ret;
        }

        public void ApplySettings(CanIntf source)
        {
            // An empty list of possible baud rates means the baud rate is not selectable, so the
            // source baud rate is ignored instead of rejected.
            if (this.PossibleBraudrates.Count > 0)
            {
                // Throws before anything is copied, so a rejected source leaves this interface
                // unchanged.
                if (!this.PossibleBraudrates.Contains(source.baudrate)) { throw new ArgumentException("The baudrate of source is not available for this interface.", "source"); }

                this.baudrate = source.baudrate;
            }

            this.rateLimt = source.rateLimt;
            this.startDelay = source.startDelay;
            // The resistor setting is taken only where it can be switched; otherwise the existing
            // value stays.
            if (this.IsResistorSwitchable)
            {
                this.resistor = source.resistor;
            }
        }
    }
}
