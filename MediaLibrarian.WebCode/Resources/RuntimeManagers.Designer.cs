namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the RuntimeManagers texts (RuntimeManagers.restext).
    /// </summary>
    internal class RuntimeManagers {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal RuntimeManagers() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.RuntimeManagers", typeof(RuntimeManagers).Assembly);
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
        
        internal static string Text_NewAdded {
            get {
                return ResourceManager.GetString("Text_NewAdded", resourceCulture);
            }
        }
        
        internal static string Text_NewUser {
            get {
                return ResourceManager.GetString("Text_NewUser", resourceCulture);
            }
        }
        
        internal static string Text_SomebodyCommentedOnMy {
            get {
                return ResourceManager.GetString("Text_SomebodyCommentedOnMy", resourceCulture);
            }
        }
        
        internal static string Text_SomebodyRatedMy {
            get {
                return ResourceManager.GetString("Text_SomebodyRatedMy", resourceCulture);
            }
        }
        
        internal static string Text_UserPendingApproval {
            get {
                return ResourceManager.GetString("Text_UserPendingApproval", resourceCulture);
            }
        }
    }
}
