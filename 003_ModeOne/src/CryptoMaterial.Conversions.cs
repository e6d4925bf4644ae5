/*
 * Converts text between plain strings, SecureString instances and byte arrays, and turns strings
 * into Base64 or code-page text after passing their bytes through EncryptBytes. EncodeBase64 is
 * the only instance method; the rest are static and usable without an instance.
 * SecureStringToString is the shared unwrapping step that SecureStringEquals builds on.
 * BytesToSecureString passes its input through Decrypt on a temporary CryptoMaterial built from
 * Key and InitVector. Where a disposeParameter flag is set, the caller's input is cleared or
 * disposed even when the method throws.
 */
using System;
using System.Text;
using System.Security;
using System.Runtime.InteropServices;

using NORREFEN.ModeOne.Design.Language;

internal partial class CryptoMaterial : IDisposable {
    public string EncodeBase64(string value, int codePage, bool makeBase64, bool makeBase64ForWeb) {
        if (string.IsNullOrEmpty(value)) {
            throw new ArgumentNullException(__Str__.Get(2168264606));
        }
        // Code pages run from 0 to 65535, so anything outside that range is rejected before
        // Encoding.GetEncoding is reached.
        if (codePage < 0 || codePage > 65535) {
            throw new ArgumentOutOfRangeException(__Str__.Get(1823188938), Lang.ArgumentOutOfRangeException_Parameter);
        }
        byte[] data = new byte[value.Length];
        try {
            data = EncryptBytes(Encoding.GetEncoding(codePage).GetBytes(value));
            if (makeBase64) {
                value = Convert.ToBase64String(data);
                if (makeBase64ForWeb) {
                    // The two replacements run in this order on the Base64 text, and only when
                    // makeBase64 is also set.
                    value = value.Replace(__Str__.Get(1049848444), __Str__.Get(3791196434));
                    value = value.Replace(__Str__.Get(3079603793), __Str__.Get(554299262));
                }
            } else {
                value = Encoding.GetEncoding(codePage).GetString(data);
            }
            return value;
        } finally {
            ClearBytes(data);
            data = null;
            value = string.Empty;
            value = null;
        }
    }

    public static bool SecureStringEquals(SecureString a, SecureString b, bool useSameCase) {
        if (a == null && b == null) {
            return true;
        }
        if (a == null && b != null) {
            return false;
        }
        if (a != null && b == null) {
            return false;
        }
        // Comparing lengths first skips unwrapping both secrets when they cannot match.
        if (a.Length != b.Length) {
            return false;
        }
        bool result;
        string first = null;
        string second = null;
        try {
            // Passing false keeps the caller's SecureString instances undisposed. With
            // useSameCase, "abc" and "ABC" both become "ABC" and compare equal.
            first = useSameCase ? SecureStringToString(a, false).ToUpperInvariant() : SecureStringToString(a, false);
            second = useSameCase ? SecureStringToString(b, false).ToUpperInvariant() : SecureStringToString(b, false);
            result = first.Equals(second);
        } finally {
            ClearString(first);
            first = null;
            ClearString(second);
            second = null;
        }
        return result;
    }

    public static byte[] SecureStringToBytes(SecureString value) {
        return SecureStringToBytes(value, false);
    }

    /// <summary>
    /// A null or empty SecureString gives null rather than an empty array. Each character becomes
    /// one byte, so "AB" gives {65, 66]. A character above 255 makes Convert.ToByte throw
    /// OverflowException, and the finally block still clears the text.
    /// </summary>
    public static byte[] SecureStringToBytes(SecureString value, bool disposeParameter) {
        try {
            if (value == null || value.Length == 0) {
                return null;
            }
        } catch {
            if (disposeParameter) {
                if (value != null) {
                    value.Dispose();
                }
                value = null;
            }
            throw;
        }
        IntPtr bstr = IntPtr.Zero;
        string text = string.Empty;
        byte[] result = null;
        byte[] buffer = new byte[1];
        try {
            bstr = Marshal.SecureStringToBSTR(value);
            text = Marshal.PtrToStringBSTR(bstr);
            Marshal.ZeroFreeBSTR(bstr);
            result = new byte[text.Length];
            for (int index = 0; index < text.Length; index++) {
                try {
                    buffer[0] = Convert.ToByte(Convert.ToChar(text.Substring(index, 1)));
                    result[index] = buffer[0];
                } finally {
                    // The byte has already been copied into result, so clearing the one-byte
                    // buffer after each character does not affect the output.
                    ClearBytes(buffer);
                }
            }
            return result;
        } finally {
            ClearString(text);
            bstr = IntPtr.Zero;
            if (disposeParameter) {
                value.Dispose();
                value = null;
            }
        }
    }

    public static SecureString BytesToSecureString(byte[] value) {
        SecureString result = BytesToSecureString(value, false);
        return result;
    }

    public static SecureString BytesToSecureString(byte[] value, bool disposeParameter) {
        try {
            if (value == null) {
                throw new ArgumentNullException(__Str__.Get(2510817463));
            }
            // An empty array throws the same exception type as null.
            if (value.Length == 0) {
                throw new ArgumentNullException(__Str__.Get(1223638341));
            }
        } catch {
            if (disposeParameter) {
                if (value != null) {
                    ClearBytes(value);
                }
                value = null;
            }
            throw;
        }
        SecureString result = null;
        byte[] plain = null;
        SecureString secure = new SecureString();
        try {
            using (CryptoMaterial crypto = new CryptoMaterial(Key, InitVector, false)) {
                plain = crypto.Decrypt(value);
            }
            for (int index = 0; index < plain.Length; index++) {
                // Each decrypted byte from 0 to 255 becomes the character with the same code
                // point, which reverses the one-byte-per-character mapping used by
                // SecureStringToBytes.
                secure.AppendChar(Convert.ToChar(plain[index]));
            }
            // The result is read-only, so callers cannot append to it.
            secure.MakeReadOnly();
            result = secure;
        } finally {
            ClearBytes(plain);
            if (disposeParameter) {
                ClearBytes(value);
                value = null;
            }
        }
        return result;
    }

    public static SecureString StringToSecureString(string value) {
        return StringToSecureString(value, false);
    }

    public static SecureString StringToSecureString(string value, bool disposeParameter) {
        // Null or empty input gives null here, whereas SecureStringToString returns string.Empty
        // for a null or empty SecureString.
        if (string.IsNullOrEmpty(value)) {
            return null;
        }
        SecureString result = null;
        try {
            result = new SecureString();
            for (int index = 0; index < value.Length; index++) {
                result.AppendChar(value[index]);
            }
            result.MakeReadOnly();
            return result;
        } finally {
            if (disposeParameter) {
                ClearString(value);
                value = null;
            }
        }
    }

    public static string SecureStringToString(SecureString value) {
        return SecureStringToString(value, false);
    }

    public static string SecureStringToString(SecureString value, bool disposeParameter) {
        string result = string.Empty;
        if (value == null || value.Length == 0) {
            return result;
        }
        IntPtr bstr = IntPtr.Zero;
        string text = string.Empty;
        try {
            bstr = Marshal.SecureStringToBSTR(value);
            text = Marshal.PtrToStringBSTR(bstr);
            result = text;
        } finally {
            if (disposeParameter) {
                value.Dispose();
                value = null;
            }
            // The unmanaged BSTR copy is zeroed and freed after any disposal, whether or not the
            // conversion succeeded.
            Marshal.ZeroFreeBSTR(bstr);
        }
        return result;
    }
}
