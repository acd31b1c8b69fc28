namespace MediaLibrarian.WebCode.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Widgets {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Widgets() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MediaLibrarian.WebCode.Resources.Widgets", typeof(Widgets).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Content_Text {
            get {
                return ResourceManager.GetString("Content_Text", resourceCulture);
            }
        }
        
        internal static string ContextTimePeriod_Text {
            get {
                return ResourceManager.GetString("ContextTimePeriod_Text", resourceCulture);
            }
        }
        
        internal static string DefaultView_Description {
            get {
                return ResourceManager.GetString("DefaultView_Description", resourceCulture);
            }
        }
        
        internal static string DefaultView_Text {
            get {
                return ResourceManager.GetString("DefaultView_Text", resourceCulture);
            }
        }
        
        internal static string DisplayDate_Description {
            get {
                return ResourceManager.GetString("DisplayDate_Description", resourceCulture);
            }
        }
        
        internal static string DisplayDate_Text {
            get {
                return ResourceManager.GetString("DisplayDate_Text", resourceCulture);
            }
        }
        
        internal static string DisplayDescription_Description {
            get {
                return ResourceManager.GetString("DisplayDescription_Description", resourceCulture);
            }
        }
        
        internal static string DisplayDescription_Text {
            get {
                return ResourceManager.GetString("DisplayDescription_Text", resourceCulture);
            }
        }
        
        internal static string DisplayTitle_Description {
            get {
                return ResourceManager.GetString("DisplayTitle_Description", resourceCulture);
            }
        }
        
        internal static string DisplayTitle_Text {
            get {
                return ResourceManager.GetString("DisplayTitle_Text", resourceCulture);
            }
        }
        
        internal static string FeedURL_Description {
            get {
                return ResourceManager.GetString("FeedURL_Description", resourceCulture);
            }
        }
        
        internal static string FeedURL_Text {
            get {
                return ResourceManager.GetString("FeedURL_Text", resourceCulture);
            }
        }
        
        internal static string HowMany_Text {
            get {
                return ResourceManager.GetString("HowMany_Text", resourceCulture);
            }
        }
        
        internal static string HowManyItems_Description {
            get {
                return ResourceManager.GetString("HowManyItems_Description", resourceCulture);
            }
        }
        
        internal static string HowManyItems_Text {
            get {
                return ResourceManager.GetString("HowManyItems_Text", resourceCulture);
            }
        }
        
        internal static string ShowHeader_Description {
            get {
                return ResourceManager.GetString("ShowHeader_Description", resourceCulture);
            }
        }
        
        internal static string ShowHeader_Text {
            get {
                return ResourceManager.GetString("ShowHeader_Text", resourceCulture);
            }
        }
        
        internal static string UserControlHeight_Text {
            get {
                return ResourceManager.GetString("UserControlHeight_Text", resourceCulture);
            }
        }
        
        internal static string VideoHeight_Description {
            get {
                return ResourceManager.GetString("VideoHeight_Description", resourceCulture);
            }
        }
        
        internal static string VideoHeight_Text {
            get {
                return ResourceManager.GetString("VideoHeight_Text", resourceCulture);
            }
        }
        
        internal static string VideoWidth_Description {
            get {
                return ResourceManager.GetString("VideoWidth_Description", resourceCulture);
            }
        }
        
        internal static string VideoWidth_Text {
            get {
                return ResourceManager.GetString("VideoWidth_Text", resourceCulture);
            }
        }
    }
}
