using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.Helper.Intern;
using NORREFEN.ULM.LicenseService;
using NORREFEN.ULM.Licensing.Classes;
using NORREFEN.ULM.Licensing.Properties;
using Xunit;

namespace NORREFEN.Tests.Licensing
{
    // The licence manager keeps static state (values, licence file, current licence): its tests run one at a time.
    [CollectionDefinition("ULM", DisableParallelization = true)]
    public class UlmCollection { }

    internal static class Ulm
    {
        // A licence file in the program's format (test data, behind the start check): never one that passes it.
        public static string LicenseData(string values)
        {
            using (var cryptography = new Cryptography(LicenseManager.GetSecureValue(LicenseManager.AppKeyPublic), 0, 24))
                return cryptography.TripleDESEncryptString(values, 1252, true, false);
        }

        public static string NewLicenseFile(string values)
        {
            string path = Path.Combine(Path.GetTempPath(), "ulm-" + Guid.NewGuid().ToString("N") + ".lic");
            if (values != null)
                File.WriteAllText(path, LicenseData(values), Encoding.GetEncoding(1252));
            LicenseManager.LicenseFilePath = path;
            return path;
        }

        // Starts the licence web service stand-in on a free local port and points the program's setting at it.
        public static LicenseServiceStandIn StartService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var service = new LicenseServiceStandIn(port);
            Settings.Default["NORREFEN_ULM_License_WebReference_Service"] = service.Url;
            LicenseManager.SetValue(LicenseManager.CheckConnectionWithoutProxy, LicenseManager.True);
            return service;
        }

        public static bool Pump(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
