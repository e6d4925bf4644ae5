// Stand-in for the accessors of the encrypted string table, which is not in the repository:
// each returns its own name and key as text, e.g. o<string>(12) gives "o12".
internal static class Module
{
	internal static T o<T>(uint key) { return Hidden<T>("o", key); }

	internal static T r<T>(uint key) { return Hidden<T>("r", key); }

	internal static T s<T>(uint key) { return Hidden<T>("s", key); }

	private static T Hidden<T>(string name, uint key)
	{
		return (T)(object)(name + key);
	}
}
