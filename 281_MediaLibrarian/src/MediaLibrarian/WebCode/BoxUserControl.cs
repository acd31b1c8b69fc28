using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Box with header and content templates instantiated into placeholders declared in markup
    /// under fixed IDs.
    /// </summary>
    public abstract class BoxUserControl : UserControl
    {
        #region Consts

        public const string HeaderContainerControlID = "HeaderContainerID";
        public const string ContentContainerControlID = "ContentContainerID";

        #endregion

        #region Interface Members

        [TemplateInstance(TemplateInstance.Single), PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate Content { get; set; }

        [TemplateInstance(TemplateInstance.Single), PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate Header { get; set; }

        #endregion

        #region Members

        private PlaceHolder _headerContainer;
        private PlaceHolder _contentContainer;

        #endregion

        #region HTML controls

        public PlaceHolder HeaderContainer
        {
            get
            {
                if (_headerContainer == null)
                    throw new HttpException(string.Format(Resources.BaseControls.ControlNotFoundFormatString, HeaderContainerControlID));
                return _headerContainer;
            }
        }

        public PlaceHolder ContentContainer
        {
            get
            {
                if (_contentContainer == null)
                    throw new HttpException(string.Format(Resources.BaseControls.ControlNotFoundFormatString, ContentContainerControlID));
                return _contentContainer;
            }
        }

        #endregion

        /// <summary>
        /// Templates are instantiated while parsing, so Content and Header must be set before their
        /// placeholders are parsed; a missing template throws here.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is PlaceHolder)
            {
                var control = (PlaceHolder)obj;
                if (control.ID == ContentContainerControlID)
                {
                    _contentContainer = control;
                    Content.InstantiateIn(control);
                }
                if (control.ID == HeaderContainerControlID)
                {
                    _headerContainer = control;
                    Header.InstantiateIn(control);
                }
            }
            base.AddParsedSubObject(obj);
        }
    }
}
