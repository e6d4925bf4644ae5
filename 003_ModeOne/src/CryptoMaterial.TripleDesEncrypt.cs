/*
 * Encrypts a SecureString, a string or a file's bytes with the class's Encrypt method and returns
 * the ciphertext as Base64 text, as text decoded in a chosen code page, as a byte array, in a
 * MemoryStream or as a new file. Each public method checks its arguments before doing any work and
 * throws if they are bad. It then runs its work in a try/finally whose finally block passes the
 * working byte array to cp. The static fields are set once, when the type is initialized, from
 * keyed lookups on Module.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Security;
using System.Runtime.ConstrainedExecution;

internal partial class CryptoMaterial : IDisposable
{
    /// <summary>
    /// Filled from Module by numeric key when the class is first used, so the three blobs are
    /// shared by every instance.
    /// </summary>
    private static byte[] ConfigBlobOne = Module.ar<byte[]>(1337930738u);
    private static byte[] ConfigBlobTwo = Module.aq<byte[]>(3855686166u);
    private static byte[] ConfigBlobThree = Module.ao<byte[]>(2000799111u);

    private static SecureString CachedSecretOne = null;

    private static SecureString CachedSecretTwo = null;

    /// <summary>
    /// A null value and an empty one (Length 0) both throw ArgumentNullException, though with
    /// different parameter names; the empty case throws from the final line.
    /// </summary>
    public string EncodeSecureString(SecureString value, int codePage, bool makeBase64, bool makeBase64ForWeb)
    {
        if (object.ReferenceEquals(value, null))
        {
            throw new ArgumentNullException(Module.ar<string>(2168264606u));
        }
        if (value.Length != 0)
        {
            // The range 0 to 65535 matches the Windows code page identifiers that
            // Encoding.GetEncoding accepts; an in-range number that names no code page still fails
            // inside GetEncoding.
            if (codePage < 0 || codePage > 65535)
            {
                throw new ArgumentOutOfRangeException(Module.ar<string>(1823188938u), NORREFEN.ModeOne.Design.Language.Lang.ArgumentOutOfRangeException_Parameter);
            }
            string text = SecureStringToString(value);
            // This pre-sized array only matters if Encrypt throws; in that case it is what the
            // finally block passes to cp.
            byte[] array = new byte[value.Length];
            string result;
            try
            {
                array = Encrypt(System.Text.Encoding.GetEncoding(codePage).GetBytes(text));
                // cq is given the plain text right after encryption, before text is reused to hold
                // the output.
                cq(text);
                if (makeBase64)
                {
                    text = System.Convert.ToBase64String(array);
                    // The web option has effect only together with makeBase64; it runs two Replace
                    // calls on the Base64 text with strings from Module.
                    if (makeBase64ForWeb)
                    {
                        text = text.Replace(Module.ar<string>(1049848444u), Module.at<string>(223289001u));
                        text = text.Replace(Module.aq<string>(2714895447u), Module.ap<string>(3156186715u));
                    }
                }
                else
                {
                    text = System.Text.Encoding.GetEncoding(codePage).GetString(array);
                }
                result = text;
            }
            finally
            {
                // result already holds a string built from array, so handing array to cp here
                // cannot change the returned value.
                cp(array);
                array = null;
                value = null;
            }
            return result;
        }
        throw new ArgumentNullException(Module.aq<string>(4272314930u));
    }

    public string EncodeString(string value, int codePage, bool makeBase64, bool makeBase64ForWeb)
    {
        // An empty string is rejected like null, with the same parameter name that
        // EncodeSecureString uses for an empty SecureString.
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException(Module.aq<string>(4272314930u));
        }
        if (codePage < 0 || codePage > 65535)
        {
            throw new ArgumentOutOfRangeException(Module.ar<string>(1823188938u), NORREFEN.ModeOne.Design.Language.Lang.ArgumentOutOfRangeException_Parameter);
        }
        byte[] array = new byte[value.Length];
        string result;
        try
        {
            array = Encrypt(System.Text.Encoding.GetEncoding(codePage).GetBytes(value));
            if (makeBase64)
            {
                value = System.Convert.ToBase64String(array);
                if (makeBase64ForWeb)
                {
                    // Same two-step replacement as in EncodeSecureString, but the first pair of
                    // strings comes from different Module keys.
                    value = value.Replace(Module.ao<string>(1266007063u), Module.aq<string>(2400194559u));
                    value = value.Replace(Module.aq<string>(2714895447u), Module.ar<string>(3024794258u));
                }
            }
            else
            {
                value = System.Text.Encoding.GetEncoding(codePage).GetString(array);
            }
            result = value;
        }
        finally
        {
            cp(array);
            array = null;
            value = string.Empty;
            value = null;
        }
        return result;
    }

    public byte[] ReadFile(string filePath)
    {
        if (!string.IsNullOrEmpty(filePath))
        {
            // Trimming happens before validation, so surrounding whitespace never triggers the
            // invalid-character check or a missing-file error.
            filePath = filePath.Trim();
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            for (int i = 0; i < invalidPathChars.Length; i++)
            {
                char c = invalidPathChars[i];
                if (filePath.Contains(c.ToString()))
                {
                    // The exception message is the trimmed path itself.
                    throw new InvalidDataException(filePath);
                }
            }
            if (!System.IO.File.Exists(filePath))
            {
                throw new FileNotFoundException(string.Format(NORREFEN.ModeOne.Design.Language.Lang.FileNotFoundException, filePath));
            }
            byte[] result = null;
            try
            {
                using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                {
                    // The buffer is sized from the stream length, so a 4096-byte file gives a
                    // 4096-byte buffer, filled with a single Read call.
                    result = new byte[fileStream.Length];
                    fileStream.Read(result, 0, result.Length);
                }
                // The encrypted array is computed before the finally block runs, so cp receives
                // the plaintext buffer while the caller gets the new array.
                return Encrypt(result);
            }
            finally
            {
                cp(result);
                result = null;
            }
        }
        throw new ArgumentNullException(Module.ar<string>(3500813181u));
    }

    public void ReadFileToStream(string filePath, ref System.IO.MemoryStream encryptedData)
    {
        if (!string.IsNullOrEmpty(filePath))
        {
            filePath = filePath.Trim();
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            for (int i = 0; i < invalidPathChars.Length; i++)
            {
                char c = invalidPathChars[i];
                if (filePath.Contains(c.ToString()))
                {
                    throw new InvalidDataException(filePath);
                }
            }
            if (!System.IO.File.Exists(filePath))
            {
                throw new FileNotFoundException(string.Format(NORREFEN.ModeOne.Design.Language.Lang.FileNotFoundException, filePath));
            }
            byte[] array = null;
            try
            {
                using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                {
                    array = new byte[fileStream.Length];
                    fileStream.Read(array, 0, array.Length);
                }
                array = Encrypt(array);
                // The caller's reference is replaced with a new stream; Write copies the bytes
                // into the stream's own buffer, and rewinding to 0 lets the caller read from the
                // start.
                encryptedData = new System.IO.MemoryStream(array.Length);
                encryptedData.Write(array, 0, array.Length);
                encryptedData.Flush();
                encryptedData.Position = 0L;
                return;
            }
            finally
            {
                // array was reassigned to Encrypt's output, so cp here receives the encrypted
                // bytes, not the buffer read from the file.
                cp(array);
                array = null;
            }
        }
        throw new ArgumentNullException(Module.ao<string>(3392306350u));
    }

    public void TransformFile(string sourceFile, string destinationFile)
    {
        if (!string.IsNullOrEmpty(sourceFile))
        {
            // The destination is checked only when sourceFile is non-empty; an empty source skips
            // to the final throw.
            if (string.IsNullOrEmpty(destinationFile))
            {
                throw new ArgumentNullException(Module.ar<string>(3155737513u));
            }
            sourceFile = sourceFile.Trim();
            destinationFile = destinationFile.Trim();
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            // Each invalid character is tested against both paths in one pass, so the source path
            // is reported first if both contain the same character.
            for (int i = 0; i < invalidPathChars.Length; i++)
            {
                char c = invalidPathChars[i];
                if (sourceFile.Contains(c.ToString()))
                {
                    throw new InvalidDataException(sourceFile);
                }
                if (destinationFile.Contains(c.ToString()))
                {
                    throw new InvalidDataException(destinationFile);
                }
            }
            if (!System.IO.File.Exists(sourceFile))
            {
                // Unlike ReadFile, the message is the bare source path, not the localized format
                // string.
                throw new FileNotFoundException(sourceFile);
            }
            byte[] array = null;
            try
            {
                using (System.IO.FileStream fileStream = new System.IO.FileStream(sourceFile, System.IO.FileMode.Open))
                {
                    array = new byte[fileStream.Length];
                    fileStream.Read(array, 0, array.Length);
                }
                array = Encrypt(array);
                // FileMode.Create replaces any existing destination file, truncating it before the
                // ciphertext is written.
                using (System.IO.FileStream fileStream2 = new System.IO.FileStream(destinationFile, System.IO.FileMode.Create))
                {
                    fileStream2.Write(array, 0, array.Length);
                    fileStream2.Flush();
                }
                return;
            }
            finally
            {
                cp(array);
                array = null;
            }
        }
        throw new ArgumentNullException(Module.ar<string>(407451205u));
    }
}
