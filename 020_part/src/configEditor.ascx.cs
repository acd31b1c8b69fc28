using System;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Security;
using System.Configuration;

public partial class Root_Admin_Controls_configEditor : System.Web.UI.UserControl
{
    #region constants
    /// <summary>
    /// Used to set the length of the rows that are zebrastriped.
    /// </summary>
    public const int ColorizeSubstringLength = 16;
    #endregion

    #region Typed Properties
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion

    #region protected
    protected void Page_Load(object sender, EventArgs e)
    {
       
        // On postback the grid is rebuilt by the edit, cancel and update handlers after they set
        // EditIndex, so binding here would be redundant.
        if (IsPostBack) return;
        ReadWebConfig();
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // EditIndex must be set before rebinding, since the grid picks its edit template during
        // DataBind.
        GridView1.EditIndex = e.NewEditIndex;
        this.ReadWebConfig();
    }
  
    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        GridView1.EditIndex = -1;
        this.ReadWebConfig();
    }
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        Literal lit = GridView1.Rows[e.RowIndex].FindControl("litKey") as Literal;
        UserControls.ConfigEditorValueControl valCtrl = GridView1.Rows[e.RowIndex].FindControl("configEditorValueControl1") as UserControls.ConfigEditorValueControl;
        string val = valCtrl.GetValue();
        // Throws a NullReferenceException if the edit template lacks either control, and
        // UpdateConfig throws if the key is no longer in appSettings.
        UpdateConfig(lit.Text, val);
        GridView1.EditIndex = -1;
        ReadWebConfig();
    }
    #endregion protected
   
    #region private
    /// <summary>
    /// Reads the Web.config file into the GridView
    /// </summary>
    private void ReadWebConfig()
    {
        
        //open web.config
        Configuration webConfig = WebConfigurationManager.OpenWebConfiguration("~");
        
        //Create a dataTable to bind to grid
        DataTable table = new DataTable();
        table.Columns.Add("Key");
        table.Columns.Add("Value");

        //get all appSettings keys
        string[] keys = webConfig.AppSettings.Settings.AllKeys;

        //loop thru keys adding to table for grid binding
        foreach (string key in keys)
        {
            // Rows follow the order of AllKeys, which the banding in ColorizeGrid relies on to
            // group keys by shared prefix.
            DataRow row = table.NewRow();
            row["Key"] = key;
            row["Value"] = webConfig.AppSettings.Settings[key].Value;
            table.Rows.Add(row);
        }
        //set datasource to grid
        GridView1.DataSource = table;
        //bind table
        GridView1.DataBind();
    }
    /// <summary>
    /// Saves the config values to the web.config
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    private void UpdateConfig(string key, string value)
    {
        //Get the web.config
        Configuration webConfig = WebConfigurationManager.OpenWebConfiguration("~");

        //update it
        webConfig.AppSettings.Settings[key].Value = value;

        //save it
        //make app go down to update web.config
        webConfig.Save(ConfigurationSaveMode.Minimal, false);
        // Unloading the AppDomain restarts the application so running code picks up the saved
        // value; the rebind that follows still runs for this response.
        HttpRuntime.UnloadAppDomain();//forces app to cycle and reload settings
      
    }
    #endregion private
   
    #region Render
    protected override void Render(HtmlTextWriter writer)
    {
        // Runs at render time, after any rebind in the edit, cancel or update handlers, so the
        // CssClass is applied to the rows that are actually written out.
        this.ColorizeGrid();
        base.Render(writer);
    }
    /// <summary>
    /// Used to alias every other row.
    /// </summary>
    private void ColorizeGrid()
    {
        // Starts as "!" so the first row never matches and always opens a new band, flipping
        // colorRow from true to false on that row.
        string markKey = "!";
        bool colorRow = true;

        //walk rows
        foreach (GridViewRow row in this.GridView1.Rows)
        {
            //set ref to key
            Literal literal = row.FindControl("litKey") as Literal;
            //init key string
            string key = literal.Text;
            
            //determine if row is alternate row
            if (!key.StartsWith(markKey))
            {
                // The shade flips only when a key does not share the current band's prefix, so
                // consecutive keys with a common 16-character start stay in one band; e.g.
                // "Mail.Smtp.Server" then "Mail.Smtp.ServerPort" share one shade.
                colorRow = !colorRow;
                //choose the length of the substring to compare (for alternate row determination)
                markKey = key.Length <= ColorizeSubstringLength ? key : key.Substring(0, ColorizeSubstringLength);
            }
       
            //if altertnate row asign it the alt row style for odd and even row coloring
            if (colorRow)
            {
                row.CssClass = "altRow";
            }  
        }
       
    }
    #endregion Render

    #region config

    /// <summary>
    /// Encrypts the <appsettings> section of the web.config file.
    /// </summary>
    /// <remarks>
    /// Utilizes the <see cref="RsaProtectedConfigurationProvider">RSA encryption provider</see>. This
    /// will separate the decryption key on to your machine from the web.config file. That way you 
    /// could view the web.config file using a text editor, but the key/value pairs within the 
    /// appSettings element appear encrypted.
    /// </remarks>
    private void EncryptAppSettings()
    {
        Configuration webConfig = WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);
        AppSettingsSection appSettings = (AppSettingsSection)webConfig.GetSection("appSettings");
        // Skips already protected sections, which avoids encrypting the section a second time.
        if (!appSettings.SectionInformation.IsProtected)
        {
            appSettings.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
            // ForceSave makes the section get written even though its values are unchanged, so the
            // encrypted form reaches the file.
            appSettings.SectionInformation.ForceSave = true;
            webConfig.Save(ConfigurationSaveMode.Modified);
        }
    }
   
    /// <summary>
    /// Decrypts the <appSettings> element of the web.config
    /// </summary>
    private void DecryptAppSettings()
    {
        Configuration configFile = WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);
        AppSettingsSection appSettings = (AppSettingsSection)configFile.GetSection("appSettings");
        if (appSettings.SectionInformation.IsProtected)
        {
            // Save with Modified writes the section back in plain text once protection is removed.
            appSettings.SectionInformation.UnprotectSection();
            appSettings.SectionInformation.ForceSave = true;
            configFile.Save(ConfigurationSaveMode.Modified);
        }
       
    }
    #endregion config

}
