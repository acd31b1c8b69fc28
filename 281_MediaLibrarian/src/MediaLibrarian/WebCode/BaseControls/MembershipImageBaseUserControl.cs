/*
 * Resolves profile picture paths for controls bound to a User. It uses the user's thumbnail, or a
 * gender-specific placeholder when the user has none, and passes the result through
 * ImageHandler.ResolveImagePath. It can also tell whether a path points at one of the placeholder
 * images, so callers can distinguish a real picture from a default one.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using WebCode.ApplicationSettings;
using MediaLibrarianCore;
using MediaLibrarian.WebCode.HttpHandlers;

namespace MediaLibrarian.WebCode.BaseControls
{
    public abstract class MembershipImageBaseUserControl : InstanceBoundUserControl<User, Guid>
    {
        protected string GetThumbFilePath(User user)
        {
            // A null user gives an empty string, and ResolveImagePath is not called.
            if (user == null) return string.Empty;
            string retVal = !string.IsNullOrEmpty(user.PictureThumbFilePath)
                ? user.PictureThumbFilePath
                : resolveEmptyImagePath(user.Gender);

            return ImageHandler.ResolveImagePath(retVal, true);
        }

        protected bool IsEmptyProfileImagePath(string imagePath)
        {
            // An empty or null path counts as not a placeholder.
            if (string.IsNullOrEmpty(imagePath)) return false;
            // The match is a case-insensitive substring search under the current culture, so a
            // full resolved URL containing a placeholder file name also counts.
            return imagePath.IndexOf(CommonData.EmptyImageFileName, StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                imagePath.IndexOf(CommonData.EmptyMaleImageFileName, StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                imagePath.IndexOf(CommonData.EmptyFemaleImageFileName, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private string resolveEmptyImagePath(Gender? gender)
        {
            // A null gender, or any value other than Male or Female, falls back to the generic
            // placeholder.
            if (!gender.HasValue) return CommonData.EmptyImageFileName;
            switch (gender.Value)
            {
                case Gender.Male:
                    return CommonData.EmptyMaleImageFileName;
                case Gender.Female:
                    return CommonData.EmptyFemaleImageFileName;
                default:
                    return CommonData.EmptyImageFileName;
            }
        }
    }
}
