/*
 * Carries no data; raising the event is itself the whole signal.
 */
using System;

namespace NORREFEN.Ixdalin.Controls {

	public class ResetIncrementEventArgs : EventArgs {
		public ResetIncrementEventArgs() { }

	}
}
