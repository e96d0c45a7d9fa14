namespace RalviRio.Connectors.FileSystemMultidrop {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal sealed class SR {
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return ResourceLookup.Culture;
            }
            set {
                ResourceLookup.Culture = value;
            }
        }
        
        public static string DefaultCatchallRelativeTargetFolder {
            get {
                return ResourceLookup.GetString("DefaultCatchallRelativeTargetFolder");
            }
        }
        
        public static string DefaultInboxRelativeTargetFolder {
            get {
                return ResourceLookup.GetString("DefaultInboxRelativeTargetFolder");
            }
        }
        
        public static string DefaultSentRelativeTargetFolder {
            get {
                return ResourceLookup.GetString("DefaultSentRelativeTargetFolder");
            }
        }
        
        public static string DisplayName {
            get {
                return ResourceLookup.GetString("DisplayName");
            }
        }
        
        public SR() {
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        public class ResourceLookup {
            
            public const string DefaultCatchallRelativeTargetFolder = "DefaultCatchallRelativeTargetFolder";
            
            public const string DefaultInboxRelativeTargetFolder = "DefaultInboxRelativeTargetFolder";
            
            public const string DefaultSentRelativeTargetFolder = "DefaultSentRelativeTargetFolder";
            
            public const string DisplayName = "DisplayName";
            
            private static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("RalviRio.Connectors.FileSystemMultidrop.SR", typeof(SR).Assembly);
            
            private static global::System.Globalization.CultureInfo _culture = null;
            
            public static global::System.Globalization.CultureInfo Culture {
                get {
                    return _culture;
                }
                set {
                    _culture = value;
                }
            }
            
            public static string GetString(string key) {
                return resourceManager.GetString(key, _culture);
            }
            
            public static string GetString(string key, object[] args) {
                return string.Format(resourceManager.GetString(key, _culture), args);
            }
            
            public ResourceLookup() {
            }
        }
    }
}
