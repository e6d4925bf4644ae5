/*
 * Holds the CAN frame settings of a CANMb: interface index, box index, CAN identifier,
 * extended-identifier flag and data length. The receive and transmit subclasses each keep a typed
 * list of child signals. Attribute-order numbers and marker attributes on the properties describe
 * how each one is written as an XML attribute. On the transmit side, the trigger properties are
 * tied to IsEventTriggeredSelected, which holds only while the event name starts with "Event".
 * ComputeRunTimeAddress reads the event function block from the client, takes its trigger
 * connector and stores a hex measurement address in adr.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using Convert = System.Convert;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using NORREFEN.SelraTor.Data.Elements;

    /// <summary>
    /// Abstract base shared by both directions; each subclass supplies the typed signal list and
    /// its own copy method. Two instances with different idx can still be equal, because Equals
    /// compares only intf and canId.
    /// </summary>
    [Serializable]
    public abstract class CANMb : IHasChildCANSignals
    {
        public const string XmlElementName = "CanMb";

        [NoXmlAttributeCreation]
        public abstract IEnumerable<CANSignal> ChildSignals { get; }

        public abstract void AddSignal(CANSignal signal);

        public abstract void RemoveSignal(CANSignal signal);

        public abstract CANMb CreateNewFromThis();

        [XmlAttributeOrder(1000)]
        public UInt32 intf { get; set; }

        [XmlAttributeOrder(2000)]
        public UInt32 idx { get; set; }

        [XmlAttributeOrder(3000)]
        public UInt32 canId { get; set; }

        [XmlAttributeOrder(4000)]
        public bool ext { get; set; }

        /// <summary>
        /// A new object starts at 8. The DefaultValue(8) below only describes that value; it does
        /// not assign it.
        /// </summary>
        int _canDlc = 8;
        [XmlAttributeOrder(5000)]
        [DefaultValue(8)]
        public int canDlc
        {
            // A stored 0 is replaced by 8 and written back, so setting 0 reads back as 8. Every
            // other value, including values above 8, is returned unchanged.
            get
            {
                if (this._canDlc == 0) { this._canDlc = 8; }
                return this._canDlc;
            }
            set
            {
                this._canDlc = value;
            }
        }


        /// <summary>
        /// Protected, so only the subclasses create instances.
        /// </summary>
        protected CANMb()
        {

        }

        /// <summary>
        /// Copies only the header fields, never the child signals. canDlc is read through its
        /// getter, so a stored 0 arrives in the destination as 8.
        /// </summary>
        protected void CopyPropertiesTo(CANMb destination)
        {
            destination.intf = this.intf;
            destination.idx = this.idx;
            destination.canId = this.canId;
            destination.ext = this.ext;
            destination.canDlc = this.canDlc;
        }


        /// <summary>
        /// The runtime types must match, so a CANMb_In and a CANMb_Out with the same canId and intf
        /// are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var comparedObj = obj as CANMb;
            if (comparedObj == null)
            {
                return false;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // Equality uses only canId and intf, and the hash uses the same two fields.
            return (this.canId == comparedObj.canId)
                   && (this.intf == comparedObj.intf);
        }

        /// <summary>
        /// For example, intf 1 and canId 256 give 397 ^ 256 = 141.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Uses only the fields compared in Equals.
                return ((int)this.intf * 397) ^ this.canId.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Receive-side box whose children are CANSignal_In items.
    /// </summary>
    [Serializable]
    public class CANMb_In : CANMb
    {
       [NoXmlAttributeCreation]
        public List<CANSignal_In> CanSignals { get; }

        [NoXmlAttributeCreation]
        public override IEnumerable<CANSignal> ChildSignals => this.CanSignals;

        public CANMb_In()
        {
            this.CanSignals = new List<CANSignal_In>();
        }

        /// <summary>
        /// The cast throws InvalidCastException for a transmit signal. Duplicates are not checked.
        /// </summary>
        public override void AddSignal(CANSignal signal)
        {
            this.CanSignals.Add((CANSignal_In)signal);
        }

        /// <summary>
        /// List.Remove matches through CANSignal.Equals, so it removes the first signal with the
        /// same runtime type, Name and sBit, which need not be this instance. Nothing happens when
        /// no signal matches.
        /// </summary>
        public override void RemoveSignal(CANSignal signal)
        {
            this.CanSignals.Remove((CANSignal_In)signal);
        }

        /// <summary>
        /// Returns a box with the header fields copied and an empty signal list.
        /// </summary>
        public override CANMb CreateNewFromThis()
        {
            var newMsg = new CANMb_In();
            this.CopyPropertiesTo(newMsg);
            return newMsg;
        }
    }

    /// <summary>
    /// Transmit-side box. It adds event and edge settings, trigger attributes and a runtime address
    /// computed from the event function block.
    /// </summary>
    [Serializable]
    public class CANMb_Out : CANMb, IDeserializationCallback
    {
        /// <summary>
        /// Assigned at construction and restored by OnDeserialization when empty. "R100ms" does not
        /// start with "Event", so a new box has the trigger attributes switched off.
        /// </summary>
        public const string DefaultEvent = "R100ms";
        public const string DefaultEdge = "ris";

        /// <summary>
        /// Initial values for the trigger properties type, quant_a to quant_f and mask.
        /// </summary>
        public const string TriggerType = "UINT8";
        public const string TriggerQuant_a = "0";
        public const string TriggerQuant_b = "1";
        public const string TriggerQuant_c = "0";
        public const string TriggerQuant_d = "0";
        public const string TriggerQuant_e = "0";
        public const string TriggerQuant_f = "1";
        public const string TriggerAddress = "00000000";
        public const string TriggerMask = "FF";

        /// <summary>
        /// Occupies bits 16 to 23 of the address built by CreateMeasurementAddress.
        /// </summary>
        private const byte MeasurementAddressIdentifierByte = 125;   // 0x7D

        /// <summary>
        /// Filled in by ComputeRunTimeAddress. Its order number places it between quant_f (13000)
        /// and mask (15000).
        /// </summary>
        [XmlAttributeOrder(14000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string adr { get; set; }

        // used by XmlAttributeConditionalAttribute via its name
        public bool IsEventTriggeredSelected() => this.@event.StartsWith("Event");


        /// <summary>
        /// Returns true when no address is needed or adr was set. It returns false when the
        /// function block or its inputs are missing, or when any step throws, because the catch
        /// swallows every exception.
        /// </summary>
        public bool ComputeRunTimeAddress(SelraTorClient client, CANConfigModel model)
        {
            SelraTorConnector triggerConnector = null;
            
            try
            {
                // For boxes not triggered by an event, adr is left untouched and the result is
                // success.
                if (!IsEventTriggeredSelected())
                {
                    return true;
                }

                // The lookup key is the interface name plus "_" plus the CAN id. For example,
                // interface name "IF 0" and canId 256 give "IF 0_256".
                var selectedEventBlock = Helpers.SaveLoadHelper.ReadPropertyFromClient<SelraTorFunctionBlock>(model.Can[(int)this.intf].name + "_" + this.canId, client);
                if (selectedEventBlock == null)
                {
                    return false;
                }

                if (selectedEventBlock.ConnectorInputs == null)
                {
                    return false;
                }

                // Each input is checked in turn, so when several inputs match, the last one wins.
                // When none matches, triggerConnector stays null, the dereference inside
                // CreateMeasurementAddress throws, and the catch returns false.
                selectedEventBlock.ConnectorInputs.ToList().ForEach(con =>
                {
                    if (con.ToString().Contains("CAN_TxEvent.Trigger"))
                    {
                        triggerConnector = con;
                    }
                });


                // First throws when no PBXInformation entry has the block's client id; the catch
                // turns that into false.
                var pbxInfo = PBXInformation.Infos.First(x => x.ClientId == selectedEventBlock.Client.Id);

                this.adr = GetHexAddress(CreateMeasurementAddress(triggerConnector, (Byte)pbxInfo.PID));
                return true;
            }
            catch (Exception) { return false; }

        }



      /// <summary>
      /// Filled through AddSignal. CreateNewFromThis leaves the new list empty, while Clone copies
      /// its contents.
      /// </summary>
      [NoXmlAttributeCreation]
        public List<CANSignal_Out> CanSignals { get; }

        [NoXmlAttributeCreation]
        public override IEnumerable<CANSignal> ChildSignals => this.CanSignals;


        /// <summary>
        /// Not written as an XML attribute. CreateNewFromThis and ApplySettings pass it on by
        /// reference, so the copies share one block object.
        /// </summary>
        [NoXmlAttributeCreation]
        public SelraTorFunctionBlock SelectedEventBlock { get; set; } = null;


        /// <summary>
        /// Selects the trigger mode. Only values starting with "Event" enable the conditional
        /// properties and the address computation.
        /// </summary>
        [XmlAttributeOrder(5000)]
        public string @event { get; set; } = DefaultEvent;

        [XmlAttributeOrder(6000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string edge { get; set; } = DefaultEdge;

        [XmlAttributeOrder(7000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string type { get; set; } = TriggerType;

        [XmlAttributeOrder(8000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string quant_a { get; set; } = TriggerQuant_a;

        [XmlAttributeOrder(9000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string quant_b { get; set; } = TriggerQuant_b;

        [XmlAttributeOrder(10000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string quant_c { get; set; } = TriggerQuant_c;

        [XmlAttributeOrder(11000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string quant_d { get; set; } = TriggerQuant_d;

        [XmlAttributeOrder(12000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string quant_e { get; set; } = TriggerQuant_e;

        [XmlAttributeOrder(13000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string quant_f { get; set; } = TriggerQuant_f;

        [XmlAttributeOrder(15000)]
        [XmlAttributeConditionalAttribute(typeof(IsEventTriggeredSelectedDelegate), nameof(IsEventTriggeredSelected))]
        public string mask { get; set; } = TriggerMask;

        public CANMb_Out()
        {
            this.CanSignals = new List<CANSignal_Out>();
        }

        public override void AddSignal(CANSignal signal)
        {
            this.CanSignals.Add((CANSignal_Out)signal);
        }

        public override void RemoveSignal(CANSignal signal)
        {
            this.CanSignals.Remove((CANSignal_Out)signal);
        }

        /// <summary>
        /// Copies the header fields plus event, edge and SelectedEventBlock. adr stays null, the
        /// type and quant and mask properties keep their initial values, and the signal list is
        /// empty.
        /// </summary>
        public override CANMb CreateNewFromThis()
        {
            var newMsg = new CANMb_Out();
            this.CopyPropertiesTo(newMsg);
            newMsg.@event = this.@event;
            newMsg.edge = this.edge;
            newMsg.SelectedEventBlock = this.SelectedEventBlock;
            return newMsg;
        }

        /// <summary>
        /// returns the address of the trigger connector
        /// hex string format
        /// </summary>
        private static string GetHexAddress(UInt32 address)
        {
            // Uppercase hex without leading zeros; for example, 0x037D0042 becomes "37D0042".
            return address.ToString("X");
        }


        /// <summary>
        /// Creates a measurement address with:
        /// PID of client (highest byte), measurement group 125 (next byte) and raw connector Id (lower 2 bytes)
        /// </summary>
        private static UInt32 CreateMeasurementAddress(SelraTorConnector connector, byte pid)
        {
            // Example: PID 3 and connector id 0x0042 give 0x03000000 | 0x007D0000 | 0x0042 =
            // 0x037D0042.
            UInt32 tempResult = 0;
            tempResult |= (UInt32)MeasurementAddressIdentifierByte << 16;          // measurement group 0x7D
            tempResult |= (UInt32)(pid << 24);                                     // PID of the sending DBX


            // An id above 65535 cannot fit in the lower 16 bits, so it throws;
            // ComputeRunTimeAddress reports that as false.
            if (connector.IDSimple > ushort.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(connector), $"The Connector id of {connector.FunctionBlock.Name}.{connector.Catalogue.Name} exceeds UInt16.MaxValue");
            }

            tempResult |= Convert.ToUInt32((ushort)connector.IDSimple);           // Connector ID in the lower 16 bit

            return tempResult;
        }

        #region IDeserializationCallback Members 
        /// <summary>
        /// This eventhandler is called per serializer after deserialization is done.
        /// Hereafter the IntfReg can be used with the serialized content from CommunicationModel
        /// </summary>
        /// <param name="sender">sender object for callback event</param>
        void IDeserializationCallback.OnDeserialization(Object sender)
        {
            // Deserialized data may leave event or edge null or empty; both are reset to their
            // defaults. This also runs inside Clone, during Deserialize.
            if (String.IsNullOrEmpty(this.@event))
            {
                this.@event = CANMb_Out.DefaultEvent;
            }
            if (String.IsNullOrEmpty(this.edge))
            {
                this.edge = CANMb_Out.DefaultEdge;
            }
        }

        #endregion

        /// <summary>
        /// A binary serialize and deserialize round trip of the whole object graph, so the
        /// CanSignals list and SelectedEventBlock are duplicated as well. The assembly-resolve
        /// handler is attached only around Deserialize.
        /// </summary>
        public CANMb_Out Clone()
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Seek(0, SeekOrigin.Begin);
                AppDomain.CurrentDomain.AssemblyResolve += SelraTorElements.AutomaticAssemblyResolve;
                var ret = (CANMb_Out)formatter.Deserialize(stream);
                AppDomain.CurrentDomain.AssemblyResolve -= SelraTorElements.AutomaticAssemblyResolve;
                return ret;
            }
        }
        /// <summary>
        /// Takes over only the event settings and the block reference from source; the header,
        /// trigger properties and signals of this box stay as they are.
        /// </summary>
        public void ApplySettings(CANMb_Out source)
        {
            this.@event = source.@event;
            this.edge = source.edge;
            this.SelectedEventBlock = source.SelectedEventBlock;
        }

        /// <summary>
        /// Matches the signature of IsEventTriggeredSelected, so XmlAttributeConditionalAttribute
        /// can bind that method by name to an instance.
        /// </summary>
        public delegate Boolean IsEventTriggeredSelectedDelegate();
    }
}
