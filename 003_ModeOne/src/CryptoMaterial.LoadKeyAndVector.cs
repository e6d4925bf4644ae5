/*
 * Copies a slice of key or initialization-vector characters from a plain string or a SecureString
 * into the encryptionKey or initVector field, each a fresh SecureString. Every method checks its
 * arguments first, then appends one character at a time from startPosition and seals the result
 * with MakeReadOnly. The exceptions are LoadVector and LoadVectorOwned, which copy the whole
 * vector instead. Methods ending in Owned take over the caller's argument when disposeParameters
 * is true. They dispose it, or pass it to ClearStringBuffer, on both the failure and the success
 * path. SecureString sources are first turned into a plain string by SecureStringToString, and
 * that string is passed to ClearStringBuffer once copying ends.
 */
using System;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using NORREFEN.ModeOne.Design.Language;

/// <summary>
/// Cette classe permet de créer une instance d'objet permettant de récupérée les paramètres
/// nécessaires à la cryptographie symétrique.
/// Il s'agit de la clé symétrique et du vecteur d'initialisaiton.
/// </summary>
internal partial class CryptoMaterial : IDisposable
{
    #region Méthode(s)

    #region Publique(s)

    #region Void

    #region GetCurrentCryptoKey

    /// <summary>
    /// Récupère la clé symétrique courante.
    /// </summary>
    public void LoadKeyFromString(string cryptoKey, int startPosition, int length)
    {
        // An empty string also raises ArgumentNullException, not ArgumentException, so callers see
        // the same exception type for null and "".
        if (string.IsNullOrEmpty(cryptoKey))
            throw new ArgumentNullException(nameof(cryptoKey));

        if ((startPosition < 0) == true)
            throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);

        // Rejects start positions that would make startPosition + length overflow, so the range
        // test below cannot wrap negative and pass. For example, startPosition = int.MaxValue - 10
        // with length 16 stops here.
        if ((startPosition > int.MaxValue - length) == true)
            throw new ArgumentOutOfRangeException();

        // Only key lengths of 16 or 24 characters are accepted. Because this test runs before the
        // range test, a length of 20 reports the key-length message even when the range would also
        // fail.
        if (length != 16 &&
            length != 24)
            throw new ArgumentException(Lang.ArgumentException_CryptoKeyLength);

