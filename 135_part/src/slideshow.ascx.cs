/*
 * User control code-behind that passes the slideshow extender the IDs of the media it should show.
 * A caller sets DataSource and then data-binds the control, and OnDataBinding turns the list into
 * a semicolon-joined ID string stored as the extender's ContextKey.
 */
using System;
using System.Collections.Generic;
using MediaLibrarianCore;
 

public partial class Controls_slideshow : System.Web.UI.UserControl
{
    #region Fields (1) 

    private IList<Media> _dataSource;


  #endregion Fields 

    #region Properties (4) 
    
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public AjaxControlToolkit.SlideShowExtender SlideShowExtenderControl
    {
        get { return this.slideshowextend1; }
    }

    public IList<Media> DataSource
    {
        get
        {
            return this._dataSource;
        }
        set
        {
            this._dataSource = value;
        }
    }

   #endregion Properties 

    #region Events (2) 
    /// <summary>
    /// Binds data to SlideshowControl Image 
    /// </summary>
    /// <param name="e"></param>
    protected override void OnDataBinding(EventArgs e)
    {
        // The key reflects whatever DataSource holds at bind time, so DataSource must be assigned
        // before binding; a null or empty list gives an empty key.
        this.slideshowextend1.ContextKey = serializeMediaIDs(this.DataSource);

        base.OnDataBinding(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }


    #endregion Events 

    #region Methods (1) 

    // Private Methods (1) 

    private string serializeMediaIDs(IList<Media> mediaObjects)
    {
        if (mediaObjects == null || mediaObjects.Count == 0)
            return string.Empty;

        List<string> Ids = new List<string>();

        foreach(Media item in mediaObjects)
        {
            // Repeated IDs are skipped and first-seen order is kept, so IDs 3, 5, 3 yield "3;5".
            if(!Ids.Contains(item.MediaID.ToString()))
            {
                Ids.Add(item.MediaID.ToString());
            }
        }

        return string.Join(";", Ids.ToArray()); 
    }

    #endregion Methods 
}
