using System;
using System.ComponentModel;

namespace PrinoRen
{
	/// <summary>
	/// The licence provider named by [LicenseProvider(typeof(PrinoRen.LicenseProvider))]. The licence
	/// evaluation is missing, so it refuses: GetLicense never grants a licence and
	/// LicenseManager.Validate throws LicenseException. No key, setting, date or test can make it
	/// grant one.
	/// </summary>
	public class LicenseProvider : System.ComponentModel.LicenseProvider
	{
		/// <summary>
		/// Always null: no licence is granted.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return null;
		}
	}
}
