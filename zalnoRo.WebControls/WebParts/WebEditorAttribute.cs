using System;

namespace zalnoRo.WebControls.WebParts {
    /// <summary>
    /// Names the editor control (an .ascx implementing IWebEditor) that PropertyGridEditorPart
    /// loads for a web-browsable property, with an optional parameter passed to the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class WebEditorAttribute : Attribute {

        private readonly string _path;
        private readonly object _parameter;

        /// <param name="path">Virtual path of the editor control, e.g. "~/Widgets/PropertyEditors/ddNumber.ascx".</param>
        public WebEditorAttribute(string path) : this(path, null) {
        }

        /// <param name="path">Virtual path of the editor control.</param>
        /// <param name="parameter">Passed to IWebEditor.SetParameter, e.g. the largest number offered.</param>
        public WebEditorAttribute(string path, object parameter) {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path", "path can't be null or empty");
            _path = path;
            _parameter = parameter;
        }

        /// <summary>Virtual path of the editor control.</summary>
        public string Path {
            get { return _path; }
        }

        /// <summary>Parameter for IWebEditor.SetParameter; null when none was given.</summary>
        public object Parameter {
            get { return _parameter; }
        }
    }
}
