namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the Processes texts (Processes.restext).
    /// </summary>
    internal class Processes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Processes() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.Processes", typeof(Processes).Assembly);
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
        
        internal static string AllFilesAreExpectedToBePicturesOrArchives {
            get {
                return ResourceManager.GetString("AllFilesAreExpectedToBePicturesOrArchives", resourceCulture);
            }
        }
        
        internal static string FileIsExpectedToBeInFormat {
            get {
                return ResourceManager.GetString("FileIsExpectedToBeInFormat", resourceCulture);
            }
        }
        
        internal static string FileIsExpectedToBeInOneOfTheFormats {
            get {
                return ResourceManager.GetString("FileIsExpectedToBeInOneOfTheFormats", resourceCulture);
            }
        }
        
        internal static string FilesNotUploaded {
            get {
                return ResourceManager.GetString("FilesNotUploaded", resourceCulture);
            }
        }
        
        internal static string NoFileToUpload {
            get {
                return ResourceManager.GetString("NoFileToUpload", resourceCulture);
            }
        }
    }
}
