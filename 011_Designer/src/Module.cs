using System;
using System.Reflection;

internal class Module
{
    internal static Assembly MainAssembly;

    internal static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
    {
        Assembly result = default(Assembly);

        // Needs MainAssembly set; matches the full display name exactly.
        if (MainAssembly.FullName == args.Name)
        {
            result = MainAssembly;
        }
        else
        {
            // Null tells the runtime this name is not resolved here.
            result = null;
        }

        return result;
    }

    // Stand-ins for the accessors of the wizard's encrypted string table, which is not in the
    // repository: each returns its own name and key as text, e.g. s<string>(12) gives "s12".
    internal static T s<T>(uint key) { return Hidden<T>("s", key); }

    internal static T u<T>(uint key) { return Hidden<T>("u", key); }

    internal static T v<T>(uint key) { return Hidden<T>("v", key); }

    internal static T w<T>(uint key) { return Hidden<T>("w", key); }

    internal static T z<T>(uint key) { return Hidden<T>("z", key); }

    private static T Hidden<T>(string name, uint key)
    {
        return (T)(object)(name + key);
    }
}
