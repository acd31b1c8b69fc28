namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the BaseControls texts (BaseControls.restext).
    /// </summary>
    internal class BaseControls {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal BaseControls() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.BaseControls", typeof(BaseControls).Assembly);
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
        
        internal static string AddNew {
            get {
                return ResourceManager.GetString("AddNew", resourceCulture);
            }
        }
        
        internal static string AreYouSureYouWantToDeleteThisRecord {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteThisRecord", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string ControlNotFoundFormatString {
            get {
                return ResourceManager.GetString("ControlNotFoundFormatString", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        internal static string ExtraPagingInfo {
            get {
                return ResourceManager.GetString("ExtraPagingInfo", resourceCulture);
            }
        }
        
        internal static string NextPageText {
            get {
                return ResourceManager.GetString("NextPageText", resourceCulture);
            }
        }
        
        internal static string PreviousPageText {
            get {
                return ResourceManager.GetString("PreviousPageText", resourceCulture);
            }
        }
        
        internal static string Required {
            get {
                return ResourceManager.GetString("Required", resourceCulture);
            }
        }
        
        internal static string ResetSearch {
            get {
                return ResourceManager.GetString("ResetSearch", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string TypeSearchCriteriaHere {
            get {
                return ResourceManager.GetString("TypeSearchCriteriaHere", resourceCulture);
            }
        }
        
        internal static string ZeroItemText {
            get {
                return ResourceManager.GetString("ZeroItemText", resourceCulture);
            }
        }
    }
}
