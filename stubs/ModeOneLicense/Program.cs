// Stand-in for the ModeOne licence helper program, a licence server that is not available here.
// The main window (Main.ValidateLicense) starts it beside the program with its request and reads
// the answer from its output. This stand-in refuses every request: it reads the session from the
// arguments and answers, encrypted for that session, with the refusal marker, a value no licence
// matches and the notice the main window shows ("licence expired").
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ModeOneLicense
{
	internal static class Program
	{
		// The values the main window shares with its licence helper (Main.Fields.cs): key
		// material, the session prefix and the refusal marker; the argument separators before and
		// after the session are the main window's hidden strings (stand-ins, Module.cs).
		private const string RequestKey = "m1Q8vT4zR7kW2yH5nC9pL3xF6bJ0dS";
		private const string Vector = "r4N7q2Ws";
		private const string SessionPrefix = "SESSION=";
		private const string SessionStart = "at3287231192";
		private const string SessionEnd = "at2773830934";
		private const string Refused = "LICENSE_REFUSED";
		private const string Notice = "No licence is available for this program (licence helper stand-in).";

		private static readonly Encoding Text = Encoding.GetEncoding(1252);

		private static int Main(string[] args)
		{
			string request = string.Join(" ", args);
			int start = request.IndexOf(SessionStart, StringComparison.Ordinal);
			int end = start < 0 ? -1 : request.IndexOf(SessionEnd, start + SessionStart.Length, StringComparison.Ordinal);
			if (end < 0)
				return 1;
			start += SessionStart.Length;
			string session = Decrypt(request.Substring(start, end - start), RequestKey.Substring(0, 24));
			if (!session.StartsWith(SessionPrefix, StringComparison.Ordinal))
				return 1;
			session = session.Substring(SessionPrefix.Length);
			Console.Write(Encrypt(Refused + "\r\n" + "NONE" + "\r\n" + Notice, session.Substring(0, 24)));
			return 0;
		}

		private static TripleDES Cipher(string key)
		{
			TripleDES cipher = TripleDES.Create();
			cipher.Key = Text.GetBytes(key);
			cipher.IV = Text.GetBytes(Vector);
			return cipher;
		}

		private static string Decrypt(string base64, string key)
		{
			byte[] data = Convert.FromBase64String(base64);
			using (TripleDES cipher = Cipher(key))
				return Text.GetString(cipher.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}

		private static string Encrypt(string text, string key)
		{
			byte[] data = Text.GetBytes(text);
			using (TripleDES cipher = Cipher(key))
				return Convert.ToBase64String(cipher.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}
}
