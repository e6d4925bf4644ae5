using System;
using System.Collections.Generic;
using System.Linq;

internal static class StringExtensions
{
    /**
Replaces the content of source, from position index and for a length of lengthToReplace, by its replacement value.
*/
    public static string ReplaceRange(this String value, int index, int lengthToReplace, string replacement)
    {
        // Clamping to value.Length - index lets a long length stop at the end; "abcdef", 4, 10
        // removes "ef".
        return value.Remove(index, Math.Min(lengthToReplace, value.Length - index)).Insert(index, replacement);
    }
}
