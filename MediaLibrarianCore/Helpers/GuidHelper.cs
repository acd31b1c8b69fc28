using System;
using PrinoRen;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Reads Guids from text, in the standard formats or as a 22-character ShortGuid.
    /// </summary>
    public static class GuidHelper
    {
        public static bool TryParseGuid(string text)
        {
            Guid guid;
            return TryParseGuid(text, out guid);
        }

        public static bool TryParseGuid(string text, out Guid guid)
        {
            guid = Guid.Empty;
            if (String.IsNullOrEmpty(text))
                return false;
            if (Guid.TryParse(text, out guid))
                return true;
            try
            {
                guid = ShortGuid.Parse(text);
                return true;
            }
            catch (FormatException)
            {
                guid = Guid.Empty;
                return false;
            }
        }
    }
}
