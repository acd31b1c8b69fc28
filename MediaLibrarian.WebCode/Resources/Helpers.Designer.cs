namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the Helpers texts (Helpers.restext).
    /// </summary>
    internal class Helpers {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Helpers() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.Helpers", typeof(Helpers).Assembly);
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
        
        internal static string IfYouDoNotRememberPasswordFollowThisLink {
            get {
                return ResourceManager.GetString("IfYouDoNotRememberPasswordFollowThisLink", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string YourMembershipHasBeenApproved {
            get {
                return ResourceManager.GetString("YourMembershipHasBeenApproved", resourceCulture);
            }
        }
    }
}
