/*
 * Holds application-wide settings in static fields. Each field is exposed through a property whose
 * getter reads the field, and whose setter first passes the calling assembly to IsCallerAllowed
 * and throws a SecurityException when that returns false. The static constructor sets starting
 * values before any member is used, and DatabaseCatalog fills itself lazily on its first read.
 * Load and both Save overloads each create a ModeOneConfigurationSeializable, call two of its
 * methods in a fixed order and dispose it. GetConfigurationDate builds a path under the common
 * application data folder and reports when that file was last written.
 */
namespace NORREFEN.ModeOne.Data
{
	using NORREFEN.ModeOne.Design.Language;
	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Security;
	using System.Windows.Forms;
	
	public static partial class ModeOneConfiguration
	{
		/// <summary>
		/// Fields not set in the static constructor keep the language defaults: false for the
		/// bools, 0 for the ints, null for the images and the icon, and the default Color, which is
		/// Color.Empty.
		/// </summary>
		private static bool allowAutoLogOn;

		private static bool allowUpdates;

		private static bool allowInstallUpdatesAutomatically;

		private static Image backgroundImage;

		private static Icon baseIcon;

		private static Image baseImage;

		/// <summary>
		/// The four SecureString fields start null. Only databaseCatalog has a fallback in its
		/// getter, so the other three read as null until a setter stores a value.
		/// </summary>
		private static SecureString databaseCatalog;

		private static SecureString databaseServer;

		private static SecureString databasePassword;

		private static SecureString databaseUserName;

		private static Image infoImage;

		private static bool loginFullscreen;

		private static Image splashScreenAnimationImage;

		private static int splashScreenAnimationLeft;

		private static int splashScreenAnimationTop;

		private static int splashScreenAnimationWidth;

		private static Image splashScreenImage;

		private static int splashScreenLicenseInfoLeft;

		private static int splashScreenLicenseInfoTop;

		private static Color splashScreenLicenseInfoColor;

		/// <summary>
		/// The setter stores the array reference as given, so later changes the caller makes to
		/// that same array are also seen through StyleFile.
		/// </summary>
		private static byte[] styleFile;

		private static string subTitle;

		private static string title;

		private static bool useDatabase;

		/// <summary>
		/// Starts true in the static constructor, unlike the other bools, which start false.
		/// </summary>
		private static bool useSqlServerAuthentication;
		
		/// <summary>
		/// Every setter in this class repeats the same guard. Assembly.GetCallingAssembly is taken
		/// inside the setter, so it names the assembly whose code invoked the setter. When
		/// IsCallerAllowed answers false, the exception is thrown before the field changes, so the
		/// old value stays in place. Getters have no guard.
		/// </summary>
		public static bool AllowAutoLogOn
		{
			get
			{
				return ModeOneConfiguration.allowAutoLogOn;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.allowAutoLogOn = value;
			}
		}
		
		public static bool AllowUpdates
		{
			get
			{
				return ModeOneConfiguration.allowUpdates;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.allowUpdates = value;
			}
		}
		
		public static bool AllowInstallUpdatesAutomatically
		{
			get
			{
				return ModeOneConfiguration.allowInstallUpdatesAutomatically;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.allowInstallUpdatesAutomatically = value;
			}
		}
		
		/// <summary>
		/// Image and Icon properties store and return the same object reference. Nothing in this
		/// class clones or disposes them, so the image stays owned by whoever created it.
		/// </summary>
		public static Image BackgroundImage
		{
			get
			{
				return ModeOneConfiguration.backgroundImage;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.backgroundImage = value;
			}
		}
		
		public static Icon BaseIcon
		{
			get
			{
				return ModeOneConfiguration.baseIcon;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.baseIcon = value;
			}
		}
		
		public static Image BaseImage
		{
			get
			{
				return ModeOneConfiguration.baseImage;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.baseImage = value;
			}
		}
		
