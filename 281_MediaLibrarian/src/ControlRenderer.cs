using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.UI;
using zalnoRo.WebControls;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// Summary description for ControlRenderer
/// </summary>
public static class ControlRenderer
{
    /// <summary>
    /// This begin marker should be put just above controls to be rendered (it should be HTML comment element)
    /// </summary>
    public const string ControlToRenderBeginMarker = "<!--CONTROL TO RENDER - BEGIN-->";
    /// <summary>
    /// This end marker should be put just below controls to be rendered (it should be HTML comment element)
    /// </summary>
    public const string ControlToRenderEndMarker = "<!--CONTROL TO RENDER - END-->";
    /// <param name="path">Should be path to .ascx file</param>
    /// <returns>Rendered markup of loaded control</returns>

    public static string RenderControl(string path)
    {
        return RenderControl(path, null);
    }
    /// <param name="path">Should be path to .ascx file</param>
    /// <param name="dataSource">Data source which should be set via "Data" property of class that inherit UserControl</param>
    /// <returns>Rendered markup of loaded control</returns>
    public static string RenderControl(string path, object dataSource)
    {
            // A throwaway page with view state off keeps hidden state fields out of the markup.
            Page page = new Page();
            page.EnableViewState = false;
            // we need a form control
            CustomForm form = new CustomForm();
            // Server controls need a form to render inside, but the form tag itself is left out of
            // the output.
            form.DoNotRenderFormTag = true;
            page.Controls.Add(form);

            // load the user control
            UserControl userControl = (UserControl)page.LoadControl(path);


            if (dataSource != null)
            {
                Type controlType = userControl.GetType();
                PropertyInfo pi = controlType.GetProperty("Data");
                if (pi != null)
                {
                    // The property must be public, since GetProperty without binding flags finds
                    // only public members.
                    pi.SetValue(userControl, dataSource, null);
                }
                else
                {
                    throw new Exception("Loaded control " + path + "doesn't owns \"Data\" public property");
                }
                // Data is bound before the control joins the page, so binding sees the new Data
                // value.
                userControl.DataBind();

            }
            // add the user control to the control collection
            page.Controls[0].Controls.Add(userControl);


            StringWriter stringWriter = new StringWriter();
            // Requires a live HttpContext; the page runs inside the current request.
            HttpContext.Current.Server.Execute(page, stringWriter, false);
            string output = stringWriter.ToString();


            if (output.Contains(ControlToRenderBeginMarker) && output.Contains(ControlToRenderEndMarker))
            {
                // The markers are used as regex text unescaped; the match keeps both markers and
                // the shortest span between them.
                Regex regex = new Regex(string.Format("{0}(.*?){1}", ControlToRenderBeginMarker, ControlToRenderEndMarker), RegexOptions.IgnoreCase | RegexOptions.Singleline);

                return regex.Match(output).Value;

            }
            // This yields an empty pattern, so the replace leaves the output unchanged.
            string res = string.Format("{0}{1}{2}", string.Empty, string.Empty, string.Empty);
            output = Regex.Replace(output, res, string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);


          


            // return a string
            return output;
            }

}
