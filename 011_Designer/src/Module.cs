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
}
