/*
 * Computes uppercase hex MD5 digests for files and byte arrays, and decrypts data with
 * RijndaelManaged (aliased Crypto) using the key held in encryptionKey and the IV held in
 * initVector. SetInitVector has to run before Decrypt, because Decrypt reads initVector. The three
 * file methods trim and validate paths, read the whole file into one array and pass it to Decrypt.
 * They then return the bytes, copy them into a new MemoryStream, or write them to a destination
 * file. Each passes its local buffer to ObliterateData in a finally block.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;

using NORREFEN.ModeOne.Design.Language;

using Crypto = System.Security.Cryptography.RijndaelManaged;

/// <summary>
/// Helper class for common cryptography operations
/// </summary>
internal partial class CryptoMaterial : IDisposable
{
    #region Public

    /// <summary>
    /// Converts a specific substring from a string into the SecureString used as initialization vector
    /// </summary>
    /// <param name="cryptoVector">The string to convert</param>
    /// <param name="startPosition">The starting position</param>
    /// <param name="length">The length</param>
    /// <param name="disposeParameters">Indicates whether to dispose the string or not</param>
    public void SetInitVector(string cryptoVector, int startPosition, int length, bool disposeParameters)
    {
        // Validation has its own try block so that a rejected argument still lets the caller's
        // string reach ObliterateString when disposeParameters is true. The bare throw then
        // rethrows the original exception with its stack trace.
        try
        {
            if (string.IsNullOrEmpty(cryptoVector))
                throw new ArgumentNullException("KeyCryptoVector");
            if (startPosition < 0)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);
            // This check runs before the later startPosition + length bounds check so that the sum
            // cannot wrap. With startPosition int.MaxValue - 3 and length 8, the sum would wrap to
            // a negative number and slip past that check.
            if (startPosition > int.MaxValue - length)
                throw new ArgumentOutOfRangeException();
            // Only 8 or 16 characters are accepted. With a 20-character string and length 16,
            // startPosition may be 0 through 4, since 5 + 16 = 21 exceeds the length.
            if (length != 16 && length != 8)
                throw new ArgumentException(Lang.ArgumentException_CryptoVectorLength);
            if (startPosition + length > cryptoVector.Length)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);
        }
        catch
        {
            if (disposeParameters)
                ObliterateString(cryptoVector);

            throw;
        }

        try
        {
            // Each character of the chosen substring is copied into a new SecureString. Making it
            // read-only afterwards stops later code from appending to the IV.
            initVector = new SecureString();

            for (int index = 0; index < length; index++)
                initVector.AppendChar(cryptoVector[startPosition + index]);

            initVector.MakeReadOnly();
        }
        finally
        {
            // The finally block runs whether or not the copy succeeds, so the source string goes
            // to ObliterateString on every path when disposeParameters is set.
            if (disposeParameters)
                ObliterateString(cryptoVector);
        }
    }

    #region Hash

    /// <summary>
    /// Generates an MD5 checksum for specific file
    /// </summary>
    /// <param name="filePath">Full path to the file</param>
    /// <returns>MD5 Hash, or null</returns>
    public static string ComputeFileHash(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
            throw new ArgumentNullException("Key");
        // Trimming comes first, so leading and trailing spaces are ignored by both the
        // invalid-character scan and the existence check.
        filePath = filePath.Trim();
        char[] invalidChars = Path.GetInvalidPathChars();
        // Any character from Path.GetInvalidPathChars found in the path raises
        // InvalidDataException, with the path as the message.
        for (int index = 0; index < invalidChars.Length; index++)
        {
            char invalidChar = invalidChars[index];

            if (filePath.Contains(invalidChar.ToString()))                    
                throw new InvalidDataException(filePath);
        }

        // A missing file throws. Null is returned only when opening the file or hashing it fails.
        bool fileNotFound = !File.Exists(filePath);

        if (fileNotFound)
            throw new FileNotFoundException(string.Format(Lang.FileNotFoundException, filePath));
        
        FileStream fileStream = null;
        try
        {
            // Failures while opening, such as denied access, are swallowed and reported as a null
            // result.
            fileStream = File.OpenRead(filePath);
        }
        catch
        {
            return null;
        }

        MD5 md5Instance = new MD5CryptoServiceProvider();
        byte[] hashKey = null;
        try
        {
            hashKey = md5Instance.ComputeHash(fileStream);
        }
        catch
        {
            return null;
        }
        finally
        {
            // The stream is released whether hashing succeeded or threw.
            fileStream.Dispose();
            fileStream.Close();
        }
        
        // BitConverter writes each byte as two uppercase hex digits joined by dashes, so bytes
        // 0x0A, 0x1B become "0A-1B" and then "0A1B". A 16-byte MD5 digest becomes 32 characters.
        return BitConverter.ToString(hashKey).Replace("-", "");
    }

    /// <summary>
    /// Generates an MD5 checksum for specific value
    /// </summary>
    /// <param name="value">Value to generate the hash for</param>
    /// <returns>MD5 Hash, or null</returns>
    public static string ComputeHashString(byte[] value)
    {
        if (value == null)
            throw new ArgumentNullException("Value");
        // An empty array is rejected as well, with the same exception type as null.
        if (value.Length == 0)
            throw new ArgumentNullException("Value length");

        MD5 md5Instance = new MD5CryptoServiceProvider();
        byte[] hashKey = null;
        try
        {
            hashKey = md5Instance.ComputeHash(value);
        }
        catch
        {
            // Any hashing failure gives null instead of an exception.
            return null;
        }
        
        return BitConverter.ToString(hashKey).Replace("-", "");
    }

    #endregion

    #region Decrypt

    /// <summary>
    /// Decrypts a byte array
    /// </summary>
    /// <param name="value">Byte array to decrypt</param>
    /// <returns>Byte array representing the decrypted value</returns>
    public byte[] Decrypt(byte[] value)
    {
        if (value == null)
            throw new ArgumentNullException("Value");
        if (value.Length == 0)
            throw new ArgumentNullException("Value Length");

        // Byte copies of the key and IV are made for each call and wiped in the finally block
        // below.
        byte[] key = SecureStringToBytes(encryptionKey, false);
        byte[] iv = SecureStringToBytes(initVector, false);
        Crypto cryptoProvider = new Crypto();
        byte[] decrypt = null;
        byte[] result = null;

        try
        {
            // Ciphertext is written into a CryptoStream in write mode, and the plaintext lands in
            // memoryStream. FlushFinalBlock processes the last block and strips padding. With
            // RijndaelManaged's default CBC mode and PKCS7 padding, a wrong key, a wrong IV or
            // truncated input usually throws CryptographicException here.
            using (ICryptoTransform cryptoTransform = cryptoProvider.CreateDecryptor(key, iv))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(value, 0, value.Length);
                        cryptoStream.FlushFinalBlock();

                        // GetBuffer returns the stream's backing array, which can be longer than
                        // Length. For that reason the plaintext is first copied into an array of
                        // exactly Length bytes before the backing buffer goes to ObliterateData.
                        memoryStream.Position = 0;
                        decrypt = new byte[memoryStream.Length];
                        memoryStream.Read(decrypt, 0, decrypt.Length);
                        ObliterateData(memoryStream.GetBuffer());
                        result = decrypt;
                    }
                }
            }
        }
        finally
        {
            // This block runs on success and on failure. result refers to the same array as
            // decrypt, so setting decrypt to null leaves the returned data intact.
            if (cryptoProvider != null)
                cryptoProvider.Clear();

            ObliterateData(key);
            ObliterateData(iv);
            cryptoProvider = null;
            value = null;
            decrypt = null;
        }

        // Exceptions propagate after the finally block, so any value that returns here is the
        // decrypted array.
        return result;
    }

    /// <summary>
    /// Decrypts a file
    /// </summary>
    /// <param name="filePath">Full file path</param>
    /// <returns>Byte array representing the decrypted file data</returns>
    public byte[] DecryptFileToBytes(string filePath)
    {
        // The path checks match ComputeFileHash, except that failures to open or read propagate
        // instead of producing null.
        if (string.IsNullOrEmpty(filePath))
            throw new ArgumentNullException("Path");
        filePath = filePath.Trim();
        char[] invalidChars = Path.GetInvalidPathChars();
        for (int index = 0; index < invalidChars.Length; index++)
        {
            char invalidChar = invalidChars[index];

            if (filePath.Contains(invalidChar.ToString()))
                throw new InvalidDataException(filePath);
        }

        bool fileNotFound = !File.Exists(filePath);

        if (fileNotFound)
            throw new FileNotFoundException(string.Format(Lang.FileNotFoundException, filePath));
        
        byte[] value = null;
        try
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The whole file is loaded into one array sized to its length before decryption.
                value = new byte[fileStream.Length];
                fileStream.Read(value, 0, value.Length);
            }
            // The finally block still runs after this return, wiping the ciphertext buffer. The
            // returned plaintext is a separate array created by Decrypt.
            return Decrypt(value);
        }
        finally
        {
            ObliterateData(value);
            value = null;
        }
    }

    /// <summary>
    /// Decrypts a file and puts the decrypted data into a new memory stream
    /// </summary>
    /// <param name="filePath">Full path to source file</param>
    /// <param name="decryptedData">Memory stream that receives the decrypted data</param>
    public void DecryptFileToStream(string filePath, ref MemoryStream decryptedData)
    {
        // decryptedData is a ref parameter, so the caller's variable is replaced by a new
        // MemoryStream created here.
        if (string.IsNullOrEmpty(filePath))
            throw new ArgumentNullException("Path");
        filePath = filePath.Trim();
        char[] invalidChars = Path.GetInvalidPathChars();
        for (int index = 0; index < invalidChars.Length; index++)
        {
            char invalidChar = invalidChars[index];

            if (filePath.Contains(invalidChar.ToString()))
                throw new InvalidDataException(filePath);
        }

        bool fileNotFound = !File.Exists(filePath);

        if (fileNotFound)
            throw new FileNotFoundException(string.Format(Lang.FileNotFoundException, filePath));

        byte[] value = null;
        try
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                value = new byte[fileStream.Length];
                fileStream.Read(value, 0, value.Length);
            }
            // Reassigning value to the plaintext means the finally block wipes the plaintext array
            // once it has been copied into the stream.
            value = Decrypt(value);
            decryptedData = new MemoryStream(value.Length);
            decryptedData.Write(value, 0, value.Length);
            decryptedData.Flush();
            // The position is reset so the caller can read from the start without seeking.
            decryptedData.Position = 0;
        }
        finally
        {
            ObliterateData(value);
            value = null;
        }
    }

    /// <summary>
    /// Decrypts a file and puts the decrypted data into a new file
    /// </summary>
    /// <param name="sourceFile">Full path to source file</param>
    /// <param name="destinationFile">Full path to destination file</param>
    public void DecryptFileToPath(string sourceFile, string destinationFile)
    {
        if (string.IsNullOrEmpty(sourceFile))
            throw new ArgumentNullException("SourceFile");
        // The destination is checked only for invalid characters, not for existence.
        if (string.IsNullOrEmpty(destinationFile))
            throw new ArgumentNullException("DestinationFile");
        sourceFile = sourceFile.Trim();
        destinationFile = destinationFile.Trim();
        char[] invalidChars = Path.GetInvalidPathChars();
        for (int index = 0; index < invalidChars.Length; index++)
        {
            char invalidChar = invalidChars[index];

            if (sourceFile.Contains(invalidChar.ToString()))
                throw new InvalidDataException(sourceFile);

            if (destinationFile.Contains(invalidChar.ToString()))
                throw new InvalidDataException(destinationFile);
        }

        // Unlike the other methods, the exception message here is the bare path with no formatted
        // text.
        if (!File.Exists(sourceFile))
            throw new FileNotFoundException(sourceFile);
        
        byte[] value = null;
        try
        {
            using (FileStream fileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
            {
                value = new byte[fileStream.Length];
                fileStream.Read(value, 0, value.Length);
            }

            value = Decrypt(value);

            // FileMode.Create creates the destination or overwrites an existing file.
            using (FileStream fileStream = new FileStream(destinationFile, FileMode.Create))
            {
                fileStream.Write(value, 0, value.Length);
                fileStream.Flush();
            }
        }
        finally
        {
            // Once decryption has succeeded, value holds the plaintext, so the wipe clears the
            // decrypted copy after it is written.
            ObliterateData(value);
            value = null;
        }
    }

    #endregion

    #endregion
}
