using System;
using NORREFENWrapperHelper.Wrapper;

namespace NORREFEN.Examples
{
    /// <summary>license-wrapper: asks the licence wrapper, which refuses while its native helper DLL is absent.</summary>
    public static class LicenseWrapperExample
    {
        public static int Run(string[] args)
        {
            var wrapper = new NORREFENLicenseWrapper((ulong)DateTime.Now.Ticks);
            bool licensed = wrapper.CheckLicenseStatus(AppDomain.CurrentDomain.BaseDirectory, "NORREFEN.Examples.exe", "", Guid.Empty.ToString("B"), false, true, "");
            Console.WriteLine("licensed: " + licensed);
            Console.WriteLine("licence parameters: " + (wrapper.GetLicenseParams ?? "(none)"));
            return licensed ? 0 : 1;
        }
    }
}
