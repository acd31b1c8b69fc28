    /*
     * A user control for editing one text file on the server. When it is data-bound, it turns
     * DataSourceFilePath into a physical path and reads the file into txtContent. SaveFile writes
     * the box's current text back to that same path. A rooted path is used as given, and a
     * relative one is mapped against the control's own virtual directory. Both loading and saving
     * require the file to exist already, and callers must set DataSourceFilePath before calling
     * DataBind or SaveFile.
     */
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using AjaxControlToolkit;
    using zalnoRo.WebControls;
    
    #line 1 "h:\SourceSafe\WeatherPortal\Root_Setup_Controls\editTextFile.ascx"
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class Root_Setup_Controls_editTextFile : global::System.Web.UI.UserControl {
        
        /// <summary>
        /// The text box that holds the file's content; LoadFile fills its Text and GetText reads it
        /// back.
        /// </summary>
        protected global::zalnoRo.WebControls.TextBoxPlus txtContent;

        protected ProfileCommon Profile {
            get {
                return ((ProfileCommon)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
    
    #line 1 "h:\SourceSafe\WeatherPortal\Root_Setup_Controls\editTextFile.ascx"
    public partial class Root_Setup_Controls_editTextFile : global::System.Web.UI.UserControl {
        /// <summary>
        /// DataSourceFilePath property.
        /// </summary>
        public string DataSourceFilePath {
            get {
                // Returns an empty string when no path has been set.
                string result = ((string)(this.ViewState["DataSourceFilePath"]));
                if ((result != null)) {
                    return result;
                }
                else {
                    return System.String.Empty;
                }
            }
            set {
                // The path is kept in ViewState, so a SaveFile call on a postback still finds the
                // file that was loaded on the first request.
                this.ViewState["DataSourceFilePath"] = value;
            }
        }
        
        /// <summary>
        /// GetText method.
        /// </summary>
        public string GetText() {
            return this.txtContent.Text;
        }
        
        /// <summary>
        /// GetPhysicalFilePath method.
        /// </summary>
        public string GetPhysicalFilePath() {
            // The getter returns an empty string rather than null, so this test covers the case
            // where the path was never set.
            if (string.IsNullOrEmpty(DataSourceFilePath)) {
                throw new System.InvalidOperationException("Physical file path could not be detemined because DataSourceFilePath is empty or null.");
            }
            else if (System.IO.Path.IsPathRooted(DataSourceFilePath)) {
                return DataSourceFilePath;
            }
            else {
                return this.MapPath(DataSourceFilePath);
            }
        }
        
        /// <summary>
        /// SaveFile method.
        /// </summary>
        public void SaveFile() {
            string filePath = GetPhysicalFilePath();
            // Only an existing file is overwritten; the control never creates a new one.
            if (!System.IO.File.Exists(filePath)) {
                throw new System.IO.IOException(string.Format("File '{0}' does not exist to be saved.", filePath));
            }
            MediaLibrarianCore.Helpers.FileUtils.RemoveReadOnlyFileAttribute(filePath);
            // WriteAllText replaces the entire file with the box's text.
            System.IO.File.WriteAllText(filePath, GetText());
        }
        
        /// <summary>
        /// TextBoxControl property.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Web.UI.WebControls.TextBox TextBoxControl {
            get {
                // Exposes the inner box typed as a plain TextBox, so pages can set its properties.
                return this.txtContent;
            }
        }
        
        /// <summary>
        /// OnDataBinding method.
        /// </summary>
        protected override void OnDataBinding(System.EventArgs e) {
            base.OnDataBinding(e);
            // The file is read only during data binding, so a postback without DataBind keeps the
            // posted text instead of reloading the file.
            LoadFile();
        }
        
        private void LoadFile() {
            string filePath = GetPhysicalFilePath();
            // A missing file raises IOException instead of showing an empty box.
            if (!System.IO.File.Exists(filePath)) {
                throw new System.IO.IOException(string.Format("File: '{0}' does not exist to be loaded.", filePath));
            }
            this.txtContent.Text = System.IO.File.ReadAllText(filePath);
        }
    }
