// Stands in for System.Web.UI.WebControls.WebParts.GenericWebPart of the .NET Framework, which
// Mono's System.Web lacks: the web part that hosts a control (here a widget user control) of a
// zone or catalog. Its ID is "gwp" and the control's ID; the title is the control's IWebPart title,
// else its "title" attribute; the authorization filter its "authorizationFilter" attribute.
using System;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// Hosts a control that is not a web part itself.
    /// </summary>
    public class GenericWebPart : WebPart, IWebEditable
    {
        public const string IDPrefix = "gwp";

        private readonly Control _childControl;

        internal GenericWebPart(Control control)
        {
            if (control == null) throw new ArgumentNullException("control", "control can't be null");
            if (String.IsNullOrEmpty(control.ID))
                throw new ArgumentException("A control hosted by a web part needs an ID.", "control");
            _childControl = control;
            ID = IDPrefix + control.ID;
            IAttributeAccessor attributes = control as IAttributeAccessor;
            if (attributes != null)
            {
                Title = attributes.GetAttribute("title");
                AuthorizationFilter = attributes.GetAttribute("authorizationFilter");
            }
            if (control.Parent != null)
                control.Parent.Controls.Remove(control);
            // Part.Controls is a collection of Mono's own that the page's life cycle never walks;
            // Control.Controls is the real one.
            ((Control)this).Controls.Add(control);
        }

        public Control ChildControl
        {
            get { return _childControl; }
        }

        /// <summary>
        /// The user control's app-relative path, or null for another control.
        /// </summary>
        internal string ChildPath
        {
            get
            {
                UserControl userControl = _childControl as UserControl;
                return userControl == null ? null : userControl.AppRelativeVirtualPath;
            }
        }

        public override string Title
        {
            get
            {
                IWebPart webPart = _childControl as IWebPart;
                if (webPart != null && !String.IsNullOrEmpty(webPart.Title))
                    return webPart.Title;
                return String.IsNullOrEmpty(base.Title) ? _childControl.ID : base.Title;
            }
            set { base.Title = value; }
        }

        /// <summary>
        /// Mono's WebPart.Direction throws NotImplementedException (and rendering reads it): the
        /// part has no direction of its own.
        /// </summary>
        public override ContentDirection Direction
        {
            get { return ContentDirection.NotSet; }
            set { throw new NotSupportedException("A GenericWebPart has no direction of its own."); }
        }

        #region IWebEditable

        /// <summary>
        /// The hosted control: the editors edit its [WebBrowsable] properties.
        /// </summary>
        public object WebBrowsableObject
        {
            get
            {
                IWebEditable editable = _childControl as IWebEditable;
                return editable != null ? editable.WebBrowsableObject : _childControl;
            }
        }

        public EditorPartCollection CreateEditorParts()
        {
            return new EditorPartCollection();
        }

        #endregion
    }
}
