namespace NORREFEN.SelraTor.Designer {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.Designer.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ChannelName {
            get {
                return ResourceManager.GetString("ChannelName", resourceCulture);
            }
        }
        
        internal static string DBCFilter {
            get {
                return ResourceManager.GetString("DBCFilter", resourceCulture);
            }
        }
        
        internal static string DBCTitle {
            get {
                return ResourceManager.GetString("DBCTitle", resourceCulture);
            }
        }
        
        internal static string DecimalPlacesDefault {
            get {
                return ResourceManager.GetString("DecimalPlacesDefault", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string FBName {
            get {
                return ResourceManager.GetString("FBName", resourceCulture);
            }
        }
        
        internal static string IntegerPlacesDefault {
            get {
                return ResourceManager.GetString("IntegerPlacesDefault", resourceCulture);
            }
        }
        
        internal static string RegExpValidateAbsolute {
            get {
                return ResourceManager.GetString("RegExpValidateAbsolute", resourceCulture);
            }
        }
        
        internal static string SignalTwiceMsg {
            get {
                return ResourceManager.GetString("SignalTwiceMsg", resourceCulture);
            }
        }
        
        internal static string ValueName {
            get {
                return ResourceManager.GetString("ValueName", resourceCulture);
            }
        }
        
        internal static string WizardDescription {
            get {
                return ResourceManager.GetString("WizardDescription", resourceCulture);
            }
        }
        
        internal static string WizardName {
            get {
                return ResourceManager.GetString("WizardName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap img_sign_information_16x16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("img_sign_information_16x16", resourceCulture)));
            }
        }
    }
}
