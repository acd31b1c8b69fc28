// Stands in for System.Web.UI.WebControls.WebParts.EditorZoneBase of the .NET Framework, which
// Mono's System.Web lacks: the base of the zones that edit the page's selected web part (the
// project's zalnoRo EditorZone). The zone makes itself known to the page's WebPartManager, which
// sets WebPartToEdit whenever the selection changes and, on a postback, before the posted data
// is loaded; a zone that drops its web part (OK, Cancel) ends the editing.
using System;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// A zone that edits the web part the page's WebPartManager hands it.
    /// </summary>
    public abstract class EditorZoneBase : WebControl, INamingContainer
    {
        protected EditorZoneBase(HtmlTextWriterTag tag) : base(tag)
        {
        }

        /// <summary>
        /// The web part being edited, or null.
        /// </summary>
        public abstract WebPart WebPartToEdit { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            WebPartManager manager = Page == null ? null : WebPartManager.GetCurrentWebPartManager(Page);
            if (manager != null)
                manager.RegisterEditorZone(this);
        }
    }
}
