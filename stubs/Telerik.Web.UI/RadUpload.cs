// Stands in for Telerik.Web.UI.RadUpload, UploadedFile and ControlObjectsVisibility of the Telerik UI
// for ASP.NET AJAX suite (not served by any registry). RadUpload renders plain file inputs (and the
// add/clear/remove buttons that ControlObjectsVisibility asks for), makes the form post
// multipart/form-data, and hands on the files that really came with the request: each non-empty file
// input of the control becomes an UploadedFile wrapping the request's HttpPostedFile, in
// UploadedFiles when it keeps to MaxFileSize and AllowedFileExtensions, else in InvalidFiles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Which buttons RadUpload shows beside its file inputs.
    /// </summary>
    [Flags]
    public enum ControlObjectsVisibility
    {
        /// <summary>Only the file inputs.</summary>
        None = 0,
        /// <summary>A button on each input that removes the input.</summary>
        RemoveButtons = 2,
        /// <summary>A button on each input that clears the chosen file.</summary>
        ClearButtons = 4,
        /// <summary>A button that adds one more input, up to MaxFileInputsCount.</summary>
        AddButton = 8,
        /// <summary>Remove buttons and the add button.</summary>
        Default = RemoveButtons | AddButton,
        /// <summary>Every button.</summary>
        All = RemoveButtons | ClearButtons | AddButton
    }

    /// <summary>
    /// A file posted with the request through a RadUpload input.
    /// </summary>
    public class UploadedFile
    {
        private readonly HttpPostedFile _postedFile;

        /// <summary>
        /// Wraps a file of the request.
        /// </summary>
        internal UploadedFile(HttpPostedFile postedFile)
        {
            if (postedFile == null) throw new ArgumentNullException("postedFile", "postedFile can't be null");
            _postedFile = postedFile;
        }

        /// <summary>
        /// Gets the name of the file as the browser sent it; some browsers send the whole client
        /// path ("C:\photos\a.jpg"). <see cref="GetName"/> gives the name alone.
        /// </summary>
        public string FileName
        {
            get { return _postedFile.FileName ?? String.Empty; }
        }

        /// <summary>
        /// Gets the size of the file in bytes.
        /// </summary>
        public int ContentLength
        {
            get { return _postedFile.ContentLength; }
        }

        /// <summary>
        /// Gets the MIME type the browser sent with the file.
        /// </summary>
        public string ContentType
        {
            get { return _postedFile.ContentType; }
        }

        /// <summary>
        /// Gets the content of the file.
        /// </summary>
        public Stream InputStream
        {
            get { return _postedFile.InputStream; }
        }

        /// <summary>
        /// Gets the name of the file without the client's folders, whether they are separated by
        /// "\" or "/": "C:\photos\a.jpg" gives "a.jpg".
        /// </summary>
        public string GetName()
        {
            string fileName = FileName;
            int separator = fileName.LastIndexOfAny(new char[] { '\\', '/' });
            return separator < 0 ? fileName : fileName.Substring(separator + 1);
        }

        /// <summary>
        /// Gets the extension of the file name with its dot (".jpg"); empty when there is none.
        /// </summary>
        public string GetExtension()
        {
            return Path.GetExtension(GetName()) ?? String.Empty;
        }

        /// <summary>
        /// Saves the file at the path, overwriting a file already there.
        /// </summary>
        public void SaveAs(string fileName)
        {
            SaveAs(fileName, true);
        }

        /// <summary>
        /// Saves the file at the path; when <paramref name="overwrite"/> is false and a file is
        /// already there, an <see cref="IOException"/> is thrown. The content stream is read from
        /// its start and left at its start, so it can be read again afterwards.
        /// </summary>
        public void SaveAs(string fileName, bool overwrite)
        {
            if (String.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName", "fileName can't be empty");
            Stream input = InputStream;
            if (input.CanSeek) input.Position = 0;
            using (FileStream output = new FileStream(fileName, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
            {
                byte[] buffer = new byte[81920];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }
            }
            if (input.CanSeek) input.Position = 0;
        }
    }

    /// <summary>
    /// The files of one RadUpload, in the order of their inputs.
    /// </summary>
    public class UploadedFileCollection : IEnumerable<UploadedFile>
    {
        private readonly List<UploadedFile> _files = new List<UploadedFile>();

        internal UploadedFileCollection()
        {
        }

        /// <summary>
        /// Gets the number of files.
        /// </summary>
        public int Count
        {
            get { return _files.Count; }
        }

        /// <summary>
        /// Gets the file at the index.
        /// </summary>
        public UploadedFile this[int index]
        {
            get { return _files[index]; }
        }

        internal void Add(UploadedFile file)
        {
            _files.Add(file);
        }

        /// <summary>
        /// Enumerates the files.
        /// </summary>
        public IEnumerator<UploadedFile> GetEnumerator()
        {
            return _files.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// File inputs whose posted files are handed on as <see cref="UploadedFiles"/> (or
    /// <see cref="InvalidFiles"/> when they break the size or extension rules).
    /// </summary>
    public class RadUpload : WebControl
    {
        private const string FileInputSuffix = "$file";

        private UploadedFileCollection _uploadedFiles;
        private UploadedFileCollection _invalidFiles;
        private string[] _allowedFileExtensions = new string[0];

        /// <summary>
        /// Creates an upload with one file input.
        /// </summary>
        public RadUpload()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the largest file size accepted, in bytes; 0 (the default) accepts any size.
        /// </summary>
        [DefaultValue(0)]
        public int MaxFileSize
        {
            get
            {
                object value = ViewState["MaxFileSize"];
                return value == null ? 0 : (int)value;
            }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value", "MaxFileSize can't be negative");
                ViewState["MaxFileSize"] = value;
                _uploadedFiles = null;
            }
        }

        /// <summary>
        /// Gets or sets the file extensions accepted, with their dots (".jpg"), compared without
        /// regard to case; empty (the default) accepts any extension. In markup: ".jpg,.png".
        /// </summary>
        [TypeConverter(typeof(StringArrayConverter))]
        public string[] AllowedFileExtensions
        {
            get { return _allowedFileExtensions; }
            set
            {
                _allowedFileExtensions = value ?? new string[0];
                _uploadedFiles = null;
            }
        }

        /// <summary>
        /// Gets or sets the culture of the control's texts; the current UI culture when not set.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                string name = (string)ViewState["Culture"];
                return name == null ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(name);
            }
            set { ViewState["Culture"] = value == null ? null : value.Name; }
        }

        /// <summary>
        /// Gets or sets which buttons are shown beside the file inputs.
        /// </summary>
        [DefaultValue(ControlObjectsVisibility.Default)]
        public ControlObjectsVisibility ControlObjectsVisibility
        {
            get
            {
                object value = ViewState["ControlObjectsVisibility"];
                return value == null ? ControlObjectsVisibility.Default : (ControlObjectsVisibility)value;
            }
            set { ViewState["ControlObjectsVisibility"] = value; }
        }

        /// <summary>
        /// Gets or sets the number of file inputs shown at first; 1 by default.
        /// </summary>
        [DefaultValue(1)]
        public int InitialFileInputsCount
        {
            get
            {
                object value = ViewState["InitialFileInputsCount"];
                return value == null ? 1 : (int)value;
            }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value", "InitialFileInputsCount can't be negative");
                ViewState["InitialFileInputsCount"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the most file inputs the add button may give; 0 (the default) is no limit.
        /// </summary>
        [DefaultValue(0)]
        public int MaxFileInputsCount
        {
            get
            {
                object value = ViewState["MaxFileInputsCount"];
                return value == null ? 0 : (int)value;
            }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value", "MaxFileInputsCount can't be negative");
                ViewState["MaxFileInputsCount"] = value;
            }
        }

        /// <summary>
        /// Gets the files posted through this control's inputs that keep to the rules.
        /// </summary>
        [Browsable(false)]
        public UploadedFileCollection UploadedFiles
        {
            get
            {
                collectFiles();
                return _uploadedFiles;
            }
        }

        /// <summary>
        /// Gets the files posted through this control's inputs that break the size or extension
        /// rules; they are not in <see cref="UploadedFiles"/>.
        /// </summary>
        [Browsable(false)]
        public UploadedFileCollection InvalidFiles
        {
            get
            {
                collectFiles();
                return _invalidFiles;
            }
        }

        #endregion

        /// <summary>
        /// Sorts the request's files of this control's inputs (in input order) into valid and
        /// invalid ones. Inputs left empty are skipped.
        /// </summary>
        private void collectFiles()
        {
            if (_uploadedFiles != null) return;
            UploadedFileCollection uploaded = new UploadedFileCollection();
            UploadedFileCollection invalid = new UploadedFileCollection();
            HttpContext context = Context;
            if (context != null)
            {
                HttpFileCollection files = context.Request.Files;
                string prefix = UniqueID + FileInputSuffix;
                SortedList<int, HttpPostedFile> ordered = new SortedList<int, HttpPostedFile>();
                string[] keys = files.AllKeys;
                for (int i = 0; i < keys.Length; i++)
                {
                    int index;
                    string key = keys[i];
                    if (key == null || !key.StartsWith(prefix, StringComparison.Ordinal)) continue;
                    if (!Int32.TryParse(key.Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out index)) continue;
                    HttpPostedFile posted = files[i];
                    if (posted == null || String.IsNullOrEmpty(posted.FileName)) continue;
                    if (!ordered.ContainsKey(index)) ordered.Add(index, posted);
                }
                foreach (HttpPostedFile posted in ordered.Values)
                {
                    UploadedFile file = new UploadedFile(posted);
                    if (isValid(file))
                        uploaded.Add(file);
                    else
                        invalid.Add(file);
                }
            }
            _invalidFiles = invalid;
            _uploadedFiles = uploaded;
        }

        private bool isValid(UploadedFile file)
        {
            int maxFileSize = MaxFileSize;
            if (maxFileSize > 0 && file.ContentLength > maxFileSize) return false;
            if (_allowedFileExtensions.Length == 0) return true;
            string extension = file.GetExtension();
            foreach (string allowed in _allowedFileExtensions)
            {
                if (allowed == null) continue;
                string trimmed = allowed.Trim();
                if (!trimmed.StartsWith(".", StringComparison.Ordinal)) trimmed = "." + trimmed;
                if (String.Equals(trimmed, extension, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        #region Rendering

        /// <summary>
        /// Makes the form post files, and registers the script of the add/clear/remove buttons.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null && Page.Form != null) Page.Form.Enctype = "multipart/form-data";
            if ((ControlObjectsVisibility & ControlObjectsVisibility.All) == ControlObjectsVisibility.None) return;
            EnsureID();
            StandInScripts.RegisterLibrary(this);
            StandInScripts.RegisterStartupScript(this, "RadUpload:" + ClientID, String.Format(
                "TelerikStandIn.initUpload({0}, {{ name: {1}, max: {2}, accept: {3}, clear: {4}, remove: {5} }});",
                StandInScripts.Quote(ClientID), StandInScripts.Quote(UniqueID + FileInputSuffix),
                MaxFileInputsCount.ToString(CultureInfo.InvariantCulture), StandInScripts.Quote(acceptAttribute()),
                StandInScripts.Quote(hasButton(ControlObjectsVisibility.ClearButtons) ? "Clear" : ""),
                StandInScripts.Quote(hasButton(ControlObjectsVisibility.RemoveButtons) ? "Remove" : "")));
        }

        /// <summary>
        /// Adds the id and class.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadUpload" : "RadUpload " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
        }

        /// <summary>
        /// Renders the list of file inputs and the add button.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            string accept = acceptAttribute();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ruInputs");
            writer.AddStyleAttribute("list-style", "none");
            writer.AddStyleAttribute("margin", "0");
            writer.AddStyleAttribute("padding", "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            for (int i = 0; i < InitialFileInputsCount; i++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + FileInputSuffix + i.ToString(CultureInfo.InvariantCulture));
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "file" + i.ToString(CultureInfo.InvariantCulture));
                if (accept.Length > 0) writer.AddAttribute("accept", accept);
                if (!Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                if (hasButton(ControlObjectsVisibility.ClearButtons)) renderButton(writer, "ruClear", "Clear");
                if (hasButton(ControlObjectsVisibility.RemoveButtons)) renderButton(writer, "ruRemove", "Remove");
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            if (hasButton(ControlObjectsVisibility.AddButton)) renderButton(writer, "ruAdd", "Add");
        }

        #endregion

        private static void renderButton(HtmlTextWriter writer, string cssClass, string text)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, text);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private bool hasButton(ControlObjectsVisibility button)
        {
            return (ControlObjectsVisibility & button) == button;
        }

        private string acceptAttribute()
        {
            StringBuilder accept = new StringBuilder();
            foreach (string extension in _allowedFileExtensions)
            {
                if (String.IsNullOrEmpty(extension)) continue;
                if (accept.Length > 0) accept.Append(',');
                string trimmed = extension.Trim();
                accept.Append(trimmed.StartsWith(".", StringComparison.Ordinal) ? trimmed : "." + trimmed);
            }
            return accept.ToString();
        }
    }
}
