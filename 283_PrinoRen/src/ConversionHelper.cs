/*
 * Converts between plain text and HTML and shortens text for display. Text2Html turns line breaks
 * into <br> tags and can encode angle brackets and quotes first. Html2Text and Html2TextExtended
 * remove markup through chains of regex replacements; each step works on the output of the one
 * before, so their order matters. Html2ToolTip builds on Html2Text with a fixed length limit,
 * CutText cuts at the first line break or at a character limit, and DelimitedStringToList parses a
 * delimited string into typed values.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrinoRen
{
	public static class ConversionHelper
	{
		#region constants

		/// <summary>
		/// Html2ToolTip cuts tooltips longer than this and appends "...", so a tooltip can be up to
		/// 515 characters long.
		/// </summary>
		public const int MAX_TOOLTIP_CHARACTERS = 512;
		
		#endregion

		#region methods

		/// <summary>
		/// Encoding runs before the breaks are inserted, so only the text's own tags are encoded
		/// when encodeHtml is true.
		/// </summary>
		public static string Text2Html(string text, bool encodeHtml)
		{
			StringBuilder textStrBldr = new StringBuilder(text);

			if (encodeHtml)
			{
				// encode html tags
				textStrBldr.Replace("<", "&lt;");
				textStrBldr.Replace(">", "&gt;");
				textStrBldr.Replace(@"""", "&quot;");
			}
			// replace newlines with break text (<br>)
			textStrBldr.Replace(Environment.NewLine, "<br>");
		
			StringReader strReader = new StringReader(textStrBldr.ToString());
			StringWriter strWriter = new StringWriter();
			string line = null;
			// Line breaks have already become <br> above, so this loop mainly adds one more <br>
			// after the last line: "a", a newline, then "b" becomes "a<br>b<br>"; empty text gives
			// an empty string.
			while (strReader.Peek() > -1)
			{
				line = strReader.ReadLine();
				strWriter.Write(line + "<br>");
			}

			return strWriter.GetStringBuilder().ToString();
		}

		/// <summary>
		/// Converts HTML into plain text.
		/// </summary>
		/// <param name="html"></param>
		/// <returns>Converted text</returns>
		public static string Html2Text(string html)
		{
			// Null and empty input come back unchanged rather than as an empty string.
			if (String.IsNullOrEmpty(html))
				return html;
			// Normalize line breaks.
			string text = Regex.Replace(html, @"\r\n?|\n", Environment.NewLine, RegexOptions.IgnoreCase);

			// Remove step-formatting.
			text = Regex.Replace(text, @"<(script|style)[^>]*?>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);

			// Remove repeating spaces.
			text = Regex.Replace(text, @"[ ]+", " ");
			// Remove the header (prepare first by clearing attributes).
			text = Regex.Replace(text, @"<(/)?(header|frame|noframes|head|title|script|style)[^>]*?>", @"<$1header>", RegexOptions.IgnoreCase);
			// Replace the header with double newlines.
			text = Regex.Replace(text, @"<header>", "\n\n", RegexOptions.IgnoreCase);
			// Remove all tags
			text = Regex.Replace(text, @"<[^>]*>", "", RegexOptions.IgnoreCase);

			// This runs after every tag has been removed, so the blank gaps left by removed tags
			// are shortened too; Trim then drops breaks and spaces at both ends.
			text = removeExtraNewLines(text);
			return text.Trim();
		}

		static string removeExtraNewLines(string text)
		{
			if (String.IsNullOrEmpty(text))
				return text;

			// Each match of CRLF, CR, then one or more LF is replaced by two Environment.NewLine
			// breaks.
			return Regex.Replace(text, "\r\n\r\n+", Environment.NewLine + Environment.NewLine, RegexOptions.Compiled);
		}

		public static string Html2TextExtended(string html)
		{
			if (String.IsNullOrEmpty(html))
				return html;

			string plaintext = string.Empty;

			// If any step throws, the chain stops and the text produced by the earlier steps is
			// returned.
			try
			{
				plaintext = html.Replace("\n", "");
				plaintext = plaintext.Replace("\t", "");
				plaintext = plaintext.Replace("\0", "");
				plaintext = Regex.Replace(plaintext, "<script.*?</script>", "");
				plaintext = Regex.Replace(plaintext, "<.*?>", "", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<(S*?)[^>]*>.*?</\\1>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<([A-Z][A-Z0-9]*)[^>]*>.*?</\\1>|<[A-Z][A-Z0-9]*[^>]*/>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "&lt;(S*?)[^&gt;]*&gt;.*?&lt;/\\1>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<(.|\n)+?>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, ">", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<.*?", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "&lt;.*?>", "", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "( |\n|\r|\t|  |<br> )+", " ", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, @"<(.|\n)*?>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, @"&#(\d+);", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<(.|\n)*?>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<li>(.|\n)*?</li>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<li>(.|\n)*?</ul>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<li>(.|\n)*?</ol>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<li>(.|\n)*?</ol>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<li>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "</li>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "</ul>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "</ol>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, @"&#(\d+);", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<(.|\n)*?>", string.Empty, RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, @"(\<i\>)((\s\S)*?)(\</i\>)", ".i.$2.i.", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, @"(\<em\>)((\s\S)*?)(\</em\>)", ".i.$2.i.", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, @"(\<b\>)((\s\S)*?)(\</b\>)", ".b.$2.b.", RegexOptions.IgnoreCase);
				plaintext = plaintext.Replace("&nbsp;", " ");

				plaintext = Regex.Replace(plaintext, "</tr>", "\r\n", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "</td>", "\t", RegexOptions.IgnoreCase);

				plaintext = Regex.Replace(plaintext, "<br />", "\r\n", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<br/>", "\r\n", RegexOptions.IgnoreCase);
				plaintext = Regex.Replace(plaintext, "<br>", "\r\n", RegexOptions.IgnoreCase);

				plaintext = Regex.Replace(plaintext, "\t", " ", RegexOptions.IgnoreCase);

				// Each pass removes runs of '#' of the current length, and the same runs preceded
				// by CRLF, then makes both patterns one character longer; the first pass already
				// removes every single '#', so no '#' is left afterwards.
				string strTemp = "#";
				string strTemp2 = "\r\n#";
				for (int iCount = 0; iCount < plaintext.Length; iCount++)
				{
					plaintext = plaintext.Replace(strTemp, "");
					plaintext = plaintext.Replace(strTemp2, "");
					strTemp += "#";
					strTemp2 += "#";
				}
			}
			catch 
			{
				return plaintext;
			}

			return plaintext;
		}

		public static string Html2ToolTip(string html)
		{
			if (String.IsNullOrEmpty(html))
				return html;

			// Markup is removed before measuring, so the limit counts visible characters: a
			// 600-character text keeps its first 512 characters plus "...".
			string tooltip = Html2Text(html);
			if (tooltip.Length > MAX_TOOLTIP_CHARACTERS)
				tooltip = tooltip.Substring(0, MAX_TOOLTIP_CHARACTERS) + "...";

			return tooltip;
		}

		public static string CutText(string text, int maxNumberOfCharacters)
		{
			if (String.IsNullOrEmpty(text))
				return String.Empty;

			// The cut point is the first break marker found, tried in this order: carriage return,
			// </p>, <br>, <br/>, then Environment.NewLine; each later check runs only when the
			// earlier ones found nothing.
			int targetLength = text.IndexOf("\r");
			if(targetLength < 0)
				targetLength = text.IndexOf("</p>", StringComparison.InvariantCultureIgnoreCase);
			if (targetLength < 0)
				targetLength = text.IndexOf("<br>", StringComparison.InvariantCultureIgnoreCase);
			if (targetLength < 0)
				targetLength = text.IndexOf("<br/>", StringComparison.InvariantCultureIgnoreCase);
			if (targetLength < 0)
				targetLength = text.IndexOf(Environment.NewLine);
			// A break at position 0 or past the limit falls back to the limit: for
			// "Hello\r\nWorld" with a limit of 100 the cut is at 5, giving "Hello..."; with a
			// limit of 3 it gives "Hel...".
			if (targetLength <= 0 || targetLength > maxNumberOfCharacters)
				targetLength = maxNumberOfCharacters;
			// Text no longer than the target comes back whole, only trimmed, without "...".
			if (text.Length > targetLength)
				text = text.Substring(0, targetLength) + "...";

			return text.Trim();
		}

		public static List<ListType> DelimitedStringToList<ListType>(string delimitedString, char[] delimitingChars)
		{
			List<ListType> returnList = new List<ListType>();
			if(String.IsNullOrEmpty(delimitedString))
				return returnList;

			// Empty pieces are dropped, so splitting "1,,2" on ',' into a List<int> gives 1 and 2;
			// each piece goes through the TypeDescriptor converter for ListType, and a piece it
			// cannot convert throws out to the caller.
			string[] splittedStr = delimitedString.Split(delimitingChars, StringSplitOptions.RemoveEmptyEntries);
			foreach (string str in splittedStr)
			{
				ListType item = (ListType)TypeDescriptor.GetConverter(typeof(ListType)).
					ConvertFromString(str);
				returnList.Add(item);
			}
			return returnList;
		}

		#endregion
	}
}
