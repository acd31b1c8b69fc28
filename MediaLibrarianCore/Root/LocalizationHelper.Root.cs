using System;
using System.Globalization;

namespace MediaLibrarianCore.Helpers
{
    public static partial class LocalizationHelper
    {
        /// <summary>
        /// The currency of the culture's country when the portal takes it, else US dollars.
        /// </summary>
        public static Currency GetSupportedCurrencyFromCulture(string culture)
        {
            Currency currency;
            if (Enum.TryParse(getRegion(culture).ISOCurrencySymbol, out currency))
                return currency;
            return Currency.USD;
        }

        /// <summary>
        /// The English name of the culture's country, e.g. "Norway" for "nb-NO".
        /// </summary>
        public static string GetEnglishCountryNameFromCulture(string culture)
        {
            return getRegion(culture).EnglishName;
        }

        private static RegionInfo getRegion(string culture)
        {
            return new RegionInfo(CultureInfo.CreateSpecificCulture(culture).Name);
        }
    }
}
