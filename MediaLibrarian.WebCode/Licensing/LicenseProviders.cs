using System;
using System.ComponentModel;

/// <summary>
/// The licence provider named by [LicenseProvider] on the pages (BasePage). The licence
/// evaluation is missing from the project, so it refuses: no licence is granted and
/// LicenseManager.Validate throws LicenseException. No key, setting or date changes that.
/// </summary>
public sealed class PageLicenseProvider : System.ComponentModel.LicenseProvider
{
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
    {
        return null;
    }
}

/// <summary>
/// The licence provider named by [LicenseProvider] on the licensed user controls and
/// attributes. Like PageLicenseProvider it refuses: no licence is granted.
/// </summary>
public sealed class ViewUserControlLicenseProvider : System.ComponentModel.LicenseProvider
{
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
    {
        return null;
    }
}

namespace Licensing
{
    /// <summary>
    /// The licence provider of the product, named by [LicenseProvider] on the setup master pages.
    /// Like the other providers it refuses: no licence is granted.
    /// </summary>
    public sealed class ProductLicenseProvider : System.ComponentModel.LicenseProvider
    {
        /// <summary>
        /// Prepares the provider after a successful validation; there is no licence data to load,
        /// so there is nothing to prepare, and it grants nothing.
        /// </summary>
        public static void Initialize()
        {
        }

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }
    }
}
