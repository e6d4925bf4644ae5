using System;
using System.Runtime.CompilerServices;

/// <summary>
/// The memory-wipe part of CryptoMaterial: once a key, password or plain text is no longer needed,
/// its bytes or the characters of its string are overwritten in place with zeros. The callers
/// name the one helper in nine ways.
/// </summary>
internal partial class CryptoMaterial : IDisposable
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ClearBytes(byte[] value)
    {
        if (value != null)
            Array.Clear(value, 0, value.Length);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static unsafe void ClearString(string value)
    {
        // A literal of the program (interned) is one string shared by every use of its text: it stays.
        if (string.IsNullOrEmpty(value) || (object)string.IsInterned(value) == (object)value)
            return;

        fixed (char* text = value)
        {
            for (int index = 0; index < value.Length; index++)
                text[index] = '\0';
        }
    }

    public static void cp(byte[] value) { ClearBytes(value); }

    public static void CleanMemory(byte[] value) { ClearBytes(value); }

    public static void ObliterateData(byte[] value) { ClearBytes(value); }

    public static void cq(string value) { ClearString(value); }

    public static void ClearStringBuffer(string value) { ClearString(value); }

    public static void ObliterateString(string value) { ClearString(value); }

    public static void ZeroString(string value) { ClearString(value); }
}
