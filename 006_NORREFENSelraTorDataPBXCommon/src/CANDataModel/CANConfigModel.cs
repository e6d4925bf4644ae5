/*
 * Holds one CAN configuration: a list of CAN interfaces plus input and output message boxes with
 * their signals, kept in step with the function blocks that use those signals. Models are stored
 * through SaveLoadHelper under the key CanWizard$CanConfigModel, either in the top-level elements
 * or per client, and CreateAllNotExistingModels, ConsolidateModels and RemoveUnusedSignals all go
 * through Load and Save. AddInSignal and AddOutSignal turn a DBC signal into a plain or
 * multiplexed signal inside a found-or-created message box but assign no signal numbers, so
 * RenumberCANInIndex or RenumberCANOutIndex has to run afterwards. MoveSignal finds the source box
 * by those numbers, and ConsolidateModel uses it to pull a block's signal from another model into
 * the model that owns the block. GetXmlRepresentation renders interfaces, boxes and signals as XML
 * through reflection, and the two migration methods copy a found signal's settings into a function
 * block's stored properties.
 */
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Linq;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.MessageKit.Config;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
	using Convert = System.Convert;
	/// <summary>
	/// Serializable because Clone round-trips the whole object graph through BinaryFormatter, so
	/// every type reachable from the lists must be serializable as well.
	/// </summary>
	[Serializable]
	public class CANConfigModel
	{
		#region private static readonly 

		/// <summary>
		/// Root element names for the four XML blocks that GetXmlRepresentation writes one after
		/// another.
		/// </summary>
		private const string CanXmlElementName = "Can";
		private const string CanInXmlElementName = "CanIn";
		private const string CanOutXmlElementName = "CanOut";
		private const string XmlVersionText = "1.0";
		private const string XmlEncodingText = "utf-8";
		private const string XmlStandaloneText = "yes";
		/// <summary>
		/// AddInSignal looks this name up among the block's output connectors, while
		/// OutputConnector_Name is looked up among the input connectors in AddOutSignal; both
		/// connectors share the same name.
		/// </summary>
		private const string InputConnector_Name = "Value";
		private const string OutputConnector_Name = "Value";
		/// <summary>
		/// Container element for the parsed MeasByName channel strings; it is written only when
		/// those strings exist.
		/// </summary>
		private const string MbnListXmlElementName = "ChannelList";
		private const string MbnPBXChannelsXmlElementName = "PBXChannels";
		private const string MbnChannelXmlElementName = "Channel";

		/// <summary>
		/// UTF-8 without a byte order mark.
		/// </summary>
		public static readonly Encoding XmlEncoding = new UTF8Encoding(false);

		/// <summary>
		/// Keys for values stored per function block through WritePropertyToFB and
		/// ReadPropertyFromFB; values that were written earlier are only found again under the same
		/// key text.
		/// </summary>
		public static readonly string CANSIGNALKEY = "CanSignal";
		public static readonly string CANDBCSIGNALKEY = "CanDBCSignal";
		public static readonly string CANDBCSELECTEDID = "CANDBCSELECTEDID";
		public static readonly string CANDBCFile = "CanDFCFile";
		public static readonly string CANIF = "CanInterface";
		public static readonly string CANIDCOMMONBK = "CanIdCommonBp";
		public static readonly string CANMB = "CanMB";
		public static readonly string CANTIMEOUT = "CanTimeOut";

		#endregion

		#region private propertys 

		/// <summary>
		/// Only filled by Load(SelraTorClient); a model loaded from the elements keeps null here
		/// until GetXmlRepresentation replaces it with an empty MeasByName.
		/// </summary>
		private MeasByName measByNameObject;

		#endregion

		#region public Propertys 

		/// <summary>
		/// Interfaces rebuilt by InitializeFromPST; MoveSignal checks a moved box's intf against
		/// the idx values in this list.
		/// </summary>
		public List<CanIntf> Can { get; }

		/// <summary>
		/// Input message boxes; each one's position after renumbering becomes its idx and the
		/// msgIdx of its signals.
		/// </summary>
		public List<CANMb_In> CanIn { get; }

		public List<CANMb_Out> CanOut { get; }

		public List<string> MbnChannels { get; private set; }

		/// <summary>
		/// Set by Save(SelraTorElements) just before the model is written.
		/// </summary>
		public SelraTorElements viciElements { get; set; }

		#endregion



		/// <summary>
		/// All three lists start empty; MbnChannels is left null by this constructor.
		/// </summary>
		public CANConfigModel()
		{

			Can = new List<CanIntf>();


			CanIn = new List<CANMb_In>();
			CanOut = new List<CANMb_Out>();
		}

		/// <summary>
		/// Any exception while reading becomes null, and callers such as CreateAllNotExistingModels
		/// treat null as no stored model.
		/// </summary>
		public static CANConfigModel Load(SelraTorElements elements)
		{
			try
			{
				CANConfigModel canModel = SaveLoadHelper.ReadPropertyFromConfig<CANConfigModel>("CanWizard$CanConfigModel", elements);
				return canModel;
			}
			catch 
			{
				return null;
			}
		}


		/// <summary>
		/// When no model is stored and the helper returns null, the assignment to measByNameObject
		/// throws a NullReferenceException, which is caught, so the result is null in that case as
		/// well.
		/// </summary>
		public static CANConfigModel Load(SelraTorClient client)
		{
			try
			{
				CANConfigModel canModel = SaveLoadHelper.ReadPropertyFromClient<CANConfigModel>("CanWizard$CanConfigModel",
					client);
				canModel.measByNameObject =
					SaveLoadHelper.ReadPropertyFromClient<MeasByName>("PRGWizard$MeasByName", client);
				return canModel;
			}
			catch 
			{
				return null;
			}
		}

		/// <summary>
		/// Returns false instead of throwing when the write fails.
		/// </summary>
		public bool Save(SelraTorElements elements)
		{
			try
			{
				this.viciElements = elements;
				SaveLoadHelper.WritePropertyToConfig("CanWizard$CanConfigModel", this, elements);
				return true;
			}
			catch 
			{
				return false;
			}
		}

		public bool Save(SelraTorClient client)
		{
			try
			{
				SaveLoadHelper.WritePropertyToClient("CanWizard$CanConfigModel", this, client);
				return true;
			}
			catch 
			{
				return false;
			}
		}

		/// <summary>
		/// Deep copy made by serializing to memory and deserializing again; the AssemblyResolve
		/// handler is attached only around Deserialize so that the types in the stream can be
		/// resolved.
		/// </summary>
		public CANConfigModel Clone()
		{
			IFormatter formatter = new BinaryFormatter();
			using (Stream stream = new MemoryStream())
			{
				formatter.Serialize(stream, this);
				// The stream must be rewound to the start, or Deserialize would read from the end
				// of the serialized data.
				stream.Seek(0, SeekOrigin.Begin);
				AppDomain.CurrentDomain.AssemblyResolve += SelraTorElements.AutomaticAssemblyResolve;
				CANConfigModel newObj = (CANConfigModel)formatter.Deserialize(stream);
				AppDomain.CurrentDomain.AssemblyResolve -= SelraTorElements.AutomaticAssemblyResolve;
				return newObj;
			}
		}

		/// <summary>
		/// The new empty model is saved at once; the bool from Save is ignored, so the model is
		/// returned even if writing failed.
		/// </summary>
		public static CANConfigModel Create(SelraTorElements elements)
		{
			CANConfigModel newElement = new CANConfigModel();
			newElement.Save(elements);
			return newElement;
		}

		public static CANConfigModel Create(SelraTorClient client)
		{
			CANConfigModel newElement = new CANConfigModel();
			newElement.Save(client);
			return newElement;
		}

		/// <summary>
		/// Makes sure the top-level elements and each client have a stored model, creating empty
		/// ones where Load returns null and, when a device description can be read, filling their
		/// interface lists from it.
		/// </summary>
		public static void CreateAllNotExistingModels(SelraTorElements elements, bool initializeIfPossible)
		{
			if (elements == null)
			{ throw new ArgumentNullException("elements"); }

			//Try to load the PST description
			DeviceDescription deviceDescription = null;
			if (initializeIfPossible)
			{
				// The device description is read only when initialization is requested, so with
				// false the new models keep an empty interface list.
				deviceDescription = SaveLoadHelper.ReadPropertyFromConfig<DeviceDescription>("CanWizard$DeviceDescription", elements);
			}
			CANConfigModel model = Load(elements);
			if (model == null)
			{
				model = Create(elements);
				if (deviceDescription != null)
				{
					model.InitializeFromPST(deviceDescription);
					// Create already saved the empty model, so it is written a second time after
					// its interfaces are filled in.
					model.Save(elements);
				}
			}

			foreach (SelraTorClient client in elements.ElementClients)
			{
				model = Load(client);
				if (model == null)
				{
					model = Create(client);
					if (deviceDescription != null)
					{
						model.InitializeFromPST(deviceDescription);
					}
					// The client branch saves again unconditionally, even when no description was
					// available.
					model.Save(client);
				}
			}
		}


		/// <summary>
		/// Result is the declaration followed by the Can, CanIn and CanOut elements and, if channel
		/// strings exist, the ChannelList element, each on its own line. Inside CanIn and CanOut
		/// all CanMb elements come first and all CanSignal elements follow, with a container's
		/// children right after it; boxes A[s1, m(c1, c2)] and B[s2] give CanMb A, CanMb B,
		/// CanSignal s1, m, c1, c2, s2.
		/// </summary>
		public string GetXmlRepresentation()
		{
			List<XElement> elements = new List<XElement>();

			// Creating an empty MeasByName here lets models loaded without one still produce XML.
			if (measByNameObject == null)
			{
				measByNameObject = new MeasByName();
			}

			List<XElement> mbnChannelElements = null;
			if (measByNameObject.MbnChannels != null)
			{
				IEnumerable<XElement> channelElements = GetXElementList(measByNameObject.MbnChannels);
				// ToList forces the lazy parse, so a channel string that is not well-formed XML
				// makes XElement.Parse throw here.
				mbnChannelElements = channelElements == null ? null : channelElements.ToList();
			}

			foreach (CanIntf intf in Can)
			{
				// Each interface becomes one CanIntf element whose attributes are its public
				// properties.
				elements.Add(GetXmlRepresentation(intf, "CanIntf"));
			}

			List<XElement> canInMessageBoxAttributes = new List<XElement>();
			List<XElement> canInSignalAttributes = new List<XElement>();
			foreach (CANMb_In mb in CanIn)
			{
				canInMessageBoxAttributes.Add(GetXmlRepresentation(mb, "CanMb"));
				foreach (CANSignal canSignal in mb.CanSignals)
				{
					canInSignalAttributes.Add(GetXmlRepresentation(canSignal, "CanSignal"));
					if (canSignal is IHasChildCANSignals)
					{
						foreach (CANSignal childCanSignal in ((IHasChildCANSignals) canSignal).ChildSignals)
						{
							canInSignalAttributes.Add(GetXmlRepresentation(childCanSignal, "CanSignal"));
						}
					}

				}
			}
			// Box elements and signal elements are collected separately and joined so that all
			// boxes precede all signals.
			List<XElement> canInAttributes = canInMessageBoxAttributes.Concat(canInSignalAttributes).ToList();

			List<XElement> canOutMessageBoxAttributes = new List<XElement>();
			List<XElement> canOutSignalAttributes = new List<XElement>();
			foreach (CANMb_Out mb in CanOut)
			{
				XElement mbElement = GetXmlRepresentation(mb, "CanMb");
				canOutMessageBoxAttributes.Add(mbElement);
				foreach (CANSignal canSignal in mb.CanSignals)
				{
					canOutSignalAttributes.Add(GetXmlRepresentation(canSignal, "CanSignal"));
					if (canSignal is IHasChildCANSignals)
					{
						foreach (CANSignal childCanSignal in ((IHasChildCANSignals)canSignal).ChildSignals)
						{
							canOutSignalAttributes.Add(GetXmlRepresentation(childCanSignal, "CanSignal"));
						}
					}
				}
			}
			// Same layout as the input block, boxes first and signals after.
			List<XElement> canOutAttributes = canOutMessageBoxAttributes.Concat(canOutSignalAttributes).ToList();

			XDeclaration newDeclaration = new XDeclaration(XmlVersionText, XmlEncodingText, XmlStandaloneText);


			// Cast to object array so the XElement constructor receives the children as its params
			// content.
			XElement canElement = new XElement(CanXmlElementName, elements.Cast<object>().ToArray());
			XElement canInElements = new XElement(CanInXmlElementName, canInAttributes.Cast<object>().ToArray());
			XElement canOutElements = new XElement(CanOutXmlElementName, canOutAttributes.Cast<object>().ToArray());
			XElement mbnChannelListElements = null;
			if (mbnChannelElements != null)
			{
				mbnChannelListElements = new XElement(MbnPBXChannelsXmlElementName, mbnChannelElements.Cast<object>().ToArray());
			}

			// Built even when there are no channels, but appended below only when the PBXChannels
			// element exists.
			XElement mbnContainerElement = new XElement(MbnListXmlElementName, mbnChannelListElements);

			string xmlRepresentation = newDeclaration.ToString() + Environment.NewLine + canElement.ToString() + Environment.NewLine + canInElements.ToString() + Environment.NewLine + canOutElements.ToString() + Environment.NewLine;
			if (mbnChannelListElements != null)
			{
				xmlRepresentation += mbnContainerElement.ToString() + Environment.NewLine;
			}

			return xmlRepresentation;
		}


		/// <summary>
		/// Each channel string is parsed as a complete XML element and handed out lazily as the
		/// caller enumerates.
		/// </summary>
		private IEnumerable<XElement> GetXElementList(List<string> mbnChannels)
		{
			foreach (string channel in mbnChannels)
			{
				XElement element = XElement.Parse(channel);
				if (element != null)
				{
					yield return element;
				}
			}
		}


		/// <summary>
		/// Builds one element whose attributes are the instance's public instance properties,
		/// skipping those marked NoXmlAttributeCreation and those whose conditional attribute says
		/// no. Attributes are sorted by the order number of XmlAttributeOrder; a property without
		/// one gets the number of the last ordered property seen before it, or Int32.MaxValue if
		/// none came before. For properties P1 (none), P2 (order 3) and P3 (none) the keys are
		/// MaxValue, 3 and 3, giving P2, P3, P1.
		/// </summary>
		private XElement GetXmlRepresentation(object instance, string elementName)
		{
			XElement resultElement = new XElement(elementName);
			PropertyInfo[] pis = instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
			object entryWithCAN;
			int longestOrderAttributeMatch = Int32.MaxValue;
			object[] resultOrderAttributeMatch;
			List<KeyValuePair<XAttribute, int>> attributesWithCanOrder = new List<KeyValuePair<XAttribute, int>>();
			foreach (PropertyInfo pi in pis)
			{
				// Properties carrying NoXmlAttributeCreationAttribute never become attributes.
				if (pi.GetCustomAttributes(typeof (NoXmlAttributeCreationAttribute), true).Length == 0)
				{
					// Because of the cast to CANMb_Out below, the conditional attribute can only
					// be used on properties of CANMb_Out instances; on any other type the cast
					// throws.
					object[] conditionAttributeMatch = pi.GetCustomAttributes(typeof(XmlAttributeConditionalAttribute), true);
					//If there is an attribute, update the delegate of the attribute
					if (conditionAttributeMatch.Length > 0)
					{
						//Update the delegate, because the XmlAttributeNotEqual does not know the instance
						((XmlAttributeConditionalAttribute)conditionAttributeMatch[0]).UpdateConditionalDelegte((CANMb_Out)instance);
						//Does the attribute satisfy the condition?
						if (!((XmlAttributeConditionalAttribute)conditionAttributeMatch[0]).ConditionalFunction.Invoke())
						{
							continue;
						}
					}
					resultOrderAttributeMatch = pi.GetCustomAttributes(typeof(XmlAttributeOrderAttribute), true);
					if (resultOrderAttributeMatch.Length > 0)
					{
						// This value is not reset for each property, which is what lets later
						// unordered properties share the previous order number.
						longestOrderAttributeMatch = ((XmlAttributeOrderAttribute) resultOrderAttributeMatch[0]).OrderNo;
					}
					// The value must not be null, because the XAttribute constructor below throws
					// on a null value.
					entryWithCAN = pi.GetValue(instance, null);
					/*STOP HACK, set to English internal, even if it's the CET system*/
					if (entryWithCAN is double)
					{
						// Doubles are written with the invariant culture and at least one decimal
						// place, so 2 becomes "2.0" and 0.125 becomes "0.125" on any system
						// culture.
						entryWithCAN = ((double) entryWithCAN).ToString("0.0###############",
							System.Globalization.CultureInfo.InvariantCulture);
					}
					if (instance is CANMb)
					{
						CANMb instanceAsCanMb = (CANMb) instance;
						// The property named exactly canId is written as uppercase hex without a
						// prefix; 291 becomes "123".
						if (string.Compare(pi.Name, "canId") == 0)
						{
							entryWithCAN = instanceAsCanMb.canId.ToString("X");
						}
					}
					attributesWithCanOrder.Add(new KeyValuePair<XAttribute, int>(new XAttribute(pi.Name, entryWithCAN), longestOrderAttributeMatch));
				}
			}

			// OrderBy is stable, so attributes with equal order numbers keep the order in which
			// GetProperties returned them, which .NET does not guarantee.
			foreach (XAttribute attribute in
				attributesWithCanOrder.OrderBy(x => x.Value).Select(x => x.Key))
			{
				resultElement.Add(attribute);
			}
			return resultElement;
		}

		/// <summary>
		/// Signals are sorted with CANSignalComparer before renumbering so that chIdx follows that
		/// sort order.
		/// </summary>
		private void SortCanInSignals()
		{
			foreach (CANMb_In mb in CanIn)
			{
				mb.CanSignals.Sort(CANSignalComparer.Instance);
			}
		}

		private void SortCanOutSignals()
		{
			foreach (CANMb_Out mb in CanOut)
			{
				mb.CanSignals.Sort(CANSignalComparer.Instance);
			}
		}

		/// <summary>
		/// Sorts the input signals, then renumbers; the out list gives each signal whose chIdx
		/// changed together with its box's interface and CAN id.
		/// </summary>
		public bool RenumberCANInIndex(out List<Tuple<CANSignal, UInt32, UInt32>> changedSignalsWithFb)
		{
			SortCanInSignals();
			return RenumberCANIndex(CanIn.Cast<CANMb>(), out changedSignalsWithFb);
		}

		public bool RenumberCANOutIndex(out List<Tuple<CANSignal, UInt32, UInt32>> changedSignalsWithFb)
		{
			SortCanOutSignals();
			return RenumberCANIndex(CanOut.Cast<CANMb>(), out changedSignalsWithFb);
		}

		/// <summary>
		/// Numbers boxes 0, 1, 2 in enumeration order and gives signals one running number across
		/// all boxes, not restarting per box; a container takes a number before its children. Boxes
		/// [s, m(c1, c2)] and [t] give s=0, m=1, c1=2, c2=3, t=4 and msgIdx 0, 0, 0, 0, 1. Returns
		/// true if any idx, chIdx or msgIdx changed. Containers and changes to msgIdx alone are not
		/// put in the out list.
		/// </summary>
		private static bool RenumberCANIndex(IEnumerable<CANMb> messageBoxes, out List<Tuple<CANSignal, UInt32, UInt32>> changedSignalsWithFb)
		{
			UInt32 mbNumber = 0;
			UInt32 signalNumber = 0;
			bool wasChanged = false;
			changedSignalsWithFb = new List<Tuple<CANSignal, uint, uint>>();
			foreach (CANMb messageBox in messageBoxes)
			{
				if (messageBox.idx != mbNumber)
				{
					messageBox.idx = mbNumber;
					wasChanged = true;
				}

				foreach (CANSignal signal in messageBox.ChildSignals)
				{
					if (signal.chIdx != signalNumber)
					{
						signal.chIdx = signalNumber;
						// Containers are left out of the changed list; their children are listed
						// in the loop below.
						if (!(signal is IHasChildCANSignals))
						{
							changedSignalsWithFb.Add(new Tuple<CANSignal, UInt32, UInt32>(signal, messageBox.intf, messageBox.canId));
						}
						wasChanged = true;
					}
					if (signal.msgIdx != mbNumber)
					{
						signal.msgIdx = mbNumber;
						wasChanged = true;
					}
					signalNumber++;
					if (signal is IHasChildCANSignals)
					{
						foreach (CANSignal childSignal in ((IHasChildCANSignals)signal).ChildSignals)
						{
							if (childSignal.chIdx != signalNumber)
							{
								childSignal.chIdx = signalNumber;
								changedSignalsWithFb.Add(new Tuple<CANSignal, UInt32, UInt32>(childSignal, messageBox.intf, messageBox.canId));
								wasChanged = true;
							}
							if (childSignal.msgIdx != mbNumber)
							{
								childSignal.msgIdx = mbNumber;
								wasChanged = true;
							}
							// Children consume numbers too, so the next sibling of the container
							// continues after its last child.
							signalNumber++;
						}
					}
				}
				mbNumber++;
			}
			return wasChanged;
		}

		public bool CheckInSignalExisting(int functionBlockIdSimple, uint intfId, uint canId, DBCFile.DBCSignal signal)
		{
			return CheckSignalExisting(CanIn.Cast<CANMb>(), functionBlockIdSimple, intfId, canId, signal);
		}

		public bool CheckOutSignalExisting(int functionBlockIdSimple, uint intfId, uint canId, DBCFile.DBCSignal signal)
		{
			return CheckSignalExisting(CanOut.Cast<CANMb>(), functionBlockIdSimple, intfId, canId, signal);
		}

		/// <summary>
		/// Finds the box by CAN id and interface and returns false when none exists. A plain DBC
		/// signal is compared by start bit against the box's direct signals; a multiplexed one
		/// needs a container at the row-counter start bit and is compared by row-counter value and
		/// start bit against that container's children. The dummy is not among the siblings, so
		/// true needs two or more configured signals at that position; a single existing one gives
		/// false.
		/// </summary>
		private static bool CheckSignalExisting(IEnumerable<CANMb> messageBoxes, int functionBlockIdSimple, uint intfId, uint canId,
			DBCFile.DBCSignal signal)
		{
			CANMb messageBoxInConfig = messageBoxes.Where(x => x.canId == canId && x.intf == intfId).FirstOrDefault();
			if (messageBoxInConfig == null)
			{
				return false;
			}
			IEnumerable<CANSignal> siblingSignals;
			CANSignalComparisonDummy signalInConfig;
			if (signal.RowCtrSignal == null)
			{
				signalInConfig = new CANSignalMUXOrSIGComparisonDummy { sBit = (byte)signal.DataStart, FBIDSimple = functionBlockIdSimple };
				siblingSignals = messageBoxInConfig.ChildSignals;
			}
			else
			{
				ICANSignal_MUX muxSignal =
					messageBoxInConfig.ChildSignals.Where(x => x is ICANSignal_MUX && (x.sBit) == (int)signal.RowCtrSignal.DataStart).
						FirstOrDefault() as ICANSignal_MUX;
				// No container at the row-counter start bit means no multiplexed signal can
				// collide yet.
				if (muxSignal == null)
				{
					return false;
				}
				signalInConfig = new CANSignal_MSIGComparisonDummy { RCValue = (int)signal.RowCtrVal, sBit = (byte)signal.DataStart, FBIDSimple = functionBlockIdSimple };
				siblingSignals = muxSignal.MultiplexedSignals.Cast<CANSignal>();
			}
			List<int> checkDummy;
			return CheckSignalExisting(signalInConfig, siblingSignals, out checkDummy);
		}

		/// <summary>
		/// Counts the siblings that share the signal's position and returns true when there are
		/// more than one; the out list holds the FBIDSimple of every match. The multiplexed check
		/// comes first and needs every sibling to be an ICANSignal_MSIG, since they are all cast; a
		/// signal implementing neither interface gives false with an empty list.
		/// </summary>
		public static bool CheckSignalExisting(IHasFbAssociated signal, IEnumerable<CANSignal> siblingSignals, out List<int> FBIDSimplesOfDuplicates)
		{
			FBIDSimplesOfDuplicates = new List<int>();
			if (signal is ICANSignal_MSIG)
			{
				IEnumerable<ICANSignal_MSIG> result = siblingSignals.Cast<ICANSignal_MSIG>().Where(x => x.RCValue == ((ICANSignal_MSIG)signal).RCValue && x.sBit == ((ICANSignal_MSIG)signal).sBit);
				foreach (ICANSignal_MSIG signlTemp in result)
				{
					FBIDSimplesOfDuplicates.Add(signlTemp.FBIDSimple);
				}
				return result.Count() > 1;
			}
			if (signal is ICANSignal_HasStartBit)
			{
				// The foreach below converts each match to ICANSignal_HasStartBit, so every
				// matching sibling must implement it.
				IEnumerable<ICANSignal_HasStartBit> result = siblingSignals.Where(x => x.sBit == ((ICANSignal_HasStartBit)signal).sBit);
				foreach (ICANSignal_HasStartBit signlTemp in result)
				{
					FBIDSimplesOfDuplicates.Add(signlTemp.FBIDSimple);
				}
				return result.Count() > 1;
			}
			return false;
		}

		/// <summary>
		/// Adds the DBC signal to the input box with the same CAN id and interface, creating the
		/// box and, for a multiplexed signal, its container when they do not exist; the leaf signal
		/// is returned, never the container. No chIdx or msgIdx is set and a new box gets idx 0, so
		/// RenumberCANInIndex has to run afterwards.
		/// </summary>
		public CANSignal AddInSignal(DBCFile.DBCSignal selSignal, SelraTorFunctionBlock block, uint selInterface, uint timeoutValue, bool removeExisting = true)
		{
			if (removeExisting)
			{
				//remove directly
				RemoveInSignal(SaveLoadHelper.ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, block), block);
			}
			CANSignal signalContinaingDataStart;
			// The signal's output type follows the data type of the block's output connector named
			// Value.
			string outType = CANSignal.GetTypeText(block.GetConnectorOutputByName(InputConnector_Name).Catalogue.DataType, true);
			CANMb_In existingMessageBox = CanIn.Where(x => x.canId == selSignal.Id && x.intf == selInterface).FirstOrDefault();
			bool addContainer = false;
			if (existingMessageBox == null)
			{
				existingMessageBox = new CANMb_In();
				existingMessageBox.intf = selInterface;
				existingMessageBox.idx = 0;
				existingMessageBox.canId = selSignal.Id;
				existingMessageBox.ext = selSignal.ExtendedId;
				addContainer = true;
			}
			// The DLC is taken from the DBC signal every time, also for a box that already
			// existed.
			existingMessageBox.canDlc = selSignal.canDlc;
			if (selSignal.RowCtrSignal == null)
			{
				CANSignal_In_SIG canSignal = new CANSignal_In_SIG();
				canSignal.timeout = timeoutValue;
				canSignal.sBit = (byte)selSignal.DataStart;
				canSignal.len = (byte)selSignal.DataLength;
				canSignal.bigEndian = selSignal.BigEndian;
				canSignal.signed = selSignal.Signed;
				canSignal.@float = (selSignal.IsFloat > 0);
				canSignal.RCType = RCType.SIG;
				canSignal.outType = outType;
				canSignal.outFact = selSignal.Factor;
				canSignal.outOffs = selSignal.Offset;
				canSignal.Name = selSignal.Name;
				canSignal.FBIDSimple = block.IDSimple;
				signalContinaingDataStart = canSignal;

				existingMessageBox.CanSignals.Add(canSignal);
			}
			else
			{
				// Only an exact CANSignal_In_MUX at the row counter's start bit is reused; a
				// container at another start bit gets a new one.
				CANSignal_In_MUX existingMux = existingMessageBox.CanSignals.Where(x => x.GetType() == typeof(CANSignal_In_MUX) &&
						x.sBit == (int)selSignal.RowCtrSignal.DataStart).FirstOrDefault() as CANSignal_In_MUX;
				CANSignal_In_MSIG canSignal = new CANSignal_In_MSIG();
				bool addContainerMux = false;
				if (existingMux == null)
				{
					existingMux = new CANSignal_In_MUX();
					existingMux.timeout = 0;
					existingMux.sBit = (byte)selSignal.RowCtrSignal.DataStart;
					existingMux.len = (byte)selSignal.RowCtrSignal.DataLength;
					existingMux.bigEndian = selSignal.RowCtrSignal.BigEndian;
					existingMux.signed = selSignal.RowCtrSignal.Signed;
					existingMux.@float = (selSignal.IsFloat > 0);
					existingMux.RCType = RCType.MUX;
					existingMux.outFact = selSignal.RowCtrSignal.Factor;
					existingMux.outOffs = selSignal.RowCtrSignal.Offset;
					existingMux.Name = selSignal.RowCtrSignal.Name;
					addContainerMux = true;
				}
				else
				{
					// For a reused container the layout, scaling and name are refreshed from the
					// DBC row counter, while start bit, float flag and timeout keep their earlier
					// values.
					existingMux.len = (byte)selSignal.RowCtrSignal.DataLength;
					existingMux.bigEndian = selSignal.RowCtrSignal.BigEndian;
					existingMux.signed = selSignal.RowCtrSignal.Signed;
					existingMux.outFact = selSignal.RowCtrSignal.Factor;
					existingMux.outOffs = selSignal.RowCtrSignal.Offset;
					existingMux.Name = selSignal.RowCtrSignal.Name;
				}
				canSignal.timeout = timeoutValue;
				canSignal.sBit = (byte)selSignal.DataStart;
				canSignal.len = (byte)selSignal.DataLength;
				canSignal.bigEndian = selSignal.BigEndian;
				canSignal.signed = selSignal.Signed;
				canSignal.@float = (selSignal.IsFloat > 0);
				canSignal.RCType = RCType.MSIG;
				canSignal.RCValue = (int)selSignal.RowCtrVal;
				canSignal.outType = outType;
				canSignal.outFact = selSignal.Factor;
				canSignal.outOffs = selSignal.Offset;
				canSignal.Name = selSignal.Name;
				canSignal.FBIDSimple = block.IDSimple;
				signalContinaingDataStart = canSignal;

				existingMux.MultiplexedSignals.Add(canSignal);
				// Children are kept sorted after every insert.
				existingMux.SortMultiplexedSignals();
				if (addContainerMux)
				{
					existingMessageBox.CanSignals.Add(existingMux);
				}
			}
			if (addContainer)
			{
				// A new box is appended last, so renumbering gives it the highest idx.
				CanIn.Add(existingMessageBox);
			}
			return signalContinaingDataStart;
		}

		/// <summary>
		/// Output counterpart of AddInSignal: same find-or-create rules for box and container,
		/// returns the leaf signal, and needs RenumberCANOutIndex afterwards. For non-Real data the
		/// DBC scaling is inverted to go from physical to raw: with factor 0.5 and offset 10, fact
		/// becomes 2 and offs -20, so 30 gives 40 and 40 * 0.5 + 10 gives 30 again. A factor of 0
		/// gives infinite double values, not an exception.
		/// </summary>
		public CANSignal AddOutSignal(DBCFile.DBCSignal selSignal, SelraTorFunctionBlock block, uint selInterface, bool removeExisting = true)
		{
			List<CANMb> deletedMbs;
			if (removeExisting)
			{
				//remove existing
				RemoveOutSignal(SaveLoadHelper.ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, block), block, out deletedMbs);
			}
			else
			{
				deletedMbs = new List<CANMb>();
			}
			SelraTorDataType dataType = block.GetConnectorInputByName(OutputConnector_Name).Catalogue.DataType;
			CANSignal signalContinaingDataStart;
			string typeText = CANSignal.GetTypeText(dataType, true);
			// Mask and type text both come from the data type of the block's input connector named
			// Value.
			string maskText = CANSignal_Out_SIG.GetMask(dataType);

			double factor;
			double offset;
			if (dataType == SelraTorDataType.Real)
			{
				factor = selSignal.Factor;
				offset = selSignal.Offset;
			}
			else
			{
				factor = 1.0d/selSignal.Factor;
				offset = (-1*selSignal.Offset)/selSignal.Factor;
			}


			CANMb_Out existingMessageBox = CanOut.Where(x => x.canId == selSignal.Id && x.intf == selInterface).FirstOrDefault();
			bool addContainer = false;
			if (existingMessageBox == null)
			{
				existingMessageBox = new CANMb_Out();
				existingMessageBox.intf = selInterface;
				existingMessageBox.idx = 0;
				existingMessageBox.canId = selSignal.Id;
				existingMessageBox.ext = selSignal.ExtendedId;


				// Only the first emptied box is used; when removeExisting is false the list is
				// empty and the new box keeps its own event and edge.
				if(deletedMbs.Count != 0)
				{
					existingMessageBox.@event = ((CANMb_Out)deletedMbs[0]).@event;
					existingMessageBox.edge = ((CANMb_Out)deletedMbs[0]).edge;
				}


				addContainer = true;
			}
			existingMessageBox.canDlc = selSignal.canDlc;
			if (selSignal.RowCtrSignal == null)
			{
				CANSignal_Out_SIG canSignal = new CANSignal_Out_SIG();
				canSignal.sBit = (byte)selSignal.DataStart;
				canSignal.len = (byte)selSignal.DataLength;
				canSignal.bigEndian = selSignal.BigEndian;
				canSignal.signed = selSignal.Signed;
				canSignal.@float = (selSignal.IsFloat > 0);
				canSignal.type = typeText;
				canSignal.mask = maskText;
				canSignal.fact = factor;
				canSignal.offs = offset;
				canSignal.RCType = RCType.SIG;
				canSignal.Name = selSignal.Name;
				canSignal.FBIDSimple = block.IDSimple;
				signalContinaingDataStart = canSignal;
				existingMessageBox.CanSignals.Add(canSignal);
			}
			else
			{
				// Only an exact CANSignal_Out_MUX at the row counter's start bit is reused.
				CANSignal_Out_MUX existingMux = existingMessageBox.CanSignals.Where(x => x.GetType() == typeof(CANSignal_Out_MUX) &&
						x.sBit == (int)selSignal.RowCtrSignal.DataStart).FirstOrDefault() as CANSignal_Out_MUX;
				CANSignal_Out_MSIG canSignal = new CANSignal_Out_MSIG();
				bool addContainerMux = false;
				if (existingMux == null)
				{
					existingMux = new CANSignal_Out_MUX();
					existingMux.sBit = (byte)selSignal.RowCtrSignal.DataStart;
					existingMux.len = (byte)selSignal.RowCtrSignal.DataLength;
					existingMux.bigEndian = selSignal.RowCtrSignal.BigEndian;
					existingMux.signed = selSignal.RowCtrSignal.Signed;
					existingMux.@float = (selSignal.IsFloat > 0);
					existingMux.fact = selSignal.RowCtrSignal.Factor;
					existingMux.offs = selSignal.RowCtrSignal.Offset;
					existingMux.RCType = RCType.MUX;
					existingMux.Name = selSignal.RowCtrSignal.Name;
					addContainerMux = true;
				}
				else
				{
					// A reused container gets length, byte order, sign, scaling and name from the
					// row counter; start bit and float flag stay as they were.
					existingMux.len = (byte)selSignal.RowCtrSignal.DataLength;
					existingMux.bigEndian = selSignal.RowCtrSignal.BigEndian;
					existingMux.signed = selSignal.RowCtrSignal.Signed;
					existingMux.fact = selSignal.RowCtrSignal.Factor;
					existingMux.offs = selSignal.RowCtrSignal.Offset;
					existingMux.Name = selSignal.RowCtrSignal.Name;
				}
				canSignal.sBit = (byte)selSignal.DataStart;
				canSignal.len = (byte)selSignal.DataLength;
				canSignal.bigEndian = selSignal.BigEndian;
				canSignal.signed = selSignal.Signed;
				canSignal.@float = (selSignal.IsFloat > 0);
				canSignal.type = typeText;
				canSignal.mask = maskText;
				canSignal.fact = factor;
				canSignal.offs = offset;
				canSignal.RCType = RCType.MSIG;
				canSignal.RCValue = (int)selSignal.RowCtrVal;
				canSignal.Name = selSignal.Name;
				canSignal.FBIDSimple = block.IDSimple;
				signalContinaingDataStart = canSignal;

				existingMux.MultiplexedSignals.Add(canSignal);
				existingMux.SortMultiplexedSignals();
				if (addContainerMux)
				{
					existingMessageBox.CanSignals.Add(existingMux);
				}
			}
			if (addContainer)
			{
				CanOut.Add(existingMessageBox);
			}
			return signalContinaingDataStart;
		}

		/// <summary>
		/// Dispatches on the signal's type to the input or output move; any other signal type
		/// throws NotImplementedException.
		/// </summary>
		public static void MoveSignal(CANSignal signal, CANConfigModel source, CANConfigModel destination, SelraTorFunctionBlock block,
			out MoveConflictState conflictState)
		{
			if (signal is CANSignal_In)
			{
				MoveInSignal((CANSignal_In)signal, source, destination, block, out conflictState);
			}
			else if (signal is CANSignal_Out)
			{
				MoveOutSignal((CANSignal_Out)signal, source, destination, block, out conflictState);
			}
			else
			{
				throw new NotImplementedException("Moving " + signal.GetType().ToString() + " is not implemented.");
			}
		}

		/// <summary>
		/// Interfaces are checked against the destination model's Can list.
		/// </summary>
		public static void MoveInSignal(CANSignal_In signal, CANConfigModel source, CANConfigModel destination, SelraTorFunctionBlock block,
			out MoveConflictState conflictState)
		{
			MoveSignal(signal, source.CanIn, destination.CanIn, destination.Can, block, out conflictState);
		}

		public static void MoveOutSignal(CANSignal_Out signal, CANConfigModel source, CANConfigModel destination, SelraTorFunctionBlock block,
			out MoveConflictState conflictState)
		{
			MoveSignal(signal, source.CanOut, destination.CanOut, destination.Can, block, out conflictState);
		}

		/// <summary>
		/// Moves a signal from one list of boxes to another and reports a conflict. The source box
		/// is found by matching its idx to signal.msgIdx, so the indices must be current; without a
		/// match nothing happens and the state stays None. A box missing in the destination is
		/// copied from the source box, and a multiplexed signal goes into the destination container
		/// at the same start bit, which is copied from the source container when missing.
		/// Afterwards the signal is removed from the source and both lists are renumbered without
		/// sorting, discarding the changed-signal lists.
		/// </summary>
		private static void MoveSignal<T>(CANSignal signal, List<T> sourceMbs, List<T> destinationMbs, List<CanIntf> destinationIntfs, SelraTorFunctionBlock block,
			out MoveConflictState conflictState) where T : CANMb
		{
			conflictState = MoveConflictState.None;
			T srcMsgBox = sourceMbs.Where(x => x.idx == signal.msgIdx).FirstOrDefault();

			if (srcMsgBox == null)
			{
				return;
			}
			// Destination boxes are matched by CAN id and interface, not by idx, because idx
			// values differ between models.
			T dstMsgBox = destinationMbs.Where(x => x.canId == srcMsgBox.canId && x.intf == srcMsgBox.intf).FirstOrDefault();
			if (dstMsgBox == null)
			{
				dstMsgBox = (T)srcMsgBox.CreateNewFromThis();
				destinationMbs.Add(dstMsgBox);
				// When the copied box's interface is not in the destination, the conflict is
				// reported and the box moves to the interface with the lowest idx; with no
				// interfaces at all it keeps its old value.
				if (destinationIntfs.Where(x => x.idx == dstMsgBox.intf).Count() == 0)
				{
					conflictState = MoveConflictState.MessageBoxInterfaceNotExisting;
					if (destinationIntfs.Count > 0)
					{
						dstMsgBox.intf = destinationIntfs.OrderBy(x => x.idx).First().idx;
					}
				}
			}
			else if (dstMsgBox is CANMb_Out && srcMsgBox is CANMb_Out &&
				string.Compare(((CANMb_Out)(object)srcMsgBox).@event, ((CANMb_Out)(object)dstMsgBox).@event) != 0)
			{
				conflictState = MoveConflictState.MessageBoxOutSendRateDiffers;
			}

			if (signal is ICANSignal_MSIG)
			{
				// The source container is the one whose children contain this very signal.
				ICANSignal_MUX srcMux =
					(ICANSignal_MUX)srcMsgBox.ChildSignals.Where(x => x is ICANSignal_MUX && ((ICANSignal_MUX)x).MultiplexedSignals.Contains((ICANSignal_MSIG)signal)).FirstOrDefault();
				if (srcMux != null)
				{
					ICANSignal_MUX dstMux =
						dstMsgBox.ChildSignals.Where(x => x is ICANSignal_MUX && x.sBit == srcMux.sBit).FirstOrDefault() as ICANSignal_MUX;
					if (dstMux == null)
					{
						dstMux = (ICANSignal_MUX)srcMux.CreateNewFromThis();
						dstMsgBox.AddSignal((CANSignal)dstMux);
					}
					dstMux.AddMultiplexedSignal((ICANSignal_MSIG)signal);
				}
			}
			else
			{
				dstMsgBox.AddSignal((CANSignal)signal);
			}
			List<CANMb> deletedMbs;
			// Removal uses the block's stored interface and CAN id to choose source boxes, and
			// with a null block it searches every source box; boxes left empty are dropped.
			RemoveSignal(sourceMbs, signal, block, out deletedMbs);
			List<Tuple<CANSignal, UInt32, UInt32>> changedSignalsWithFb;
			RenumberCANIndex(sourceMbs, out changedSignalsWithFb);
			RenumberCANIndex(destinationMbs, out changedSignalsWithFb);
		}


		/// <summary>
		/// The list of emptied boxes is discarded; only the output overload below hands it back to
		/// the caller.
		/// </summary>
		public void RemoveInSignal(CANSignal signal, SelraTorFunctionBlock block)
		{
			List<CANMb> deletedMbs = new List<CANMb>();
			RemoveSignal(CanIn, signal, block, out deletedMbs);
		}

		public void RemoveOutSignal(CANSignal signal, SelraTorFunctionBlock block)
		{
			List<CANMb> dummyList;
			RemoveSignal(CanOut, signal, block, out dummyList);
		}

		public void RemoveOutSignal(CANSignal signal, SelraTorFunctionBlock block, out List<CANMb> deletedMBs)
		{
			RemoveSignal(CanOut, signal, block, out deletedMBs);
		}

		/// <summary>
		/// Removes the signal from both the input and the output boxes.
		/// </summary>
		public void RemoveSignal(CANSignal signal, SelraTorFunctionBlock block)
		{
			List<CANMb> dummyList;
			RemoveSignal(CanIn, signal, block, out dummyList);
			RemoveSignal(CanOut, signal, block, out dummyList);
		}

		/// <summary>
		/// With a block, only boxes matching the block's stored interface and selected CAN id are
		/// searched, and a block without a stored interface stops the method without removing
		/// anything. With a null block, intfId and selCanId stay uint.MaxValue and every box is
		/// searched. Each box left without signals is removed and added to deletedMBs.
		/// </summary>
		private static void RemoveSignal<T>(List<T> canMbs, CANSignal signal, SelraTorFunctionBlock block, out List<CANMb> deletedMBs) 
			where T : CANMb
		{
			deletedMBs = new List<CANMb>();
			CANMb messageBox;

			//Parameter block not set, remove the signals from all MBs, may happen if the signals get moved from the client into the toplevel
			string intf = string.Empty;
			bool mbIsEqual = false;
			uint intfId = uint.MaxValue;
			uint selCanId = uint.MaxValue;
			if (block != null)
			{
				intf = SaveLoadHelper.ReadPropertyFromFB<string>(CANIF, block);
				if (intf == null)
				{
					return;
				}
				// Convert.ToUInt32 throws a FormatException when the stored interface text is not
				// a number.
				intfId = Convert.ToUInt32(intf);
				selCanId = SaveLoadHelper.GetSelectedCanId(block);
			}
			for (int i = 0; i < canMbs.Count; i++)
			{
				mbIsEqual = false;
				messageBox = (CANMb)canMbs[i];
				if (messageBox.intf == intfId && messageBox.canId == selCanId)
				{
					mbIsEqual = true;
				}
				if (block == null | mbIsEqual)
				{
					RemoveSignal(messageBox, signal);
					if (messageBox.ChildSignals.Count() == 0)
					{
						deletedMBs.Add((CANMb)canMbs[i]);
						canMbs.RemoveAt(i);
						// Stepping back after RemoveAt keeps the box that moved into this position
						// from being skipped.
						i--;
					}
				}

			}
		}

		/// <summary>
		/// Removes a matching multiplexed child from every container it walks past and removes a
		/// container once it has no children left. A plain signal equal to the target is removed
		/// and the loop stops there, so containers after it are not visited.
		/// </summary>
		private static void RemoveSignal(CANMb messageBox, CANSignal signal)
		{
			CANSignal canSignal;
			ICANSignal_MUX senderCoordinator;
			// Count is taken again on every pass because removals shrink the box while the loop
			// runs.
			for (int j = 0; j < messageBox.ChildSignals.Count(); j++)
			{
				canSignal = messageBox.ChildSignals.ElementAt(j);
				if (canSignal is ICANSignal_MUX)
				{
					senderCoordinator = ((ICANSignal_MUX)canSignal);
					List<ICANSignal_MSIG> removeItems = new List<ICANSignal_MSIG>();
					removeItems.Add(senderCoordinator.MultiplexedSignals.Where(x => x.Equals(signal)).FirstOrDefault());
					foreach (ICANSignal_MSIG item in removeItems)
					{
						senderCoordinator.RemoveMultiplexedSignal(item);
					}
					if (senderCoordinator.MultiplexedSignals.Count() == 0)
					{
						messageBox.RemoveSignal(canSignal);

						// Stepping back makes the loop look at the signal that moved into the
						// removed container's position.
						j--;
						continue;
					}
				}
				if (canSignal.Equals(signal))
				{
					messageBox.RemoveSignal(canSignal);
					j--;
					break;
				}
			}
		}

		/// <summary>
		/// All leaf signals of both directions as (signal, interface, CAN id), input before output.
		/// </summary>
		public IEnumerable<Tuple<CANSignal, UInt32, UInt32>> GetSignalsWithFbs()
		{
			return GetInputSignalsWithFbsWithIntf().Concat(GetOutputSignalsWithFbsWithIntf());
		}

		public IEnumerable<Tuple<CANSignal, UInt32, UInt32>> GetInputSignalsWithFbsWithIntf()
		{
			return GetSignalsWithFbs(CanIn.Cast<CANMb>());
		}

		public IEnumerable<CANSignal> GetInputSignalsWithFbs()
		{
			return GetSignalsWithFbs(CanIn.Cast<CANMb>()).Select(x => x.Item1);
		}

		public IEnumerable<Tuple<CANSignal, UInt32, UInt32>> GetOutputSignalsWithFbsWithIntf()
		{
			return GetSignalsWithFbs(CanOut.Cast<CANMb>());
		}

		public IEnumerable<CANSignal> GetOutputSignalsWithFbs()
		{
			return GetSignalsWithFbs(CanOut.Cast<CANMb>()).Select(x => x.Item1);
		}

		/// <summary>
		/// Leaf signals are direct children of exact type CANSignal_In_SIG or CANSignal_Out_SIG
		/// plus all children of containers; containers themselves are left out. Plain signals of
		/// every box come before multiplexed ones. The query is lazy and reads the lists when
		/// enumerated, which is why callers convert it with ToList.
		/// </summary>
		private static IEnumerable<Tuple<CANSignal, UInt32, UInt32>> GetSignalsWithFbs(IEnumerable<CANMb> messageBoxes)
		{
			IEnumerable<Tuple<CANSignal, UInt32, UInt32>> list =
				messageBoxes.SelectMany(x => x.ChildSignals.Where(y => y.GetType() == typeof (CANSignal_In_SIG)|| y.GetType() == typeof(CANSignal_Out_SIG)).
							Select(y => Tuple.Create(y, x.intf, x.canId)));
			IEnumerable<Tuple<CANSignal, UInt32, UInt32>> muxSignals = messageBoxes.SelectMany(
				x =>
					x.ChildSignals.Where(y => y is ICANSignal_MUX).Cast<ICANSignal_MUX>().SelectMany(z => z.MultiplexedSignals)
						.Select(y => Tuple.Create((CANSignal) y, x.intf, x.canId)));
			return list.Concat(muxSignals);
		}

		/// <summary>
		/// Copies the output signal linked to the block, and its box, into the block's stored
		/// properties. Blocks that already hold a CanSignal entry are skipped, and the first signal
		/// whose FBIDSimple equals the block's IDSimple wins, searched in container children and
		/// plain signals alike. Box, signal, interface text, CAN id and DBC folder are always
		/// written; the DBC signal and DBC file only when the block's DBC file name is in the
		/// loaded list.
		/// </summary>
		public static void DoCANOUTBlockMigration(SelraTorFunctionBlock block, CANConfigModel model, SelraTorElements input)
		{
			if (block.WizardProperties.ContainsKey(CANSIGNALKEY))
			{
				return;
			}

			if (model != null)
			{
				CANSignal_Out foundSignal = null;
				CANMb_Out foundMsg = null;

				foreach (CANMb_Out mb in model.CanOut)
				{
					foreach (CANSignal_Out sig in mb.CanSignals)
					{
						if (sig.GetType() == typeof (CANSignal_Out_MUX))
						{
							// For a container the search result is replaced by the match among its
							// children, which may be null, so the loop goes on to the next signal.
							foundSignal =
								((CANSignal_Out_MUX) sig).MultiplexedSignals.Where(x => x.FBIDSimple == block.IDSimple).FirstOrDefault();
						}
						else if (sig.FBIDSimple == block.IDSimple)
						{
							foundSignal = sig;
						}
						if (foundSignal != null)
						{
							foundMsg = mb;
							break;
						}
					}
					if(foundMsg != null)
					{
						break;
					}
				}

				if (foundMsg == null || foundSignal == null)
				{
					return;
				}
				UInt32 intf = foundMsg.intf;
				string dbcFilePath = SaveLoadHelper.ReadPropertyFromFB<string>("CanWizard$DBCFileName", block);
				// The folder stored in the elements config is preferred; the block's own value is
				// used only when that is null.
				string dbcFileFolderString = SaveLoadHelper.ReadPropertyFromConfig<string>("CanWizard$DBCFilePath", input) 
					?? SaveLoadHelper.ReadPropertyFromFB<string>("CanWizard$DBCFilePath", block);
				Dictionary<string, DBCFile> existingDBCFileList = SaveLoadHelper.LoadDBCData(input, true);
				SaveLoadHelper.WritePropertyToFB(CANMB, foundMsg, block);

				if (!string.IsNullOrEmpty(dbcFilePath) && existingDBCFileList.ContainsKey(dbcFilePath))
				{
					// The DBC signal is matched by CAN id, start bit and name; it is written even
					// when no signal matches and the result is null.
					DBCFile.DBCSignal dbcSigObject = existingDBCFileList[dbcFilePath].Signals.FirstOrDefault(x => x.Id == foundMsg.canId
						&& x.DataStart == foundSignal.sBit && x.Name.Equals(foundSignal.Name));
					SaveLoadHelper.WritePropertyToFB(CANDBCSIGNALKEY, dbcSigObject, block);
				}

				SaveLoadHelper.WritePropertyToFB(CANSIGNALKEY, foundSignal, block);
				SaveLoadHelper.WritePropertyToFB(CANIF, intf.ToString(), block);
				SaveLoadHelper.WritePropertyToFB(CANDBCSELECTEDID, foundMsg.canId, block);
				// The DBC file is written only when its name is in the loaded list.
				if (dbcFilePath != null && existingDBCFileList.ContainsKey(dbcFilePath))
				{
					SaveLoadHelper.WritePropertyToFB(CANDBCFile, existingDBCFileList[dbcFilePath], block);
				}
				SaveLoadHelper.WritePropertyToFB("CanWizard$DBCFilePath", dbcFileFolderString, block);
			}
		}

		/// <summary>
		/// Input counterpart of the output migration, with the same skip rule and search. Here only
		/// the box is written unconditionally; signal, interface, CAN id, DBC file, folder and
		/// timeout are written only when the block's DBC file name is in the loaded list.
		/// </summary>
		public static void DoCANINBlockMigration(SelraTorFunctionBlock block, CANConfigModel model, SelraTorElements input)
		{
			if (block.WizardProperties.ContainsKey(CANSIGNALKEY))
			{
				return;
			}
			if (model != null)
			{
				CANSignal_In foundSignal = null;
				CANMb_In foundMsg = null;

				foreach (CANMb_In mb in model.CanIn)
				{
					foreach (CANSignal_In sig in mb.CanSignals)
					{
						if (sig.GetType() == typeof(CANSignal_In_MUX))
						{
							foundSignal =
								((CANSignal_In_MUX)sig).MultiplexedSignals.Where(x => x.FBIDSimple == block.IDSimple).FirstOrDefault();
						}
						else if (sig.FBIDSimple == block.IDSimple)
						{
							foundSignal = sig;
						}

						if (foundSignal != null)
						{
							foundMsg = mb;
							break;
						}
					}
					if (foundMsg != null)
					{
						break;
					}
				}

				if (foundMsg == null || foundSignal == null)
				{
					return;
				}
				UInt32 intf = foundMsg.intf;
				string dbcFilePath = SaveLoadHelper.ReadPropertyFromFB<string>("CanWizard$DBCFileName", block);
				string dbcFileFolderString = SaveLoadHelper.ReadPropertyFromConfig<string>("CanWizard$DBCFilePath", input) 
					?? SaveLoadHelper.ReadPropertyFromFB<string>("CanWizard$DBCFilePath", block);
				Dictionary<string, DBCFile> existingDBCFileList = SaveLoadHelper.LoadDBCData(input, true);
				// The timeout is taken from the found signal and stored under CanTimeOut.
				UInt32 timeout = foundSignal.timeout;
				SaveLoadHelper.WritePropertyToFB(CANMB, foundMsg, block);
				if (!string.IsNullOrEmpty(dbcFilePath) && existingDBCFileList.ContainsKey(dbcFilePath))
				{
					DBCFile.DBCSignal dbcSigObject = existingDBCFileList[dbcFilePath].Signals.FirstOrDefault(x => x.Id == foundMsg.canId
						&& x.DataStart == foundSignal.sBit && x.Name.Equals(foundSignal.Name));
					SaveLoadHelper.WritePropertyToFB(CANDBCSIGNALKEY, dbcSigObject, block);

					SaveLoadHelper.WritePropertyToFB(CANSIGNALKEY, foundSignal, block);
					SaveLoadHelper.WritePropertyToFB(CANIF, intf.ToString(), block);
					SaveLoadHelper.WritePropertyToFB(CANDBCSELECTEDID, foundMsg.canId, block);
					if (dbcFilePath != null)
					{
						SaveLoadHelper.WritePropertyToFB(CANDBCFile, existingDBCFileList[dbcFilePath], block);
					}
					SaveLoadHelper.WritePropertyToFB("CanWizard$DBCFilePath", dbcFileFolderString, block);
					SaveLoadHelper.WritePropertyToFB(CANTIMEOUT, timeout, block);
				}
			}
		}

	    /// <summary>
	    /// Loads the model of each client and the top-level model, the latter mapped to a null
	    /// client, and consolidates each against its own CAN function blocks. Each consolidated
	    /// model is saved, followed by every model it took signals from or gave signals to.
	    /// Conflicts are returned per client, with null standing for the top level.
	    /// </summary>
	    public static void ConsolidateModels(SelraTorElements elements, out List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>>
	        conflictedMessageBoxes)
        {
		    var clientMappings = new Dictionary<CANConfigModel, SelraTorClient>();
			conflictedMessageBoxes = new List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>>();

			foreach (SelraTorClient client in elements.ElementClients)
            {
                CANConfigModel model = CANConfigModel.Load(client);
				if (model != null)
				{
					clientMappings[model] = client;
				}
            }

			CANConfigModel model2 = CANConfigModel.Load(elements);
			if (model2 != null)
			{
				clientMappings[model2] = null;
			}

			foreach (KeyValuePair<CANConfigModel, SelraTorClient> model in clientMappings)
			{
				List<SelraTorFunctionBlock> canFunctionBlocks;
				if (model.Value != null)
				{
					canFunctionBlocks = SaveLoadHelper.GetListOfCANBlocks(model.Value);
				}
				else
				{
					// For the top level only blocks with no client count, so blocks that belong to
					// clients are checked against their own models.
					canFunctionBlocks =
						SaveLoadHelper.GetListOfCANBlocks(elements).Where(
							x =>
								x.Client == null).ToList();
				}
				List<CANConfigModel> modelsToSave;
				List<KeyValuePair<CANMb, MoveConflictState>> currentConflictedMessageBoxes;
				ConsolidateModel(model.Key, canFunctionBlocks, clientMappings, out modelsToSave, out currentConflictedMessageBoxes);
				model.Key.Save(model.Value);
				if (currentConflictedMessageBoxes.Count > 0)
				{
					conflictedMessageBoxes.Add(
						new KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>(
							model.Value, currentConflictedMessageBoxes));
				}
				foreach (CANConfigModel model2Save in modelsToSave)
				{
					// The saved model's mapping decides whether it is written to its client or to
					// the elements.
					SelraTorClient currentClient = clientMappings[model2Save];
					if (currentClient != null)
					{
						model2Save.Save(currentClient);
					}
					else
					{
						model2Save.Save(elements);
					}
				}
			}
        }

        /// <summary>
        /// For each block of the list whose signal is missing from this model or not found where
        /// the block's stored interface and CAN id point, the first other model holding a signal
        /// for that block supplies it, and MoveSignal brings it over. Each conflict is recorded
        /// once per box and state, and both models involved are added to modelsToSave once.
        /// </summary>
        private static void ConsolidateModel(CANConfigModel modelToConsolidate, List<SelraTorFunctionBlock> listOfFBs, Dictionary<CANConfigModel, SelraTorClient> allModels, 
            out List<CANConfigModel> modelsToSave, out List<KeyValuePair<CANMb, MoveConflictState>> conflictedMessageBoxes)
        {
			modelsToSave = new List<CANConfigModel>();
			conflictedMessageBoxes = new List<KeyValuePair<CANMb, MoveConflictState>>();
			var mappings = SaveLoadHelper.GetSignalsForFunctionBlocks(modelToConsolidate.GetSignalsWithFbs().ToList(), listOfFBs).ToList();
            
			foreach (KeyValuePair<SelraTorFunctionBlock, CANSignal> blockSignal in mappings)
            {
                if (blockSignal.Value == null || !ValidateSignalinFB(modelToConsolidate, blockSignal))
                {
                    KeyValuePair<SelraTorFunctionBlock, CANSignal> newBlockSignal = new KeyValuePair<SelraTorFunctionBlock, CANSignal>();
					CANConfigModel originModel = null;
					foreach (CANConfigModel model in allModels.Keys)
                    {
                        if (model != modelToConsolidate)
                        {
                            // First assumes at least one entry comes back for the single block
                            // passed in and throws InvalidOperationException on an empty result.
                            var newBlockSignalCandidate =
                                SaveLoadHelper.GetSignalsForFunctionBlocks(model.GetSignalsWithFbs().ToList(),
                                    new List<SelraTorFunctionBlock>() { blockSignal.Key }).First();
                            if (newBlockSignalCandidate.Value != null)
                            {
                                newBlockSignal = newBlockSignalCandidate;
								originModel = model;
                                break;
                            }
                        }
                    }

                    // A default pair has a null block and a null signal, which means no other
                    // model had a signal for this block.
                    if (!newBlockSignal.Equals(default(KeyValuePair<SelraTorFunctionBlock, CANSignal>)))
                    {
						MoveConflictState conflictState;
						MoveSignal(newBlockSignal.Value, originModel, modelToConsolidate, newBlockSignal.Key, out conflictState);
						if (conflictState != MoveConflictState.None)
						{
							KeyValuePair<CANMb, MoveConflictState> conflictedMessageBox =
								new KeyValuePair<CANMb, MoveConflictState>(
									newBlockSignal.Value.GetMessageBox(modelToConsolidate), conflictState);
							if (!conflictedMessageBoxes.Contains(conflictedMessageBox))
							{
								conflictedMessageBoxes.Add(conflictedMessageBox);
							}
						}
						if (!modelsToSave.Contains(modelToConsolidate))
						{
							modelsToSave.Add(modelToConsolidate);
						}
						if (!modelsToSave.Contains(originModel))
						{
							modelsToSave.Add(originModel);
						}
                    }
                }
            }
        }

	    /// <summary>
	    /// Checks that the signal mapped to a block sits in the box given by the block's selected
	    /// CAN id and stored interface. The catalogue namespace decides between output and input
	    /// boxes; any other namespace, a null block or no matching box gives false. A signal counts
	    /// as found when it equals a direct child or a container's child.
	    /// </summary>
	    private static bool ValidateSignalinFB(CANConfigModel model, KeyValuePair<SelraTorFunctionBlock, CANSignal> blockSignal)
        {
            bool found = false;
            if (blockSignal.Key != null)
            {
                CANMb messageBox = null;
                if (blockSignal.Key.Catalogue.Namespace.Contains("CAN.Output"))
                {
                    // Convert.ToUInt32 turns a missing (null) interface text into 0, so such
                    // blocks are matched against interface 0.
                    messageBox = model.CanOut.Find(x => x.canId == SaveLoadHelper.GetSelectedCanId(blockSignal.Key) &&
                        x.intf == Convert.ToUInt32(SaveLoadHelper.ReadPropertyFromFB<string>("CanInterface", blockSignal.Key)));
                }
                else if (blockSignal.Key.Catalogue.Namespace.Contains("CAN.Input"))
                {
                    messageBox = model.CanIn.Find(x => x.canId == SaveLoadHelper.GetSelectedCanId(blockSignal.Key) &&
						x.intf == Convert.ToUInt32(SaveLoadHelper.ReadPropertyFromFB<string>("CanInterface", blockSignal.Key)));
                }

                if (messageBox == null)
                {
                    return false;
                }

                CANSignal canSignal = null;
                foreach (CANSignal signal in messageBox.ChildSignals)
                {
                    if (signal is ICANSignal_MUX)
                    {
                        canSignal = (CANSignal)((ICANSignal_MUX)signal).MultiplexedSignals.ToList().Find(x => x.Equals(blockSignal.Value));
                    }
                    else if (signal.Equals(blockSignal.Value))
                    {
                        canSignal = signal;
                    }
                    if (canSignal != null)
                    {
                        break;
                    }
                }

                found = canSignal != null;
            }
            return found;
        }

	    /// <summary>
	    /// Rebuilds the interface list from the first CAN_IO of the first ECU in the description
	    /// and does nothing when the description, its ECU list or that ECU's CAN_IO list is missing
	    /// or empty. Interfaces not in the description are dropped. An interface with the same idx
	    /// as an old one keeps its rate limit and start delay, keeps its baudrate only if still
	    /// offered, and keeps its resistor only if switchable. Otherwise the highest offered rate
	    /// is chosen: offered 125000, 250000 and 500000 with an old 1000000 gives 500000.
	    /// </summary>
	    public void InitializeFromPST(DeviceDescription deviceDescription)
		{
			if(deviceDescription == null)
			{
				return;
			}
			if(deviceDescription.ECU.Length == 0)
			{
				return;
			}
			if (deviceDescription.ECU[0].CAN_IO.Length == 0)
			{
				return;
			}
			// The old list is copied before clearing so that settings can still be carried over.
			List<CanIntf> oldInterfaceList = new List<CanIntf>(Can);
			Can.Clear();
			foreach (DeviceDescriptionECUCAN_IOCANInterface pstCANIntf in deviceDescription.ECU[0].CAN_IO[0].CANInterface)
			{
				CanIntf newInterface = new CanIntf();
				newInterface.IsResistorSwitchable = Convert.ToBoolean(pstCANIntf.ResistorSwitch);
				// Baudrates are listed only for interfaces whose baudrate is switchable; all such
				// interfaces get the same list from the CAN_IO.
				if (Convert.ToBoolean(pstCANIntf.BaudrateSwitch))
				{
					foreach (DeviceDescriptionECUCAN_IOBaudratesBaudrate Baudrate in deviceDescription.ECU[0].CAN_IO[0].Baudrates)
					{
						newInterface.PossibleBraudrates.Add(Convert.ToUInt32(Baudrate.rate));
					}
				}
				newInterface.idx = pstCANIntf.Num;
				newInterface.name = pstCANIntf.Name;

				CanIntf oldInterface = oldInterfaceList.Where(x => x.idx == newInterface.idx).FirstOrDefault();
				bool baudrateSet = false;
				if (oldInterface != null)
				{
					newInterface.rateLimt = oldInterface.rateLimt;
					newInterface.startDelay = oldInterface.startDelay;
					if (newInterface.PossibleBraudrates.Contains(oldInterface.baudrate))
					{
						newInterface.baudrate = oldInterface.baudrate;
						baudrateSet = true;
					}
					if(newInterface.IsResistorSwitchable)
					{
						newInterface.resistor = oldInterface.resistor;
					}
				}
				// With no offered rates and nothing carried over, the baudrate is left unset by
				// this method.
				if (!baudrateSet && newInterface.PossibleBraudrates.Count > 0)
				{
					newInterface.baudrate = newInterface.PossibleBraudrates.OrderBy(x => x).Last();
				}

				Can.Add(newInterface);
			}
		}

		/// <summary>
		/// Uses only top-level blocks, those without a client, then saves the model to the
		/// elements.
		/// </summary>
		public void RemoveUnusedSignals(SelraTorElements elements)
		{
			List<SelraTorFunctionBlock> listOfClientFbs = SaveLoadHelper.GetListOfCANBlocks(elements).Where(x => x.Client == null).ToList();
			RemoveUnusedSignals(listOfClientFbs);
			Save(elements);
		}
        /// <summary>
        /// Uses the client's blocks, then saves the model to the client.
        /// </summary>
        public void RemoveUnusedSignals(SelraTorClient client)
        {
            List<SelraTorFunctionBlock> listOfClientFbs = SaveLoadHelper.GetListOfCANBlocks(client);
			RemoveUnusedSignals(listOfClientFbs);
			Save(client);
		}

		/// <summary>
		/// Every leaf signal mapped to no block is removed; since the block passed is then null,
		/// RemoveSignal searches every input and output box and drops boxes that become empty.
		/// </summary>
		private void RemoveUnusedSignals(List<SelraTorFunctionBlock> listOfClientFbs)
		{
			var mappings =
				SaveLoadHelper.GetFunctionBlocksForSignalsWithIntf(GetSignalsWithFbs().ToList(), listOfClientFbs);

			foreach (KeyValuePair<CANSignal, SelraTorFunctionBlock> mapping in mappings)
			{
				if (mapping.Value == null)
				{
					RemoveSignal(mapping.Key, mapping.Value);
				}
			}
		}

        /// <summary>
        /// Maps each catalogue prefix, the text before the first dot of an entry starting with PBX,
        /// to the first client listing it; clientA is read first and so wins when both list a
        /// prefix, and an entry such as PBX4.Out.A gives the key PBX4. When both arguments are the
        /// same client, only clientA's list is read.
        /// </summary>
        public static Dictionary<string, SelraTorClient> GetCatalogueNodeGroup(SelraTorClient clientA, SelraTorClient clientB)
        {
            Dictionary<string, SelraTorClient> result = new Dictionary<string,SelraTorClient>();
			List<string> catalogues =
				SaveLoadHelper.ReadPropertyFromClient<List<string>>("CanWizard$PSTFileFunctionBlockList", clientA);
			foreach (string s in catalogues)
            {
                if (s != null && !string.IsNullOrEmpty(s) && s.StartsWith("PBX") && !result.ContainsKey(s.Split('.')[0]))
                {
                    result.Add(s.Split('.')[0], clientA);
                }
            }
			if(clientA == clientB)
			{
				return result;
			}
            catalogues = SaveLoadHelper.ReadPropertyFromClient<List<string>>("CanWizard$PSTFileFunctionBlockList", clientB);

            foreach(string s in catalogues)
            {
                if(s != null && !string.IsNullOrEmpty(s) && s.StartsWith("PBX") && !result.ContainsKey(s.Split('.')[0]))
                {
                    result.Add(s.Split('.')[0], clientB);
                }
            }
            return result;
        }
    }
}
