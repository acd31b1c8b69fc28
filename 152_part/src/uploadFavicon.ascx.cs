/*
 * Takes an uploaded .ico file, checks it, saves it in the upload temp folder and previews it
 * through image.axd; SaveFavIcon later moves that temp file to the application root. The preview
 * image's URL is the only state linking these steps: upload sets it, saving reads it to find the
 * temp file and then points it at the root copy.
 */
using System;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class Root_Setup_Controls_uploadFavicon : System.Web.UI.UserControl
{
	/// <summary>
	/// Evaluates to "favicon.ico", used as both the temp file name and the root file name.
	/// </summary>
	public static readonly string FavIconFileName = VirtualPathUtility.GetFileName("~/favicon.ico");

	protected FileUpload FileUpload1;
	protected Button btnUpload;
	protected Label labError;
	protected Image imgFav;
	protected HtmlGenericControl divNewFav;

	protected new ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
	protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

	/// <summary>
	/// Indicates whether a new favicon has been uploaded
	/// </summary>
	public bool IsIconUploaded
	{
		// Image.ImageUrl is kept in view state, so an upload on one postback still counts on later
		// postbacks.
		get{ return !string.IsNullOrEmpty(imgFav.ImageUrl);}
	}

	/// <summary>
	/// Moves favicon from temp dir to root
	/// </summary>
	/// <exception cref="InvalidOperationException"></exception>
	public void SaveFavIcon()
	{
		if (!IsIconUploaded)
			throw new InvalidOperationException("No favicon has been uploaded yet and thus can not be saved.");

		string sNewPath = "~/" + FavIconFileName;
		string sNewFullName = Server.MapPath(sNewPath);

		// Recovers the temp file's virtual path from the imagepath value in the preview URL.
		string sTempPath = MediaLibrarian.WebCode.HttpHandlers.ImageHandler.ExtractImagePath(imgFav.ImageUrl);
		string sTempPhysPath = Server.MapPath(sTempPath);

		FileUtils.MoveFile(sTempPhysPath, sNewFullName);

		// Repoints the preview at the moved root file so it keeps showing.
		imgFav.ImageUrl = string.Format("~/image.axd?{0}=true&{1}={2}", "nocache", "imagepath", Server.UrlEncode(sNewPath));
	}

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected void btnUpload_Click(object sender, EventArgs e)
	{
		// ValidateFile has already set the error text when it returns false.
		if (!ValidateFile(FileUpload1.PostedFile))
			return;

		string sFolder = Server.MapPath(ConfigHelper.UploadTempFolder);
		if (!Directory.Exists(sFolder))
			Directory.CreateDirectory(sFolder);

		// The fixed name means a second upload replaces the first temp file.
		string sFile = Path.Combine(sFolder, FavIconFileName);

		FileUpload1.SaveAs(sFile);
		// The ~-rooted path lets SaveFavIcon map it back with Server.MapPath.
		imgFav.ImageUrl = string.Format("~/image.axd?{0}=true&{1}={2}", "nocache", "imagepath", Server.UrlEncode(PathHelper.ConvertPhysicalPathToRootOperatorPath(sFile, Request.PhysicalApplicationPath)));
	}

	/// <summary>
	/// Checks if the posted file is a non-empty ico file
	/// </summary>
	/// <param name="postedFile">The uploaded file</param>
	private bool ValidateFile(HttpPostedFile postedFile)
	{
		// Checks run in order (missing, extension compared case-insensitively so "ICON.ICO"
		// passes, empty), and the first failure sets the message.
		if (postedFile == null)
		{
			labError.Text = TH.Translate(this, "Error_locPleaseChooseIcoFile");
			return false;
		}

		//validate extension
		if (string.Compare(Path.GetExtension(postedFile.FileName), ".ico", true) != 0)
		{
			labError.Text = TH.Translate(this, "Error_InvalidFileFormat");
			return false;
		}
		//validate content size
		if (postedFile.ContentLength == 0)
		{
			labError.Text = TH.Translate(this, "Error_EmptyFile");
			return false;
		}

		return true;
	}


	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);

		divNewFav.Visible = !string.IsNullOrEmpty(imgFav.ImageUrl);

		RegisterClientScript();
	}

	private void RegisterClientScript()
	{
		ClientScriptHelper.RegisterJQuery142Include(Page);
		ClientScriptHelper.RegisterJQueryZalnoRoInclude(Page);
	}
}
