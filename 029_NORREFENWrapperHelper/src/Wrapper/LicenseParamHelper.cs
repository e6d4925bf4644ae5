/*
 * Parses a license parameter string of key:value pairs separated by '|' into a dictionary, keeping
 * the raw string for ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORREFENWrapperHelper.Wrapper
{
	public class LicenseParamHelper
	{
		private string licParams = string.Empty;

		public LicenseParamHelper(string param)
		{
			ParamDictionary = new Dictionary<string, string>();
			licParams = param;
			ParseParamString(param);
		}

		public override string ToString() { return licParams; }

		public Dictionary<string, string> ParamDictionary { get; private set; }

		private void ParseParamString(string s)
		{
			// Bad input, such as null, a duplicate key or a pair without ':', is only written to
			// the console, and ParamDictionary stays the empty one from the constructor.
			try
			{
				// Without '|', a single 'key:value' becomes one entry and any other text is stored
				// under 'Server Result'; with '|', "a:1|b:2|" loses its trailing '|' and yields
				// a=1, b=2.
				if (!s.Contains("|"))
				{
					if (s.Contains(":"))
					{
						var strings = s.Split(':');
						this.ParamDictionary = new Dictionary<string, string> { { strings[0], strings[1] } };
					}
					else
						this.ParamDictionary = new Dictionary<string, string> { { "Server Result", s } };
				}
				else
					this.ParamDictionary = s.TrimEnd('|')
					.Split('|')
					.Select(x => x.Split(':'))
					.ToDictionary(item => item[0], item => item[1]);
			}
			catch (Exception e)
			{ Console.WriteLine(e.Message); }

		}
	}
}
