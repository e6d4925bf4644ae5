namespace NORREFEN.SelraTor.Designer {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Ressourcen {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.Designer.Ressourcen", typeof(Ressourcen).Assembly);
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
        
        internal static string ChannelValues {
            get {
                return ResourceManager.GetString("ChannelValues", resourceCulture);
            }
        }
        
        internal static string ChannelValues_PBX190 {
            get {
                return ResourceManager.GetString("ChannelValues_PBX190", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string ErrorFBMissing {
            get {
                return ResourceManager.GetString("ErrorFBMissing", resourceCulture);
            }
        }
        
        internal static string ErrorSelectOnlyFB {
            get {
                return ResourceManager.GetString("ErrorSelectOnlyFB", resourceCulture);
            }
        }
        
        internal static string FBName {
            get {
                return ResourceManager.GetString("FBName", resourceCulture);
            }
        }
        
        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        internal static string InfoNoDataModified {
            get {
                return ResourceManager.GetString("InfoNoDataModified", resourceCulture);
            }
        }
        
        internal static string ProductIdentifier_APPSPRI {
            get {
                return ResourceManager.GetString("ProductIdentifier_APPSPRI", resourceCulture);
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
    }
}
