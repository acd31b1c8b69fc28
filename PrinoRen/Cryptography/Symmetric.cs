using System;
using System.Security.Cryptography;
using System.Text;

namespace PrinoRen.Cryptography
{
	/// <summary>
	/// Encrypts text with the algorithm of a CryptoTypes value (Rijndael by default) under a key
	/// derived from the application secret (see SecretKey). The same text always gives the same
	/// result, and the result carries a 16-byte tag, so a changed or forged value fails to decrypt
	/// with CryptographicException instead of giving other text.
	/// </summary>
	public class Symmetric
	{
		#region constants

		private const int TAG_LENGTH = 16;

		#endregion

		#region fields

		private readonly CryptoTypes _cryptoType;
		private readonly byte[] _encryptionKey;
		private readonly byte[] _tagKey;

		#endregion

		#region constructors

		public Symmetric() : this(CryptoTypes.encTypeRijndael)
		{
		}

		public Symmetric(CryptoTypes cryptoType) : this(cryptoType, "PrinoRen.Cryptography.Symmetric")
		{
		}

		/// <summary>
		/// The purpose keeps the keys of one use apart from the keys of another.
		/// </summary>
		internal Symmetric(CryptoTypes cryptoType, string purpose)
		{
			if (!Enum.IsDefined(typeof(CryptoTypes), cryptoType))
				throw new ArgumentOutOfRangeException("cryptoType", cryptoType, "cryptoType is not a CryptoTypes value");
			if (String.IsNullOrEmpty(purpose))
				throw new ArgumentNullException("purpose", "purpose can't be null");

			_cryptoType = cryptoType;
			_encryptionKey = SecretKey.Derive(purpose + "|" + cryptoType + "|encryption");
			_tagKey = SecretKey.Derive(purpose + "|" + cryptoType + "|tag");
		}

		#endregion

		#region methods

		/// <summary>
		/// Encrypts the text to base64.
		/// </summary>
		public string Encrypt(string plainText)
		{
			return Convert.ToBase64String(encrypt(plainText));
		}

		/// <summary>
		/// Encrypts the text to URL-safe base64 (letters, digits, '-' and '_'), for a query string.
		/// </summary>
		public string EncryptURLSafe(string plainText)
		{
			return UrlSafeBase64.Encode(encrypt(plainText));
		}

		/// <summary>
		/// Decrypts what EncryptURLSafe gave. A changed, cut or foreign value throws
		/// CryptographicException.
		/// </summary>
		public string DecryptURLSafe(string encryptedText)
		{
			if (encryptedText == null)
				throw new ArgumentNullException("encryptedText", "encryptedText can't be null");

			byte[] data;
			try
			{
				data = UrlSafeBase64.Decode(encryptedText);
			}
			catch (FormatException ex)
			{
				throw new CryptographicException("The encrypted text is not valid.", ex);
			}
			return decrypt(data);
		}

		/// <summary>
		/// Layout: the tag (HMAC-SHA256 of the text, cut to 16 bytes), then the cipher text. The
		/// tag's first bytes are the IV, so equal texts encrypt equally.
		/// </summary>
		byte[] encrypt(string plainText)
		{
			if (plainText == null)
				throw new ArgumentNullException("plainText", "plainText can't be null");

			byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
			byte[] tag = computeTag(plainBytes);
			using (SymmetricAlgorithm algorithm = createAlgorithm(tag))
			using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
			{
				byte[] cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
				byte[] data = new byte[TAG_LENGTH + cipherBytes.Length];
				Buffer.BlockCopy(tag, 0, data, 0, TAG_LENGTH);
				Buffer.BlockCopy(cipherBytes, 0, data, TAG_LENGTH, cipherBytes.Length);
				return data;
			}
		}

		string decrypt(byte[] data)
		{
			if (data.Length <= TAG_LENGTH)
				throw new CryptographicException("The encrypted text is too short.");

			byte[] tag = new byte[TAG_LENGTH];
			Buffer.BlockCopy(data, 0, tag, 0, TAG_LENGTH);
			byte[] plainBytes;
			using (SymmetricAlgorithm algorithm = createAlgorithm(tag))
			using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
				plainBytes = decryptor.TransformFinalBlock(data, TAG_LENGTH, data.Length - TAG_LENGTH);

			// Compares every byte, so the time taken does not tell how much of the tag matched.
			byte[] expectedTag = computeTag(plainBytes);
			int difference = 0;
			for (int i = 0; i < TAG_LENGTH; i++)
				difference |= tag[i] ^ expectedTag[i];
			if (difference != 0)
				throw new CryptographicException("The encrypted text has been changed.");

			return Encoding.UTF8.GetString(plainBytes);
		}

		byte[] computeTag(byte[] plainBytes)
		{
			using (HMACSHA256 hmac = new HMACSHA256(_tagKey))
			{
				byte[] tag = new byte[TAG_LENGTH];
				Buffer.BlockCopy(hmac.ComputeHash(plainBytes), 0, tag, 0, TAG_LENGTH);
				return tag;
			}
		}

		SymmetricAlgorithm createAlgorithm(byte[] tag)
		{
			SymmetricAlgorithm algorithm;
			int keyLength;
			switch (_cryptoType)
			{
				case CryptoTypes.encTypeDES:
					algorithm = DES.Create();
					keyLength = 8;
					break;
				case CryptoTypes.encTypeRC2:
					algorithm = RC2.Create();
					keyLength = 16;
					break;
				case CryptoTypes.encTypeTripleDES:
					algorithm = TripleDES.Create();
					keyLength = 24;
					break;
				default:
					algorithm = Rijndael.Create();
					keyLength = 32;
					break;
			}

			byte[] key = new byte[keyLength];
			Buffer.BlockCopy(_encryptionKey, 0, key, 0, keyLength);
			byte[] iv = new byte[algorithm.BlockSize / 8];
			Buffer.BlockCopy(tag, 0, iv, 0, iv.Length);

			algorithm.Mode = CipherMode.CBC;
			algorithm.Padding = PaddingMode.PKCS7;
			algorithm.Key = key;
			algorithm.IV = iv;
			return algorithm;
		}

		#endregion
	}
}
