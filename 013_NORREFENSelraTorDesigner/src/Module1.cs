using System;

// Stand-ins for the accessors of the wizard's encrypted string table, which is not in the
// repository: a string is the accessor's own name and key as text, e.g. r<string>(12) gives "r12";
// a long[] is derived from the key: its eight hexadecimal digits, lowest first.
internal class Module1
{
    internal static T p<T>(uint key) { return Hidden<T>("p", key); }

    internal static T q<T>(uint key) { return Hidden<T>("q", key); }

    internal static T r<T>(uint key) { return Hidden<T>("r", key); }

    internal static T s<T>(uint key) { return Hidden<T>("s", key); }

    internal static T t<T>(uint key) { return Hidden<T>("t", key); }

    private static T Hidden<T>(string name, uint key)
    {
        if (typeof(T) == typeof(long[]))
        {
            long[] values = new long[8];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (key >> (4 * i)) & 0xF;
            }
            return (T)(object)values;
        }
        return (T)(object)(name + key);
    }
}
