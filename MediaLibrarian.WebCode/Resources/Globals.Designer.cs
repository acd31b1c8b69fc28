namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the Globals texts (Globals.restext).
    /// </summary>
    internal class Globals {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Globals() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.Globals", typeof(Globals).Assembly);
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
        
        /// <summary>
        ///   Whether this build is the demo edition, which sends no mass e-mails.
        /// </summary>
        internal static bool IsDemo {
            get {
                return bool.Parse(ResourceManager.GetString("IsDemo", resourceCulture));
            }
        }
        
        internal static string SaveGroup {
            get {
                return ResourceManager.GetString("SaveGroup", resourceCulture);
            }
        }
    }
}
