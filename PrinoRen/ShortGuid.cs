using System;

namespace PrinoRen
{
	/// <summary>
	/// A Guid written as 22 URL-safe base64 characters (letters, digits, '-' and '_'), e.g. for a
	/// short id in a query string. It converts implicitly from and to Guid.
	/// </summary>
	[Serializable]
	public struct ShortGuid
	{
		#region fields

		private readonly Guid _guid;

		#endregion

		#region constructors

		private ShortGuid(Guid guid)
		{
			_guid = guid;
		}

		#endregion

		#region methods

		/// <summary>
		/// Reads the 22-character form back. Only the exact text ToString gives is accepted; any
		/// other text, including a Guid in its usual form, throws FormatException.
		/// </summary>
		public static ShortGuid Parse(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value", "value can't be null");
			if (value.Length != 22)
				throw new FormatException(String.Format("\"{0}\" is not a ShortGuid: it must have 22 characters.", value));

			ShortGuid shortGuid = new ShortGuid(new Guid(UrlSafeBase64.Decode(value)));
			// The last character carries 2 unused bits; only the one canonical text is accepted.
			if (shortGuid.ToString() != value)
				throw new FormatException(String.Format("\"{0}\" is not a ShortGuid.", value));
			return shortGuid;
		}

		/// <summary>
		/// The 22 URL-safe characters of the Guid's 16 bytes.
		/// </summary>
		public override string ToString()
		{
			return UrlSafeBase64.Encode(_guid.ToByteArray());
		}

		public static implicit operator ShortGuid(Guid guid)
		{
			return new ShortGuid(guid);
		}

		public static implicit operator Guid(ShortGuid shortGuid)
		{
			return shortGuid._guid;
		}

		#endregion
	}
}