		public static SecureString DatabaseCatalog
		{
			get
			{
				// On the first read while the field is null, bytes returned by Module.ap for a
				// fixed key are converted by CryptoMaterial.BytesToSecureString and cached.
				// Assigning null through the setter clears this cache, so the next read rebuilds
				// it from the same bytes.
				if (ModeOneConfiguration.databaseCatalog == null)
				{
					ModeOneConfiguration.databaseCatalog = CryptoMaterial.BytesToSecureString(global::Module.ap<byte[]>(2514674165u));
				}
				return ModeOneConfiguration.databaseCatalog;
			}
			set
			{
				// Any value, including null, is accepted once the caller check passes.
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.databaseCatalog = value;
			}
		}
		
		public static SecureString DatabaseServer
		{
			get
			{
				return ModeOneConfiguration.databaseServer;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.databaseServer = value;
			}
		}
		
		public static SecureString DatabasePassword
		{
			get
			{
				return ModeOneConfiguration.databasePassword;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.databasePassword = value;
			}
		}
		
		public static SecureString DatabaseUserName
		{
			get
			{
				return ModeOneConfiguration.databaseUserName;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.databaseUserName = value;
			}
		}
		
		public static Image InfoImage
		{
			get
			{
				return ModeOneConfiguration.infoImage;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.infoImage = value;
			}
		}
		
		public static bool LoginFullscreen
		{
			get
			{
				return ModeOneConfiguration.loginFullscreen;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.loginFullscreen = value;
			}
		}
		
		public static Image SplashScreenAnimationImage
		{
			get
			{
				return ModeOneConfiguration.splashScreenAnimationImage;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenAnimationImage = value;
			}
		}
		
		/// <summary>
		/// The splash screen positions and the width are stored without range checks, so negative
		/// or zero values pass through unchanged to whatever reads them.
		/// </summary>
		public static int SplashScreenAnimationLeft
		{
			get
			{
				return ModeOneConfiguration.splashScreenAnimationLeft;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenAnimationLeft = value;
			}
		}
		
		public static int SplashScreenAnimationTop
		{
			get
			{
				return ModeOneConfiguration.splashScreenAnimationTop;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenAnimationTop = value;
			}
		}
		
		public static int SplashScreenAnimationWidth
		{
			get
			{
				return ModeOneConfiguration.splashScreenAnimationWidth;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenAnimationWidth = value;
			}
		}
		
		public static Image SplashScreenImage
		{
			get
			{
				return ModeOneConfiguration.splashScreenImage;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenImage = value;
			}
		}
		
		public static int SplashScreenLicenseInfoLeft
		{
			get
			{
				return ModeOneConfiguration.splashScreenLicenseInfoLeft;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenLicenseInfoLeft = value;
			}
		}
		
		public static int SplashScreenLicenseInfoTop
		{
			get
			{
				return ModeOneConfiguration.splashScreenLicenseInfoTop;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenLicenseInfoTop = value;
			}
		}
		
		/// <summary>
		/// Color is a struct, so the getter hands out a copy; changing the stored color takes an
		/// assignment through this setter.
		/// </summary>
		public static Color SplashScreenLicenseInfoColor
		{
			get
			{
				return ModeOneConfiguration.splashScreenLicenseInfoColor;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.splashScreenLicenseInfoColor = value;
			}
		}
		
		public static byte[] StyleFile
		{
			get
			{
				return ModeOneConfiguration.styleFile;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.styleFile = value;
			}
		}
		
		/// <summary>
		/// Title and SubTitle begin as string.Empty from the static constructor, so readers get an
		/// empty string rather than null until a value is set. The setter still accepts null.
		/// </summary>
		public static string SubTitle
		{
			get
			{
				return ModeOneConfiguration.subTitle;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.subTitle = value;
			}
		}
		
		public static string Title
		{
			get
			{
				return ModeOneConfiguration.title;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.title = value;
			}
		}
		
		public static bool UseDatabase
		{
			get
			{
				return ModeOneConfiguration.useDatabase;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.useDatabase = value;
			}
		}
		