        // For a 32-character key, startPosition 8 with length 24 gives 32, which passes and copies
        // indices 8 to 31. startPosition 9 gives 33 and is rejected.
        if ((startPosition + length > cryptoKey.Length) == true)
            throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);

        // Each call replaces the field with a new instance built from this slice.
        encryptionKey = new SecureString();

        for (int index = 0; index < length; index++)
        {
            encryptionKey.AppendChar(cryptoKey[startPosition + index]);
        }

        // After MakeReadOnly the key can no longer be appended to or changed, so it can only be
        // replaced by another load.
        encryptionKey.MakeReadOnly();
    }

    /// <summary>
    /// Récupère la clé symétrique courante.
    /// </summary>
    public void LoadKeyFromSecureOwned(SecureString cryptoKey, int startPosition,
                                       int length, bool disposeParameters)
    {
        // Validation sits inside try so that the catch below can release an owned argument before
        // the exception reaches the caller.
        try
        {
            if (cryptoKey == null)
                throw new ArgumentNullException(nameof(cryptoKey));

            if ((startPosition < 0) == true)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);

            if ((startPosition > int.MaxValue - length) == true)
                throw new ArgumentOutOfRangeException();

            if (length != 16 &&
                length != 24)
                throw new ArgumentException(Lang.ArgumentException_CryptoKeyLength);

            if ((startPosition + length > cryptoKey.Length) == true)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);
        }
        catch
        {
            //Liste des objet à libérer.
            if (disposeParameters == true &&
                cryptoKey != null)
                cryptoKey.Dispose();

            // The bare throw keeps the original exception type and stack after disposal.
            throw;
        }

        // The SecureString is read into a managed string here, because individual characters
        // cannot be indexed on a SecureString.
        string cryptoKeyString = SecureStringToString(cryptoKey);

        // The finally block runs even if appending throws. The plain copy always reaches
        // ClearStringBuffer, and an owned argument is disposed.
        try
        {
            //Exportation de la clé symétrique secrete vers un SecureString.
            encryptionKey = new SecureString();

            for (int index = 0; index < length; index++)
            {
                encryptionKey.AppendChar(cryptoKeyString[startPosition + index]);
            }

            encryptionKey.MakeReadOnly();
        }
        finally
        {
            // This runs before the disposal below, so the temporary string is handled even if
            // disposing throws.
            ClearStringBuffer(cryptoKeyString);

            //Liste des objet à libérer.
            if (disposeParameters == true)
                cryptoKey.Dispose();
        }
    }

    /// <summary>
    /// Récupère la clé symétrique courante.
    /// </summary>
    public void LoadKeyFromStringOwned(string cryptoKey, int startPosition,
                                       int length, bool disposeParameters)
    {
        // Works like LoadKeyFromString, but when disposeParameters is true the caller's own string
        // is passed to ClearStringBuffer on both failure and success.
        try
        {
            if (string.IsNullOrEmpty(cryptoKey))
                throw new ArgumentNullException(nameof(cryptoKey));

            if ((startPosition < 0) == true)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);

            if ((startPosition > int.MaxValue - length) == true)
                throw new ArgumentOutOfRangeException();

            if (length != 16 &&
                length != 24)
                throw new ArgumentException(Lang.ArgumentException_CryptoKeyLength);

            if ((startPosition + length > cryptoKey.Length) == true)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);
        }
        catch
        {
            //Liste des objet à libérer.
            if (disposeParameters == true)
                ClearStringBuffer(cryptoKey);

            // The string is handed to ClearStringBuffer before rethrowing, so the caller must not
            // reuse it when disposeParameters is true.
            throw;
        }

        // No intermediate copy is needed because a string can be indexed directly.
        try
        {
            encryptionKey = new SecureString();

            for (int index = 0; index < length; index++)
            {
                encryptionKey.AppendChar(cryptoKey[startPosition + index]);
            }

            encryptionKey.MakeReadOnly();
        }
        finally
        {
            //Liste des objet à libérer.
            if (disposeParameters == true)
                ClearStringBuffer(cryptoKey);
        }
    }

    /// <summary>
    /// Récupère le vecteur d'initialisation courant.
    /// </summary>
    public void LoadVector(SecureString cryptoVector)
    {
        // Unlike the range methods, the whole vector is taken, so its full length must already be
        // 8 or 16.
        if (cryptoVector == null)
            throw new ArgumentNullException(nameof(cryptoVector));

        // This path reports ArgumentException_CryptoKeyLength, whereas the range methods use
        // ArgumentException_CryptoVectorLength.
        if (cryptoVector.Length != 8 &&
            cryptoVector.Length != 16)
            throw new ArgumentException(Lang.ArgumentException_CryptoKeyLength);

        try
        {
            // Copy gives this object its own instance, independent of the caller's. MakeReadOnly
            // is not called here, unlike the range methods.
            initVector = cryptoVector.Copy();
        }
        finally
        { }
    }

    /// <summary>
    /// Récupère le vecteur d'initialisation courant.
    /// </summary>
    public void LoadVectorOwned(SecureString cryptoVector,
                                bool disposeParameter)
    {
        // This mirrors LoadVector, but it disposes the caller's vector on failure and after
        // copying when disposeParameter is true.
        try
        {
            if ((cryptoVector == null) == true)
                throw new ArgumentNullException(nameof(cryptoVector));

            if (cryptoVector.Length != 8 &&
                cryptoVector.Length != 16)
                throw new ArgumentException(Lang.ArgumentException_CryptoKeyLength);
        }
        catch
        {
            //Liste des objet à libérer.
            if (disposeParameter == true &&
                cryptoVector != null)
                cryptoVector.Dispose();

            // The exception is rethrown unchanged after the optional disposal.
            throw;
        }

        try
        {
            // The copy is taken before the finally block disposes the source, so initVector stays
            // usable.
            initVector = cryptoVector.Copy();
        }
        finally
        {
            //Liste des objet à libérer.
            if (disposeParameter == true)
                cryptoVector.Dispose();
        }
    }

    /// <summary>
    /// Récupère le vecteur d'initialisation courant.
    /// </summary>
    public void LoadVectorRange(SecureString cryptoVector, int startPosition,
                                int length)
    {
        // Vector lengths are 8 or 16, which differs from the 16 or 24 allowed for keys.
        if ((cryptoVector == null) == true)
            throw new ArgumentNullException(nameof(cryptoVector));

        if ((startPosition < 0) == true)
            throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);

        // This is the same overflow guard as for keys. It must come before the sum in the range
        // check below.
        if ((startPosition > int.MaxValue - length) == true)
            throw new ArgumentOutOfRangeException();

        if (length != 8 &&
            length != 16)
            throw new ArgumentException(Lang.ArgumentException_CryptoVectorLength);

        // For example, a 24-character vector with startPosition 8 and length 16 reaches 24 and
        // passes, copying indices 8 to 23.
        if ((startPosition + length > cryptoVector.Length))
            throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);

        // This plain string exists only for indexing and is passed to ClearStringBuffer in the
        // finally block.
        string cryptoVectorString = SecureStringToString(cryptoVector);

        try
        {
            // The field is rebuilt here from the selected characters only, not from the whole
            // source.
            initVector = new SecureString();

            for (int index = 0; index < length; index++)
            {
                initVector.AppendChar(cryptoVectorString[startPosition + index]);
            }

            // The vector is sealed so it cannot be changed after loading.
            initVector.MakeReadOnly();
        }
        finally
        {
            // This runs even if building the vector fails partway.
            ClearStringBuffer(cryptoVectorString);
        }
    }

    /// <summary>
    /// Récupère le vecteur d'initialisation courant.
    /// </summary>
    public void LoadVectorRangeFromString(string cryptoVector, int startPosition,
                                          int length)
    {
        // Unlike the Owned variants, the caller's string is left untouched here.
        if (string.IsNullOrEmpty(cryptoVector))
            throw new ArgumentNullException(nameof(cryptoVector));

        if ((startPosition < 0) == true)
            throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);

        if ((startPosition > int.MaxValue - length) == true)
            throw new ArgumentOutOfRangeException();

        if (length != 8 &&
            length != 16)
            throw new ArgumentException(Lang.ArgumentException_CryptoVectorLength);

        // A start plus length beyond the string's end is rejected before any character is read.
        if ((startPosition + length > cryptoVector.Length))
            throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);

        // No temporary buffer is involved, since the source is already a plain string.
        initVector = new SecureString();

        for (int index = 0; index < length; index++)
        {
            initVector.AppendChar(cryptoVector[startPosition + index]);
        }

        // The sealed vector matches what LoadVectorRange produces.
        initVector.MakeReadOnly();
    }

    /// <summary>
    /// Récupère le vecteur d'initialisation courant.
    /// </summary>
    public void LoadVectorRangeOwned(SecureString cryptoVector, int startPosition,
                                     int length, bool disposeParameters)
    {
        // This combines LoadVectorRange with ownership transfer of the source SecureString.
        try
        {
            if (cryptoVector == null)
                throw new ArgumentNullException(nameof(cryptoVector));

            if ((startPosition < 0) == true)
                throw new ArgumentException(Lang.ArgumentException_StartPositionLesserZero);

            if ((startPosition > int.MaxValue - length) == true)
                throw new ArgumentOutOfRangeException();

            if (length != 8 &&
                length != 16)
                throw new ArgumentException(Lang.ArgumentException_CryptoVectorLength);

            if ((startPosition + length > cryptoVector.Length))
                throw new ArgumentException(Lang.ArgumentException_StartPositionLastIndex);
        }
        catch
        {
            //Liste des objets à libérer.
            if (disposeParameters == true &&
                cryptoVector != null)
                cryptoVector.Dispose();

            // The catch disposes only a non-null vector, since null is itself one of the rejected
            // inputs.
            throw;
        }

        // The conversion happens only after validation succeeds, so a rejected call never creates
        // the plain copy.
        string cryptoVectorString = SecureStringToString(cryptoVector);

        try
        {
            initVector = new SecureString();

            // This copies the characters from startPosition up to startPosition + length - 1.
            for (int index = 0; index < length; index++)
            {
                initVector.AppendChar(cryptoVectorString[startPosition + index]);
            }

            initVector.MakeReadOnly();
        }
        finally
        {
            // The temporary string is handled first, and then the owned source is disposed when
            // disposeParameters is true.
            ClearStringBuffer(cryptoVectorString);

            //Liste des objets à libérer.
            if (disposeParameters == true)
                cryptoVector.Dispose();
        }
    }

    #endregion GetCurrentCryptoKey

    #endregion Void
    #endregion Publique(s)

    #endregion Méthode(s)
}
