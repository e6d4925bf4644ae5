using System;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.Data.PBXCommon.MessageKit.Config
{
	/// <summary>
	/// The channels measured by name, each an XML element as text; they go into the ChannelList
	/// section of the CAN XML.
	/// </summary>
	[Serializable]
	public class MeasByName
	{
		public List<string> MbnChannels { get; set; }
	}
}