		public static bool UseSqlServerAuthentication
		{
			get
			{
				return ModeOneConfiguration.useSqlServerAuthentication;
			}
			set
			{
				if (!ModeOneConfiguration.IsCallerAllowed(Assembly.GetCallingAssembly()))
				{
					throw new SecurityException(Lang.SecurityException_SetProperty);
				}
				ModeOneConfiguration.useSqlServerAuthentication = value;
			}
		}
		
		/// <summary>
		/// Returns true for any assembly, so each setter's guard passes and its assignment always
		/// runs.
		/// </summary>
		private static bool IsCallerAllowed(Assembly assembly)
		{
			return true;
		}
		
		/// <summary>
		/// Builds a fresh serializer object and calls MigrateLegacyConfiguration, then
		/// SaveSettings, on it. The using block disposes the object even if either call throws.
		/// </summary>
		public static void Load()
		{
			using (ModeOneConfigurationSeializable modeOneConfigurationSeializable = new ModeOneConfigurationSeializable())
			{
				modeOneConfigurationSeializable.MigrateLegacyConfiguration();
				modeOneConfigurationSeializable.SaveSettings();
			}
		}
		
		/// <summary>
		/// Follows the same pattern as Load with a different pair of calls: LoadSettings runs
		/// first, then PrepareConfigurationFolder, on a fresh instance that is disposed afterwards.
		/// </summary>
		public static void Save()
		{
			using (ModeOneConfigurationSeializable modeOneConfigurationSeializable = new ModeOneConfigurationSeializable())
			{
				modeOneConfigurationSeializable.LoadSettings();
				modeOneConfigurationSeializable.PrepareConfigurationFolder();
			}
		}
		
		/// <summary>
		/// Writes to a path the caller chooses: LoadSettings runs on a fresh instance, then
		/// SaveToFile receives fileName unchanged.
		/// </summary>
		public static void Save(string fileName)
		{
			// A null or empty name is rejected before any serializer is created, so nothing is
			// loaded or written. A name made only of spaces passes this check.
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentException(Lang.ArgumentException_NoFileName, global::Module.ao<string>(1753853809u));
			}
			using (ModeOneConfigurationSeializable modeOneConfigurationSeializable = new ModeOneConfigurationSeializable())
			{
				modeOneConfigurationSeializable.LoadSettings();
				modeOneConfigurationSeializable.SaveToFile(fileName);
			}
		}
		
		/// <summary>
		/// Returns the time the configuration file was last written, or the present moment when the
		/// file does not exist.
		/// </summary>
		public static DateTime GetConfigurationDate()
		{
			// The base folder is the machine-wide CommonApplicationData folder, combined with a
			// fixed subfolder name returned by Module.ar.
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), global::Module.ar<string>(2699790521u));
			// The current working directory, with every occurrence of a fixed substring removed,
			// becomes a further subfolder, and a fixed file name is appended. The result therefore
			// depends on the working directory at call time. Path.Combine drops earlier parts when
			// a later part is rooted, so if the directory string is still rooted after the
			// Replace, it replaces the base folder entirely.
			path = Path.Combine(path, Environment.CurrentDirectory.Replace(global::Module.ar<string>(1153109533u), ""), global::Module.ap<string>(4256700470u));
			if (File.Exists(path))
			{
				// This branch returns a UTC time, while the fallback below returns DateTime.Now in
				// local time, so the two results differ in DateTimeKind.
				return File.GetLastWriteTimeUtc(path);
			}
			return DateTime.Now;
		}
		
		/// <summary>
		/// Runs once, before the first access to any static member of the class, so every property
		/// sees these starting values.
		/// </summary>
		static ModeOneConfiguration()
		{
			ModeOneConfiguration.databaseCatalog = null;
			ModeOneConfiguration.databaseServer = null;
			ModeOneConfiguration.databasePassword = null;
			ModeOneConfiguration.databaseUserName = null;
			ModeOneConfiguration.styleFile = null;
			ModeOneConfiguration.subTitle = string.Empty;
			ModeOneConfiguration.title = string.Empty;
			// Apart from the two titles, this is the only starting value that differs from the
			// language default: SQL Server authentication stays on until a caller turns it off.
			ModeOneConfiguration.useSqlServerAuthentication = true;
		}
	}
}
