internal partial class CryptoMaterial : System.IDisposable
{
    /// <summary>
    /// Turns the input into bytes, either by Base64 decoding or by encoding it with the given code
    /// page, passes those bytes to Decrypt, and decodes the plaintext with the same code page. The
    /// code page must lie in 0..65535, so 70000 throws ArgumentOutOfRangeException before any
    /// conversion. isBase64ForWeb is read only when isBase64 is true.
    /// </summary>
    public string DecryptString(string value, int codePage, bool isBase64, bool isBase64ForWeb)
    {
        if (string.IsNullOrEmpty(value))
            throw new System.ArgumentNullException(Module.ar<string>(2168264606u));
        if (codePage < 0 || codePage > 65535)
            throw new System.ArgumentOutOfRangeException(Module.ar<string>(1823188938u), NORREFEN.ModeOne.Design.Language.Lang.ArgumentOutOfRangeException_Parameter);

        byte[] data = null;
        try
        {
            if (isBase64)
            {
                if (isBase64ForWeb)
                {
                    // The two substitutions run before FromBase64String, so the web variant of the
                    // text is mapped to characters the standard decoder accepts.
                    value = value.Replace(Module.at<string>(223289001u), Module.ar<string>(1049848444u));
                    value = value.Replace(Module.at<string>(88840680u), Module.ar<string>(1263980857u));
                }
                data = System.Convert.FromBase64String(value);
            }
            else
            {
                data = System.Text.Encoding.GetEncoding(codePage).GetBytes(value);
            }

            // data now holds the decrypted bytes, so those are what ClearBytes receives in the
            // finally block. That block runs whether decoding or decryption succeeds or throws.
            data = Decrypt(data);
            return System.Text.Encoding.GetEncoding(codePage).GetString(data);
        }
        finally
        {
            ClearBytes(data);
            data = null;
        }
    }

    /// <summary>
    /// Both null and zero-length input throw ArgumentNullException. Key and IV are rebuilt from the
    /// encryptionKey and initVector fields on every call, and both are handed to ClearBytes in the
    /// finally block even when encryption throws.
    /// </summary>
    public byte[] EncryptBytes(byte[] value)
    {
        if (value == null)
            throw new System.ArgumentNullException(Module.ap<string>(2510817463u));
        if (value.Length == 0)
            throw new System.ArgumentNullException(Module.at<string>(2854388988u));

        byte[] key = SecureStringToBytes(encryptionKey, false);
        byte[] iv = SecureStringToBytes(initVector, false);
        // With RijndaelManaged defaults the output is padded to whole 16-byte blocks. For example,
        // 20 input bytes give 32 bytes, and 16 input bytes also give 32 because a full padding
        // block is added.
        System.Security.Cryptography.RijndaelManaged rijndael = new System.Security.Cryptography.RijndaelManaged();
        byte[] result = null;
        byte[] buffer = null;
        try
        {
            using (System.Security.Cryptography.ICryptoTransform encryptor = rijndael.CreateEncryptor(key, iv))
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
            {
                cryptoStream.Write(value, 0, value.Length);
                // FlushFinalBlock writes the last, padded block; without it the memory stream
                // would lack the final block.
                cryptoStream.FlushFinalBlock();
                // Writing leaves the stream at its end, so it is rewound before the whole
                // ciphertext is copied out.
                memoryStream.Position = 0L;
                buffer = new byte[memoryStream.Length];
                memoryStream.Read(buffer, 0, buffer.Length);
                result = buffer;
            }
        }
        finally
        {
            ClearBytes(key);
            ClearBytes(iv);
            if (rijndael != null)
                rijndael.Clear();
            rijndael = null;
            buffer = null;
            value = null;
        }
        return result;
    }

    /// <summary>
    /// Trims the path and rejects any character from GetInvalidPathChars with InvalidDataException.
    /// The file must exist, and it is read whole into memory. An empty file yields a zero-length
    /// array, which EncryptBytes rejects.
    /// </summary>
    public byte[] EncryptFileToBytes(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            throw new System.ArgumentNullException(Module.aq<string>(2242844115u));

        filePath = filePath.Trim();
        char[] invalidChars = System.IO.Path.GetInvalidPathChars();
        for (int i = 0; i < invalidChars.Length; i++)
        {
            if (filePath.Contains(invalidChars[i].ToString()))
                throw new System.IO.InvalidDataException(filePath);
        }
        if (!System.IO.File.Exists(filePath))
            throw new System.IO.FileNotFoundException(string.Format(NORREFEN.ModeOne.Design.Language.Lang.FileNotFoundException, filePath));

        byte[] data = null;
        try
        {
            using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
            {
                data = new byte[fileStream.Length];
                fileStream.Read(data, 0, data.Length);
            }
            return EncryptBytes(data);
        }
        finally
        {
            // Runs after EncryptBytes returns or throws, so the plaintext file bytes are passed to
            // ClearBytes in either case.
            ClearBytes(data);
            data = null;
        }
    }

