using System.Threading;
using MediaLibrarianCore.Resources;

namespace MediaLibrarianCore
{
    public static partial class TH
    {
        /// <summary>
        /// The name of the country (its English name, as profiles keep it) in the UI culture; the
        /// English name itself when the country is unknown.
        /// </summary>
        public static string TranslateCountry(string country)
        {
            if (string.IsNullOrEmpty(country))
                return country;
            return Countries.ResourceManager.GetString(country, Thread.CurrentThread.CurrentUICulture) ?? country;
        }
    }
}
