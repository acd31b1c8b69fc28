/*
 * Shows a site header either as an image or as text, choosing between them when the control is
 * data bound. The caller sets the four plain properties before DataBind; OnDataBinding then fills
 * either the preview image control or the literal and hides the other. The child controls are
 * looked up by fixed IDs, so the control's markup must contain a Literal, a
 * PreviewImageUserControl and a PlaceHolder with those IDs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using PlaceHolder = System.Web.UI.WebControls.PlaceHolder;

/* this is about the header control which displays in the header image or text */

namespace MediaLibrarian.WebCode
{
    [LicenseProvider(typeof (ViewUserControlLicenseProvider))]
    public class HeaderInfoViewControl : BaseUserControl
    {
        #region constants
        /// <summary>
        /// IDs that FindControl looks for; renaming a child in the markup without changing these
        /// makes the matching property throw.
        /// </summary>
        public const string PreviewImageControlID = "PreviewImage1";
        public const string LiteralControlID = "litHeader";
        public const string PlaceHolderImageControlID = "phHeaderImage";
        #endregion

        #region members
        /// <summary>
        /// Raw image bytes and their content type, used only when HeaderIsImage is true.
        /// </summary>
        private byte[] _headerImage;
        private string _headerImageType;
        /// <summary>
        /// Nullable: null acts like false, so an unset flag shows the text header.
        /// </summary>
        private bool? _headerIsImage;
        private string _headerText;
        #endregion

        #region constructors
        public HeaderInfoViewControl()
        {
            LicenseManager.Validate(typeof(HeaderInfoViewControl));
        }
        #endregion

        #region public properties and etc.
        public byte[] HeaderImage
        {
            get { return _headerImage; }
            set { _headerImage = value; }
        }

        public string HeaderImageType
        {
            get { return _headerImageType; }
            set { _headerImageType = value; }
        }

        public bool? HeaderIsImage
        {
            get { return _headerIsImage; }
            set { _headerIsImage = value; }
        }

        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; }
        }


        /// <summary>
        /// Returns literal control based on its ID specified in LiteralControlID
        /// Use in runtime controls
        /// </summary>
        public Literal LiteralControl
        {
            get
            {
                Literal literal = FindControl(LiteralControlID) as Literal;
                if (literal == null)
                    throw new HttpException(string.Format(Resources.Exceptions.ControlNotFound, LiteralControlID));
                return literal;
            }
        }

        /// <summary>
        /// Returns the current fields control. Use in runtime controls
        /// </summary>
        public PreviewImageUserControl PreviewImageControl
        {
            get
            {
                PreviewImageUserControl previewControl = FindControl(PreviewImageControlID) as PreviewImageUserControl;
                if (previewControl == null)
                    throw new HttpException(string.Format(Resources.Exceptions.ControlNotFound, PreviewImageControlID));
                return previewControl;
            }
        }


        public PlaceHolder PlaceHolderImageControl
        {
            get
            {
                PlaceHolder placeholder = FindControl(PlaceHolderImageControlID) as PlaceHolder;
                if (placeholder == null)
                    throw new HttpException(string.Format(Resources.Exceptions.ControlNotFound,
                                                           PlaceHolderImageControlID));
                return placeholder;
            }
        }       
        #endregion

        #region methods
        protected override void OnDataBinding(EventArgs e)
        {
                base.OnDataBinding(e);

                // GetValueOrDefault(false) sends both null and false to the text branch.
                if (HeaderIsImage.GetValueOrDefault(false))
                {
                    // ContentKey joins HeaderImageControl with the current site's name, so each
                    // site gets its own key.
                    var binaryContent = new BinaryContent()
                                            {
                                                Content = HeaderImage,
                                                ContentType = HeaderImageType,
                                                ContentKey = MediaLibrarianCore.SiteActions.HeaderImageControl + SiteHelperObject.SiteName
                                            };
                    PreviewImageControl.DataSource = binaryContent;
                    PreviewImageControl.DataBind();
                    // The whole placeholder is toggled, so anything else inside it shows or hides
                    // with the image.
                    PlaceHolderImageControl.Visible = true;
                    LiteralControl.Visible = false;
                }
                else
                {
                    // A null HeaderText leaves the literal rendering nothing.
                    LiteralControl.Text = HeaderText;
                    PlaceHolderImageControl.Visible = false;
                    LiteralControl.Visible = true;
                }
            }
        #endregion
        }
    }
