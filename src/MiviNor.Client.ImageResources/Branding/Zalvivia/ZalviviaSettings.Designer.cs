namespace MiviNor.Client.ImageResources.Branding.Zalvivia {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed class ZalviviaSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ZalviviaSettings defaultInstance = ((ZalviviaSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ZalviviaSettings())));
        
        public ZalviviaSettings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static ZalviviaSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10,0,0,3")]
        public global::System.Windows.Thickness FeaturesBorderMargin {
            get {
                return ((global::System.Windows.Thickness)(this["FeaturesBorderMargin"]));
            }
            set {
                this["FeaturesBorderMargin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("11")]
        public global::System.Windows.GridLength FeaturesBrushHeight {
            get {
                return ((global::System.Windows.GridLength)(this["FeaturesBrushHeight"]));
            }
            set {
                this["FeaturesBrushHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#404041")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("#404041")]
        public string FeaturesBottomStripeColor {
            get {
                return ((string)(this["FeaturesBottomStripeColor"]));
            }
            set {
                this["FeaturesBottomStripeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#000000")]
        public string BulletBackgroundColor {
            get {
                return ((string)(this["BulletBackgroundColor"]));
            }
            set {
                this["BulletBackgroundColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#4b8232")]
        public string FeaturesBackgroundColor {
            get {
                return ((string)(this["FeaturesBackgroundColor"]));
            }
            set {
                this["FeaturesBackgroundColor"] = value;
            }
        }
    }
}
