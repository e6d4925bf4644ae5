using System;

internal class Module
{
    // Stand-ins for the accessors of the wizard's encrypted string table, which is not in the
    // repository: each returns its own name and key as text, e.g. r<string>(12) gives "r12".
    internal static T p<T>(uint key) { return Hidden<T>("p", key); }

    internal static T q<T>(uint key) { return Hidden<T>("q", key); }

    internal static T r<T>(uint key) { return Hidden<T>("r", key); }

    internal static T s<T>(uint key) { return Hidden<T>("s", key); }

    internal static T t<T>(uint key) { return Hidden<T>("t", key); }

    private static T Hidden<T>(string name, uint key)
    {
        return (T)(object)(name + key);
    }
}
