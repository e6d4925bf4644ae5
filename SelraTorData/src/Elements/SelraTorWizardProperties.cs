using System;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// The values that wizards store on the configuration, a client or a function block, saved
	/// with the configuration. A key written with null stays present.
	/// </summary>
	[Serializable]
	public abstract class SelraTorWizardProperties
	{
		public Dictionary<string, object> WizardProperties { get; } = new Dictionary<string, object>();

		public object GetWizardProperty(string key)
		{
			object value;
			return WizardProperties.TryGetValue(key, out value) ? value : null;
		}

		public void SetWizardProperty(string key, object value)
		{
			WizardProperties[key] = value;
		}

		public void DeleteWizardProperty(string key)
		{
			WizardProperties.Remove(key);
		}
	}
}
