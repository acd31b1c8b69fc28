using System.Web.UI;

namespace MediaLibrarianCore.Helpers
{
    public static partial class ClientScriptHelper
    {
        /// <summary>
        /// jQuery 1.4.2 isn't served by any registry; the shipped jQuery 1.x (jquery.js) serves it.
        /// </summary>
        public const string JQuery142ScriptURL = JQueryScriptURL;
        public const string JQueryDPasswordScriptURL = "~/js/jquery.dPassword.js";
        public const string JQueryZalnoRoScriptURL = "~/js/jquery.zalnoRo.js";
        public const string JQueryCornerScriptURL = "~/js/jquery.corner.js";

        public static void RegisterJQuery142Include(Page page)
        {
            registerInclude(page, "JQuery142", JQuery142ScriptURL);
        }

        /// <summary>
        /// The jQuery plug-in that shows a password box's last typed character only (dPassword).
        /// </summary>
        public static void RegisterJQueryDPasswordInclude(Page page)
        {
            registerInclude(page, "JQueryDPassword", JQueryDPasswordScriptURL);
        }

        /// <summary>
        /// The jQuery plug-in that rounds the corners of boxes (corner).
        /// </summary>
        public static void RegisterJQueryCornerInclude(Page page)
        {
            registerInclude(page, "JQueryCorner", JQueryCornerScriptURL);
        }

        /// <summary>
        /// The portal's own jQuery plug-ins (zalnoRo).
        /// </summary>
        public static void RegisterJQueryZalnoRoInclude(Page page)
        {
            registerInclude(page, "JQueryZalnoRo", JQueryZalnoRoScriptURL);
        }
    }
}
