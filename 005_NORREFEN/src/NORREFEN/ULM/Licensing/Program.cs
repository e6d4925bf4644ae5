/*
 * Starts a Windows Forms program: it enables visual styles, validates the license of Program
 * through the provider named in its attribute, sets the UI culture, then runs the requirement
 * work. On Windows NT version 6 or later it calls GetActivePower and SetMaximumPower before that
 * work. It calls SetActivePower in a finally block, so this runs even if the work throws.
 */
namespace NORREFEN.ULM.Licensing
{
    using System;
    using System.Windows.Forms;
	using NORREFEN.ULM.Licensing.Classes;
	using System.Threading;
	using System.Globalization;
    using Strings;
    using System.Runtime.CompilerServices;
	
	[System.ComponentModel.LicenseProvider(typeof(LicenseKeyProvider))]
    static class Program
    {
        [STAThread]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
			
			// Validate throws a LicenseException when no valid license is granted, which stops
			// Main here.
			System.ComponentModel.LicenseManager.Validate(typeof(Program));
            
            CultureInfo myCurrentCulture = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            System.Threading.Thread.CurrentThread.CurrentUICulture = myCurrentCulture;
            // This assignment replaces the culture set just above, so the looked-up culture is the
            // one in effect.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(StringLookup.e3u2EZYMB(47930));
            
            try
            {
                // Windows Vista/7-specific power management
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
                {
                    LicenseManager.GetActivePower();
                    LicenseManager.SetMaximumPower();
                }

                LicenseManager.WorkTheRequirement();
            }
            finally
            {
	            // Windows Vista/7-specific power management
	            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
	            {
	                LicenseManager.SetActivePower();
	            }
            }
        }
    }
}
