using System;

namespace NORREFEN.ULM.Licensing
{
	internal sealed class AssistentEventArgs : EventArgs
	{
		#region Fields
		/// <summary>
		/// Set only by the constructor and exposed read-only; null is stored as given.
		/// </summary>
		private object mEventData;
		#endregion

		#region Constructors

		/// <summary>
		/// Erstellt das AssistentEventArgs-Objekt
		/// </summary>
		public AssistentEventArgs(object eventData)
		{
			mEventData = eventData;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gibt die Daten des Events zurück
		/// </summary>
		public object EventData
		{
			get
			{
				return this.mEventData;
			}
		}
		#endregion

	}
}
