namespace NORREFEN.ULM.Licensing.Properties {
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings) SettingsBase.Synchronized(new Settings()));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://license-server.example/ulm/service.asmx"), DebuggerNonUserCode]
        public string NORREFEN_ULM_License_WebReference_Service {
            get {
                return (string) this["NORREFEN_ULM_License_WebReference_Service"];
            }
        }
    }
}
