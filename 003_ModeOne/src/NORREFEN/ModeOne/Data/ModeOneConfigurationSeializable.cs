#region Using Directives

using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

#endregion

namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// Represents an instance of a serializable configuration file.
    /// <seealso cref="System.IDisposable"/>
    /// </summary>
    [Serializable]
    internal class ModeOneConfigurationSeializable : IDisposable
    {
        #region Fields

            /// <summary>
            /// Gets or sets the name of the configuration file.
            /// </summary>
            private const string ConfigurationFile = "NORREFEN.ModeOne.Config";

            /// <summary>
            /// Indicates whether auto logon is allowed or not.
            /// </summary>
            private bool AllowAutoLogOn;

            /// <summary>
            /// Indicates whether installation of updates should happen automatic or should the user be queried if he wants to install the updates.
            /// </summary>
            private bool AllowInstallUpdatesAutomatically;

            /// <summary>
            /// Indicates whether this product can be updated or not.
            /// </summary>
            private bool AllowUpdates;

            /// <summary>
            /// Defines the background image of all forms.
            /// </summary>
            private Image BackgroundImage;

            /// <summary>
            /// Defines the icon to display in the upper left corner.
            /// </summary>
            private Icon BaseIcon;

            /// <summary>
            /// Defines the image to display on the lower left corner.
            /// </summary>
            private Image BaseImage;

            /// <summary>
            /// Indicates whether the object has been disposed.
            /// </summary>
            private bool Disposed;

            /// <summary>
            /// Defines the information image.
            /// </summary>
            private Image InfoImage;

            /// <summary>
            /// Determines whether the login screen should be fullscreen or not.
            /// </summary>
            private bool LoginFullscreen;

            /// <summary>
            /// Identifies the animation on the splash screen.
            /// </summary>
            private Image SplashScreenAnimationImage;

            /// <summary>
            /// Identifies the left position of the animation. Default is 0.
            /// </summary>
            private int SplashScreenAnimationLeft;

            /// <summary>
            /// Identifies the top position of the animation. Default is 0.
            /// </summary>
            private int SplashScreenAnimationTop;

            /// <summary>
            /// Identifies the width of the splash screen animation.
            /// </summary>
            private int SplashScreenAnimationWidth;

            /// <summary>
            /// Specifies the splash screen image.
            /// </summary>
            private Image SplashScreenImage;

            /// <summary>
            /// Gets or sets the position of the version label.
            /// </summary>
            private int SplashScreenLicenseInfoLeft;

            /// <summary>
            /// Gets or sets the position of the version label.
            /// </summary>
            private int SplashScreenLicenseInfoTop;

            /// <summary>
            /// Identifies the color for the version info of the splash screen.
            /// </summary>
            private Color SplashScreenLicenseInfoColor;

            /// <summary>
            /// Identifies the style file.
            /// </summary>
            private byte[] StyleFile;

            /// <summary>
            /// Specifies whether a database should be used or not.
            /// </summary>
            private bool UseDatabase;

            /// <summary>
            /// The data of the first security string table.
            /// </summary>
            private static Byte[] FirstSecurityTableData = new Byte[] { 0xD3, 0xE4, 0xDE, 0xE1, 0x38, 0x15, 0xC6, 0xDF, 0x2F, 0x58, 0x8D, 0x42, 0x28, 0x13, 0x4C, 0xB1, 0x8F, 0x94, 0xA0, 0x30, 0x00, 0x0E, 0x84, 0x25, 0xB3, 0xA2, 0x10, 0x72, 0x0E, 0xA6, 0x27, 0x1C };

            /// <summary>
            /// The data of the second security string table.
            /// </summary>
            private static Byte[] SecondSecurityTableData = new Byte[] { 0xA2, 0x1F, 0x52, 0xEA, 0xD3, 0xEE, 0x20, 0x6A, 0xAA, 0x1A, 0xC7, 0xC5, 0xBC, 0x5B, 0x18, 0xE0 };

        #endregion

        #region Destructors and Finalizers

            /// <summary>
            /// Finalizes the object.
            /// </summary>
            ~ModeOneConfigurationSeializable()
            {
                // Dispose all resources.
                this.Dispose(false);
            }

        #endregion

        #region Methods

            #region Dispose()

                /// <summary>
                /// Cleanup the unmanaged resources.
                /// </summary>
                public void Dispose()
                {
                    // Dispose all resources.
                    this.Dispose(true);

                    // Call garbage collector to suppress this object from finalizing.
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Cleanup the managed and unmanaged resources.
                /// </summary>
                /// <param name="disposing">
                /// True if called by <c>Dispose(void)</c>; false if called by the finalizer.
                /// </param>
                private void Dispose(Boolean disposing)
                {
                    // Dispose managed resources only if the call was forced and the object has not already been disposed.
                    if ((disposing) && (!this.Disposed))
                    { }

                    // Flag object as disposed.
                    this.Disposed = true;
                }

            #endregion

            #region LoadSettings()

                /// <summary>
                /// Copies all values from the current application.
                /// </summary>
                internal void LoadSettings()
                {
                    // General.
                    this.AllowAutoLogOn                     = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowAutoLogOn;
                    this.AllowUpdates                       = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowUpdates;
                    this.AllowInstallUpdatesAutomatically   = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowInstallUpdatesAutomatically;
                    this.BackgroundImage                    = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.BackgroundImage;
                    this.BaseIcon                           = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.BaseIcon;
                    this.BaseImage                          = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.BaseImage;
                    this.InfoImage                          = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.InfoImage;
                    this.LoginFullscreen                    = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.LoginFullscreen;
                    this.SplashScreenAnimationImage         = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationImage;
                    this.SplashScreenAnimationLeft          = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationLeft;
                    this.SplashScreenAnimationTop           = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationTop;
                    this.SplashScreenAnimationWidth         = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationWidth;
                    this.SplashScreenImage                  = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenImage;
                    this.SplashScreenLicenseInfoLeft        = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenLicenseInfoLeft;
                    this.SplashScreenLicenseInfoTop         = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenLicenseInfoTop;
                    this.SplashScreenLicenseInfoColor       = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenLicenseInfoColor;
                    this.StyleFile                          = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.StyleFile;
                    this.SubTitle                           = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SubTitle;
                    this.Title                              = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.Title;

                    // Database.
                    this.DatabaseCatalog                    = global::CryptoMaterial.SecureStringToString(global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseCatalog);
                    this.DatabasePassword                   = global::CryptoMaterial.SecureStringToString(global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabasePassword);
                    this.DatabaseServer                     = global::CryptoMaterial.SecureStringToString(global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseServer);
                    this.DatabaseUserName                   = global::CryptoMaterial.SecureStringToString(global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseUserName);
                    this.UseDatabase                        = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.UseDatabase;
                    this.UseSqlServerAuthentication         = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.UseSqlServerAuthentication;
                }

            #endregion

            #region SaveSettings()

                /// <summary>
                /// Copies all values to the current application.
                /// </summary>
                internal void SaveSettings()
                {
                    // General.
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowAutoLogOn                    = this.AllowAutoLogOn;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowUpdates                      = this.AllowUpdates;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowInstallUpdatesAutomatically  = this.AllowInstallUpdatesAutomatically;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.BackgroundImage                   = this.BackgroundImage;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.BaseIcon                          = this.BaseIcon;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.BaseImage                         = this.BaseImage;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.InfoImage                         = this.InfoImage;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.LoginFullscreen                   = this.LoginFullscreen;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationImage        = this.SplashScreenAnimationImage;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationLeft         = this.SplashScreenAnimationLeft;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationTop          = this.SplashScreenAnimationTop;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenAnimationWidth        = this.SplashScreenAnimationWidth;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenImage                 = this.SplashScreenImage;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenLicenseInfoLeft       = this.SplashScreenLicenseInfoLeft;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenLicenseInfoTop        = this.SplashScreenLicenseInfoTop;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SplashScreenLicenseInfoColor      = this.SplashScreenLicenseInfoColor;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.StyleFile                         = this.StyleFile;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.SubTitle                          = this.SubTitle;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.Title                             = this.Title;

                    // Database.
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseCatalog                   = global::CryptoMaterial.StringToSecureString(this.DatabaseCatalog, true);
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabasePassword                  = global::CryptoMaterial.StringToSecureString(this.DatabasePassword, true);
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseServer                    = global::CryptoMaterial.StringToSecureString(this.DatabaseServer, true);
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseUserName                  = global::CryptoMaterial.StringToSecureString(this.DatabaseUserName, true);
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.UseDatabase                       = this.UseDatabase;
                    global::NORREFEN.ModeOne.Data.ModeOneConfiguration.UseSqlServerAuthentication        = this.UseSqlServerAuthentication;
                }

            #endregion

            #region Load

                /// <summary>
                /// Loads resources from a common configuration file and migrates an old configuration file.
                /// </summary>
                internal void MigrateLegacyConfiguration()
                {
                    String configurationFileName; // The holder of the output file name.

                    // If the application is located in the application data path load the configuration file beside the executable.
                    if (Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)))
                    {
                        // Load the configuration file.
                        this.LoadFromFile(global::System.IO.Path.Combine(Application.StartupPath, ConfigurationFile));
                        return;
                    }

                    // Migrate settings from the previous location.
                    if (global::System.IO.Directory.Exists(global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN(R)-GmbH\NORREFEN(R).ModeOne")))
                    {
                        try
                        {
                            // Restrict the access to the old directory.
                            global::DirectorySecurityHelper.RestrictDirectoryAccess(global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN(R)-GmbH\NORREFEN(R).ModeOne"));

                            // Move new configuration file.
                            global::System.IO.DirectoryInfo directoryInfo = new global::System.IO.DirectoryInfo(path: global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN(R)-GmbH\NORREFEN(R).ModeOne"));
                            directoryInfo.MoveTo(destDirName: global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN.ModeOne"));
                        }
                        catch { /* This is only a migration wrapper. */ }
                    }

                    // Set base path of output.
                    configurationFileName = global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN.ModeOne");

                    // Subtract base path of executable from output.
                    configurationFileName = global::System.IO.Path.Combine(configurationFileName, Application.StartupPath.Replace(@"<NORREFEN.Seal.System>\", ""));

                    // Create all missing output directories.
                    if (!global::System.IO.Directory.Exists(configurationFileName))
                    {
                        global::System.IO.Directory.CreateDirectory(path: configurationFileName);

                        // Restrict the access to the base directory.
                        global::DirectorySecurityHelper.RestrictDirectoryAccess(global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN.ModeOne"));
                    }

                    // Add the name of the configuration file.
                    configurationFileName = global::System.IO.Path.Combine(configurationFileName, "Application.Config");

                    // Move old file.
                    if (global::System.IO.File.Exists(global::System.IO.Path.Combine(Application.StartupPath, ConfigurationFile)))
                    {
                        try
                        {
                            // Delete the configuration file.
                            if (global::System.IO.File.Exists(configurationFileName))
                                global::System.IO.File.Delete(configurationFileName);

                            global::System.IO.File.Move(global::System.IO.Path.Combine(Application.StartupPath, ConfigurationFile), configurationFileName);
                        }
                        catch
                        {
                            // Copy the file if it can't be moved.
                            global::System.IO.File.Copy(global::System.IO.Path.Combine(Application.StartupPath, ConfigurationFile), configurationFileName, true);
                        }
                    }

                    // Update all current settings.
                    this.LoadFromFile(configurationFileName);
                }

                /// <summary>
                /// Loads the object from a file.
                /// <param name="fileName">The name of the file to load the package from.</param>
                /// </summary>
                internal void LoadFromFile(String fileName)
                {
                    // Check parameter.
                    if (String.IsNullOrEmpty(fileName))
                        throw new global::System.ArgumentException(global::NORREFEN.ModeOne.Design.Language.Lang.ArgumentException_NoFileName, paramName: "fileName");
                    
                    // Ensure file exists.
                    if (!global::System.IO.File.Exists(fileName))
                        return;

                    // Define holders.
                    Byte[] fileBuffer = null; // The temporary buffer.
                    ModeOneConfigurationSeializable loadedObject = new ModeOneConfigurationSeializable(); // The loaded object.
                    
                    // Create the reader and decrypt file buffer.
                    try
                    {
                        // Define holders.
                        using (global::CryptoMaterial encryptionAlgorithm = new global::CryptoMaterial(this.FirstSecurityTable, this.SecondSecurityTable))
                        {
                            // Load the fileBuffer from file.
                            fileBuffer = encryptionAlgorithm.ReadAndDecryptFile(fileName);

                            // Check result.
                            if ((fileBuffer == null) || (fileBuffer.Length == 0))
                                throw new global::System.IO.InvalidDataException(message: String.Format(global::NORREFEN.ModeOne.Design.Language.Lang.InvalidDataException_DecryptingFile, fileName));

                            // Move data to the file stream.
                            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(fileBuffer))
                            {
                                // Create binary formatter.
                                global::System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new global::System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                                // Create object instance from stream.
                                memoryStream.Position = 0;
                                loadedObject = (ModeOneConfigurationSeializable)binaryFormatter.Deserialize(memoryStream);
                            }
                        }
                    }
                    finally
                    {
                        // Clear the buffer after we are finished.
                        global::CryptoMaterial.cp(fileBuffer);
                    }
                    
                    // General.
                    this.AllowAutoLogOn                                     = loadedObject.AllowAutoLogOn;
                    this.AllowUpdates                                       = loadedObject.AllowUpdates;
                    this.AllowInstallUpdatesAutomatically                   = loadedObject.AllowInstallUpdatesAutomatically;
                    this.BackgroundImage                                    = loadedObject.BackgroundImage;
                    this.BaseIcon                                           = loadedObject.BaseIcon;
                    this.BaseImage                                          = loadedObject.BaseImage;
                    this.InfoImage                                          = loadedObject.InfoImage;
                    this.LoginFullscreen                                    = loadedObject.LoginFullscreen;
                    this.SplashScreenAnimationImage                         = loadedObject.SplashScreenAnimationImage;
                    this.SplashScreenAnimationLeft                          = loadedObject.SplashScreenAnimationLeft;
                    this.SplashScreenAnimationTop                           = loadedObject.SplashScreenAnimationTop;
                    this.SplashScreenAnimationWidth                         = loadedObject.SplashScreenAnimationWidth;
                    this.SplashScreenImage                                  = loadedObject.SplashScreenImage;
                    this.SplashScreenLicenseInfoLeft                        = loadedObject.SplashScreenLicenseInfoLeft;
                    this.SplashScreenLicenseInfoTop                         = loadedObject.SplashScreenLicenseInfoTop;
                    this.SplashScreenLicenseInfoColor                       = loadedObject.SplashScreenLicenseInfoColor;
                    this.StyleFile                                          = loadedObject.StyleFile;
                    this.SubTitle                                           = loadedObject.SubTitle;
                    this.Title                                              = loadedObject.Title;

                    // Database.
                    this.DatabaseCatalog                                    = loadedObject.DatabaseCatalog;
                    this.DatabasePassword                                   = loadedObject.DatabasePassword;
                    this.DatabaseServer                                     = loadedObject.DatabaseServer;
                    this.DatabaseUserName                                   = loadedObject.DatabaseUserName;
                    this.UseDatabase                                        = loadedObject.UseDatabase;
                    this.UseSqlServerAuthentication                         = loadedObject.UseSqlServerAuthentication;
                }

            #endregion

            #region Save

                /// <summary>
                /// Saves resources to a common configuration file.
                /// </summary>
                internal void PrepareConfigurationFolder()
                {
                    String configurationFileName; // The holder of the output file name.

                    // If the application is located in the application data path save the configuration file beside the executable.
                    if (Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)))
                    {
                        // Save the configuration file.
                        this.SaveToFile(global::System.IO.Path.Combine(Application.StartupPath, ConfigurationFile));
                        return;
                    }

                    // Migrate settings from the previous location.
                    if (global::System.IO.Directory.Exists(global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN(R)-GmbH\NORREFEN(R).ModeOne")))
                    {
                        try
                        {
                            // Restrict the access to the old directory.
                            global::DirectorySecurityHelper.RestrictDirectoryAccess(global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN(R)-GmbH\NORREFEN(R).ModeOne"));

                            // Move new configuration file.
                            global::System.IO.DirectoryInfo directoryInfo = new global::System.IO.DirectoryInfo(path: global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN(R)-GmbH\NORREFEN(R).ModeOne"));
                            directoryInfo.MoveTo(destDirName: global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN.ModeOne"));
                        }
                        catch { /* This is only a migration wrapper. */ }
                    }

                    // Set base path of output.
                    configurationFileName = global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN.ModeOne");

                    // Subtract base path of executable from output.
                    configurationFileName = global::System.IO.Path.Combine(configurationFileName, Application.StartupPath.Replace(@"<NORREFEN.Seal.System>\", ""));

                    // Create all missing output directories.
                    if (!global::System.IO.Directory.Exists(configurationFileName))
                    {
                        try
                        {
                            global::System.IO.Directory.CreateDirectory(path: configurationFileName);

                            // Restrict the access to the base directory.
                            global::DirectorySecurityHelper.RestrictDirectoryAccess(global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.CommonApplicationData), @"NORREFEN.ModeOne"));
                        }
                        catch { /* Ignore any creation problems. */ }
                    }

                    // Add the name of the configuration file.
                    configurationFileName = global::System.IO.Path.Combine(configurationFileName, "Application.Config");

                    // Write to the configuration file.
                    this.SaveToFile(configurationFileName);
                }

                /// <summary>
                /// Saves the object to a file.
                /// <param name="fileName">The name of the file to save the package to.</param>
                /// </summary>
                internal void SaveToFile(String fileName)
                {
                    // Check parameter.
                    if (String.IsNullOrEmpty(fileName))
                        throw new global::System.ArgumentException(global::NORREFEN.ModeOne.Design.Language.Lang.ArgumentException_NoFileName, paramName: "fileName");

                    // Define holders.
                    Byte[] fileBuffer         = null; // The temporary buffer.
                    System.IO.MemoryStream memoryFileStream        = null; // The memory stream to write to.
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = null; // The binary formatter to store the object to the memory stream.

                    // Create memory file stream.
                    memoryFileStream = new System.IO.MemoryStream();

                    // Create binary formatter.
                    binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    try
                    {
                        // Serialize stream.
                        binaryFormatter.Serialize(memoryFileStream, this);

                        // Create the writer and encrypt file buffer.
                        using (global::CryptoMaterial encryptionAlgorithm = new global::CryptoMaterial(this.FirstSecurityTable, this.SecondSecurityTable))
                        {
                            // Encrypt the buffer and save it to file.
                            fileBuffer = encryptionAlgorithm.Encrypt(memoryFileStream.GetBuffer());
                            System.IO.File.WriteAllBytes(fileName, fileBuffer);
                        }
                    }
                    finally
                    {
                        // Dispose stream.
                        if (memoryFileStream != null)
                        {
                            memoryFileStream.Close();
                            memoryFileStream.Dispose();
                        }

                        // We are finished with the buffer.
                        global::CryptoMaterial.cp(fileBuffer);
                    }
                }

            #endregion

        #endregion

        #region Properties and Indexers

            /// <summary>
            /// Defines the name of the catalog on the database server.
            /// </summary>
            private String DatabaseCatalog = global::NORREFEN.ModeOne.Data.ModeOneConfiguration.DatabaseDefaultCatalog;

            /// <summary>
            /// Defines the network address of the database.
            /// </summary>
            private String DatabaseServer = String.Empty;

            /// <summary>
            /// Defines the password for the connection.
            /// </summary>
            private String DatabasePassword = String.Empty;
            
            /// <summary>
            /// Defines the username for the connection.
            /// </summary>
            private String DatabaseUserName = String.Empty;

            /// <summary>
            /// Defines the sub title of the application.
            /// </summary>
            private String SubTitle = String.Empty;

            /// <summary>
            /// Defines the title of the application.
            /// </summary>
            private String Title = String.Empty;

            /// <summary>
            /// Defines whether SQL Server authentication or Windows authentication should be used.
            /// </summary>
            private Boolean UseSqlServerAuthentication = true;

            /// <summary>
            /// The first secure string table entry.
            /// </summary>
            [NonSerialized]
            private SecureString firstSecurityTable = null;

            /// <summary>
            /// The second secure string table entry.
            /// </summary>
            [NonSerialized]
            private SecureString secondSecurityTable = null;

            /// <summary>
            /// Gets the first security string table.
            /// </summary>
            private SecureString FirstSecurityTable
            {
                get
                {
                    // Return the value.
                    return this.firstSecurityTable ?? (this.firstSecurityTable = global::CryptoMaterial.BytesToSecureString(FirstSecurityTableData));
                }
            }

            /// <summary>
            /// Gets the second security string table.
            /// </summary>
            private SecureString SecondSecurityTable
            {
                get
                {
                    // Return the value.
                    return this.secondSecurityTable ?? (this.secondSecurityTable = global::CryptoMaterial.BytesToSecureString(SecondSecurityTableData));
                }
            }

        #endregion

        #region Constructors

            /// <summary>
            /// Initialize empty instance of the class.
            /// </summary>
            public ModeOneConfigurationSeializable()
            { }

        #endregion
    }
}
