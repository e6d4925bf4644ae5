/*
 * Provides Triple DES encryption and decryption for byte arrays, files and encoded strings, using
 * the key and IV held in the instance's encryptionKey and initVector fields. Encrypt and Decrypt2
 * are the only methods that touch the cipher. The file and string methods check their input, load
 * the ciphertext bytes, pass them to Decrypt2 and then write the plaintext to a return value, a
 * stream or a file. Each method zeroes its temporary key, IV and data buffers with ClearBytes in a
 * finally block, so they are wiped even when an exception is thrown.
 */
using NORREFEN.ModeOne.Design.Language;
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

internal partial class CryptoMaterial : IDisposable
{
    #region Public Methods

    /// <summary>
    /// Decrypts by writing all of value through a CryptoStream into a MemoryStream and then copying
    /// the stream's contents into a new array of exactly the decrypted length. A null or empty
    /// input is rejected with ArgumentNullException before any key material is converted.
    /// </summary>
    public byte[] Decrypt2(byte[] value)
    {
        if (value == null)
            throw new ArgumentNullException(Module.at<string>(2854388988u));
        if (value.Length == 0)
            throw new ArgumentNullException(Module.ap<string>(2510817463u));

        // The key and IV are rebuilt from the instance fields on every call and zeroed in the
        // finally block. CreateDecryptor throws if their lengths do not suit Triple DES.
        byte[] key = SecureStringToBytes(this.encryptionKey, false);
        byte[] iv = SecureStringToBytes(this.initVector, false);
        byte[] @return = null;
        TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
        try
        {
            using (var decryptor = tripleDes.CreateDecryptor(key, iv))
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(value, 0, value.Length);
                        // FlushFinalBlock processes the last block and removes the padding.
                        // Ciphertext whose length is not a multiple of the 8-byte block, or which
                        // has bad padding, throws a CryptographicException here.
                        cryptoStream.FlushFinalBlock();
                        @return = new byte[memoryStream.Length];

                        memoryStream.Position = 0;
                        memoryStream.Read(@return, 0, @return.Length);

                        // GetBuffer returns the stream's internal array, which can be larger than
                        // Length. Zeroing it wipes the plaintext left in the stream once it has
                        // been copied into @return.
                        ClearBytes(memoryStream.GetBuffer());
                    }
                }
            }
        }
        finally
        {
            // Clear releases the provider's key state. The local key and IV copies are zeroed
            // separately because the provider does not own them.
            if (tripleDes != null)
                tripleDes.Clear();

            ClearBytes(key);
            ClearBytes(iv);

            tripleDes = null;
            value = null;
        }

        return @return;
    }

    /// <summary>
    /// Reads the whole file into memory and returns Decrypt2's result. A null or empty path, a path
    /// with invalid characters, or a path to a missing file each throws before the file is opened.
    /// </summary>
    public byte[] ReadAndDecryptFile(string filePath)
    {
        if (String.IsNullOrEmpty(filePath))
            throw new ArgumentNullException(Module.ar<string>(3500813181u));

        filePath = filePath.Trim();

        // Only invalid path characters are checked, so characters that are invalid only in file
        // names pass this loop.
        var invalidPathChars = Path.GetInvalidPathChars();
        for (int i = 0; i < invalidPathChars.Length; i++)
        {
            if (filePath.Contains(invalidPathChars[i].ToString()))
                throw new InvalidDataException(filePath);
        }

        if (!File.Exists(filePath))
            throw new FileNotFoundException(string.Format(Lang.FileNotFoundException, filePath));

        byte[] @return = null;
        try
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                @return = new byte[fileStream.Length];
                fileStream.Read(@return, 0, @return.Length);
            }

            return this.Decrypt2(@return);
        }
        finally
        {
            // This zeroes the ciphertext read from the file. The returned plaintext is a separate
            // array made by Decrypt2, so it is not affected.
            ClearBytes(@return);
            @return = null;
        }
    }


    /// <summary>
    /// Replaces the caller's decryptedData reference with a new MemoryStream that holds the
    /// plaintext, so any stream passed in is not written to.
    /// </summary>
    public void DecryptFileToStream2(string filePath, ref MemoryStream decryptedData)
    {
        if (String.IsNullOrEmpty(filePath))
            throw new ArgumentNullException(Module.aq<string>(2242844115u));

        filePath = filePath.Trim();

        var invalidPathChars = Path.GetInvalidPathChars();
        for (int i = 0; i < invalidPathChars.Length; i++)
        {
            if (filePath.Contains(invalidPathChars[i].ToString()))
                throw new InvalidDataException(filePath);
        }

        if (!File.Exists(filePath))
            throw new FileNotFoundException(string.Format(Lang.FileNotFoundException, filePath));

        byte[] encryptedBytes = null;
        try
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                encryptedBytes = new byte[fileStream.Length];
                fileStream.Read(encryptedBytes, 0, encryptedBytes.Length);
            }

            encryptedBytes = this.Decrypt2(encryptedBytes);
            // The stream is given its own copy of the plaintext and rewound to position 0, so the
            // caller can read it from the start.
            decryptedData = new MemoryStream(encryptedBytes.Length);
            decryptedData.Write(encryptedBytes, 0, encryptedBytes.Length);
            decryptedData.Flush();
            decryptedData.Position = 0;
        }
        finally
        {
            // encryptedBytes now refers to the plaintext array from Decrypt2. Zeroing it here is
            // possible because the stream already holds its own copy.
            ClearBytes(encryptedBytes);
            encryptedBytes = null;
        }
    }

    /// <summary>
    /// Decrypts sourceFile into destinationFile. Both paths are trimmed and checked before anything
    /// is read.
    /// </summary>
    public void DecryptFile(string sourceFile, string destinationFile)
    {
        if (String.IsNullOrEmpty(sourceFile))
            throw new ArgumentNullException(Module.aq<string>(2137943819u));
        if (String.IsNullOrEmpty(destinationFile))
            throw new ArgumentNullException(Module.at<string>(2472034241u));

        sourceFile = sourceFile.Trim();
        destinationFile = destinationFile.Trim();

        var invalidPathChars = Path.GetInvalidPathChars();
        Char character;
        for (int i = 0; i < invalidPathChars.Length; i++)
        {
            character = invalidPathChars[i];
            if (sourceFile.Contains(character.ToString()))
                throw new InvalidDataException(sourceFile);

            if (destinationFile.Contains(character.ToString()))
                throw new InvalidDataException(destinationFile);
        }

        if (!File.Exists(sourceFile))
            throw new FileNotFoundException(sourceFile);

        byte[] @return = null;
        try
        {
            using (var fileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
            {
                @return = new byte[fileStream.Length];
                fileStream.Read(@return, 0, @return.Length);
            }

            @return = this.Decrypt2(@return);
            // FileMode.Create overwrites an existing destination. The source has already been read
            // in full, so source and destination may be the same path.
            using (var fileStream = new FileStream(destinationFile, FileMode.Create))
            {
                fileStream.Write(@return, 0, @return.Length);
                fileStream.Flush();
            }
        }
        finally
        {
            ClearBytes(@return);
            @return = null;
        }
    }


    /// <summary>
    /// Turns value into ciphertext bytes, either Base64-decoded or encoded with codePage, then
    /// decrypts them and decodes the plaintext with the same code page.
    /// </summary>
    public string DecodeString(string value, int codePage, bool isBase64, bool isBase64ForWeb)
    {
        if (string.IsNullOrEmpty(value))
            throw new ArgumentNullException(Module.ao<string>(1223638341u));

        // The accepted range is 0 to 65535. Encoding.GetEncoding still throws if the number is not
        // a code page installed on the system.
        if (codePage < 0 || codePage > 65535)
            throw new ArgumentOutOfRangeException(Module.at<string>(1527493184u), Lang.ArgumentOutOfRangeException_Parameter);

        Byte[] list = null;
        var result = string.Empty;
        try
        {
            if (isBase64)
            {
                if (isBase64ForWeb)
                {
                    // In web mode, two substitutions are applied before Base64 decoding, to map an
                    // alternate alphabet back to the one Convert.FromBase64String accepts.
                    value = value.Replace(Module.ao<string>(3878940210u), Module.ao<string>(1266007063u));
                    value = value.Replace(Module.at<string>(88840680u), Module.ar<string>(1263980857u));
                }
                list = Convert.FromBase64String(value);
            }
            else
            {
                list = Encoding.GetEncoding(codePage).GetBytes(value);
            }

            list = this.Decrypt2(list);
            result = Encoding.GetEncoding(codePage).GetString(list);
        }
        finally
        {
            ClearBytes(list);
            list = null;
        }

        return result;
    }


    public byte[] Encrypt(byte[] value)
    {
        if (value == null)
            throw new ArgumentNullException(Module.aq<string>(4272314930u));

        if (value.Length == 0)
            throw new ArgumentNullException(Module.ap<string>(2510817463u));

        byte[] key = SecureStringToBytes(this.encryptionKey, false);
        byte[] iv = SecureStringToBytes(this.initVector, false);
        byte[] @return = null;
        TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
        try
        {
            using (var encryptor = tripleDes.CreateEncryptor(key, iv))
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(value, 0, value.Length);
                        // PKCS7 padding always adds between 1 and 8 bytes. For example, 5 input
                        // bytes give 8 bytes of ciphertext, and 8 input bytes give 16.
                        cryptoStream.FlushFinalBlock();
                        @return = new byte[memoryStream.Length];

                        memoryStream.Position = 0;
                        memoryStream.Read(@return, 0, @return.Length);
                    }
                }
            }
        }
        finally
        {
            if (tripleDes != null)
                tripleDes.Clear();

            ClearBytes(key);
            ClearBytes(iv);

            tripleDes = null;
            value = null;
        }

        return @return;
    }

    #endregion
}
