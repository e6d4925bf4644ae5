namespace NORREFEN.SelraTor.Designer {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class WizardResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.Designer.WizardResources", typeof(WizardResources).Assembly);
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
        
        internal static string being {
            get {
                return ResourceManager.GetString("being", resourceCulture);
            }
        }
        
        internal static string being_a_copy_of {
            get {
                return ResourceManager.GetString("being_a_copy_of", resourceCulture);
            }
        }
        
        internal static string being_a_copy_of_plural {
            get {
                return ResourceManager.GetString("being_a_copy_of_plural", resourceCulture);
            }
        }
        
        internal static string being_adjusted_plural {
            get {
                return ResourceManager.GetString("being_adjusted_plural", resourceCulture);
            }
        }
        
        internal static string ChannelConflictDescription {
            get {
                return ResourceManager.GetString("ChannelConflictDescription", resourceCulture);
            }
        }
        
        internal static string ChannelConflictEnd {
            get {
                return ResourceManager.GetString("ChannelConflictEnd", resourceCulture);
            }
        }
        
        internal static string ChannelConflictHint {
            get {
                return ResourceManager.GetString("ChannelConflictHint", resourceCulture);
            }
        }
        
        internal static string ChannelConflictIntro {
            get {
                return ResourceManager.GetString("ChannelConflictIntro", resourceCulture);
            }
        }
        
        internal static string ChannelName {
            get {
                return ResourceManager.GetString("ChannelName", resourceCulture);
            }
        }
        
        internal static string ChannelUsedMoreThanOnceFormat {
            get {
                return ResourceManager.GetString("ChannelUsedMoreThanOnceFormat", resourceCulture);
            }
        }
        
        internal static string ChannelValues {
            get {
                return ResourceManager.GetString("ChannelValues", resourceCulture);
            }
        }
        
        internal static string ConflictingFunctionBlockPrefix {
            get {
                return ResourceManager.GetString("ConflictingFunctionBlockPrefix", resourceCulture);
            }
        }
        
        internal static string ConflictingFunctionBlockSuffix {
            get {
                return ResourceManager.GetString("ConflictingFunctionBlockSuffix", resourceCulture);
            }
        }
        
        internal static string ContactNORREFENAdministratorForHelp {
            get {
                return ResourceManager.GetString("ContactNORREFENAdministratorForHelp", resourceCulture);
            }
        }
        
        internal static string Counter_setting_site_description {
            get {
                return ResourceManager.GetString("Counter_setting_site_description", resourceCulture);
            }
        }
        
        internal static string CurrentLimitTimeName {
            get {
                return ResourceManager.GetString("CurrentLimitTimeName", resourceCulture);
            }
        }
        
        internal static string CurrentLimitValueName {
            get {
                return ResourceManager.GetString("CurrentLimitValueName", resourceCulture);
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
        
        internal static string Function_block_can_be_inspected_below {
            get {
                return ResourceManager.GetString("Function_block_can_be_inspected_below", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap img_sign_error_16x16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("img_sign_error_16x16", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap img_sign_information_16x16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("img_sign_information_16x16", resourceCulture)));
            }
        }
        
        internal static string leading_edge {
            get {
                return ResourceManager.GetString("leading_edge", resourceCulture);
            }
        }
        
        internal static string LinkedChannelName {
            get {
                return ResourceManager.GetString("LinkedChannelName", resourceCulture);
            }
        }
        
        internal static string must_be_are {
            get {
                return ResourceManager.GetString("must_be_are", resourceCulture);
            }
        }
        
        internal static string must_be_is {
            get {
                return ResourceManager.GetString("must_be_is", resourceCulture);
            }
        }
        
        internal static string Please_notice_that {
            get {
                return ResourceManager.GetString("Please_notice_that", resourceCulture);
            }
        }
        
        internal static string SelectPeakValueCanNotSmaller {
            get {
                return ResourceManager.GetString("SelectPeakValueCanNotSmaller", resourceCulture);
            }
        }
        
        internal static string to_unadjusted {
            get {
                return ResourceManager.GetString("to_unadjusted", resourceCulture);
            }
        }
        
        internal static string to_unadjusted_to {
            get {
                return ResourceManager.GetString("to_unadjusted_to", resourceCulture);
            }
        }
        
        internal static string to_undadjusted {
            get {
                return ResourceManager.GetString("to_undadjusted", resourceCulture);
            }
        }
        
        internal static string to_undadjusted_to {
            get {
                return ResourceManager.GetString("to_undadjusted_to", resourceCulture);
            }
        }
        
        internal static string UnassignedFunctionBlockFormat {
            get {
                return ResourceManager.GetString("UnassignedFunctionBlockFormat", resourceCulture);
            }
        }
        
        internal static string UnexpectedCatalogueChanged {
            get {
                return ResourceManager.GetString("UnexpectedCatalogueChanged", resourceCulture);
            }
        }
        
        internal static string WizardCouldNotFindFunctionBlockInProjectElements {
            get {
                return ResourceManager.GetString("WizardCouldNotFindFunctionBlockInProjectElements", resourceCulture);
            }
        }
        
        internal static string WizardDescription {
            get {
                return ResourceManager.GetString("WizardDescription", resourceCulture);
            }
        }
        
        internal static string WizardFBHaveAlreadyBeenConfigured {
            get {
                return ResourceManager.GetString("WizardFBHaveAlreadyBeenConfigured", resourceCulture);
            }
        }
        
        internal static string WizardIsUsedInTheSystem {
            get {
                return ResourceManager.GetString("WizardIsUsedInTheSystem", resourceCulture);
            }
        }
        
        internal static string WizardIsUsingSameConfiguration {
            get {
                return ResourceManager.GetString("WizardIsUsingSameConfiguration", resourceCulture);
            }
        }
        
        internal static string WizardName {
            get {
                return ResourceManager.GetString("WizardName", resourceCulture);
            }
        }
        
        internal static string WizardNameForHeadline {
            get {
                return ResourceManager.GetString("WizardNameForHeadline", resourceCulture);
            }
        }
    }
}
