namespace UserControls
{
    public partial class UploadSingleImageWithResize
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.Button btnUpload;

        protected global::System.Web.UI.WebControls.Label labError;
    }
}
