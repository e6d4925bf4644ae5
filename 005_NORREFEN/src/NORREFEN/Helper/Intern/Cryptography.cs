/*
 * Wraps symmetric encryption with RijndaelManaged and TripleDES around a key and a vector that
 * each instance holds as SecureStrings. Byte array, file, MemoryStream and string entry points all
 * funnel into four byte-array transforms. Constructors, ChangeKey and ChangeVector check lengths
 * and copy the caller's secret. The constructors without a vector get one by decrypting the static
 * array E with a throwaway instance built from the cached A and B properties. Each transform turns
 * the SecureStrings into plain byte arrays only for that call and overwrites them with random
 * bytes afterwards, and Dispose releases both SecureStrings and forces a garbage collection.
 */
#region Using Directives

using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Language = NORREFEN.ULM.Licensing.Language;

#endregion

namespace NORREFEN.Helper.Intern
{
    /// <summary>
    /// The <see cref="Cryptography"/> class implements standard encryption and decryption classes 
    /// from .NET Framework as a class.
    /// 
    /// Various construcrtors are available for initializing a new instance of the <see cref="Cryptography"/> class. Through encryption and
    /// decryption is always the same key and IV necessary, a <see cref="Cryptography"/> object loads by default intern a secure <paramref name="BYTE"/>
    /// array for the vector. Both key and vector can be replaced by using public Methods of cryptography. Since that means, that the
    /// encryption and decryption key can be changing at runtime.
    /// </summary>
    /// <remarks>
    /// Encryption algorithm:
    /// 
    /// <list type="bullet">
    /// <item>Method <paramref name="RijndaelEncryptString(SecureString, Int32, Boolean, Boolean)"/> accepting SecureString as input and String as output</item>
    /// <item>Method <paramref name="RijndaelEncryptString(String, Int32, Boolean, Boolean)"/> accepting String as input and String as output</item>
    /// <item>Method <paramref name="RijndaelEncryptFile(String)"/> accepting File Path as input and returning byte array with encrypted content</item>
    /// <item>Method <paramref name="RijndaelEncryptFile(String, MemoryStream)"/> accepting File Path as input and returning MemoryStream with encrypted content</item>
    /// <item>Method <paramref name="RijndaelEncryptFile(String, String)"/> accepting File Path of a file to encrypt as input and a File Path for the encrypted file as second parameter</item>
    /// <item>Method <paramref name="RijndaelEncryptByteArray(Byte())"/> accepts a <paramref name="BYTE"/> array as input with the data and return a value-encrypted <paramref name="BYTE"/> array</item>
    /// </list>
    /// 
    /// Decryption algorithm:
    /// 
    /// <list type="bullet">
    /// <item>Method <paramref name="RijndaelDecryptString(String, Int32, Boolean, Boolean)"/> accepting String as input and String as output</item>
    /// <item>Method <paramref name="RijndaelDecryptFile(String)"/> accepting File Path as input and returning byte array with decrypted content</item>
    /// <item>Method <paramref name="RijndaelDecryptFile(String, MemoryStream)"/> accepting File Path as input and returning MemoryStream with decrypted content</item>
    /// <item>Method <paramref name="RijndaelDecryptFile(String, String)"/> accepting File Path of a file to decrypt as input and a File Path for the decrypted file as second parameter</item>
    /// <item>Method <paramref name="RijndaelDecryptByteArray(Byte())"/> accepts a <paramref name="BYTE"/> array as input with the data and return a value-decrypted <paramref name="BYTE"/> array</item>
    /// </list>
    /// </remarks>
    internal partial class Cryptography : IDisposable
    {
        #region Private Static Variables

        /// <summary>
        /// Key for second level encryption of the default vector.
        /// </summary>
        private static byte[] C = new byte[24];

        /// <summary>
        /// Vector for second level encryption of the default vector.
        /// </summary>
        private static byte[] D = new byte[16];

        /// <summary>
        /// Encrypted default vector for first level encryption and decryption.
        /// </summary>
        private static byte[] E = new byte[16];

        /// <summary>
        /// Key for second level encryption.
        /// These are the only properties, which are not directly accessible through
        /// <paramref name="SecureString"/> constructors or through the members of the 
        /// <see cref="Cryptography"/> class.
        /// 
        /// This value is used from the <see cref="A"/> property to create a <see cref="SecureString"/>
        /// for <see cref="C"/> in memory to speed up encryption and decryption.
        /// </summary>
        private static SecureString mA;

        /// <summary>
        /// Vector for second level encryption.
        /// These are the only properties, which are not directly accessible through
        /// <paramref name="SecureString"/> constructors or through the members of the 
        /// <see cref="Cryptography"/> class.
        /// 
        /// This value is used from the <see cref="B"/> property to create a <see cref="SecureString"/>
        /// for <see cref="D"/> in memory to speed up encryption and decryption.
        /// </summary>
        private static SecureString mB;

        #endregion

        #region Private Variables

        /// <summary>
        /// A <see cref="SecureString"/> object with the secret key.
        /// 
        /// This object can be replaced by using one of the public methods of <see cref="Cryptography"/> class.
        /// </summary>
        private SecureString CryptoKey;

        /// <summary>
        /// A <see cref="SecureString"/> object with the vector.
        /// 
        /// When <see cref="Cryptography"/> object is constructed without a vector, the decrypted value of <paramref name="E"/> is used to initialize the <see cref="SecureString"/> value. This
        /// object can be replaced by using one of the public methods of <see cref="Cryptography"/> class.
        /// </summary>
        private SecureString CryptoVector;

        #endregion

        #region Private Static Properties

        /// <summary>
        /// Creates from <paramref name="byte"/> array <paramref name="C"/> a <see cref="SecureString"/> object or loads a yet created object from memory.
        /// </summary>
        private static SecureString A
        {
            // The getter builds mA on its first call and keeps it for the rest of the process. C
            // is overwritten right after being read, so from then on mA is the only source of
            // these 24 characters. A second build from C would read the random bytes left behind.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // mA is null only before the first read. Every later read, including each helper
                // built in GetSecureStringFromEncryptedByteArray, gets the same read-only
                // instance.
                if (mA == null)
                {
                    mA = new SecureString();

                    // Each of the 24 bytes becomes one character with the same code, 0 to 255. A
                    // therefore always has 24 characters, which passes the 16-or-24 key check of
                    // the two-argument constructor. Converted back one byte per character, it
                    // gives a 192-bit Rijndael key.
                    for (int i = 0; i < 24; i++)
                        mA.AppendChar(Convert.ToChar(C[i]));
                    // Read-only, so no holder of the shared instance can append to it. The
                    // two-argument constructor stores a Copy, so disposing a helper instance
                    // leaves this cached value intact.
                    mA.MakeReadOnly();

                    // The array is overwritten only after the loop has copied it. Overwriting it
                    // first would put random characters into the key.
                    OverwriteByteArray(C);
                }

                return mA;
            }
        }

