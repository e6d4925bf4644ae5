/*
 * Holds a symmetric key and an initialization vector as SecureString copies that live until
 * Dispose releases them. Each constructor first validates its arguments, then builds encryptionKey
 * either by copying the whole key or by taking length characters from startPosition. initVector
 * comes from the caller's vector when one is given and from ConfigBlobThree otherwise. Overloads
 * with a dispose flag also dispose or clear the caller's arguments, both when validation fails and
 * after the key is built. SetKey replaces encryptionKey after construction and leaves initVector
 * as it is, and two static lazy properties build read-only secrets from byte blobs on first
 * access.
 */
using System;
using System.Security;
using NORREFEN.ModeOne.Design.Language;
internal partial class CryptoMaterial : IDisposable {
    /// <summary>
    /// Key material of 16 or 24 characters, owned by this instance; every constructor and SetKey
    /// assign it, and Dispose releases it and sets it to null.
    /// </summary>
    private SecureString encryptionKey = null;
    /// <summary>
    /// Vector of 8 or 16 characters when the caller supplies one, otherwise built from
    /// ConfigBlobThree; null after Dispose.
    /// </summary>
    private SecureString initVector = null;
    /// <summary>
    /// <para>그냥 초기화 예</para>
    /// </summary>
    /// <param name="cryptoKey">키</param>
    public CryptoMaterial(SecureString cryptoKey) {
        if (cryptoKey == null)
            throw new ArgumentNullException("cryptoKey");
        // Only 16 or 24 characters pass, so a 20-character key throws here.
        if (cryptoKey.Length != 16 && cryptoKey.Length != 24)
            throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        try {
            // A copy is stored, so the caller keeps ownership of cryptoKey and may dispose it
            // independently of this instance.
            encryptionKey = cryptoKey.Copy();
            // With no caller-supplied vector, the vector is built from ConfigBlobThree.
            initVector = BytesToSecureString(ConfigBlobThree, false);
        }
        finally {
        }
    }
    /// <summary>
    /// <para>두번째 매개변수는 cryptoKey의 폐기 여부를 지정함</para>
    /// </summary>
    /// <param name="cryptoKey">크립토 키</param>
    /// <param name="disposeParameters">크립토 폐기 여부</param>
    public CryptoMaterial(SecureString cryptoKey, bool disposeParameters) {
        // Validation sits in its own try so that, when disposeParameters is true, a rejected key
        // is still disposed before the exception leaves the constructor.
        try {
            #region 매개변수 점검
            if (cryptoKey == null)
                throw new ArgumentNullException("cryptoKey");
            if (cryptoKey.Length != 16 && cryptoKey.Length != 24)
                throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
            #endregion
        }
        catch {
            if (disposeParameters) {
                // This catch also runs when cryptoKey itself was null, which is why it is checked
                // before disposal.
                if (cryptoKey != null)
                    cryptoKey.Dispose();
            }
            // A bare throw keeps the original exception type and stack trace for the caller.
            throw;
        }

        try {
            encryptionKey = cryptoKey.Copy();
            initVector = BytesToSecureString(ConfigBlobThree, false);
        }
        finally {
            // Disposal comes after Copy, so the instance keeps its own key. Because it is in
            // finally, the caller's key is disposed even if building the vector throws.
            if (disposeParameters)
                cryptoKey.Dispose();
        }
    }
    /// <summary>
    /// <para>감춘 크립토키를 통한 정의</para>
    /// </summary>
    /// <param name="cryptoKey">감춘 크립토키 (고정 길이가 지정됨)</param>
    /// <param name="startPosition">크립토키에 대한 시작 위치</param>
    /// <param name="length">시작 위치 다음부터 크립토키로 사용할 길이</param>
    public CryptoMaterial(SecureString cryptoKey, int startPosition, int length) {
        #region 매개변수 점검
        if (cryptoKey == null)
            throw new ArgumentNullException("cryptoKey");
        if (startPosition < 0)
            throw new ArgumentException (Lang.ArgumentException_StartPositionLesserZero);
        // Tested before any addition so that startPosition + length below cannot wrap around; with
        // length 16, startPosition int.MaxValue - 10 is rejected here instead of producing a
        // negative sum.
        if (startPosition > int.MaxValue - length)
            throw new ArgumentException (Lang.ArgumentException_StartPositionLastIndex);
        if (length != 16 && length != 24)
            throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        // Trace: a 32-character key with startPosition 8 and length 24 ends at 32 and is allowed;
        // startPosition 9 ends at 33 and throws.
        if (startPosition + length > cryptoKey.Length)
            throw new ArgumentOutOfRangeException();
        #endregion
        // The SecureString is turned into a plain string so its characters can be indexed. The
        // finally block passes that copy to ClearString whether or not building the key succeeds.
        string s = SecureStringToString(cryptoKey);

        try {
            encryptionKey = new SecureString();

            // Copies indices startPosition through startPosition + length - 1; with startPosition
            // 4 and length 16 that is indices 4 to 19.
            for (int index = 0; index < length; index++)
                encryptionKey.AppendChar(s[startPosition + index]);

            // After this the stored key can no longer be appended to or changed.
            encryptionKey.MakeReadOnly();
            initVector = BytesToSecureString(ConfigBlobThree, false);
        }
        finally {
            ClearString(s);
        }
    }
    /// <summary>
    /// <para>평문의 크립토키를 통한 정의</para>
    /// </summary>
    /// <param name="cryptoKey">평문의 크립토키</param>
    /// <param name="startPosition">크립토키에 대한 시작 위치</param>
    /// <param name="length">시작 위치 다음부터 크립토키로 사용할 길이</param>
    public CryptoMaterial(string cryptoKey, int startPosition, int length) {
        #region 매개변수 점검
        // An empty string is rejected with ArgumentNullException as well, not only null.
        if (string.IsNullOrEmpty(cryptoKey))
            throw new ArgumentNullException("cryptoKey");
        if (startPosition < 0)
            throw new ArgumentException (Lang.ArgumentException_StartPositionLesserZero);
        if (startPosition > int.MaxValue - length)
            throw new ArgumentException (Lang.ArgumentException_StartPositionLastIndex);
        if (length != 16 && length != 24)
            throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        if (startPosition + length > cryptoKey.Length)
            throw new ArgumentOutOfRangeException();
        #endregion

        // This overload has no finally, so the caller's plain-text cryptoKey is left as it was.
        encryptionKey = new SecureString();

        for (int index = 0; index < length; index++)
            encryptionKey.AppendChar(cryptoKey[startPosition + index]);

        encryptionKey.MakeReadOnly();
        initVector = BytesToSecureString(ConfigBlobThree, false);
    }
    /// <summary>
    /// <para>감춘 크립토키를 통한 정의</para>
    /// </summary>
    /// <param name="cryptoKey">감춘 크립토키</param>
    /// <param name="startPosition">크립토키에 대한 시작 위치</param>
    /// <param name="length">시작 위치 다음부터 크립토키로 사용할 길이</param>
    /// <param name="disposeParameters">매개변수로 온 cryptoKey의 폐기 여부</param>
    public CryptoMaterial(SecureString cryptoKey, int startPosition, int length, bool disposeParameters) {
        // Same two phases as the flagged SecureString overload: dispose the key on rejection, and
        // dispose it again after extraction.
        try {
            #region 매개변수 점검
            if (cryptoKey == null)
                throw new ArgumentNullException("cryptoKey");
            if (startPosition < 0)
                throw new ArgumentException (Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > int.MaxValue - length)
                throw new ArgumentException (Lang.ArgumentException_StartPositionLastIndex);
            if (length != 16 && length != 24)
                throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
            if (startPosition + length > cryptoKey.Length)
                throw new ArgumentOutOfRangeException();
            #endregion
        }
        catch {
            if (disposeParameters) {
                if (cryptoKey != null)
                    cryptoKey.Dispose();
            }
            throw;
        }

        string s = SecureStringToString(cryptoKey);

        try {
            encryptionKey = new SecureString();

            for (int index = 0; index < length; index++)
                encryptionKey.AppendChar(s[startPosition + index]);

            encryptionKey.MakeReadOnly();
            initVector = BytesToSecureString(ConfigBlobThree, false);
        }
        finally {
            ClearString(s);

            // The caller's key is disposed only after its characters have been read into s and s
            // has been passed to ClearString.
            if (disposeParameters)
                cryptoKey.Dispose();
        }
    }
    /// <summary>
    /// For a plain string, disposeParameters means passing cryptoKey to ClearString rather than
    /// disposing it. This happens both on rejection and after the key is built.
    /// </summary>
    public CryptoMaterial(string cryptoKey, int startPosition, int length, bool disposeParameters) {
        #region 매개변수 점검
        try {
            if (string.IsNullOrEmpty(cryptoKey))
                throw new ArgumentNullException("cryptoKey");
            if (startPosition < 0)
                throw new ArgumentException (Lang.ArgumentException_StartPositionLesserZero);
            if (startPosition > int.MaxValue - length)
                throw new ArgumentException (Lang.ArgumentException_StartPositionLastIndex);
            if (length != 16 && length != 24)
                throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
            if (startPosition + length > cryptoKey.Length)
                throw new ArgumentOutOfRangeException();
        }
        catch {
            if (disposeParameters)
                ClearString(cryptoKey);
            throw;
        }
        #endregion

        try {
            encryptionKey = new SecureString();

            for (int index = 0; index < length; index++)
                encryptionKey.AppendChar(cryptoKey[startPosition + index]);

            encryptionKey.MakeReadOnly();
            initVector = BytesToSecureString(ConfigBlobThree, false);
        }
        finally {
            if (disposeParameters)
                ClearString(cryptoKey);
        }
    }
    public CryptoMaterial(SecureString cryptoKey, SecureString cryptoVector) {
        #region 매개변수 점검
        if (cryptoKey == null)
            throw new ArgumentNullException("cryptoKey");
        if (cryptoKey.Length != 16 && cryptoKey.Length != 24)
            throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        if (cryptoVector == null)
            throw new ArgumentNullException("cryptoVector");
        // The vector length is checked independently of the key length, so a 24-character key with
        // an 8-character vector passes.
        if (cryptoVector.Length != 8 && cryptoVector.Length != 16)
            throw new ArgumentException (Lang.ArgumentException_CryptoVectorLength);
        #endregion

        try {
            encryptionKey = cryptoKey.Copy();
            // Both values are copied from the caller, so this overload does not use the built-in
            // vector.
            initVector = cryptoVector.Copy();
        }
        finally {
        }
    }
    public CryptoMaterial(SecureString cryptoKey, SecureString cryptoVector, bool disposeParameters) {
        #region 매개변수 점검
        try {
            if (cryptoKey == null)
                throw new ArgumentNullException("cryptoKey");
            if (cryptoKey.Length != 16 && cryptoKey.Length != 24)
                throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
            if (cryptoVector == null)
                throw new ArgumentNullException("cryptoVector");
            if (cryptoVector.Length != 8 && cryptoVector.Length != 16)
                throw new ArgumentException (Lang.ArgumentException_CryptoVectorLength);
        }
        catch {
            // Either argument may be null when validation fails, so each is checked on its own
            // before disposal.
            if (disposeParameters) {
                if (cryptoKey != null)
                    cryptoKey.Dispose();
                if (cryptoVector != null)
                    cryptoVector.Dispose();
            }
            throw;
        }
        #endregion
        try {
            encryptionKey = cryptoKey.Copy();
            initVector = cryptoVector.Copy();
        }
        finally {
            // Reached only after validation passed, so both arguments are non-null here.
            if (disposeParameters) {
                cryptoKey.Dispose();
                cryptoVector.Dispose();
            }
        }
    }
    /// <summary>
    /// Each field is disposed and then set to null, so a second call finds nulls and skips both.
    /// </summary>
    public void Dispose() {
        if (encryptionKey != null) {
            encryptionKey.Dispose();
            encryptionKey = null;
        }

        if (initVector != null) {
            initVector.Dispose();
            initVector = null;
        }

        GC.Collect();
    }
    /// <summary>
    /// Built lazily on first access: 24 bytes of ConfigBlobOne become characters, the result is
    /// made read-only and cached in CachedSecretOne, and ClearBytes is then applied to the blob.
    /// Later calls return the cached value without reading the blob again.
    /// </summary>
    private static SecureString Key {
        get {
            if (CachedSecretOne == null) {
                CachedSecretOne = new SecureString();

                // Convert.ToChar turns each byte into the char with the same numeric value.
                for (int index = 0; index < 24; index++)
                    CachedSecretOne.AppendChar(Convert.ToChar(ConfigBlobOne[index]));

                CachedSecretOne.MakeReadOnly();

                ClearBytes(ConfigBlobOne);
            }

            return CachedSecretOne;
        }
    }
    /// <summary>
    /// Same lazy pattern as Key, but with 16 bytes of ConfigBlobTwo cached in CachedSecretTwo.
    /// </summary>
    private static SecureString InitVector {
        get {
            if (CachedSecretTwo == null) {
                CachedSecretTwo = new SecureString();

                for (int index = 0; index < 16; index++)
                    CachedSecretTwo.AppendChar(Convert.ToChar(ConfigBlobTwo[index]));

                CachedSecretTwo.MakeReadOnly();

                ClearBytes(ConfigBlobTwo);
            }

            return CachedSecretTwo;
        }
    }
    /// <summary>
    /// Replaces encryptionKey with a copy of cryptoKey after the same length check as the
    /// constructors; initVector keeps its current value.
    /// </summary>
    public void SetKey(SecureString cryptoKey) {
        #region 매개변수 점검
        if (cryptoKey == null)
            throw new ArgumentNullException("cryptoKey");
        if (cryptoKey.Length != 16 && cryptoKey.Length != 24)
            throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        #endregion

        try {
            encryptionKey = cryptoKey.Copy();
        }
        finally {
        }
    }
    /// <summary>
    /// Same dispose-on-rejection and dispose-after-copy handling as the matching constructor.
    /// </summary>
    public void SetKey(SecureString cryptoKey, bool disposeParameter) {
        #region 매개변수 점검
        try {
            if (cryptoKey == null)
                throw new ArgumentNullException("cryptoKey");
            if (cryptoKey.Length != 16 && cryptoKey.Length != 24)
                throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        }
        catch {
            if (disposeParameter) {
                if (cryptoKey != null)
                    cryptoKey.Dispose();
            }
            throw;
        }
        #endregion

        try {
            encryptionKey = cryptoKey.Copy();
        }
        finally {
            if (disposeParameter)
                cryptoKey.Dispose();
        }
    }
    /// <summary>
    /// Extracts length characters from startPosition in the same way as the constructors, leaving
    /// initVector unchanged.
    /// </summary>
    public void SetKey(SecureString cryptoKey, int startPosition, int length) {
        #region 매개변수 점검
        if (cryptoKey == null)
            throw new ArgumentNullException("cryptoKey");
        if (startPosition < 0)
            throw new ArgumentException (Lang.ArgumentException_StartPositionLesserZero);
        if (startPosition > int.MaxValue - length)
            throw new ArgumentException (Lang.ArgumentException_StartPositionLastIndex);
        if (length != 16 && length != 24)
            throw new ArgumentException (Lang.ArgumentException_CryptoKeyLength);
        if (startPosition + length > cryptoKey.Length)
            throw new ArgumentOutOfRangeException();
        #endregion

        // The plain copy is passed to ClearString in finally even if extraction throws.
        string s = SecureStringToString(cryptoKey);

        try {
            encryptionKey = new SecureString();

            for (int index = 0; index < length; index++)
                encryptionKey.AppendChar(s[startPosition + index]);

            encryptionKey.MakeReadOnly();
        }
        finally {
            ClearString(s);
        }
    }
}
