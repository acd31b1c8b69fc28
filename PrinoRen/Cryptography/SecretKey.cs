using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Configuration;

namespace PrinoRen.Cryptography
{
	/// <summary>
	/// The application secret behind Symmetric and the secure query parameters. It comes from the
	/// appSettings value "PrinoRen.SecretKey"; set it so encrypted values outlive a restart and are
	/// shared by every server of a farm. Without it a random secret is made once per application
	/// domain, so values encrypted before a restart can no longer be read.
	/// </summary>
	internal static class SecretKey
	{
		#region constants

		public const string SECRET_KEY_SETTING = "PrinoRen.SecretKey";

		#endregion

		#region fields

		private static readonly byte[] _secret = readSecret();

		#endregion

		#region methods

		/// <summary>
		/// A 32-byte key for one purpose; different purposes give unrelated keys.
		/// </summary>
		public static byte[] Derive(string purpose)
		{
			if (String.IsNullOrEmpty(purpose))
				throw new ArgumentNullException("purpose", "purpose can't be null");

			using (HMACSHA256 hmac = new HMACSHA256(_secret))
				return hmac.ComputeHash(Encoding.UTF8.GetBytes(purpose));
		}

		static byte[] readSecret()
		{
			string setting = WebConfigurationManager.AppSettings[SECRET_KEY_SETTING];
			if (String.IsNullOrEmpty(setting))
			{
				byte[] random = new byte[32];
				using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
					rng.GetBytes(random);
				return random;
			}

			// Stretches a typed pass phrase; the fixed salt keeps the key the same on every server.
			using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(setting, Encoding.UTF8.GetBytes("PrinoRen.SecretKey.Salt"), 10000))
				return kdf.GetBytes(32);
		}

		#endregion
	}
}
