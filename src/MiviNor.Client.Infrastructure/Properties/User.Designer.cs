namespace MiviNor.Client.Infrastructure.Properties {
    
    
    internal sealed class User : global::System.Configuration.ApplicationSettingsBaseMobile {

		/// <summary>
		/// The default instance.
		/// </summary>
        private static User defaultInstance = new User();
		
		/// <summary>
		/// Gets the default instance.
		/// </summary>
		/// <value>The default.</value>
        public static User Default {
            get {
                return defaultInstance;
            }
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="User"/> class.
		/// </summary>
		public User() {
            if ((this["DefaultBrand"] == null))
            {
                this["DefaultBrand"] = "Undefined";
            }
            if ((this["UpdateSettings"] == null))
            {
                this.UpdateSettings = true;
            }
        }
        
        [global::System.Diagnostics.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DefaultSettingValueAttribute("Undefined")]
		/// <summary>
		/// Gets or sets the default brand.
		/// </summary>
		/// <value>The default brand.</value>
        public string DefaultBrand {

			get {
                return ((string)(this["DefaultBrand"]));
            }
            set {
                this["DefaultBrand"] = value;
            }
        }
        
        [global::System.Diagnostics.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DefaultSettingValueAttribute("True")]
		/// <summary>
		/// Gets or sets a value indicating whether [update settings].
		/// </summary>
		/// <value><c>true</c> if [update settings]; otherwise, <c>false</c>.</value>
        public bool UpdateSettings {
            get {
                return ((bool)(this["UpdateSettings"]));
            }
            set {
                this["UpdateSettings"] = value;
            }
        }
        
        [global::System.Diagnostics.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DefaultSettingValueAttribute("False")]
        public bool IsAutoUpdateEnabled
        {
            get {
                return ((bool)(this["IsAutoUpdateEnabled"]));
            }
            set {
                this["IsAutoUpdateEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DefaultSettingValueAttribute("en")]
        public string Language {
            get {
                return ((string)(this["Language"]));
            }
            set {
                this["Language"] = value;
            }
        }
        
        [global::System.Diagnostics.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DefaultSettingValueAttribute("")]
        public string PreviousLoginEmail {
            get {
                return ((string)(this["PreviousLoginEmail"]));
            }
            set {
                this["PreviousLoginEmail"] = value;
            }
        }
        
        [global::System.Diagnostics.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DefaultSettingValueAttribute("0")]
        public double ThreeDViewerWidth {
            get {
                return ((double)(this["ThreeDViewerWidth"]));
            }
            set {
                this["ThreeDViewerWidth"] = value;
            }
        }
    }
}
