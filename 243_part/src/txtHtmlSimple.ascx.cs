/*
 * A user control wrapping a text area for the HTML editor base class, exposing its text and width
 * to the page and to validators, with an optional required check and a way to clear it.
 */
using System;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using Moxiecode.TinyMCE.Web;


  [System.Web.UI.ValidationProperty("Text")]
  [System.Web.UI.ControlValueProperty("Text")]
  public class Controls_txtHtmlSimple : HtmlEditorUserControl, IClearableControl
  {
    protected TextArea txtArea;
    protected CustomValidator cvBody;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    public bool IsRequired
    {
      // Required-ness is just cvBody's visibility, so hiding the validator makes the field
      // optional.
      get { return cvBody.Visible; }
      set { cvBody.Visible = value; }
    }

    public string Text
    {
      get { return txtArea.Value; }
      set { txtArea.Value = value; }
    }

    public Unit Width
    {
      get { return txtArea.Width; }
      set { txtArea.Width = value; }
    }

    public void ClearControl()
    {
      txtArea.Value = string.Empty;
    }

    protected void cvBody_ServerValidate(object source, ServerValidateEventArgs args)
    {
      // Null or empty text fails, but whitespace-only text passes.
      args.IsValid = !string.IsNullOrEmpty(txtArea.Value);
    }

    /// <summary>
    /// Supplies txtArea to the base class.
    /// </summary>
    protected override TextArea TextAreaControl
    {
      get { return txtArea; }
    }

    protected override bool LinkCssFiles
    {
      get { return true; }
    }
  }
