namespace MiviNor.Client.ImageResources.Branding.Dalnovel {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed class DalnovelSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DalnovelSettings defaultInstance = ((DalnovelSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DalnovelSettings())));
        
        public DalnovelSettings() {
        }
        
        public static DalnovelSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#231F1F")]
        public string ArtworkBorderColor {
            get {
                return ((string)(this["ArtworkBorderColor"]));
            }
            set {
                this["ArtworkBorderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#58595B")]
        public string FeaturesBottomStripeColor {
            get {
                return ((string)(this["FeaturesBottomStripeColor"]));
            }
            set {
                this["FeaturesBottomStripeColor"] = value;
            }
        }
    }
}
