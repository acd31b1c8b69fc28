using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using PrinoRen.Cryptography;

namespace PrinoRen.Security
{
	/// <summary>
	/// A query-string value that can't be read, changed or forged, and that expires. Built with a
	/// value and no encrypted string, it gives EncryptedString: the value (through its
	/// TypeConverter), the Salt (e.g. a site name the reader checks) and the expiry time, encrypted
	/// and tagged with a key derived from the application secret, in URL-safe base64. Built with an
	/// encrypted string, it reads them back; a changed or forged string throws
	/// CryptographicException.
	/// </summary>
	public class SecureQueryParameter<T>
	{
		#region constants

		private const string KEY_PURPOSE = "PrinoRen.Security.SecureQueryParameter";
		private const char SEPARATOR = '|';

		#endregion

		#region fields

		private readonly T _decryptedValue;
		private readonly string _encryptedString;
		private readonly DateTime? _expiresUtc;
		private TimeSpan _expiration = TimeSpan.FromDays(7);
		private string _salt;

		#endregion

		#region constructors

		/// <summary>
		/// Reads encryptedString when it is given, otherwise keeps value to encrypt. With neither
		/// (no encryptedString and a default value, e.g. a missing query parameter) it throws
		/// ArgumentNullException.
		/// </summary>
		public SecureQueryParameter(T value, string encryptedString)
		{
			if (String.IsNullOrEmpty(encryptedString))
			{
				if (EqualityComparer<T>.Default.Equals(value, default(T)))
					throw new ArgumentNullException("encryptedString", "encryptedString can't be null when no value is given");
				_decryptedValue = value;
				return;
			}

			// Layout: expiry ticks (0: never) | salt length (-1: null) | salt, then the value.
			string payload = new Symmetric(CryptoTypes.encTypeRijndael, KEY_PURPOSE).DecryptURLSafe(encryptedString);
			string[] parts = payload.Split(new char[] { SEPARATOR }, 3);
			long expiryTicks;
			int saltLength;
			if (parts.Length != 3
				|| !Int64.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out expiryTicks)
				|| !Int32.TryParse(parts[1], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out saltLength)
				|| saltLength < -1 || saltLength > parts[2].Length)
				throw new CryptographicException("The encrypted string is not a secure query parameter.");

			_encryptedString = encryptedString;
			_expiresUtc = expiryTicks == 0 ? (DateTime?)null : new DateTime(expiryTicks, DateTimeKind.Utc);
			_salt = saltLength < 0 ? null : parts[2].Substring(0, saltLength);
			_decryptedValue = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(parts[2].Substring(Math.Max(saltLength, 0)));
		}

		#endregion

		#region properties

		/// <summary>
		/// The plain value: the one given, or the one read from the encrypted string.
		/// </summary>
		public T DecryptedValue
		{
			get { return _decryptedValue; }
		}

		/// <summary>
		/// How long EncryptedString stays valid from the moment it is made; 7 days unless set.
		/// TimeSpan.Zero means it never expires. A value read from an encrypted string keeps the
		/// expiry time written in it, whatever this is set to.
		/// </summary>
		public TimeSpan Expiration
		{
			get { return _expiration; }
			set { _expiration = value; }
		}

		/// <summary>
		/// Text bound into the encrypted string, such as the site name, for the reader to check;
		/// null when none.
		/// </summary>
		public string Salt
		{
			get { return _salt; }
			set { _salt = value; }
		}

		/// <summary>
		/// The URL-safe encrypted string (letters, digits, '-' and '_'). For a value read from an
		/// encrypted string it is that string; otherwise a new one is made on each read, valid for
		/// Expiration from then.
		/// </summary>
		public string EncryptedString
		{
			get
			{
				if (_encryptedString != null)
					return _encryptedString;

				long expiryTicks = _expiration == TimeSpan.Zero ? 0 : DateTime.UtcNow.Add(_expiration).Ticks;
				string payload = expiryTicks.ToString(CultureInfo.InvariantCulture) + SEPARATOR
					+ (_salt == null ? -1 : _salt.Length).ToString(CultureInfo.InvariantCulture) + SEPARATOR
					+ _salt + TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(_decryptedValue);
				return new Symmetric(CryptoTypes.encTypeRijndael, KEY_PURPOSE).EncryptURLSafe(payload);
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// True when the value was read from an encrypted string whose expiry time has passed. A
		/// value not yet encrypted is never expired.
		/// </summary>
		public bool IsExpired()
		{
			return _expiresUtc.HasValue && DateTime.UtcNow >= _expiresUtc.Value;
		}

		/// <summary>
		/// The EncryptedString, ready for a URL.
		/// </summary>
		public override string ToString()
		{
			return EncryptedString;
		}

		#endregion
	}
}
