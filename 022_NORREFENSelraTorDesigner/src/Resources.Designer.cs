namespace NORREFEN.SelraTor.Designer {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.Designer.Resources", typeof(Resources).Assembly);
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
        
        internal static string ButtonCancelText {
            get {
                return ResourceManager.GetString("ButtonCancelText", resourceCulture);
            }
        }
        
        internal static string ButtonOkText {
            get {
                return ResourceManager.GetString("ButtonOkText", resourceCulture);
            }
        }
        
        internal static string ErrorAdd {
            get {
                return ResourceManager.GetString("ErrorAdd", resourceCulture);
            }
        }
        
        internal static string ErrorAddReservedChannelIdEmpty {
            get {
                return ResourceManager.GetString("ErrorAddReservedChannelIdEmpty", resourceCulture);
            }
        }
        
        internal static string ErrorCheckBoxNonVolatileItemUseFixedLowerBorderUsage {
            get {
                return ResourceManager.GetString("ErrorCheckBoxNonVolatileItemUseFixedLowerBorderUsage", resourceCulture);
            }
        }
        
        internal static string ErrorCheckBoxNonVolatileItemUseFixedUpperBorder {
            get {
                return ResourceManager.GetString("ErrorCheckBoxNonVolatileItemUseFixedUpperBorder", resourceCulture);
            }
        }
        
        internal static string ErrorDataChanged {
            get {
                return ResourceManager.GetString("ErrorDataChanged", resourceCulture);
            }
        }
        
        internal static string ErrorDataRetrieve {
            get {
                return ResourceManager.GetString("ErrorDataRetrieve", resourceCulture);
            }
        }
        
        internal static string ErrorNonVolatileItemCountParser {
            get {
                return ResourceManager.GetString("ErrorNonVolatileItemCountParser", resourceCulture);
            }
        }
        
        internal static string ErrorNonVolatileItemCountRange {
            get {
                return ResourceManager.GetString("ErrorNonVolatileItemCountRange", resourceCulture);
            }
        }
        
        internal static string ErrorOnSaveData {
            get {
                return ResourceManager.GetString("ErrorOnSaveData", resourceCulture);
            }
        }
        
        internal static string ErrorSelectFunctionBlocks {
            get {
                return ResourceManager.GetString("ErrorSelectFunctionBlocks", resourceCulture);
            }
        }
        
        internal static string ErrorSelectUniqueFunctionBlock {
            get {
                return ResourceManager.GetString("ErrorSelectUniqueFunctionBlock", resourceCulture);
            }
        }
        
        internal static string ErrorSettingsRetrieve {
            get {
                return ResourceManager.GetString("ErrorSettingsRetrieve", resourceCulture);
            }
        }
        
        internal static string ErrorSettingsRetrieveDetails {
            get {
                return ResourceManager.GetString("ErrorSettingsRetrieveDetails", resourceCulture);
            }
        }
        
        internal static string FormText {
            get {
                return ResourceManager.GetString("FormText", resourceCulture);
            }
        }
        
        internal static string GroupBoxLowerBorderText {
            get {
                return ResourceManager.GetString("GroupBoxLowerBorderText", resourceCulture);
            }
        }
        
        internal static string GroupBoxSettingsText {
            get {
                return ResourceManager.GetString("GroupBoxSettingsText", resourceCulture);
            }
        }
        
        internal static string GroupBoxUpperBorderText {
            get {
                return ResourceManager.GetString("GroupBoxUpperBorderText", resourceCulture);
            }
        }
        
        internal static string GroupBoxWizardText {
            get {
                return ResourceManager.GetString("GroupBoxWizardText", resourceCulture);
            }
        }
        
        internal static string LabelDescriptionText {
            get {
                return ResourceManager.GetString("LabelDescriptionText", resourceCulture);
            }
        }
        
        internal static string LabelIndividualText {
            get {
                return ResourceManager.GetString("LabelIndividualText", resourceCulture);
            }
        }
        
        internal static string LabelReservedChannelIdText {
            get {
                return ResourceManager.GetString("LabelReservedChannelIdText", resourceCulture);
            }
        }
        
        internal static string LowerBorderInputMask {
            get {
                return ResourceManager.GetString("LowerBorderInputMask", resourceCulture);
            }
        }
        
        internal static string ReservedChannelIdInputMask {
            get {
                return ResourceManager.GetString("ReservedChannelIdInputMask", resourceCulture);
            }
        }
        
        internal static string SmartLinkFunctionBlockNamespace {
            get {
                return ResourceManager.GetString("SmartLinkFunctionBlockNamespace", resourceCulture);
            }
        }
        
        internal static string UpperBorderInputMask {
            get {
                return ResourceManager.GetString("UpperBorderInputMask", resourceCulture);
            }
        }
        
        internal static string WarningFixedBorders {
            get {
                return ResourceManager.GetString("WarningFixedBorders", resourceCulture);
            }
        }
        
        internal static string WarningFixedBordersDetails {
            get {
                return ResourceManager.GetString("WarningFixedBordersDetails", resourceCulture);
            }
        }
        
        internal static string WarningReservedChannelIdOutOfBorders {
            get {
                return ResourceManager.GetString("WarningReservedChannelIdOutOfBorders", resourceCulture);
            }
        }
        
        internal static string WarningReservedChannelIdOutOfBordersDetails {
            get {
                return ResourceManager.GetString("WarningReservedChannelIdOutOfBordersDetails", resourceCulture);
            }
        }
        
        internal static string WindowTitle {
            get {
                return ResourceManager.GetString("WindowTitle", resourceCulture);
            }
        }
    }
}
