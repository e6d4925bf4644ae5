namespace Strings
{
    using System.Threading;

    /// <summary>
    /// Stand-in for the hidden-string table of this assembly (the encrypted table is not in the
    /// repository and is not decoded). Get returns the accessor's name and key as text, e.g.
    /// "Get65594". e3u2EZYMB is only read as the name of the user-interface culture, which must be
    /// a valid culture: it returns the name of the thread's current user-interface culture.
    /// </summary>
    internal static class StringLookup
    {
        internal static string Get(int id)
        {
            return "Get" + id;
        }

        internal static string e3u2EZYMB(int id)
        {
            return Thread.CurrentThread.CurrentUICulture.Name;
        }
    }
}