    /// <summary>
    /// Validates and reads the file as EncryptFileToBytes does, then replaces whatever stream the
    /// caller passed with a new one holding the ciphertext. The old stream is neither written to
    /// nor disposed here.
    /// </summary>
    public void EncryptFileToStream(string filePath, ref System.IO.MemoryStream encryptedData)
    {
        if (string.IsNullOrEmpty(filePath))
            throw new System.ArgumentNullException(Module.ao<string>(3392306350u));

        filePath = filePath.Trim();
        char[] invalidChars = System.IO.Path.GetInvalidPathChars();
        for (int i = 0; i < invalidChars.Length; i++)
        {
            if (filePath.Contains(invalidChars[i].ToString()))
                throw new System.IO.InvalidDataException(filePath);
        }
        if (!System.IO.File.Exists(filePath))
            throw new System.IO.FileNotFoundException(string.Format(NORREFEN.ModeOne.Design.Language.Lang.FileNotFoundException, filePath));

        byte[] data = null;
        try
        {
            using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
            {
                data = new byte[fileStream.Length];
                fileStream.Read(data, 0, data.Length);
            }

            data = EncryptBytes(data);
            encryptedData = new System.IO.MemoryStream(data.Length);
            encryptedData.Write(data, 0, data.Length);
            encryptedData.Flush();
            // Rewound so the caller can read the ciphertext from the start without seeking.
            encryptedData.Position = 0L;
        }
        finally
        {
            // data is the ciphertext at this point. The stream already holds its own copy, so
            // clearing the array leaves the returned stream intact.
            ClearBytes(data);
            data = null;
        }
    }

    /// <summary>
    /// Both paths are trimmed and checked in one pass over the invalid characters. A missing source
    /// throws FileNotFoundException with only the path as its message, unlike the other file
    /// methods, which use the localized format.
    /// </summary>
    public void EncryptFileToFile(string sourceFile, string destinationFile)
    {
        if (string.IsNullOrEmpty(sourceFile))
            throw new System.ArgumentNullException(Module.ao<string>(2419038630u));
        if (string.IsNullOrEmpty(destinationFile))
            throw new System.ArgumentNullException(Module.ar<string>(3155737513u));

        sourceFile = sourceFile.Trim();
        destinationFile = destinationFile.Trim();
        char[] invalidChars = System.IO.Path.GetInvalidPathChars();
        for (int i = 0; i < invalidChars.Length; i++)
        {
            char invalidChar = invalidChars[i];
            if (sourceFile.Contains(invalidChar.ToString()))
                throw new System.IO.InvalidDataException(sourceFile);
            if (destinationFile.Contains(invalidChar.ToString()))
                throw new System.IO.InvalidDataException(destinationFile);
        }
        if (!System.IO.File.Exists(sourceFile))
            throw new System.IO.FileNotFoundException(sourceFile);

        byte[] data = null;
        try
        {
            using (System.IO.FileStream sourceStream = new System.IO.FileStream(sourceFile, System.IO.FileMode.Open))
            {
                data = new byte[sourceStream.Length];
                sourceStream.Read(data, 0, data.Length);
            }

            data = EncryptBytes(data);
            // The destination is opened only after encryption succeeds, so a failed encryption
            // leaves any existing destination file untouched. FileMode.Create overwrites an
            // existing file.
            using (System.IO.FileStream destinationStream = new System.IO.FileStream(destinationFile, System.IO.FileMode.Create))
            {
                destinationStream.Write(data, 0, data.Length);
                destinationStream.Flush();
            }
        }
        finally
        {
            ClearBytes(data);
            data = null;
        }
    }

    /// <summary>
    /// The SecureString is copied to a plain string, encoded with the code page, and encrypted. The
    /// plain string is then passed to ClearString before the variable is reused for the output.
    /// Null and empty input both throw ArgumentNullException, and the code page must lie in
    /// 0..65535.
    /// </summary>
    public string EncryptSecureString(System.Security.SecureString value, int codePage, bool makeBase64, bool makeBase64ForWeb)
    {
        if (value == null)
            throw new System.ArgumentNullException(Module.ap<string>(2510817463u));
        if (value.Length == 0)
            throw new System.ArgumentNullException(Module.ap<string>(2510817463u));
        if (codePage < 0 || codePage > 65535)
            throw new System.ArgumentOutOfRangeException(Module.at<string>(1527493184u), NORREFEN.ModeOne.Design.Language.Lang.ArgumentOutOfRangeException_Parameter);

        string text = SecureStringToString(value);
        byte[] data = new byte[value.Length];
        try
        {
            data = EncryptBytes(System.Text.Encoding.GetEncoding(codePage).GetBytes(text));
            ClearString(text);

            if (makeBase64)
            {
                text = System.Convert.ToBase64String(data);
                if (makeBase64ForWeb)
                {
                    // These replacements apply only when makeBase64 is true; makeBase64ForWeb has
                    // no effect on the code-page branch.
                    text = text.Replace(Module.at<string>(3214052114u), Module.aq<string>(2400194559u));
                    text = text.Replace(Module.at<string>(3079603793u), Module.at<string>(88840680u));
                }
            }
            else
            {
                // Without Base64, the ciphertext bytes are decoded with the same code page that
                // was used to encode the plaintext.
                text = System.Text.Encoding.GetEncoding(codePage).GetString(data);
            }
            return text;
        }
        finally
        {
            ClearBytes(data);
            data = null;
            // Clearing the local reference does not affect the caller's SecureString, which stays
            // usable after the call.
            value = null;
        }
    }
}
