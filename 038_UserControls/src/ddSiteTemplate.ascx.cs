/*
 * Lets a user pick a site template either from a drop-down list or from a thumbnail browser shown
 * in a modal popup. The drop-down is filled once, at initialization, from cached template lists
 * that are site-specific or root-level depending on ShowRootTemplates. The browse button binds the
 * same list and its categories to the thumbnail control and opens the popup. Choosing a thumbnail
 * writes its name into the drop-down selection and closes the popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls.WebParts;
using System.Collections.Generic;
using MediaLibrarianCore.Helpers;

namespace UserControls
{
  public class ddSiteTemplate : System.Web.UI.UserControl, IWebEditor
  {
    protected DropDownList ddList1;
    protected ImageButton btnBrowse;
    protected LinkButton btnModalOK;
    protected Controls_templateThumbnails TemplateThumbnails1;
    protected Panel panelThumbnails;
    protected Panel popupPanel;
    protected LinkButton btnDummy;
    protected AjaxControlToolkit.ModalPopupExtender ModalPopupExtender1;
    protected UpdatePanel UpdatePanel1;
    protected Controls_UpdateProgress UpdateProgress1;

    protected ProfileCommon Profile
    {
      get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
      get
      {
        return (ASP.global_asax)Context.ApplicationInstance;
      }
    }

    public string SelectedValue
    {
      get
      {
        // EnsureData runs first so the list has items even if this property is used before OnInit.
        EnsureData();
        return ddList1.SelectedValue;
      }
      set
      {
        EnsureData();
        // The old selection is cleared first, so a null or empty value leaves nothing selected.
        ddList1.ClearSelection();
        if (String.IsNullOrEmpty(value))
          return;
        ddList1.SelectedValue = value;
      }
    }

    public bool EnableEnlargedPreview
    {
      get { return TemplateThumbnails1.EnableEnlargedPreview; }
      set { TemplateThumbnails1.EnableEnlargedPreview = value; }
    }

    public bool DisableFiltering
    {
      get { return TemplateThumbnails1.DisableFiltering; }
      set { TemplateThumbnails1.DisableFiltering = value; }
    }

    public bool ShowRootTemplates
    {
      get { return TemplateThumbnails1.ShowRootTemplates; }
      set { TemplateThumbnails1.ShowRootTemplates = value; }
    }

    protected virtual void EnsureData()
    {
      // Binding happens only while the list is empty, so later calls reuse the existing items.
      // Changing ShowRootTemplates after that does not rebind the drop-down, though the browse
      // popup reads the current setting.
      if (ddList1.Items.Count == 0)
      {
        List<string> categories;
        ddList1.DataSource = GetTemplates(out categories);
        ddList1.DataBind();
      }
    }

    protected List<SiteTemplateUI> GetTemplates(out List<string> categories)
    {
      // The categories returned here feed the thumbnail control's filtering; EnsureData discards
      // them.
      if (!ShowRootTemplates)
        return TemplateHelper.GetAllTemplatesCached(SiteHelper.GetCurrentSiteName(), out categories);
      else
        return TemplateHelper.GetAllRootTemplatesCached(out categories);
    }

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
      EnsureData();
      // These client-side handlers swap the button image on hover.
      btnBrowse.Attributes.Add("onmouseover", String.Format("this.src='{0}'", ResolveUrl(Resources.ImagePaths.browse19_hv)));
      btnBrowse.Attributes.Add("onmouseout", String.Format("this.src='{0}'", ResolveUrl(Resources.ImagePaths.browse19)));
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    } //Page_Load

    protected void ddList1_DataBound(object sender, EventArgs e)
    {
    }

    protected void btnBrowse_Click(object sender, ImageClickEventArgs e)
    {
      List<string> categories;
      TemplateThumbnails1.DataSource = GetTemplates(out categories);
      TemplateThumbnails1.DataSourceCategories = categories;
      TemplateThumbnails1.DataBind();
      ModalPopupExtender1.Show();
    }

    protected void TemplateThumbnails1_TemplateSelected(object sender, SiteTemplateEventArgs e)
    {
      SelectedValue = e.TemplateName;
      ModalPopupExtender1.Hide();
      // Re-renders UpdatePanel1 on the partial postback.
      UpdatePanel1.Update();
    }

    #region IWebEditor Members

    public object EditorValue
    {
      get
      {
        return SelectedValue;
      }
      set
      {
        // A null value passes the cast and clears the selection; a value that is not a string
        // throws InvalidCastException.
        SelectedValue = (string)value;
      }
    }

    public void SetParameter(object parameter)
    {
    }

    #endregion
  }
}
