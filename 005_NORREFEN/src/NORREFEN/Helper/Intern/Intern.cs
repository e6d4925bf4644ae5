namespace NORREFEN.Helper.Intern
{
    /// <summary>
    /// Parameter names that the helpers of this namespace hand to ArgumentNullException and
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static class Intern
    {
        internal const string cByteArrayNull = "value";
        internal const string cCodePage = "codePage";
        internal const string cDataNull = "value";
        internal const string cDestinationFileNull = "destinationFile";
        internal const string cFilePathNull = "filePath";
        internal const string cSecureStringCryptoKeyNull = "cryptoKey";
        internal const string cSecureStringCryptoVectorNull = "cryptoVector";
        internal const string cSecureStringNull = "value";
        internal const string cSourceFileNull = "sourceFile";
    }
}
