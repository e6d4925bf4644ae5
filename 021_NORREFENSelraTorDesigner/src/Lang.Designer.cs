namespace NORREFEN.SelraTor.Designer {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Lang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.Designer.Lang", typeof(Lang).Assembly);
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
        
        internal static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        internal static string btnOk {
            get {
                return ResourceManager.GetString("btnOk", resourceCulture);
            }
        }
        
        internal static string ctlMaximum {
            get {
                return ResourceManager.GetString("ctlMaximum", resourceCulture);
            }
        }
        
        internal static string ctlMinimum {
            get {
                return ResourceManager.GetString("ctlMinimum", resourceCulture);
            }
        }
        
        internal static string ctlSettings {
            get {
                return ResourceManager.GetString("ctlSettings", resourceCulture);
            }
        }
        
        internal static string err32BitFloat {
            get {
                return ResourceManager.GetString("err32BitFloat", resourceCulture);
            }
        }
        
        internal static string errChannel {
            get {
                return ResourceManager.GetString("errChannel", resourceCulture);
            }
        }
        
        internal static string errChannelNotInput {
            get {
                return ResourceManager.GetString("errChannelNotInput", resourceCulture);
            }
        }
        
        internal static string errCheckSettings {
            get {
                return ResourceManager.GetString("errCheckSettings", resourceCulture);
            }
        }
        
        internal static string errDefaultNotInput {
            get {
                return ResourceManager.GetString("errDefaultNotInput", resourceCulture);
            }
        }
        
        internal static string errDefaultVal {
            get {
                return ResourceManager.GetString("errDefaultVal", resourceCulture);
            }
        }
        
        internal static string errFloat32 {
            get {
                return ResourceManager.GetString("errFloat32", resourceCulture);
            }
        }
        
        internal static string errInconsistentDataSources {
            get {
                return ResourceManager.GetString("errInconsistentDataSources", resourceCulture);
            }
        }
        
        internal static string errInvalidPST {
            get {
                return ResourceManager.GetString("errInvalidPST", resourceCulture);
            }
        }
        
        internal static string errPropParamNull {
            get {
                return ResourceManager.GetString("errPropParamNull", resourceCulture);
            }
        }
        
        internal static string lblDefault {
            get {
                return ResourceManager.GetString("lblDefault", resourceCulture);
            }
        }
        
        internal static string lblNonVolatileFloat {
            get {
                return ResourceManager.GetString("lblNonVolatileFloat", resourceCulture);
            }
        }
        
        internal static string warnCannotApplySettings {
            get {
                return ResourceManager.GetString("warnCannotApplySettings", resourceCulture);
            }
        }
        
        internal static string warnDefaultExch {
            get {
                return ResourceManager.GetString("warnDefaultExch", resourceCulture);
            }
        }
        
        internal static string warnMultipleSelectedNotSupported {
            get {
                return ResourceManager.GetString("warnMultipleSelectedNotSupported", resourceCulture);
            }
        }
        
        internal static string warnOne {
            get {
                return ResourceManager.GetString("warnOne", resourceCulture);
            }
        }
        
        internal static string warnPSTData {
            get {
                return ResourceManager.GetString("warnPSTData", resourceCulture);
            }
        }
        
        internal static string warnRecheck {
            get {
                return ResourceManager.GetString("warnRecheck", resourceCulture);
            }
        }
        
        internal static string warnSettingDSNAC {
            get {
                return ResourceManager.GetString("warnSettingDSNAC", resourceCulture);
            }
        }
        
        internal static string wizCTEXW {
            get {
                return ResourceManager.GetString("wizCTEXW", resourceCulture);
            }
        }
        
        internal static string wizSetText {
            get {
                return ResourceManager.GetString("wizSetText", resourceCulture);
            }
        }
    }
}
