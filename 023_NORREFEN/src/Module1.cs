// Stand-ins for the accessors of the wizard's encrypted string table, which is not in the
// repository: each returns its own name and key as text, e.g. s<string>(12) gives "s12".
internal static class Module1
{
    internal static T s<T>(uint key) { return Hidden<T>("s", key); }

    internal static T t<T>(uint key) { return Hidden<T>("t", key); }

    internal static T u<T>(uint key) { return Hidden<T>("u", key); }

    internal static T v<T>(uint key) { return Hidden<T>("v", key); }

    internal static T w<T>(uint key) { return Hidden<T>("w", key); }

    private static T Hidden<T>(string name, uint key)
    {
        return (T)(object)(name + key);
    }
}
