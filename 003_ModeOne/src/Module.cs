// Stand-in for the accessors of the encrypted string table, which is not in the repository:
// each returns its own name and key as text, e.g. ar<string>(12) gives "ar12";
// for byte[] it gives 32 bytes repeating that text, enough for the ciphers that take them as key
// material.
internal static class Module
{
	internal static T o<T>(uint key) { return Hidden<T>("o", key); }

	internal static T ao<T>(uint key) { return Hidden<T>("ao", key); }

	internal static T ap<T>(uint key) { return Hidden<T>("ap", key); }

	internal static T aq<T>(uint key) { return Hidden<T>("aq", key); }

	internal static T ar<T>(uint key) { return Hidden<T>("ar", key); }

	internal static T at<T>(uint key) { return Hidden<T>("at", key); }

	internal static T Hidden<T>(string name, uint key)
	{
		string text = name + key;
		if (typeof(T) == typeof(byte[]))
		{
			byte[] bytes = new byte[32];
			for (int index = 0; index < bytes.Length; index++)
				bytes[index] = (byte)text[index % text.Length];
			return (T)(object)bytes;
		}
		return (T)(object)text;
	}
}

/// <summary>Stand-in for the second accessor of the hidden string table (see Module).</summary>
internal static class __Str__
{
	internal static string Get(uint key) { return Module.Hidden<string>("Get", key); }
}
