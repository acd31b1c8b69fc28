/*
 * ScrollbarPanel picks its scrollbar mode from the browser version when constructed.
 * CustomPlaceHolder makes its visibility depend on app settings as well as on its own Visible
 * flag, and uses that result while parsing to decide whether child markup is added at all.
 */
namespace MediaLibrarianWeb.CustomWebControls {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.Services;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Linq;
    using MediaLibrarianCore;
    using MediaLibrarianCore.Helpers;
    using PrinoRen;
    
    
    public class ScrollbarPanel : Panel
    {
        public ScrollbarPanel()
        {
            // IE older than 8 gets horizontal scrollbars only; other browsers get scrollbars as
            // needed in both directions.
            this.ScrollBars = (BrowserHelper.IsIELessThan8()) ? ScrollBars.Horizontal : ScrollBars.Auto;
        }
    }

    /// <summary>
    /// 强类型的 Placeholder Control, 解决了 Recaptcha 插件无法使用Placeholder Control的问题
    /// </summary>
    public class CustomPlaceHolder : PlaceHolder
    {
        public const string VisibilityAppKeysDelimiter = ";";

        /// <summary>
        /// 控制 PlaceHolder 是否可见所依赖的Config Key。多个keys以 VisibilityAppKeysDelimiter 隔开.
        /// 意味着多个配置AND起来，决定该控件是否可见。全部符合要求的话，该控件将可见。
        /// 注意：该属性，更改应在Visible=true/false之前
        /// </summary>
        public string VisibilityAppKeys { get; set; }

        /// <summary>
        /// The key string is split again on every read, so one Visible check can split it twice.
        /// </summary>
        public string[] VisibilityAppKeysArray
        {
            get { return TextHelper.SplitString(this.VisibilityAppKeys, VisibilityAppKeysDelimiter); }
        }

        public override bool Visible
        {
            get
            {
                // With no keys, the control behaves like a plain PlaceHolder.
                if (VisibilityAppKeysArray != null && VisibilityAppKeysArray.Length > 0)
                {
                    if (base.Visible) //为true才判断，否则没有必要判断
                    {
                        // All is true only if every key's setting reads as true; e.g. "A;B" with A
                        // true and B false hides the control even though Visible was set true.
                        return VisibilityAppKeysArray
                            .All(appkey => ConfigHelper.GetAppSettingBool(appkey));
                    }

                    return false; //如果手动设置的visible=false，似乎并不影响VisibilityAppKeysArray属性的返回
                }

                else
                {
                    return base.Visible;
                }
            }

            set
            {
                base.Visible = value;
            }
        }

        protected override void AddParsedSubObject(object obj)
        {
            // The check runs while child markup is parsed, so the keys and Visible must already
            // hold their final values then; children skipped here are not added later if the
            // control becomes visible.
            if (Visible)
            {
                base.AddParsedSubObject(obj);
            }
        }
    }
}
