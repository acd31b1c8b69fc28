/*
 * In browse mode, replaces the normal rendering of a web part zone with plain nested divs. An
 * outer div carries the zone's ID and CSS classes, and a div with class dhe-portlet wraps each web
 * part. In every other display mode, the base adapter rendering is used.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class WebPartZoneAdapter : System.Web.UI.Adapters.ControlAdapter
{
    protected override void Render(HtmlTextWriter writer)
    {
        System.Web.UI.WebControls.WebParts.WebPartZone wpzCurrent = Control as System.Web.UI.WebControls.WebParts.WebPartZone;

        // The adapter supports only WebPartZone controls; attaching it to any other control type
        // throws when rendering.
        if (wpzCurrent == null)
            throw new HttpException("Null Web Part Zone");

        System.Web.UI.WebControls.WebParts.WebPartManager wpmManager = System.Web.UI.WebControls.WebParts.WebPartManager.GetCurrentWebPartManager(wpzCurrent.Page);

        if (wpmManager.DisplayMode == System.Web.UI.WebControls.WebParts.WebPartManager.BrowseDisplayMode)
        {
            writer.Indent++;
            writer.AddAttribute(HtmlTextWriterAttribute.Id, wpzCurrent.ID);

            // With CssClass "zone" and a horizontal layout the class becomes "zone dhe-tab"; with
            // an empty CssClass it becomes just "dhe-tab" after Trim.
            string strClass = wpzCurrent.CssClass;

            // Orientation adds a second class alongside CssClass.
            if (wpzCurrent.LayoutOrientation == System.Web.UI.WebControls.Orientation.Horizontal)
                strClass = (strClass + " dhe-tab").Trim();
            else
                if (wpzCurrent.LayoutOrientation == System.Web.UI.WebControls.Orientation.Vertical)
                    strClass = (strClass + " dhe-tab-noframe").Trim();

            // The class attribute is written only when a class string remains, for example when
            // CssClass is set or the orientation added one.
            if (!String.IsNullOrEmpty(strClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, strClass);

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Indent++;

            if (wpzCurrent.WebParts.Count > 0)
            {
                // The zone's parts are placed in a new collection before iterating, and each part
                // is rendered inside its own portlet div.
                System.Web.UI.WebControls.WebParts.WebPartCollection wpParts = new System.Web.UI.WebControls.WebParts.WebPartCollection(wpzCurrent.WebParts);
                foreach (System.Web.UI.WebControls.WebParts.WebPart wpPart in wpParts)
                {
                    writer.WriteLine();
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "dhe-portlet");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    wpPart.RenderControl(writer);
                    writer.RenderEndTag();
                    writer.Indent++;
                }
            }

            writer.RenderEndTag();
            writer.Indent--;
            writer.WriteLine();
        }
        else
            base.Render(writer);
    }
} // end public class WebPartZoneAdapter
