using System;

namespace PrinoRen
{
	/// <summary>
	/// Base64 with '-' and '_' in place of '+' and '/' and no '=' padding, so the text can go into
	/// a URL or query string without encoding.
	/// </summary>
	internal static class UrlSafeBase64
	{
		/// <summary>
		/// Encodes the bytes; the result holds only letters, digits, '-' and '_'.
		/// </summary>
		public static string Encode(byte[] bytes)
		{
			if (bytes == null)
				throw new ArgumentNullException("bytes", "bytes can't be null");

			return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}

		/// <summary>
		/// Decodes text made by Encode. Text that is not URL-safe base64 throws FormatException.
		/// </summary>
		public static byte[] Decode(string text)
		{
			if (text == null)
				throw new ArgumentNullException("text", "text can't be null");
			if (text.IndexOfAny(new char[] { '+', '/', '=' }) >= 0 || text.Length % 4 == 1)
				throw new FormatException("The text is not URL-safe base64.");

			string base64 = text.Replace('-', '+').Replace('_', '/');
			return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
		}
	}
}
