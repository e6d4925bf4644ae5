using System.Collections.Generic;
using System.Net;

namespace NORREFEN.SelraTor.Data.PBXCommon
{
	/// <summary>
	/// The devices a configuration addresses, by client Id: the letter that names their exported
	/// files, their process id and network address. The devices' own addresses are not in the
	/// repository; this machine's loopback address stands in for them.
	/// </summary>
	public class PBXInformation
	{
		public static readonly IList<PBXInformation> Infos = new List<PBXInformation>
		{
			new PBXInformation(1, "A", 1, "PBX 1"),
			new PBXInformation(2, "B", 2, "PBX 2")
		}.AsReadOnly();

		private PBXInformation(int clientId, string clientIdAlphaNumeric, int pid, string name)
		{
			ClientId = clientId;
			ClientIdAlphaNumeric = clientIdAlphaNumeric;
			PID = pid;
			Name = name;
		}

		public int ClientId { get; }

		public string ClientIdAlphaNumeric { get; }

		public int PID { get; }

		public IPAddress IP { get { return IPAddress.Loopback; } }

		public string Name { get; }
	}
}
