/*
 * Exercises the Cryptography and IO helpers and the project file store through round trips and
 * expected exceptions. Cryptography objects are built either from a string key with two numbers or
 * from two SecureStrings, and the tests encrypt and decrypt strings, byte arrays and files and
 * check hashes and SecureString conversions. The IO test validates path strings and lists files in
 * a temporary tree, and the project test saves plain and signed files and reads their XML back.
 * Sharing the ULM collection keeps these tests from running in parallel with the others in it.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using App.Projects;
using NORREFEN.Helper.Intern;
using Xunit;

namespace NORREFEN.Tests.Licensing
{
    [Collection("ULM")]
    public class HelperTests
    {
        /// <summary>
        /// The key has thirty-two characters, and every Cryptography in this class is built from it
        /// or from parts of it.
        /// </summary>
        private const string Key = "0123456789abcdefGHIJKLMNopqrstuv";

        [Fact]
        public void CryptographyRoundTripsStringsBytesFilesAndSecureStrings()
        {
            using (var tripleDes = new Cryptography(Key, 2, 24))
            {
                // Code page 1252 covers the umlauts and ß of the sample. With both flags true, the
                // expected cipher text contains neither '/' nor '+'.
                string cipher = tripleDes.TripleDESEncryptString("Grüße/+? 42", 1252, true, true);
                Assert.DoesNotContain("/", cipher);
                Assert.DoesNotContain("+", cipher);
                Assert.Equal("Grüße/+? 42", tripleDes.TripleDESDecryptString(cipher, 1252, true, true));
                byte[] bytes = { 0, 1, 2, 250, 251 };
                Assert.Equal(bytes, tripleDes.TripleDESDecryptByteArray(tripleDes.TripleDESEncryptByteArray(bytes)));

                string plain = Path.GetTempFileName(), encrypted = plain + ".enc", decrypted = plain + ".dec";
                File.WriteAllText(plain, "licence file content");
                tripleDes.TripleDESEncryptFile(plain, encrypted);
                Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(encrypted));
                tripleDes.TripleDESDecryptFile(encrypted, decrypted);
                Assert.Equal("licence file content", File.ReadAllText(decrypted));
                Assert.Equal(Cryptography.ComputeMD5HashForByteArray(File.ReadAllBytes(plain)), Cryptography.ComputeMD5HashForFile(decrypted));
                // A fixed digest of the five ASCII bytes of "hello", written as 32 upper-case hex
                // digits, pins the output format of the hash helper.
                Assert.Equal("5D41402ABC4B2A76B9719D911017C592", Cryptography.ComputeMD5HashForByteArray(Encoding.ASCII.GetBytes("hello")));

                // Another key does not decrypt it.
                string wrong;
                // This uses the same key string, with 3 instead of 2 as the second argument. A
                // wrong key may either throw CryptographicException or return other text, so both
                // outcomes end in the NotEqual check.
                using (var other = new Cryptography(Key, 3, 24))
                    try { wrong = other.TripleDESDecryptString(cipher, 1252, true, true); }
                    catch (CryptographicException) { wrong = null; }
                Assert.NotEqual("Grüße/+? 42", wrong);
            }

            using (var rijndael = new Cryptography(Cryptography.GetSecureStringFromString(Key.Substring(0, 24)), Cryptography.GetSecureStringFromString(Key.Substring(8, 16))))
            {
                string cipher = rijndael.RijndaelEncryptString(Cryptography.GetSecureStringFromString("secret"), 1252, true, false);
                Assert.Equal("secret", rijndael.RijndaelDecryptString(cipher, 1252, true, false));
            }

            var secure = Cryptography.GetSecureStringFromString("p@ss");
            Assert.Equal("p@ss", Cryptography.GetStringFromSecureString(secure));
            Assert.Equal(Encoding.ASCII.GetBytes("p@ss"), Cryptography.GetByteArrayFromSecureString(secure));
            // The third argument of Equals turns on case-insensitive comparison, so "p@ss" matches
            // "P@SS" only when it is true.
            Assert.True(Cryptography.Equals(secure, Cryptography.GetSecureStringFromString("P@SS"), true));
            Assert.False(Cryptography.Equals(secure, Cryptography.GetSecureStringFromString("P@SS"), false));
        }

        [Fact]
        public void CryptographyRoundTripsCiphertextAsTextInAMultibyteCodePage()
        {
            const string text = "Lizenzschlüssel für Gerät 42, gültig bis Ende März";
            using (var tripleDes = new Cryptography(Key, 2, 24))
                Assert.Equal(text, tripleDes.TripleDESDecryptString(tripleDes.TripleDESEncryptString(text, 65001, false, false), 65001, false, false));
            using (var rijndael = new Cryptography(Cryptography.GetSecureStringFromString(Key.Substring(0, 24)), Cryptography.GetSecureStringFromString(Key.Substring(8, 16))))
                Assert.Equal(text, rijndael.RijndaelDecryptString(rijndael.RijndaelEncryptString(Cryptography.GetSecureStringFromString(text), 65001, false, false), 65001, false, false));
        }

        [Fact]
        public void CryptographyRejectsBadKeysAndInput()
        {
            // With a 32-character key, a length of 20 and a negative second argument are rejected
            // as ArgumentException. The pair 10 and 24 adds up to 34, which goes past the key, and
            // is expected to throw ArgumentOutOfRangeException instead.
            Assert.Throws<ArgumentException>(() => new Cryptography(Key, 0, 20));
            Assert.Throws<ArgumentException>(() => new Cryptography(Key, -1, 24));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Cryptography(Key, 10, 24));
            Assert.Throws<ArgumentNullException>(() => new Cryptography((string)null, 0, 24));
            Assert.Throws<ArgumentException>(() => new Cryptography(Cryptography.GetSecureStringFromString(Key.Substring(0, 24)), Cryptography.GetSecureStringFromString("short")));
            using (var cryptography = new Cryptography(Key, 0, 24))
            {
                // An empty plain text counts as missing and gives ArgumentNullException. A code
                // page of 70000 is out of range.
                Assert.Throws<ArgumentNullException>(() => cryptography.TripleDESEncryptString("", 1252, true, true));
                Assert.Throws<ArgumentOutOfRangeException>(() => cryptography.TripleDESEncryptString("x", 70000, true, true));
                Assert.Throws<ArgumentNullException>(() => cryptography.TripleDESDecryptByteArray(new byte[0]));
                // Eight zero bytes are enough to reach the decryption itself. ThrowsAny accepts
                // whichever CryptographicException subtype that step raises.
                Assert.ThrowsAny<CryptographicException>(() => cryptography.TripleDESDecryptByteArray(new byte[8]));
                // The default vector has TripleDES length: Rijndael needs a vector of its own.
                Assert.ThrowsAny<CryptographicException>(() => cryptography.RijndaelEncryptString("x", 1252, true, false));
            }
            Assert.Throws<FileNotFoundException>(() => Cryptography.ComputeMD5HashForFile("/no/such/file"));
        }

        [Fact]
        public void IoChecksPathsAndListsFiles()
        {
            string file = "licence.lic";
            Assert.True(IO.IsValidFileString(ref file));
            foreach (string bad in new[] { "", "::", "\\\\server\\share", "a\0b" })
            {
                // A foreach variable cannot be passed by ref, so each case is copied into value
                // first.
                string value = bad;
                Assert.False(IO.IsValidFileString(ref value), bad);
            }
            // The rejected cases are an empty string, bare separators, a drive letter alone,
            // drive-relative and relative paths, and a UNC share.
            foreach (string bad in new[] { "", "\\\\", "C:", "relative\\path", "C:relative", "\\\\server\\share" })
            {
                string value = bad;
                Assert.False(IO.IsValidPathString(ref value), bad);
            }
            string unknownVolume = "?:\\data";
            Assert.False(IO.IsValidPathString(ref unknownVolume));
            string volume = Environment.GetLogicalDrives()[0].Substring(0, 1);
            Assert.True(IO.IsVolumeKnown(ref volume));

            string root = Path.Combine(Path.GetTempPath(), "ulm-io-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "b");
            // Without recursion only a.txt is found; with recursion, sub's b.txt joins it. The
            // names are sorted because the listing order is not part of the contract.
            Assert.Single(IO.GetFileList(root, false));
            Assert.Equal(new[] { "a.txt", "b.txt" }, IO.GetFileList(root, true).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Throws<DirectoryNotFoundException>(() => IO.GetFileList(Path.Combine(root, "missing"), true));
            Assert.Throws<ArgumentNullException>(() => IO.GetFileList("", true));
        }

        /// <summary>
        /// Title carries surrounding spaces so the save test can observe the trimming, and
        /// FilePaths holds two absolute paths joined by '|'.
        /// </summary>
        private static ProjectFileStore.Project NewProject()
        {
            return new ProjectFileStore.Project
            {
                Title = " Demo ", RootPath = "C:\\P\\root", OutputPath = "C:\\P\\out\\x.exe", FilePaths = "C:\\P\\a.c|C:\\P\\b.c"
            };
        }

        [Fact]
        public void ProjectSavesPlainSignedAndRelative()
        {
            string path = Path.GetTempFileName();
            var project = NewProject();
            project.SaveToFile(path);
            var plain = new XmlDocument();
            plain.Load(path);
            Assert.Equal("C:\\P\\out\\x.exe", plain.DocumentElement.GetAttribute("OutputPath"));
            Assert.Equal("C:\\P\\a.c|C:\\P\\b.c", plain.DocumentElement.GetAttribute("FilePaths"));

            // A project with a cipher is saved as its XML and the signature of exactly those bytes.
            byte[] key = Encoding.ASCII.GetBytes("project key");
            project.Cipher = new ProjectFileStore.ProjectCipher(key);
            project.SaveToFile(path);
            var signed = new XmlDocument();
            signed.Load(path);
            // The signed form wraps the data in the root's first child. Its first attribute is the
            // XML payload in Base64, and its second is the Base64 HMAC-SHA256 of exactly those
            // payload bytes under the cipher key.
            var wrapper = (XmlElement)signed.DocumentElement.FirstChild;
            byte[] payload = System.Convert.FromBase64String(wrapper.Attributes[0].Value);
            Assert.Equal(project.ToXmlBytes(), payload);
            using (var hmac = new HMACSHA256(key))
                Assert.Equal(hmac.ComputeHash(payload), System.Convert.FromBase64String(wrapper.Attributes[1].Value));

            // Saving relative to a file leaves the project's own values as they were (the title trimmed).
            project.Cipher = null;
            // After this call the in-memory OutputPath still holds the absolute path, and only
            // Title has lost its spaces.
            project.SaveRelativeTo(path, false);
            Assert.Equal("Demo", project.Title);
            Assert.Equal("C:\\P\\out\\x.exe", project.OutputPath);
            project.SaveRawFile(path);
            Assert.StartsWith("<Project ", File.ReadAllText(path));

            string basePath = Path.Combine(Path.GetTempPath(), "x.prj");
            // A relative file path is joined to the base path's directory with a backslash, while
            // "<Internal>" is passed through untouched.
            Assert.Equal(Path.GetDirectoryName(basePath) + "\\sub\\x.c", project.MakeAbsolutePath(basePath, "sub\\x.c"));
            Assert.Equal("<Internal>", project.MakeAbsolutePath("C:\\P\\x.prj", "<Internal>"));
        }
    }
}
