using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NORREFEN.ULM.LicenseService;
using NORREFEN.ULM.Licensing.Classes;
using NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile;
using NORREFEN.ULM.Licensing.Properties;

namespace NORREFEN.Examples
{
    /// <summary>
    /// ulm-assistant: opens the licence manager's get-licence assistant behind its start check, with the licence web
    /// service stand-in on a free local port. Choose "licence number", enter any GUID and activate: the service refuses.
    /// </summary>
    public static class UlmAssistantExample
    {
        public static int Run(string[] args)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var service = new LicenseServiceStandIn(port))
            {
                Settings.Default["NORREFEN_ULM_License_WebReference_Service"] = service.Url;
                LicenseManager.SetValue(LicenseManager.CheckConnectionWithoutProxy, LicenseManager.True);
                LicenseManager.LicenseFilePath = Path.Combine(Path.GetTempPath(), "ulm-example.lic");
                using (var assistent = new Assistent())
                {
                    Console.WriteLine("assistant: " + assistent.ShowDialog() + ", licence state: " + LicenseManager.CurrentState);
                }
            }
            return LicenseManager.IsAccepted(LicenseManager.CurrentState) ? 0 : 1;
        }
    }
}
