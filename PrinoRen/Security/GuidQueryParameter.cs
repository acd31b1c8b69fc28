using System;

namespace PrinoRen.Security
{
	/// <summary>
	/// A SecureQueryParameter holding a Guid, such as a user id in an e-mailed link.
	/// </summary>
	public class GuidQueryParameter : SecureQueryParameter<Guid>
	{
		/// <summary>
		/// Reads encryptedString when it is given, otherwise keeps value to encrypt; with neither
		/// (Guid.Empty and no encryptedString) it throws ArgumentNullException.
		/// </summary>
		public GuidQueryParameter(Guid value, string encryptedString) : base(value, encryptedString)
		{
		}
	}
}