        /// <summary>
        /// Creates from <paramref name="byte"/> array <paramref name="D"/> a <see cref="SecureString"/> object or loads a yet created object from memory.
        /// </summary>
        private static SecureString B
        {
            // Same one-time build as A, here for 16 characters taken from D and cached in mB. Once
            // built, the same instance is returned on every call.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (mB == null)
                {
                    mB = new SecureString();

                    // Sixteen bytes give sixteen characters, the size of RijndaelManaged's default
                    // 128-bit block. B therefore passes the 8-or-16 vector check and is accepted
                    // as the vector of the helper's Rijndael decryption.
                    for (int i = 0; i < 16; i++)
                        mB.AppendChar(Convert.ToChar(D[i]));
                    mB.MakeReadOnly();

                    // D is used up here just as C is in A. Every later read must go through mB,
                    // because D now holds random bytes.
                    OverwriteByteArray(D);
                }

                return mB;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(SecureString cryptoKey)
        {
            // All checks run before any field is set, so a rejected key leaves nothing half-built.
            // Lengths count characters, and each character later becomes one byte: 16 characters
            // give a 128-bit key and 24 a 192-bit key. A 20-character key is refused here, even
            // though the range overloads could take a 16- or 24-character window out of it.
            if (cryptoKey == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);

            // Copy gives the instance its own SecureString. The caller may dispose theirs
            // afterwards, and this instance's Dispose never reaches the caller's object.
            CryptoKey = cryptoKey.Copy();
            // The default vector comes from decrypting E with A and B. That call builds a helper
            // through the two-argument constructor, which never reads E, so construction does not
            // recurse. Disposing that helper forces a garbage collection every time an instance is
            // created this way.
            CryptoVector = GetSecureStringFromEncryptedByteArray(E);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(SecureString cryptoKey, bool disposeParameters)
        {
            // Validation sits inside try so that, with disposeParameters set, a rejected key is
            // disposed before the exception is rethrown. A null key is skipped because there is
            // nothing to dispose.
            try
            {
                if (cryptoKey == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            }
            catch
            {
                if ((disposeParameters == true) && (cryptoKey != null))
                    cryptoKey.Dispose();
                throw;
            }
            
            // The copy must be taken before the finally disposes the caller's key. In the opposite
            // order, Copy would meet a disposed SecureString and throw.
            try
            {
                CryptoKey = cryptoKey.Copy();
                CryptoVector = GetSecureStringFromEncryptedByteArray(E);
            }
            finally
            {
                // Runs whether or not building the default vector throws. With disposeParameters,
                // the caller's key is therefore disposed on every path once validation has passed.
                if (disposeParameters == true)
                    cryptoKey.Dispose();
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(SecureString cryptoKey, int startPosition, int length)
        {
            // Takes a window of the key: characters startPosition to startPosition + length - 1.
            // For a 20-character key, startPosition 4 and length 16 pass every check (4 + 16 = 20)
            // and copy characters 4 to 19. startPosition 5 would need 21 characters and raises
            // ArgumentOutOfRangeException.
            string SecureStringValue = string.Empty;

            if (cryptoKey == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if (startPosition < 0)
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
            // Compares against int.MaxValue - length instead of adding, so the sum used two checks
            // later cannot overflow. startPosition 2147483640 with length 16 is refused here. The
            // addition would have wrapped to a negative number and slipped past the range test.
            if (startPosition > (int.MaxValue - length))
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
            if ((length != 16) && (length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            if ((startPosition + length) > cryptoKey.Length)
                throw new ArgumentOutOfRangeException();
            
            // The whole secret is turned into a plain string only so it can be indexed. The
            // finally overwrites that string whether or not the copy succeeds.
            SecureStringValue = GetStringFromSecureString(cryptoKey);
            try
            {
                CryptoKey = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoKey.AppendChar(SecureStringValue[startPosition + i]);
                // Made read-only once filled, so the stored key cannot be extended by later code.
                // This matches the read-only SecureStrings built by the other window overloads and
                // by A and B.
                CryptoKey.MakeReadOnly();

                CryptoVector = GetSecureStringFromEncryptedByteArray(E);
            }
            finally
            { OverwriteString(SecureStringValue); }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(string cryptoKey, int startPosition, int length)
        {
            // An empty string is also reported through ArgumentNullException. The caller's string
            // is only read here; only the overload with disposeParameters overwrites it.
            if (string.IsNullOrEmpty(cryptoKey))
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if (startPosition < 0)
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > (int.MaxValue - length))
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
            if ((length != 16) && (length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            if ((startPosition + length) > cryptoKey.Length)
                throw new ArgumentOutOfRangeException();

            CryptoKey = new SecureString();
            for (int i = 0; i < length; i++)
                CryptoKey.AppendChar(cryptoKey[startPosition + i]);
            CryptoKey.MakeReadOnly();

            CryptoVector = GetSecureStringFromEncryptedByteArray(E);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(SecureString cryptoKey, int startPosition, int length, bool disposeParameters)
        {
            // Combines the window logic with disposal. A failed check disposes the caller's key
            // before rethrowing. On the success path, the finally first overwrites the temporary
            // plain string and then disposes the caller's key.
            string SecureStringValue = string.Empty;
           
            try
            {
                if (cryptoKey == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if (startPosition < 0)
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
                if (startPosition > (int.MaxValue - length))
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
                if ((length != 16) && (length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
                if ((startPosition + length) > cryptoKey.Length)
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                if ((disposeParameters == true) && (cryptoKey != null))
                    cryptoKey.Dispose();
                throw;
            }

            // The plain copy is made only after validation, so the catch above never has a plain
            // string to clean up.
            SecureStringValue = GetStringFromSecureString(cryptoKey);
            try
            {
                CryptoKey = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoKey.AppendChar(SecureStringValue[startPosition + i]);
                CryptoKey.MakeReadOnly();

                CryptoVector = GetSecureStringFromEncryptedByteArray(E);
            }
            finally
            {
                OverwriteString(SecureStringValue);

                if (disposeParameters == true)
                    cryptoKey.Dispose();
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(string cryptoKey, int startPosition, int length, bool disposeParameters)
        {
            // Here disposal means overwriting. With disposeParameters, the caller's own string has
            // its characters replaced by random ones on both the failure and the success path, so
            // that string must not be used afterwards. A null or empty string is left alone, since
            // OverwriteString returns early for it.
            try
            {
                if (string.IsNullOrEmpty(cryptoKey))
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if (startPosition < 0)
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
                if (startPosition > (int.MaxValue - length))
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
                if ((length != 16) && (length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
                if ((startPosition + length) > cryptoKey.Length)
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                if (disposeParameters == true)
                    OverwriteString(cryptoKey);
                throw;
            }
            
            try
            {
                CryptoKey = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoKey.AppendChar(cryptoKey[startPosition + i]);
                CryptoKey.MakeReadOnly();

                CryptoVector = GetSecureStringFromEncryptedByteArray(E);
            }
            finally
            {
                // Overwrites the caller's string only after every character of the window has been
                // appended to CryptoKey. Doing it earlier would give the key random characters.
                if (disposeParameters == true)
                    OverwriteString(cryptoKey);
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property and the value of <paramref name="cryptoVector"/>
        /// the value of the <see cref="CryptoVector"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="cryptoVector">The vector for the encryption algorithm.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(SecureString cryptoKey, SecureString cryptoVector)
        {
            // Both values are checked before either is copied. Vector lengths 8 and 16 are both
            // accepted here. With its default 128-bit block, RijndaelManaged needs a 16-byte
            // vector, while 8 bytes match the TripleDES block, so the vector length decides which
            // family of methods this instance can run.
            if (cryptoKey == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            if (cryptoVector == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoVectorNull);
            if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoVectorLength);                

            // GetSecureStringFromEncryptedByteArray uses this overload with A and B. Because both
            // values are copied, disposing that helper does not dispose the cached mA and mB.
            CryptoKey = cryptoKey.Copy();
            CryptoVector = cryptoVector.Copy();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cryptography"/> class.
        /// Is the value of <paramref name="cryptoKey"/> the value 
        /// of <see cref="CryptoKey"/> property and the value of <paramref name="cryptoVector"/>
        /// the value of the <see cref="CryptoVector"/> property.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption algorithm.</param>
        /// <param name="cryptoVector">The vector for the encryption algorithm.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cryptography(SecureString cryptoKey, SecureString cryptoVector, bool disposeParameters)
        {
            // With disposeParameters, a failed check disposes whichever argument is not null. A
            // valid key passed with a null vector is therefore still disposed.
            try
            {
                if (cryptoKey == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
                if (cryptoVector == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoVectorNull);
                if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoVectorLength);
            }
            catch
            {
                if (disposeParameters == true)
                {
                    if (cryptoKey != null)
                        cryptoKey.Dispose();
                    if (cryptoVector != null)
                        cryptoVector.Dispose();
                }
                throw;
            }

            try
            {
                CryptoKey = cryptoKey.Copy();
                CryptoVector = cryptoVector.Copy();
            }
            finally
            {
                // The caller's objects are disposed only once both copies exist, or once a copy
                // has failed. Either way, each is disposed exactly once on this path.
                if (disposeParameters == true)
                {
                    cryptoKey.Dispose();
                    cryptoVector.Dispose();
                }
            }
        }

        /// <summary>
        /// Clears all used memory of intern variables and in-
        /// or outgoing parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Disposes only the instance's own copies; objects passed in without disposeParameters
            // stay usable by their owner. The null checks let a second call pass through and
            // merely collect again. After this, the transform methods find no key or vector to
            // convert, so the instance is not meant to be used further.
            if (CryptoKey != null)
                CryptoKey.Dispose();
            if (CryptoVector != null)
                CryptoVector.Dispose();

            CryptoKey = null;
            CryptoVector = null;

            // Forces a full collection on every call. This includes the helper disposal inside
            // GetSecureStringFromEncryptedByteArray, which runs whenever a default vector is
            // built.
            GC.Collect();
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Changes the secret key of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption or decryption algorithm.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeKey(SecureString cryptoKey)
        {
            // Replaces only the key; the current vector, default or set, stays in effect. Data
            // encrypted before the change needs the old key together with the same vector to be
            // decrypted.
            if (cryptoKey == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);

            CryptoKey = cryptoKey.Copy();
        }
        /// <summary>
        /// Changes the secret key of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption or decryption algorithm.</param>
        /// <param name="disposeParameter">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeKey(SecureString cryptoKey, bool disposeParameter)
        {
            // Same contract as the matching constructor. The caller's key is disposed when a check
            // fails and, after copying, in the finally when disposeParameter is set.
            try
            {
                if (cryptoKey == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            }
            catch
            {
                if ((disposeParameter == true) && (cryptoKey != null))
                    cryptoKey.Dispose();
                throw;
            }

            try
            { CryptoKey = cryptoKey.Copy(); }
            finally
            {
                if (disposeParameter == true)
                    cryptoKey.Dispose();
            }
        }
        /// <summary>
        /// Changes the secret key of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeKey(SecureString cryptoKey, int startPosition, int length)
        {
            // Same window rules as the matching constructor. From a 24-character source,
            // startPosition 8 with length 16 copies characters 8 to 23. startPosition 1 with
            // length 24 would need 25 characters and is refused.
            string SecureStringValue = string.Empty;
            
            if (cryptoKey == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if (startPosition < 0)
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > (int.MaxValue - length))
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
            if ((length != 16) && (length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            if ((startPosition + length) > cryptoKey.Length)
                throw new ArgumentOutOfRangeException();

            // The temporary plain string is overwritten in the finally, even if appending fails
            // partway.
            SecureStringValue = GetStringFromSecureString(cryptoKey);
            try
            {
                CryptoKey = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoKey.AppendChar(SecureStringValue[startPosition + i]);
                CryptoKey.MakeReadOnly();
            }
            finally
            { OverwriteString(SecureStringValue); }
        }
        /// <summary>
        /// Changes the secret key of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeKey(string cryptoKey, int startPosition, int length)
        {
            // Reads the window straight from the caller's string, so no temporary copy exists and
            // nothing needs overwriting afterwards. The vector is untouched.
            if (string.IsNullOrEmpty(cryptoKey))
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if (startPosition < 0)
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > (int.MaxValue - length))
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
            if ((length != 16) && (length != 24))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            if ((startPosition + length) > cryptoKey.Length)
                throw new ArgumentOutOfRangeException();

            CryptoKey = new SecureString();
            for (int i = 0; i < length; i++)
                CryptoKey.AppendChar(cryptoKey[startPosition + i]);
            CryptoKey.MakeReadOnly();
        }
        /// <summary>
        /// Changes the secret key of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeKey(SecureString cryptoKey, int startPosition, int length, bool disposeParameters)
        {
            // A failed check disposes the caller's key before rethrowing. On success, the
            // temporary string is overwritten before the caller's key is disposed.
            string SecureStringValue = string.Empty;

            try
            {
                if (cryptoKey == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if (startPosition < 0)
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
                if (startPosition > (int.MaxValue - length))
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
                if ((length != 16) && (length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
                if ((startPosition + length) > cryptoKey.Length)
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                if ((disposeParameters == true) && (cryptoKey != null))
                    cryptoKey.Dispose();
                throw;
            }
            
            SecureStringValue = GetStringFromSecureString(cryptoKey);
            try
            {
                CryptoKey = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoKey.AppendChar(SecureStringValue[startPosition + i]);
                CryptoKey.MakeReadOnly();
            }
            finally
            {
                OverwriteString(SecureStringValue);

                if (disposeParameters == true)
                    cryptoKey.Dispose();
            }
        }
        /// <summary>
        /// Changes the secret key of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoKey">The secret key for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoKey"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoKey"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeKey(string cryptoKey, int startPosition, int length, bool disposeParameters)
        {
            // With disposeParameters, the caller's string is overwritten in place both when a
            // check fails and after the window has been copied. Without it, the string is only
            // read.
            try
            {
                if (string.IsNullOrEmpty(cryptoKey))
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if (startPosition < 0)
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
                if (startPosition > (int.MaxValue - length))
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
                if ((length != 16) && (length != 24))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
                if ((startPosition + length) > cryptoKey.Length)
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                if (disposeParameters == true)
                    OverwriteString(cryptoKey);
                throw;
            }

            try
            {
                CryptoKey = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoKey.AppendChar(cryptoKey[startPosition + i]);
                CryptoKey.MakeReadOnly();
            }
            finally
            {
                if (disposeParameters == true)
                    OverwriteString(cryptoKey);
            }
        }

        /// <summary>
        /// Changes the vector of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoVector">The vector for for the encryption or decryption algorithm.
        /// </param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeVector(SecureString cryptoVector)
        {
            // Replaces only the vector and keeps the key. An 8-character vector suits the
            // TripleDES methods and a 16-character one the Rijndael methods; both pass this check.
            if (cryptoVector == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoVectorNull);
            if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);

            CryptoVector = cryptoVector.Copy();
        }
        /// <summary>
        /// Changes the vector of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoVector">The vector for for the encryption or decryption algorithm.</param>
        /// <param name="disposeParameter">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeVector(SecureString cryptoVector, bool disposeParameter)
        {
            // When disposeParameter is set, the caller's vector is disposed after a failed check
            // and, once copied, in the finally.
            try
            {
                if (cryptoVector == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoVectorNull);
                if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoKeyLength);
            }
            catch
            {
                if ((disposeParameter == true) && (cryptoVector != null))
                    cryptoVector.Dispose();
                throw;
            }

            try
            { CryptoVector = cryptoVector.Copy(); }
            finally
            {
                if (disposeParameter == true)
                    cryptoVector.Dispose();
            }
        }
        /// <summary>
        /// Changes the vector of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoVector">The vector for for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoVector"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeVector(SecureString cryptoVector, int startPosition, int length)
        {
            // Takes characters startPosition to startPosition + length - 1 as the vector. From a
            // 20-character source, startPosition 4 with length 16 copies characters 4 to 19, and
            // startPosition 12 with length 8 copies characters 12 to 19.
            string SecureStringValue = string.Empty;

            if (cryptoVector == null)
                throw new ArgumentNullException(Intern.cSecureStringCryptoVectorNull);
            if (startPosition < 0)
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > (int.MaxValue - length))
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
            if ((length != 8) && (length != 16))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoVectorLength);
            if ((startPosition + length) > cryptoVector.Length)
                throw new ArgumentOutOfRangeException();

            SecureStringValue = GetStringFromSecureString(cryptoVector);
            try
            {
                CryptoVector = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoVector.AppendChar(SecureStringValue[startPosition + i]);
                CryptoVector.MakeReadOnly();
            }
            finally
            {
                OverwriteString(SecureStringValue);
            }
        }
        /// <summary>
        /// Changes the vector of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoVector">The vector for for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoVector"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeVector(string cryptoVector, int startPosition, int length)
        {
            // Reads the vector window directly from the caller's string and leaves that string
            // unchanged. Both lengths, 8 and 16, follow the same range test as the key overloads.
            if (string.IsNullOrEmpty(cryptoVector))
                throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
            if (startPosition < 0)
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > (int.MaxValue - length))
                throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
            if ((length != 8) && (length != 16))
                throw new ArgumentException(Language.Lang.ArgumentException_CryptoVectorLength);
            if ((startPosition + length) > cryptoVector.Length)
                throw new ArgumentOutOfRangeException();

            CryptoVector = new SecureString();
            for (int i = 0; i < length; i++)
                CryptoVector.AppendChar(cryptoVector[startPosition + i]);
            CryptoVector.MakeReadOnly();
        }
        /// <summary>
        /// Changes the vector of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoVector">The vector for for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoVector"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeVector(SecureString cryptoVector, int startPosition, int length, bool disposeParameters)
        {
            // On success, the finally first overwrites the temporary plain string and then
            // disposes the caller's SecureString.
            string SecureStringValue = string.Empty;
            
            try
            {
                if (cryptoVector == null)
                    throw new ArgumentNullException(Intern.cSecureStringCryptoVectorNull);
                if (startPosition < 0)
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
                if (startPosition > (int.MaxValue - length))
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
                if ((length != 8) && (length != 16))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoVectorLength);
                if ((startPosition + length) > cryptoVector.Length)
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                if ((disposeParameters == true) && (cryptoVector != null))
                    cryptoVector.Dispose();
                throw;
            }
            
            SecureStringValue = GetStringFromSecureString(cryptoVector);
            try
            {
                CryptoVector = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoVector.AppendChar(SecureStringValue[startPosition + i]);
                CryptoVector.MakeReadOnly();
            }
            finally
            {
                OverwriteString(SecureStringValue);

                if (disposeParameters == true)
                    cryptoVector.Dispose();
            }
        }
        /// <summary>
        /// Changes the vector of the <see cref="Cryptography"/> class.
        /// </summary>
        /// <param name="cryptoVector">The vector for for the encryption or decryption algorithm.</param>
        /// <param name="startPosition">Start position of the characters.</param>
        /// <param name="length">Number of characters.</param>
        /// <param name="disposeParameters">Specifies, if the passed parameters should be disposed.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="cryptoVector"/> does not 
        /// fit the needed length</exception>
        /// <exception cref="ArgumentOutOfRangeException">Parameter <paramref name="cryptoVector"/> is empty 
        /// or the specified range exceeds the length of characters.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeVector(string cryptoVector, int startPosition, int length, bool disposeParameters)
        {
            // With disposeParameters, the caller's string is overwritten in place after a failure
            // and after the copy, so it must not be reused afterwards.
            try
            {
                if (string.IsNullOrEmpty(cryptoVector))
                    throw new ArgumentNullException(Intern.cSecureStringCryptoKeyNull);
                if (startPosition < 0)
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLesserZero);
                if (startPosition > (int.MaxValue - length))
                    throw new ArgumentException(Language.Lang.ArgumentException_StartPositionLastIndex);
                if ((length != 8) && (length != 16))
                    throw new ArgumentException(Language.Lang.ArgumentException_CryptoVectorLength);
                if ((startPosition + length) > cryptoVector.Length)
                    throw new ArgumentOutOfRangeException();
            }
            catch
            {
                if (disposeParameters == true)
                    OverwriteString(cryptoVector);
                throw;
            }
            
            try
            {
                CryptoVector = new SecureString();
                for (int i = 0; i < length; i++)
                    CryptoVector.AppendChar(cryptoVector[startPosition + i]);
                CryptoVector.MakeReadOnly();
            }
            finally
            {
                if (disposeParameters == true)
                    OverwriteString(cryptoVector);
            }
        }

        /// <summary>
        /// Computes an MD5 checksum for a file and returns the hash value as a <see cref="string"/>.
        /// </summary>
        /// <param name="filePath">Full file path of the file to compute</param>
        /// <returns><paramref name="string"/> with the MD5 checksum.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ComputeMD5HashForFile(string filePath)
        {
            // Null and empty paths raise ArgumentNullException. The path is trimmed first, so '
            // data.bin ' is checked and opened as 'data.bin'. Each invalid path character is then
            // searched for, and the first one found raises InvalidDataException carrying the path.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            FileStream fs = null;
            
            // A failure to open the file returns null rather than throwing, for example for lack
            // of permission or when another process holds the file exclusively. Callers must
            // handle null as well as the exceptions raised above.
            try { fs = File.OpenRead(filePath); }
            catch { return null; }

            // A new MD5CryptoServiceProvider is created for each call. MD5 output is always 16
            // bytes, so the formatted result has a fixed length whatever the file size.
            MD5 hasher = new MD5CryptoServiceProvider();

            byte[] hash = null;

            // ComputeHash reads the fresh stream from its start to its end. A failure while
            // reading returns null, and the finally still closes the stream.
            try { hash = hasher.ComputeHash(fs); }
            catch { return null; }
            finally
            {
                // Close releases the file handle; Dispose after it finds the stream already
                // closed.
                fs.Close();
                fs.Dispose();
            }

            // BitConverter.ToString writes each of the 16 bytes as two uppercase hex digits joined
            // by hyphens, 47 characters in all. cSplitter is stripped from that text to form the
            // returned value.
            return BitConverter.ToString(hash).Replace(cSplitter, string.Empty);
        }
        /// <summary>
        /// Computes an MD5 checksum for a <paramref name="ByteArray"/> and returns the hash value as a <see cref="string"/>.
        /// </summary>
        /// <param name="value"><paramref name="BYTE"/> array of the value to compute</param>
        /// <returns><paramref name="string"/> with the MD5 checksum.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ComputeMD5HashForByteArray(byte[] value)
        {
            // An empty array is refused like null, with ArgumentNullException, so this method
            // never hashes zero bytes.
            if (value == null)
                throw new ArgumentNullException(Intern.cByteArrayNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cByteArrayNull);

            // Hashes the whole array in one call and leaves the caller's array unmodified.
            MD5 hasher = new MD5CryptoServiceProvider();

            byte[] hash = null;

            try { hash = hasher.ComputeHash(value); }
            catch { return null; }

            // Formatted the same way as the file hash, so a file and an array holding the same
            // bytes produce the same string.
            return BitConverter.ToString(hash).Replace(cSplitter, string.Empty);
        }

        /// <summary>
        /// Method to quickly getting a decrypted <paramref name="byte"/> array from an ecrypted <paramref name="byte"/> array.
        /// </summary>
        /// <param name="value">Array of encrypted <paramref name="byte"/> data.</param>
        /// <returns>Array of decrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] RijndaelDecryptByteArray(byte[] value)
        {
            // An empty array is reported through ArgumentNullException as well. Every transform
            // method makes the same check, so an empty file also ends in ArgumentNullException
            // here.
            if (value == null)
                throw new ArgumentNullException(Intern.cByteArrayNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cByteArrayNull);

            // Key and vector become plain byte arrays for this call only, one byte per character.
            // A character above U+00FF makes this conversion throw OverflowException before any
            // decryption starts.
            byte[] key = GetByteArrayFromSecureString(CryptoKey);
            byte[] vector = GetByteArrayFromSecureString(CryptoVector);

            // RijndaelManaged keeps its defaults: CBC mode, a 128-bit block and PKCS7 padding. The
            // key size is taken from the 16- or 24-byte key array.
            RijndaelManaged rm = new RijndaelManaged();
            byte[] outBuffer = null;

            try
            {
                // The transform is built from the plain key and vector arrays. An 8-character
                // vector fails here, since the Rijndael block needs 16 bytes. The using statements
                // dispose the CryptoStream, then the MemoryStream, then the transform, when the
                // return leaves the block.
                using (ICryptoTransform decryptor = rm.CreateDecryptor(key, vector))
                {
                    using (MemoryStream msDecrypt = new MemoryStream())
                    {
                        // In write mode, the CryptoStream decrypts whatever is written into
                        // msDecrypt. FlushFinalBlock handles the last block and strips the
                        // padding. Ciphertext whose length is not a multiple of 16, or whose
                        // padding does not check out, raises CryptographicException at this point;
                        // the usual cause is a wrong key or vector.
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                        {
                            csDecrypt.Write(value, 0, value.Length);
                            csDecrypt.FlushFinalBlock();
                            // Rewinding is needed before the copy; otherwise Read would start at
                            // the end and return nothing. For a 32-byte ciphertext of 20 plaintext
                            // bytes, Length is 20 here, because the 12 padding bytes have been
                            // removed.
                            msDecrypt.Position = 0;

                            outBuffer = new byte[msDecrypt.Length];
                            // Read copies all bytes the in-memory stream holds into outBuffer in
                            // one call.
                            msDecrypt.Read(outBuffer, 0, outBuffer.Length);
                            
                            // GetBuffer returns the stream's internal array, which can be longer
                            // than Length. Overwriting it removes the plaintext held there, while
                            // outBuffer is a separate array and keeps the result.
                            OverwriteByteArray(msDecrypt.GetBuffer());

                            return outBuffer;
                        }
                    }
                }
            }
            finally
            {
                // The finally runs after the return value has been captured, so nulling outBuffer
                // and value below changes only locals, not what the caller receives. Clear
                // releases the algorithm object's key material, and the temporary key and vector
                // arrays are overwritten.
                if (rm != null)
                    rm.Clear();

                OverwriteByteArray(key);
                OverwriteByteArray(vector);

                rm = null;
                outBuffer = null;
                value = null;
            }
        }
        /// <summary>
        /// Method to quickly getting a decrypted <paramref name="byte"/> array from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to decrypt.</param>
        /// <returns>Array of decrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] RijndaelDecryptFile(string filePath)
        {
            // After trimming, the checks run in order before any file access: null or empty, then
            // invalid characters, then existence.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);
            
            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }
            
            if (File.Exists(filePath) == false)
                throw new FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            // Declared outside the try so the finally can overwrite it. It stays null if opening
            // the file throws, and OverwriteByteArray ignores null.
            byte[] buffer = null;

            try
            {
                // The whole file is read into one array sized by its length, so memory use grows
                // with file size. FileMode.Open without an access argument opens for reading and
                // writing, so a read-only file cannot be opened here.
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                // The plaintext is a new array from the decrypt call; the finally overwrites only
                // the array that held the file's bytes. An empty file yields an empty array, which
                // RijndaelDecryptByteArray refuses with ArgumentNullException.
                return RijndaelDecryptByteArray(buffer);
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting a decrypted <see cref="MemoryStream"/> from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to decrypt.</param>
        /// <param name="decryptedData">A reference to a MemoryStream with the decrypted data of the file.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RijndaelDecryptFile(string filePath, ref MemoryStream decryptedData)
        {
            // The caller's MemoryStream reference is replaced, not written into. Any stream it
            // referred to before is left untouched and remains the caller's to dispose.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);
            
            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new  FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            // Starts null so that an open failure leaves nothing to overwrite. It later points
            // first to the file bytes and then to the plaintext.
            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                // From here buffer refers to the plaintext. The finally overwrites the plaintext
                // array once it has been copied into the new stream, which then holds the only
                // copy.
                buffer = RijndaelDecryptByteArray(buffer);

                decryptedData = new MemoryStream(buffer.Length);
                decryptedData.Write(buffer, 0, buffer.Length);
                decryptedData.Flush();
                // Rewound so the caller can read from the first byte without seeking. The stream
                // stays open and belongs to the caller.
                decryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly decrypting a file into another file.
        /// </summary>
        /// <param name="sourceFile">Full file path of the file to decrypt.</param>
        /// <param name="destinationFile">Full file path of the file where to write.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RijndaelDecryptFile(string sourceFile, string destinationFile)
        {
            // Both paths are trimmed and scanned for invalid characters, but only the source must
            // exist. FileMode.Create creates or truncates the destination.
            if (string.IsNullOrEmpty(sourceFile))
                throw new ArgumentNullException(Intern.cSourceFileNull);
            if (string.IsNullOrEmpty(destinationFile))
                throw new ArgumentNullException(Intern.cDestinationFileNull);

            sourceFile = sourceFile.Trim();
            destinationFile = destinationFile.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (sourceFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(sourceFile);
                if (destinationFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(destinationFile);
            }

            if (File.Exists(sourceFile) == false)
                throw new FileNotFoundException(sourceFile);

            // Holds the file bytes and later the plaintext. Whichever array it holds when the
            // block exits is overwritten.
            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(sourceFile, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                // The source is read completely and closed before the destination is opened, and
                // the destination is opened only after decryption succeeds. Source and destination
                // may therefore name the same file, and a failed decryption leaves the destination
                // as it was.
                buffer = RijndaelDecryptByteArray(buffer);

                // FileMode.Create discards any existing destination content, so no ciphertext
                // bytes remain after the shorter plaintext.
                using (FileStream fs = new FileStream(destinationFile, FileMode.Create))
                {
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Flush();
                }
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting a decrypted <paramref name="string"/> from an encrypted <paramref name="string"/>.
        /// </summary>
        /// <param name="value"><paramref name="string"/> with encrypted data.</param>
        /// <param name="codePage">Target code page for conversion. A number between 0 and 65535.
        /// 0 = UTF-8, 1200 = Unicode, 1201 = Unicode, 12001 = UTF-32, 12000 = UTF-32 (big-endian),
        /// 65001 = UTF-8.</param>
        /// <param name="isBase64">Specifies, if the passed value is
        /// converted to Base64 before decrypting.</param>
        /// <param name="isBase64ForWeb">Specifies, if the passed value
        /// has chars '+' replaced by chars '-' and chars '/' by '_'</param>
        /// <returns><see cref="string"/> with the with decrypted data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutRangeException">Parameter <paramref name="codePage"/> is out of bonds.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RijndaelDecryptString(string value, int codePage, bool isBase64, bool isBase64ForWeb)
        {
            // The decoding must mirror the encrypt call: the same isBase64 and isBase64ForWeb
            // choices and the same codePage. Values outside 0 to 65535 are refused here. A value
            // inside that range that the system does not know still throws from
            // Encoding.GetEncoding.
            if(string.IsNullOrEmpty(value))
                throw new ArgumentNullException(Intern.cDataNull);
            if ((codePage < 0) || (codePage > 65535))
                throw new ArgumentOutOfRangeException(Intern.cCodePage, Language.Lang.ArgumentOutOfRangeException_Parameter);

            byte[] buffer = null;

            try
            {
                // With isBase64, the text is decoded as Base64. Otherwise the else branch turns
                // each character back into one byte through GetBinaryTextEncoding, the inverse of
                // the encrypt methods' non-Base64 output.
                if (isBase64 == true)
                {
                    if (isBase64ForWeb == true)
                    {
                        // Undoes the web substitution, mapping cFromCharReplaceChar back to
                        // cPlusChar and cToCharReplaceChar back to cSlashChar, so decoding sees
                        // the text Convert.ToBase64String produced. It runs only with isBase64
                        // set; isBase64ForWeb alone has no effect.
                        value = value.Replace(cFromCharReplaceChar, cPlusChar);
                        value = value.Replace(cToCharReplaceChar, cSlashChar);
                    }

                    // Convert.FromBase64String throws FormatException for text that is not valid
                    // Base64, for example when the web flag was used on encryption but not here.
                    buffer = Convert.FromBase64String(value);
                }
                else
                    buffer = GetBinaryTextEncoding(codePage).GetBytes(value);

                // The decrypted result replaces buffer, so on success the finally overwrites the
                // plaintext bytes rather than the ciphertext.
                buffer = RijndaelDecryptByteArray(buffer);

                // The plaintext bytes are decoded with the real code page, not the binary one:
                // under 65001 the two bytes C3 A9 become 'é' again. A codePage different from the
                // encrypt call usually yields wrong characters rather than an error.
                return Encoding.GetEncoding(codePage).GetString(buffer);
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }

        /// <summary>
        /// Method to quickly getting a encrypted <paramref name="byte"/> array from a decrypted <paramref name="byte"/> array.
        /// </summary>
        /// <param name="value">Array of decrypted <paramref name="byte"/> data.</param>
        /// <returns>Array of encrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] RijndaelEncryptByteArray(byte[] value)
        {
            // Output length is the input rounded up to the next multiple of 16, with a whole extra
            // block when the input already fits exactly. For example, 20 bytes give 32, 16 give 32
            // and 1 gives 16.
            if (value == null)
                throw new ArgumentNullException(Intern.cByteArrayNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cByteArrayNull);

            byte[] key = GetByteArrayFromSecureString(CryptoKey);
            byte[] vector = GetByteArrayFromSecureString(CryptoVector);
            
            // A fresh algorithm object per call carries no state between calls; only the
            // instance's SecureStrings persist.
            RijndaelManaged rm = new RijndaelManaged();
            byte[] outBuffer = null;

            try
            {
                // Key and vector are passed explicitly, so the algorithm object's own Key and IV
                // properties play no part. A vector that is not 16 bytes fails when the transform
                // is created.
                using (ICryptoTransform decryptor = rm.CreateEncryptor(key, vector))
                {
                    using (MemoryStream msDecrypt = new MemoryStream())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                        {
                            // FlushFinalBlock writes the padded last block. Before that call
                            // msDecrypt lacks the final block, so the copy below must follow it.
                            csDecrypt.Write(value, 0, value.Length);
                            csDecrypt.FlushFinalBlock();
                            msDecrypt.Position = 0;

                            outBuffer = new byte[msDecrypt.Length];
                            // The ciphertext is copied into a new array of exactly Length bytes.
                            // It is handed back once the finally has overwritten the temporary key
                            // and vector.
                            msDecrypt.Read(outBuffer, 0, outBuffer.Length);

                            return outBuffer;
                        }
                    }
                }
            }
            finally
            {
                if (rm != null)
                    rm.Clear();

                OverwriteByteArray(key);
                OverwriteByteArray(vector);

                rm = null;
                outBuffer = null;
                value = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <paramref name="byte"/> array from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to encrypt.</param>
        /// <returns>Array of encrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] RijndaelEncryptFile(string filePath)
        {
            // Same path checks, in the same order, as the decrypt counterparts: null or empty,
            // then invalid characters after trimming, then existence.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new System.IO.FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            byte[] buffer = null;

            try
            {
                // Opened with read and write access by FileMode.Open's default, and read in one
                // call into an array sized by the file length.
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                // An empty file yields a zero-length buffer, which RijndaelEncryptByteArray
                // refuses with ArgumentNullException. Otherwise the result is 1 to 16 bytes longer
                // than the file.
                return RijndaelEncryptByteArray(buffer);
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <see cref="MemoryStream"/> from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to encrypt.</param>
        /// <param name="encryptedData">A reference to a <see cref="MemoryStream"/> with the encrypted data of the file.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RijndaelEncryptFile(string filePath, ref MemoryStream encryptedData)
        {
            // Same as the byte-array variant, except that the ciphertext is delivered in a new
            // MemoryStream. That stream is assigned to the caller's reference and rewound to
            // position 0.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new System.IO.FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                buffer = RijndaelEncryptByteArray(buffer);

                // The ciphertext goes into a stream whose initial capacity equals its length, so
                // the write needs no growth.
                encryptedData = new MemoryStream(buffer.Length);
                encryptedData.Write(buffer, 0, buffer.Length);
                encryptedData.Flush();
                encryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly encrypting a file into another file.
        /// </summary>
        /// <param name="sourceFile">Full file path of the file to encrypt.</param>
        /// <param name="destinationFile">Full file path of the file where to write.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RijndaelEncryptFile(string sourceFile, string destinationFile)
        {
            // Encrypts the source into the destination; for example, a 100-byte source becomes a
            // 112-byte destination. As with decryption, the two paths may name the same file,
            // because the source is fully read and closed first.
            if (string.IsNullOrEmpty(sourceFile))
                throw new ArgumentNullException(Intern.cSourceFileNull);
            if (string.IsNullOrEmpty(destinationFile))
                throw new ArgumentNullException(Intern.cDestinationFileNull);

            sourceFile = sourceFile.Trim();
            destinationFile = destinationFile.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (sourceFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(sourceFile);
                if (destinationFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(destinationFile);
            }

            if (File.Exists(sourceFile) == false)
                throw new FileNotFoundException(sourceFile);

            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(sourceFile, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                buffer = RijndaelEncryptByteArray(buffer);

                // Written only after encryption succeeds, so a failure leaves an existing
                // destination unchanged.
                using (FileStream fs = new FileStream(destinationFile, FileMode.Create))
                {
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Flush();
                }
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <paramref name="string"/> value from a <paramref name="SecureString"/> value.
        /// </summary>
        /// <param name="value"><paramref name="SecureString"/> with decrypted data.</param>
        /// <param name="codePage">Target code page for conversion. A number between 0 and 65535.
        /// 0 = UTF-8, 1200 = Unicode, 1201 = Unicode, 12001 = UTF-32, 12000 = UTF-32 (big-endian),
        /// 65001 = UTF-8.</param>
        /// <param name="makeBase64">Specifies, if the encrypted value converted to Base64.</param>
        /// <param name="makeBase64ForWeb">Specifies, if the encrypted value have to replace
        /// chars '+' by chars '-' and chars '/' by '_' after converting to Base64</param>
        /// <returns><see cref="string"/> with the with encrypted data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutRangeException">Parameter <paramref name="codePage"/> is out of bonds.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RijndaelEncryptString(SecureString value, int codePage, bool makeBase64, bool makeBase64ForWeb)
        {
            // The plaintext is turned into a plain string with GetStringFromSecureString and
            // encoded with the requested code page. That plain string is overwritten right after
            // encryption, before any Base64 work. The same codePage must be passed to the matching
            // decrypt call.
            if (value == null)
                throw new ArgumentNullException(Intern.cSecureStringNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cSecureStringNull);
            if ((codePage < 0) || (codePage > 65535))
                throw new ArgumentOutOfRangeException(Intern.cCodePage, Language.Lang.ArgumentOutOfRangeException_Parameter);

            string Value = GetStringFromSecureString(value);
            // This preallocated array is replaced by the encryptor's result in the next step. The
            // finally overwrites whichever array Result refers to at that point.
            byte[] Result = new byte[value.Length];

            try
            {
                 // The encoded plaintext bytes go straight into the encryptor. Under 65001 the
                 // text 'é' is two bytes, which encrypt to 16.
                 Result = RijndaelEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(Value));
                 OverwriteString(Value);

                // With makeBase64, the ciphertext becomes Base64 text: 32 bytes give 44
                // characters. Without it, each byte maps to one character through
                // GetBinaryTextEncoding, so 32 bytes give 32 characters that may include control
                // characters.
                if (makeBase64 == true)
                {
                    Value = Convert.ToBase64String(Result);

                    if (makeBase64ForWeb == true)
                    {
                        // The substitution runs only on Base64 text, and only when makeBase64 is
                        // set. The decrypt methods reverse it when isBase64ForWeb is set, so the
                        // same flag must be used on both sides.
                        Value = Value.Replace(cSlashChar, cToCharReplaceChar);
                        Value = Value.Replace(cPlusChar, cFromCharReplaceChar);
                    }
                }
                else
                    Value = GetBinaryTextEncoding(codePage).GetString(Result);

                return Value;
            }
            finally
            {
                OverwriteByteArray(Result);
                Result = null;
                value = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <paramref name="string"/> value from a <paramref name="string"/> value.
        /// </summary>
        /// <param name="value"><paramref name="string"/> with decrypted data.</param>
        /// <param name="codePage">Target code page for conversion. A number between 0 and 65535.
        /// 0 = UTF-8, 1200 = Unicode, 1201 = Unicode, 12001 = UTF-32, 12000 = UTF-32 (big-endian),
        /// 65001 = UTF-8.</param>
        /// <param name="makeBase64">Specifies, if the encrypted value converted to Base64.</param>
        /// <param name="makeBase64ForWeb">Specifies, if the encrypted value have to replace
        /// chars '+' by chars '-' and chars '/' by '_'.</param>
        /// <returns><see cref="string"/> with the with encrypted data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutRangeException">Parameter <paramref name="codePage"/> is out of bonds.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RijndaelEncryptString(string value, int codePage, bool makeBase64, bool makeBase64ForWeb)
        {
            // Same flow as the SecureString overload, without the plain-string overwrite. The
            // caller's string is never modified, since assigning to value only rebinds the local
            // parameter.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException(Intern.cDataNull);
            if ((codePage < 0) || (codePage > 65535))
                throw new ArgumentOutOfRangeException(Intern.cCodePage, Language.Lang.ArgumentOutOfRangeException_Parameter);

            // This array lives only until the next statement replaces it with the ciphertext; its
            // size has no effect on the result.
            byte[] buffer = new byte[value.Length];

            try
            {
                // The encoding decides the plaintext length: 'abc' is 3 bytes under 65001 and 6
                // under 1200. Both encrypt to 16 bytes.
                buffer = RijndaelEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(value));
                if (makeBase64 == true)
                {
                    value = Convert.ToBase64String(buffer);

                    if (makeBase64ForWeb == true)
                    {
                        value = value.Replace(cSlashChar, cToCharReplaceChar);
                        value = value.Replace(cPlusChar, cFromCharReplaceChar);
                    }
                }
                else
                    value = GetBinaryTextEncoding(codePage).GetString(buffer);

                return value;
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
                // These assignments rebind the local parameter after the return value has been
                // fixed. Neither the caller's string nor the returned text changes.
                value = string.Empty;
                value = null;
            }
        }

        /// <summary>
        /// Compares two <see cref="SecureString"/> values.
        /// </summary>
        /// <param name="a"><see cref="SecureString"/> for comparing.</param>
        /// <param name="b"><see cref="SecureString"/> for comparing.</param>
        /// <param name="useSameCase">Specifies, if both values are converted to upper case
        /// before comparing.</param>
        /// <returns>Returns, if <paramref name="SecureString"/> <paramref name="a"> is equal to
        /// <paramref name="SecureString"/> <paramref name="b">.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Equals(SecureString a, SecureString b, bool useSameCase)
        {
            // Two nulls are equal and a single null is unequal. Different lengths return false
            // before anything is turned into a plain string, so only values of equal length are
            // ever materialised.
            if ((a == null) && (b == null))
                return true;
            if ((a == null) && (b != null))
                return false;
            if ((a != null) && (b == null))
                return false;
            if (a.Length != b.Length)
                return false;

            string valueA = null;
            string valueB = null;

            try
            {
                // With useSameCase, both sides are uppercased using the invariant culture, so
                // 'abc' and 'ABC' compare equal. Without it they differ.
                valueA = (useSameCase == false ? GetStringFromSecureString(a) : GetStringFromSecureString(a).ToUpperInvariant());
                valueB = (useSameCase == false ? GetStringFromSecureString(b) : GetStringFromSecureString(b).ToUpperInvariant());

                // string.Equals compares ordinally, so the culture of the running thread plays no
                // part in the result.
                return valueA.Equals(valueB);
            }
            finally
            {
                // The compared strings are overwritten on every exit. A null left by a failed
                // conversion is skipped by OverwriteString.
                OverwriteString(valueA);
                OverwriteString(valueB);
                
                valueA = null;
                valueB = null;
            }
        }

        /// <summary>
        /// Converts a <paramref name="SecureString"/> to a <paramref name="BYTE"/> array.
        /// - THIS ARRAY IS NOT SECURE!!
        /// </summary>
        /// <param name="value"><paramref name="SecureString"/> for converting to a <paramref name="BYTE"/> array.</param>
        /// <returns><paramref name="BYTE"/> array.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetByteArrayFromSecureString(SecureString value)
        {
            // Converts without disposing the argument. Every transform method obtains its key and
            // vector bytes this way.
            return GetByteArrayFromSecureString(value, false);
        }
        /// <summary>
        /// Converts a <paramref name="SecureString"/> to a <paramref name="BYTE"/> array.
        /// - THIS ARRAY IS NOT SECURE!!
        /// </summary>
        /// <param name="value"><paramref name="SecureString"/> for converting to a <paramref name="BYTE"/> array.</param>
        /// <param name="disposeParameter">Specifies, if the passed parameters should be disposed.</param>
        /// <returns><paramref name="BYTE"/> array.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetByteArrayFromSecureString(SecureString value, bool disposeParameter)
        {
            try 
            {
                // Null or empty input returns null, not an empty array. The try covers reading
                // Length, which throws on a disposed SecureString; with disposeParameter, the
                // argument is disposed before that exception is rethrown.
                if (value == null)
                    return null;
                if (value.Length == 0)
                    return null;
            }
            catch
            {
                if (disposeParameter == true)
                {
                    if (value != null)
                        value.Dispose();
                    value = null;
                }
                throw;
            }
        
            IntPtr ptr = IntPtr.Zero;
            // These locals start empty or as a one-byte scratch array, so the finally can
            // overwrite str even if conversion fails early. currentTmp is reused for each
            // character.
            string str = string.Empty;
            byte[] arr = null;
            byte[] currentTmp = new byte[1];

            try
            {
                // SecureStringToBSTR copies the secret into unmanaged memory, and PtrToStringBSTR
                // copies it into a managed string. ZeroFreeBSTR then zeroes and frees the
                // unmanaged copy straight away, leaving only the managed string to overwrite in
                // the finally.
                ptr = Marshal.SecureStringToBSTR(value);
                str = Marshal.PtrToStringBSTR(ptr);
                Marshal.ZeroFreeBSTR(ptr);
            
                arr = new byte[str.Length];
                for (int i = 0; i < str.Length; i++)
                { 
                    try
                    {
                        // Each character becomes a byte of the same value: '0' gives 48 and 'A'
                        // gives 65. A character above U+00FF makes Convert.ToByte throw
                        // OverflowException, which limits keys and vectors to codes 0 to 255. The
                        // one-byte scratch array is overwritten after every character.
                        currentTmp[0] = Convert.ToByte(Convert.ToChar(str.Substring(i, 1)));;
                        arr[i] = currentTmp[0];
                    }
                    finally
                    { OverwriteByteArray(currentTmp); }
                }

                // The returned array is ordinary managed memory. Every caller in this class
                // overwrites it with OverwriteByteArray when its call finishes.
                return arr;
            }
            finally
            {
                OverwriteString(str);
                ptr = IntPtr.Zero;

                // The argument is disposed on every path, including an OverflowException from the
                // character loop.
                if (disposeParameter == true)
                {
                    value.Dispose();
                    value = null;
                }
            }
        }

        /// <summary>
        /// Method to convert a secured byte array into a <see cref="SecureString"/>.
        /// </summary>
        /// <param name="value">Encoded <paramref name="BYTE"/> array.</param>
        /// <returns>Decoded <paramref name="SecureString"/> value.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecureString GetSecureStringFromEncryptedByteArray(byte[] value)
        {
            // Decrypts with the static A and B pair rather than with any instance's key. This is
            // how the default vector is produced before an instance has one.
            return GetSecureStringFromEncryptedByteArray(value, false);
        }
        /// <summary>
        /// Method to convert a secured byte array into a <see cref="SecureString"/>.
        /// </summary>
        /// <param name="value">Encoded <paramref name="BYTE"/> array.</param>
        /// <param name="disposeParameter">Specifies, if the passed parameters should be disposed.</param>
        /// <returns>Decoded <paramref name="SecureString"/> value.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecureString GetSecureStringFromEncryptedByteArray(byte[] value, bool disposeParameter)
        {
            // Unlike GetByteArrayFromSecureString, null and empty input throw here. With
            // disposeParameter, the rejected array is overwritten before the rethrow; for an empty
            // array that changes nothing.
            try
            {
                if (value == null)
                    throw new ArgumentNullException(Intern.cByteArrayNull);
                if (value.Length == 0)
                    throw new ArgumentNullException(Intern.cByteArrayNull);
            }
            catch
            {
                if (disposeParameter == true)
                { 
                    if (value != null)
                        OverwriteByteArray(value);
                    value = null;
                }

                throw;
            }
        
            byte[] byteValue = null;
            SecureString secureString = new SecureString();

            try
            {
                // The temporary instance takes A as a 24-character key and B as a 16-character
                // vector, both within the two-argument constructor's limits. The using statement
                // disposes it, releasing its copies and forcing a garbage collection.
                using (Cryptography helper = new Cryptography(A, B))
                    byteValue = helper.RijndaelDecryptByteArray(value);

                // Every decrypted byte becomes one character of the same code, the reverse of
                // GetByteArrayFromSecureString. A vector built here therefore converts back to
                // identical bytes in the transform methods. The result is made read-only.
                for (int i = 0; i < byteValue.Length; i++)
                    secureString.AppendChar(Convert.ToChar(byteValue[i]));
                secureString.MakeReadOnly();

                return secureString;
            }
            finally
            {
                // The plaintext bytes are overwritten on every exit. With disposeParameter, the
                // input array is overwritten too, destroying the caller's data. The constructors
                // pass E through the one-argument overload, which keeps it intact; overwriting E
                // would change every later default vector.
                OverwriteByteArray(byteValue);

                if (disposeParameter == true)
                {
                    OverwriteByteArray(value);
                    value = null;
                }
            }
        }
        /// <summary>
        /// Method to convert a string to a <see cref="SecureString"/> object.
        /// </summary>
        /// <param name="value"><see cref="string"/> to convert into a <see cref="SecureString"/>.</param>
        /// <returns><see cref="SecureString"/> with the value of <paramref name="value"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecureString GetSecureStringFromString(string value)
        {
            return GetSecureStringFromString(value, false);
        }
        /// <summary>
        /// Method to convert a string to a <see cref="SecureString"/> object.
        /// </summary>
        /// <param name="value"><see cref="string"/> to convert into a <see cref="SecureString"/>.</param>
        /// <param name="disposeParameter">Specifies, if the passed parameters should be disposed.</param>
        /// <returns><see cref="SecureString"/> with the value of <paramref name="value"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecureString GetSecureStringFromString(string value, bool disposeParameter)
        {
            // Null or empty input returns null, whereas GetStringFromSecureString returns
            // string.Empty in the reverse case. Code that converts both ways must handle both
            // results.
            if (string.IsNullOrEmpty(value))
                return null;

            SecureString valueString = null;

            try
            {
                valueString = new SecureString();
                for (int i = 0; i < value.Length; i++)
                    valueString.AppendChar(value[i]);
                valueString.MakeReadOnly();

                return valueString;
            }
            finally
            {
                // With disposeParameter, the caller's string is overwritten in place after its
                // characters have been copied, on success and failure alike.
                if (disposeParameter == true)
                {
                    OverwriteString(value);
                    value = null;
                }
            }
        }

        /// <summary>
        /// Method to convert a <see cref="SecureString"/> object into a <see cref="string"/>.
        /// </summary>
        /// <param name="value"><see cref="SecureString"/> to convert into a <see cref="string"/>.</param>
        /// <returns><see cref="string"/> with the value of <paramref name="value"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetStringFromSecureString(SecureString value)
        {
            return GetStringFromSecureString(value, false);
        }
        /// <summary>
        /// Method to convert a <see cref="SecureString"/> object into a <see cref="string"/>.
        /// </summary>
        /// <param name="value"><see cref="SecureString"/> to convert into a <see cref="string"/>.</param>
        /// <param name="disposeParameter">Specifies, if the passed parameters should be disposed.</param>
        /// <returns><see cref="string"/> with the value of <paramref name="value"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetStringFromSecureString(SecureString value, bool disposeParameter)
        {
            // Null and empty SecureStrings give string.Empty rather than an exception. The
            // returned string is an ordinary managed copy, which callers in this class overwrite
            // with OverwriteString when done.
            if (value == null)
                return string.Empty;
            if (value.Length == 0)
                return string.Empty;

            IntPtr ptr = IntPtr.Zero;
            string str = string.Empty;

            try
            {
                // The unmanaged BSTR lives only until the finally. The finally zeroes and frees it
                // after the managed copy exists and, with disposeParameter, after the argument has
                // been disposed.
                ptr = Marshal.SecureStringToBSTR(value);
                str = Marshal.PtrToStringBSTR(ptr);
                return str;
            }
            finally
            {
                if (disposeParameter == true)
                {
                    value.Dispose();
                    value = null;
                }

                // Runs even after the argument has been disposed, since the BSTR is a separate
                // copy once created.
                Marshal.ZeroFreeBSTR(ptr);
            }
        }

        /// <summary>
        /// Method for overwriting any <paramref name="byte"/> array value for more security in memory.
        /// </summary>
        /// <param name="value"><paramref name="byte"/> array to overwrite.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void OverwriteByteArray(byte[] value)
        {
            // Null and empty arrays are ignored, so callers can pass arrays that were never
            // filled. The array is changed in place, so every reference to it sees the new
            // content.
            if (value == null)
                return;
            if (value.Length == 0)
                return;
            
            // Pinning keeps the garbage collector from moving the array while the pointer is in
            // use. Each element receives a value from 0 to 255 from a Random seeded with the
            // millisecond part of the current time.
            fixed (byte* p = value)
            {
                Random r = new Random(DateTime.Now.Millisecond);
                for (int i = 0; i < value.Length; i++)
                    p[i] = Convert.ToByte(r.Next(256));
            }        
        }
        /// <summary>
        /// Method for overwriting any <paramref name="string"/> value for more security in memory.
        /// </summary>
        /// <param name="value"><paramref name="string"/> to overwrite.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe void OverwriteString(string value)
        {
            // Writes directly into the string's own characters, so the string object itself
            // changes and any other variable referring to the same instance sees the new content.
            // The length stays the same, and each character ends up between U+0000 and U+00FF.
            if (string.IsNullOrEmpty(value))
                return;

            fixed (char* p = value)
            {
                Random r = new Random(DateTime.Now.Millisecond);
                for (int i = 0; i < value.Length; i++)
                    p[i] = Convert.ToChar(r.Next(256));
            }
        }

        /// <summary>
        /// Returns the encoding used to map binary data to a <see cref="string"/> and back.
        /// Multibyte code pages are replaced by ISO-8859-1, which maps every byte to one character.
        /// </summary>
        /// <param name="codePage">Requested code page.</param>
        /// <returns>Encoding for binary data.</returns>
        private static Encoding GetBinaryTextEncoding(int codePage)
        {
            // Single-byte encodings are returned unchanged; any other, such as 65001 or 1200, is
            // replaced by code page 28591, where byte n maps to character U+00nn and back.
            // Ciphertext byte 0xE9 thus becomes 'é' and returns as 0xE9. UTF-8 decoding would
            // instead turn a lone 0xE9 into a replacement character and lose the byte.
            Encoding encoding = Encoding.GetEncoding(codePage);
            return (encoding.IsSingleByte == true ? encoding : Encoding.GetEncoding(28591));
        }

        /// <summary>
        /// Method to quickly getting a decrypted <paramref name="byte"/> array from an ecrypted <paramref name="byte"/> array.
        /// </summary>
        /// <param name="value">Array of encrypted <paramref name="byte"/> data.</param>
        /// <returns>Array of decrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TripleDESDecryptByteArray(byte[] value)
        {
            // Same pipeline as RijndaelDecryptByteArray, but with TripleDESCryptoServiceProvider,
            // which defaults to CBC mode, PKCS7 padding and an 8-byte block. The key converts to
            // 16 or 24 bytes. Ciphertext whose length is not a multiple of 8 fails at
            // FlushFinalBlock.
            if (value == null)
                throw new ArgumentNullException(Intern.cByteArrayNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cByteArrayNull);

            byte[] key = GetByteArrayFromSecureString(CryptoKey);
            byte[] vector = GetByteArrayFromSecureString(CryptoVector);
            
            // The provider refuses keys it classes as weak. A 16-character key whose first eight
            // characters equal its last eight, such as ABCDEFGHABCDEFGH, makes creating the
            // transform throw CryptographicException.
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            byte[] outBuffer = null;

            try
            {
                // An 8-character vector matches the TripleDES block. Key and vector are passed
                // explicitly, so the provider's own Key and IV properties play no part.
                using (ICryptoTransform decryptor = tdes.CreateDecryptor(key, vector))
                {
                    using (MemoryStream msDecrypt = new MemoryStream())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                        {
                            csDecrypt.Write(value, 0, value.Length);
                            csDecrypt.FlushFinalBlock();
                            msDecrypt.Position = 0;

                            outBuffer = new byte[msDecrypt.Length];
                            msDecrypt.Read(outBuffer, 0, outBuffer.Length);

                            // The stream's internal array still holds plaintext after the copy, so
                            // it is overwritten here, exactly as in the Rijndael decrypt.
                            OverwriteByteArray(msDecrypt.GetBuffer());

                            return outBuffer;
                        }
                    }
                }
            }
            finally
            {
                // Clear releases the provider's key material, and the temporary key and vector
                // arrays are overwritten after it. All of this happens once the return value has
                // been captured.
                if (tdes != null)
                    tdes.Clear();

                OverwriteByteArray(key);
                OverwriteByteArray(vector);

                tdes = null;
                outBuffer = null;
                value = null;
            }
        }
        /// <summary>
        /// Method to quickly getting a decrypted <paramref name="byte"/> array from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to decrypt.</param>
        /// <returns>Array of decrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TripleDESDecryptFile(string filePath)
        {
            // Trims and checks the path, reads the whole file, then decrypts with TripleDES. An
            // empty file ends in ArgumentNullException from TripleDESDecryptByteArray.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            // Null until the file has been read. The finally overwrites the file's bytes, not the
            // decrypted result returned to the caller.
            byte[] buffer = null;

            try
            {
                // Opened with read and write access, the default for FileMode.Open, so a read-only
                // file fails here with UnauthorizedAccessException.
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                return TripleDESDecryptByteArray(buffer);
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting a decrypted <see cref="MemoryStream"/> from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to decrypt.</param>
        /// <param name="decryptedData">A reference to a MemoryStream with the decrypted data of the file.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TripleDESDecryptFile(string filePath, ref MemoryStream decryptedData)
        {
            // Delivers the plaintext in a new MemoryStream assigned to the caller's reference. Any
            // stream previously referenced is not disposed here.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                // After this assignment, the finally overwrites the plaintext array, which the new
                // stream has already copied.
                buffer = TripleDESDecryptByteArray(buffer);

                decryptedData = new MemoryStream(buffer.Length);
                decryptedData.Write(buffer, 0, buffer.Length);
                decryptedData.Flush();
                decryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly decrypting a file into another file.
        /// </summary>
        /// <param name="sourceFile">Full file path of the file to decrypt.</param>
        /// <param name="destinationFile">Full file path of the file where to write.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TripleDESDecryptFile(string sourceFile, string destinationFile)
        {
            // Only the source must exist. The destination is created or truncated only after
            // decryption succeeds, so a wrong key leaves an existing destination file intact.
            if (string.IsNullOrEmpty(sourceFile))
                throw new ArgumentNullException(Intern.cSourceFileNull);
            if (string.IsNullOrEmpty(destinationFile))
                throw new ArgumentNullException(Intern.cDestinationFileNull);

            sourceFile = sourceFile.Trim();
            destinationFile = destinationFile.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (sourceFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(sourceFile);
                if (destinationFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(destinationFile);
            }

            if (File.Exists(sourceFile) == false)
                throw new FileNotFoundException(sourceFile);

            // Reassigned to the plaintext after decryption, so the finally overwrites the
            // plaintext once it has been written to the destination file.
            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(sourceFile, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                buffer = TripleDESDecryptByteArray(buffer);

                // FileMode.Create truncates an existing destination, so no leftover bytes follow
                // the shorter plaintext.
                using (FileStream fs = new FileStream(destinationFile, FileMode.Create))
                {
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Flush();
                }
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting a decrypted <paramref name="string"/> from an encrypted <paramref name="string"/>.
        /// </summary>
        /// <param name="value"><paramref name="string"/> with encrypted data.</param>
        /// <param name="codePage">Target code page for conversion. A number between 0 and 65535.
        /// 0 = UTF-8, 1200 = Unicode, 1201 = Unicode, 12001 = UTF-32, 12000 = UTF-32 (big-endian),
        /// 65001 = UTF-8.</param>
        /// <param name="isBase64">Specifies, if the passed value is
        /// converted to Base64 before decrypting.</param>
        /// <param name="isBase64ForWeb">Specifies, if the passed value
        /// has chars '+' replaced by chars '-' and chars '/' by '_'</param>
        /// <returns><see cref="string"/> with the with decrypted data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutRangeException">Parameter <paramref name="codePage"/> is out of bonds.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TripleDESDecryptString(string value, int codePage, bool isBase64, bool isBase64ForWeb)
        {
            // Counterpart of TripleDESEncryptString: the flags and codePage must match those used
            // to encrypt. Ciphertext that was mapped to text without Base64 is turned back into
            // bytes through GetBinaryTextEncoding.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException(Intern.cDataNull);
            if ((codePage < 0) || (codePage > 65535))
                throw new ArgumentOutOfRangeException(Intern.cCodePage, Language.Lang.ArgumentOutOfRangeException_Parameter);

            byte[] buffer = null;

            try
            {
                if (isBase64 == true)
                {
                    if (isBase64ForWeb == true)
                    {
                        // Maps the web substitution back before Base64 decoding, the inverse of
                        // the replacements made in the encrypt methods.
                        value = value.Replace(cFromCharReplaceChar, cPlusChar);
                        value = value.Replace(cToCharReplaceChar, cSlashChar);
                    }

                    buffer = Convert.FromBase64String(value);
                }
                else
                    buffer = GetBinaryTextEncoding(codePage).GetBytes(value);

                buffer = TripleDESDecryptByteArray(buffer);

                // Decoded with the real code page. Under 65001, the TripleDES plaintext of 'é' is
                // the two bytes C3 A9, which become 'é' again.
                return Encoding.GetEncoding(codePage).GetString(buffer);
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }

        /// <summary>
        /// Method to quickly getting a encrypted <paramref name="byte"/> array from a decrypted <paramref name="byte"/> array.
        /// </summary>
        /// <param name="value">Array of decrypted <paramref name="byte"/> data.</param>
        /// <returns>Array of encrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TripleDESEncryptByteArray(byte[] value)
        {
            // Output is padded to the next multiple of 8, with a full extra block when the input
            // is already aligned: 20 bytes give 24, 16 give 24 and 7 give 8. Output from these
            // methods cannot be decrypted by the Rijndael methods, nor the reverse.
            if (value == null)
                throw new ArgumentNullException(Intern.cByteArrayNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cByteArrayNull);

            byte[] key = GetByteArrayFromSecureString(CryptoKey);
            byte[] vector = GetByteArrayFromSecureString(CryptoVector);
            
            // A new provider for each call, so no key material persists between calls beyond the
            // instance's SecureStrings.
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            byte[] outBuffer = null;

            try
            {
                // Key and vector are passed explicitly, so the provider's own Key and IV
                // properties play no part.
                using (ICryptoTransform decryptor = tdes.CreateEncryptor(key, vector))
                {
                    using (MemoryStream msDecrypt = new MemoryStream())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                        {
                            csDecrypt.Write(value, 0, value.Length);
                            // FlushFinalBlock writes the padded last block, so the copy below sees
                            // the complete ciphertext.
                            csDecrypt.FlushFinalBlock();
                            msDecrypt.Position = 0;

                            outBuffer = new byte[msDecrypt.Length];
                            msDecrypt.Read(outBuffer, 0, outBuffer.Length);

                            // Handed back once the finally has overwritten key and vector and
                            // cleared the provider.
                            return outBuffer;
                        }
                    }
                }
            }
            finally
            {
                if (tdes != null)
                    tdes.Clear();

                OverwriteByteArray(key);
                OverwriteByteArray(vector);

                tdes = null;
                outBuffer = null;
                value = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <paramref name="byte"/> array from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to encrypt.</param>
        /// <returns>Array of encrypted <paramref name="byte"/> data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TripleDESEncryptFile(string filePath)
        {
            // Same checks and full-file read as TripleDESDecryptFile, but encrypting instead: a
            // 100-byte file yields 104 bytes.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new System.IO.FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            byte[] buffer = null;

            try
            {
                // Opened for reading and writing by FileMode.Open's default access. The file is
                // read in one call into an array sized by its length.
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                return TripleDESEncryptByteArray(buffer);
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <see cref="MemoryStream"/> from a file.
        /// </summary>
        /// <param name="filePath">Full file path of the file to encrypt.</param>
        /// <param name="encryptedData">A reference to a <see cref="MemoryStream"/> with the encrypted data of the file.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TripleDESEncryptFile(string filePath, ref MemoryStream encryptedData)
        {
            // The ciphertext ends up only in the new MemoryStream, rewound for reading, once the
            // finally has overwritten the array returned by the encrypt call.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(Intern.cFilePathNull);

            filePath = filePath.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (filePath.Contains(c.ToString()) == true)
                    throw new InvalidDataException(filePath);
            }

            if (File.Exists(filePath) == false)
                throw new System.IO.FileNotFoundException(string.Format(Language.Lang.FileNotFoundException, filePath));

            byte[] buffer = null;

            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                buffer = TripleDESEncryptByteArray(buffer);

                encryptedData = new MemoryStream(buffer.Length);
                encryptedData.Write(buffer, 0, buffer.Length);
                encryptedData.Flush();
                encryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly encrypting a file into another file.
        /// </summary>
        /// <param name="sourceFile">Full file path of the file to encrypt.</param>
        /// <param name="destinationFile">Full file path of the file where to write.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="filePath"/> is null.</exception>
        /// <exception cref="InvalidDataException">File path is invalid. A file name with invalid characters or an empty one.</exception>
        /// <exception cref="FileNotFoundException">File could not be found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TripleDESEncryptFile(string sourceFile, string destinationFile)
        {
            // Writes the TripleDES ciphertext of the source into the destination. Both paths may
            // name the same file, because the source is read and closed before the destination is
            // opened.
            if (string.IsNullOrEmpty(sourceFile))
                throw new ArgumentNullException(Intern.cSourceFileNull);
            if (string.IsNullOrEmpty(destinationFile))
                throw new ArgumentNullException(Intern.cDestinationFileNull);

            sourceFile = sourceFile.Trim();
            destinationFile = destinationFile.Trim();
            foreach (char c in Path.GetInvalidPathChars())
            {
                if (sourceFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(sourceFile);
                if (destinationFile.Contains(c.ToString()) == true)
                    throw new InvalidDataException(destinationFile);
            }

            if (File.Exists(sourceFile) == false)
                throw new FileNotFoundException(sourceFile);

            byte[] buffer = null;

            try
            {
                // The source is closed before encryption starts, and the destination is opened
                // only after encryption ends.
                using (FileStream fs = new FileStream(sourceFile, FileMode.Open))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                }

                buffer = TripleDESEncryptByteArray(buffer);

                using (FileStream fs = new FileStream(destinationFile, FileMode.Create))
                {
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Flush();
                }
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <paramref name="string"/> value from a <paramref name="SecureString"/> value.
        /// </summary>
        /// <param name="value"><paramref name="SecureString"/> with decrypted data.</param>
        /// <param name="codePage">Target code page for conversion. A number between 0 and 65535.
        /// 0 = UTF-8, 1200 = Unicode, 1201 = Unicode, 12001 = UTF-32, 12000 = UTF-32 (big-endian),
        /// 65001 = UTF-8.</param>
        /// <param name="makeBase64">Specifies, if the encrypted value converted to Base64.</param>
        /// <param name="makeBase64ForWeb">Specifies, if the encrypted value have to replace
        /// chars '+' by chars '-' and chars '/' by '_' after converting to Base64</param>
        /// <returns><see cref="string"/> with the with encrypted data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutRangeException">Parameter <paramref name="codePage"/> is out of bonds.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TripleDESEncryptString(SecureString value, int codePage, bool makeBase64, bool makeBase64ForWeb)
        {
            // Same flow as RijndaelEncryptString for a SecureString, but with 8-byte blocks: 20
            // bytes of encoded text become 24 bytes of ciphertext, or 32 Base64 characters.
            if (value == null)
                throw new ArgumentNullException(Intern.cSecureStringNull);
            if (value.Length == 0)
                throw new ArgumentNullException(Intern.cSecureStringNull);
            if ((codePage < 0) || (codePage > 65535))
                throw new ArgumentOutOfRangeException(Intern.cCodePage, Language.Lang.ArgumentOutOfRangeException_Parameter);

            string Value = GetStringFromSecureString(value);
            // Preallocated only to be replaced by the ciphertext in the next step.
            byte[] Result = new byte[value.Length];

            try
            {
                Result = TripleDESEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(Value));
                // The plain string taken from the SecureString is overwritten right after
                // encryption, before Value is reused for the output text.
                OverwriteString(Value);

                if (makeBase64 == true)
                {
                    Value = Convert.ToBase64String(Result);

                    if (makeBase64ForWeb == true)
                    {
                        // Applied only to Base64 output. TripleDESDecryptString reverses it when
                        // called with isBase64ForWeb.
                        Value = Value.Replace(cSlashChar, cToCharReplaceChar);
                        Value = Value.Replace(cPlusChar, cFromCharReplaceChar);
                    }
                }
                else
                    Value = GetBinaryTextEncoding(codePage).GetString(Result);

                return Value;
            }
            finally
            {
                OverwriteByteArray(Result);
                Result = null;
                value = null;
            }
        }
        /// <summary>
        /// Method to quickly getting an encrypted <paramref name="string"/> value from a <paramref name="string"/> value.
        /// </summary>
        /// <param name="value"><paramref name="string"/> with decrypted data.</param>
        /// <param name="codePage">Target code page for conversion. A number between 0 and 65535.
        /// 0 = UTF-8, 1200 = Unicode, 1201 = Unicode, 12001 = UTF-32, 12000 = UTF-32 (big-endian),
        /// 65001 = UTF-8.</param>
        /// <param name="makeBase64">Specifies, if the encrypted value converted to Base64.</param>
        /// <param name="makeBase64ForWeb">Specifies, if the encrypted value have to replace
        /// chars '+' by chars '-' and chars '/' by '_'.</param>
        /// <returns><see cref="string"/> with the with encrypted data.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutRangeException">Parameter <paramref name="codePage"/> is out of bonds.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TripleDESEncryptString(string value, int codePage, bool makeBase64, bool makeBase64ForWeb)
        {
            // Mirrors the string overload of RijndaelEncryptString, but with 8-byte blocks. A
            // 5-character ASCII text under 65001 encodes to 5 bytes, encrypts to 8 and becomes 12
            // Base64 characters.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException(Intern.cDataNull);
            if ((codePage < 0) || (codePage > 65535))
                throw new ArgumentOutOfRangeException(Intern.cCodePage, Language.Lang.ArgumentOutOfRangeException_Parameter);

            byte[] buffer = new byte[value.Length];

            try
            {
                // Encodes with the real code page: 'abc' under 1200 gives 6 bytes, which are
                // padded to 8 bytes of ciphertext.
                buffer = TripleDESEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(value));
                if (makeBase64 == true)
                {
                    value = Convert.ToBase64String(buffer);

                    if (makeBase64ForWeb == true)
                    {
                        value = value.Replace(cSlashChar, cToCharReplaceChar);
                        value = value.Replace(cPlusChar, cFromCharReplaceChar);
                    }
                }
                else
                    value = GetBinaryTextEncoding(codePage).GetString(buffer);

                return value;
            }
            finally
            {
                OverwriteByteArray(buffer);
                buffer = null;
                // Rebinds the local parameter after the return value is fixed. The caller's string
                // and the returned text are not affected.
                value = string.Empty;
                value = null;
            }
        }

        #endregion
    }
}
