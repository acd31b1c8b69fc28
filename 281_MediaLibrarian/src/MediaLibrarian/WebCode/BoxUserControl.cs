/*
 * Templated box control. While the markup is parsed, it records the PlaceHolder children that have
 * the header and content IDs and fills each one with its template if that template is already set.
 * On Init it instantiates whichever template was not placed during parsing. Two flags make sure
 * each template is instantiated only once, whichever path runs first. The container properties
 * throw HttpException when the matching placeholder was never parsed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MediaLibrarian.WebCode
{
    public abstract class BoxUserControl : UserControl
    {
        #region Consts

        /// <summary>
        /// The PlaceHolder controls in the markup must use exactly these IDs to be found.
        /// </summary>
        public const string HeaderContainerControlID = "HeaderContainerID";
        public const string ContentContainerControlID = "ContentContainerID";

        #endregion

        #region Interface Members

        /// <summary>
        /// TemplateInstance.Single lets the page reach controls inside the template directly as
        /// members.
        /// </summary>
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

        /// <summary>
        /// It throws instead of returning null, so a placeholder missing from the markup is
        /// reported by its expected ID.
        /// </summary>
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
        /// Templates set before the placeholders are parsed are instantiated while parsing; Mono sets
        /// them later, so those are instantiated on Init.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is PlaceHolder)
            {
                var control = (PlaceHolder)obj;
                // A template already assigned at this point is instantiated now and flagged, so
                // OnInit skips it.
                if (control.ID == ContentContainerControlID)
                {
                    _contentContainer = control;
                    if (Content != null) { Content.InstantiateIn(control); _contentInstantiated = true; }
                }
                if (control.ID == HeaderContainerControlID)
                {
                    _headerContainer = control;
                    if (Header != null) { Header.InstantiateIn(control); _headerInstantiated = true; }
                }
            }
            // Every parsed object still goes to the base, placeholder or not, so it joins the
            // control tree.
            base.AddParsedSubObject(obj);
        }

        private bool _contentInstantiated, _headerInstantiated;

        /// <summary>
        /// This runs before base.OnInit. If a template is set but its placeholder was never parsed,
        /// the container getter throws here.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (!_contentInstantiated && Content != null) Content.InstantiateIn(ContentContainer);
            if (!_headerInstantiated && Header != null) Header.InstantiateIn(HeaderContainer);
            _contentInstantiated = _headerInstantiated = true;
            base.OnInit(e);
        }
    }
}
