namespace MiviNor.Client.ImageResources.Branding.Alviria {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed class AlviriaSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static AlviriaSettings defaultInstance = ((AlviriaSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AlviriaSettings())));
        
        public AlviriaSettings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static AlviriaSettings Default {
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
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("#007ACA")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFF")]
        public string FeaturesBackgroundColor {
            get {
                return ((string)(this["FeaturesBackgroundColor"]));
            }
            set {
                this["FeaturesBackgroundColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Right")]
        public global::System.Windows.HorizontalAlignment TileLogoHorizontalAlignment {
            get {
                return ((global::System.Windows.HorizontalAlignment)(this["TileLogoHorizontalAlignment"]));
            }
            set {
                this["TileLogoHorizontalAlignment"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#007ACA")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("#007ACA")]
        public string BulletBackgroundColor {
            get {
                return ((string)(this["BulletBackgroundColor"]));
            }
            set {
                this["BulletBackgroundColor"] = value;
            }
        }
    }
}
