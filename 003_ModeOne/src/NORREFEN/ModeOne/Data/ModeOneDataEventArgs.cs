using System;

namespace NORREFEN.ModeOne.Data
{
	/// <summary>One message on the ModeOne message bus: a command text or an object such as an OpenFileObject.</summary>
	public class ModeOneDataEventArgs : EventArgs
	{
		public ModeOneDataEventArgs(object eventData)
		{
			EventData = eventData;
		}

		public object EventData { get; private set; }
	}
}
