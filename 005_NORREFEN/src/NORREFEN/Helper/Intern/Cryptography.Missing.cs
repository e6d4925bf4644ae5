namespace NORREFEN.Helper.Intern
{
    /// <summary>
    /// The constants and the key material of Cryptography. C (24 bytes) and D (16 bytes) are the
    /// Rijndael key and vector of the default vector; E is that default vector (8 characters, a
    /// TripleDES vector) encrypted with them. The values are this project's own.
    /// </summary>
    internal partial class Cryptography
    {
        /// <summary>
        /// Characters of Base64 that are not safe in a URL, and their web-safe substitutes.
        /// </summary>
        private const string cSlashChar = "/";
        private const string cPlusChar = "+";
        private const string cToCharReplaceChar = "_";
        private const string cFromCharReplaceChar = "-";

        /// <summary>
        /// The separator that BitConverter.ToString puts between the bytes.
        /// </summary>
        private const string cSplitter = "-";

        static Cryptography()
        {
            C = new byte[] { 133, 118, 161, 107, 133, 8, 134, 52, 83, 189, 69, 244, 112, 156, 188, 214, 71, 228, 228, 138, 139, 78, 80, 233 };
            D = new byte[] { 160, 134, 53, 192, 156, 15, 202, 102, 182, 15, 62, 212, 31, 70, 169, 56 };
            E = new byte[] { 164, 64, 83, 28, 38, 136, 7, 160, 163, 189, 15, 180, 94, 193, 72, 75 };
        }
    }
}
