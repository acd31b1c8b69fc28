namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the BasePages texts (BasePages.restext).
    /// </summary>
    internal class BasePages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal BasePages() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.BasePages", typeof(BasePages).Assembly);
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
        
        internal static string Text_Admin {
            get {
                return ResourceManager.GetString("Text_Admin", resourceCulture);
            }
        }
        
        internal static string Text_CurrentSubscriptionLevelDiscontinued {
            get {
                return ResourceManager.GetString("Text_CurrentSubscriptionLevelDiscontinued", resourceCulture);
            }
        }
        
        internal static string Text_PleaseContactUsWithAnyQuestions {
            get {
                return ResourceManager.GetString("Text_PleaseContactUsWithAnyQuestions", resourceCulture);
            }
        }
        
        internal static string Text_YourSubscriptionHasExpired {
            get {
                return ResourceManager.GetString("Text_YourSubscriptionHasExpired", resourceCulture);
            }
        }
        
        internal static string Text_YourTrialExpired {
            get {
                return ResourceManager.GetString("Text_YourTrialExpired", resourceCulture);
            }
        }
    }
}
