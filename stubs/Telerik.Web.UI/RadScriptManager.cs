// Stands in for Telerik.Web.UI.RadScriptManager of the Telerik UI for ASP.NET AJAX suite (not served
// by any registry): the page's System.Web.UI.ScriptManager, declared in markup or added by
// BaseMasterPage at the head of the form. The real one can combine the page's scripts into one
// request through its own handler; here the setting is only kept, and the scripts are served as the
// plain ScriptManager serves them.
using System;
using System.ComponentModel;
using System.Web.UI;

namespace Telerik.Web.UI
{
    /// <summary>
    /// A <see cref="ScriptManager"/> with the settings the pages give it.
    /// </summary>
    public class RadScriptManager : ScriptManager
    {
        /// <summary>
        /// Gets or sets whether the page's scripts are to be combined into one request. Kept only:
        /// this stand-in serves each script on its own. True by default.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableScriptCombine
        {
            get
            {
                object value = ViewState["EnableScriptCombine"];
                return value == null ? true : (bool)value;
            }
            set { ViewState["EnableScriptCombine"] = value; }
        }
    }
}
