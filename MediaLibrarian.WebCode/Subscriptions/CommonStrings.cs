using MediaLibrarianCore;

namespace Resources
{
    /// <summary>
    /// The CommonStrings texts (MediaLibrarian.WebCode/Texts/CommonStrings.restext) as properties.
    /// </summary>
    public partial class CommonStrings
    {
        public static string Upgrade
        {
            get { return TH.Translate("CommonStrings", "Upgrade"); }
        }
    }
}
