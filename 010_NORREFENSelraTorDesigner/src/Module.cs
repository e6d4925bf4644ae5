// Stand-ins for the accessors of the wizard's encrypted string table, which is not in the
// repository: each returns its own name and key as text, e.g. t<string>(12UL) gives "t12".
internal class Module
{
    internal static T p<T>(ulong key) { return Hidden<T>("p", key); }

    internal static T q<T>(ulong key) { return Hidden<T>("q", key); }

    internal static T r<T>(ulong key) { return Hidden<T>("r", key); }

    internal static T s<T>(ulong key) { return Hidden<T>("s", key); }

    internal static T t<T>(ulong key) { return Hidden<T>("t", key); }

    private static T Hidden<T>(string name, ulong key)
    {
        return (T)(object)(name + key);
    }
}
