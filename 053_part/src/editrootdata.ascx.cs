/*
 * Lists the .htm files in the RootData/RootContent folder whose names start with a page name, and
 * writes edited HTML back into them. Data binding gathers the file paths and binds them to the
 * repeater. The protected helpers turn a path into body HTML and a display title. On save, each
 * repeater item's hidden path and editor text are paired again, and the path is checked before the
 * file is overwritten with a rebuilt page shell.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;
using UserControls;

public class Root_Setup_Controls_editRootData : System.Web.UI.UserControl
{
    protected Controls_InlineMessage InlineMessage1;
    protected Repeater rptEdits;
    protected LinkButton btnSave;

    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    /// <summary>
    /// Contents of root page would be saved in this folder 
    /// e.g. one/two/three/$a.htm
    /// File name contains root data that would be saved as well. '$' displays as slash in control's page. 'Default' corresponds to root.
    /// </summary>
    public string PageNameDataSource { get; set; }

    protected override void OnDataBinding ( EventArgs e )
    {
        base.OnDataBinding( e );
        var rootFilesPaths = getRootContentFiles( PageNameDataSource );
        // Items are bound in the reverse of the order the file search returned them.
        rptEdits.DataSource = Enumerable.Reverse( rootFilesPaths );
        rptEdits.DataBind();
    }

    /// <summary>
    /// Converts page name to file name /RootData/RootContent/[page]*.htm
    /// </summary>
    private string[] getRootContentFiles ( string pageName )
    {
        var dirPath = MapPath( "~/RootData/RootContent" );
        if( !Directory.Exists( dirPath ) )
            throw new IOException( string.Format( "Folder '{0}' with root content does not exist.", dirPath ) );
        // The page name is a file-name prefix: "Default" matches "Default.htm" and
        // "Default$a.htm". A null name yields "*.htm", which matches every file.
        string fileName = string.Format( "{0}*.htm", pageName );
        // Localized files are skipped here. Each base file found is then passed through
        // GetLocalizedFilePath, so the bound path may differ from the file that was found.
        var filters = Directory.GetFiles( dirPath, fileName ).Where( f => !LocalizationHelper.IsLocalizedFile( f ) );
        return filters
            .Select( f => LocalizationHelper.GetLocalizedFilePath( f ) )
            .ToArray();
    }

    protected string GetFileContent ( string filePath )
    {
        if( !File.Exists( filePath ) )
            throw new IOException( String.Format( "File: '{0}' does not exist thus content could not be retrieved.", filePath ) );
        var html = File.ReadAllText( filePath, Encoding.UTF8 );
        // Only the body's inner HTML reaches the editor. addPageMarkup rebuilds the rest on save,
        // so head content such as the title is not kept.
        return TextHelper.GetTagContent( html, "body" );
    }

    protected string GetFileName ( string filePath )
    {
        // For example, "Default$a" becomes "Home - a", with "Home" translated.
        return Path.GetFileNameWithoutExtension( filePath ).Replace( "$", " - " ).Replace( "Default", TH.Translate( "CommonStrings", "Home" ) );
    }

    protected void Page_Load ( object sender, EventArgs e )
    {
    }

    protected void uploadSingleImageWithResize1_ImageUploaded ( object sender, ImageFileUploadedArgs e )
    {
        var control = (Control)sender;
        // The editor is looked up in the same repeater item as the upload control, so the image
        // HTML is appended to that item's text only.
        var richTextEditor2 = control.NamingContainer.FindControl( "txtHtmlContent1" ) as txtHtmlContent;
        richTextEditor2.Text += e.AccessHtml;
    }

    /// <summary>
    /// Simply, writes html content from form into specified file paths
    /// </summary>
    protected void btnSave_Click ( object sender, EventArgs e )
    {
        foreach( RepeaterItem item in rptEdits.Items )
        {
            var hf = item.FindControl( "hfFilePath" ) as HiddenField;
            var filePath = hf.Value;
            // The checks run per item, so if one item fails, files from earlier items have already
            // been written.
            if( !File.Exists( filePath ) )
                throw new IOException( String.Format( "File: '{0}' does not exist for save", filePath ) );
            if( !isInRootContentFolder( filePath ) )
                throw new IOException( String.Format( "File: '{0}' is not located in the root content folder", filePath ) );
            var ed = item.FindControl( "txtHtmlContent1" ) as txtHtmlContent;
            File.WriteAllText( filePath, addPageMarkup( ed.Text ), Encoding.UTF8 );
        }
        InlineMessage1.Text = TH.Translate( "CommonStrings", "ChangesSavedSuccessfully" );
    }

    private bool isInRootContentFolder ( string filePath )
    {
        // Adding the separator stops a sibling folder such as "RootContentX" from passing the
        // prefix test. GetFullPath resolves ".." segments first.
        var dirPath = Path.GetFullPath( MapPath( "~/RootData/RootContent" ) )
            .TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
        var fullPath = Path.GetFullPath( filePath );
        return fullPath.StartsWith( dirPath, StringComparison.OrdinalIgnoreCase );
    }

    private string addPageMarkup ( string text )
    {
        // The editor text is inserted into the body unchanged, and the title is left empty.
        return string.Format( "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html>\r\n<head>\r\n    <title></title>\r\n</head>\r\n<body>\r\n    {0}\r\n</body>\r\n</html>", text );
    }
}
