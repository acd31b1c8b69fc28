using System;
using System.IO;
using System.Linq;
using System.Text;

namespace MediaLibrarian.Tests.Host
{
    /// <summary>
    /// Reads the mails a hosted copy wrote into its pickup folder: headers, then the body
    /// decoded when it was sent base64.
    /// </summary>
    public static class Mails
    {
        public static string Find(string pickupFolder, string text)
        {
            if (!Directory.Exists(pickupFolder))
                return null;
            return Directory.GetFiles(pickupFolder, "*.eml").Select(Read).FirstOrDefault(m => m.Contains(text));
        }

        public static string Read(string file)
        {
            string raw = File.ReadAllText(file).Replace("\r\n", "\n");
            int split = raw.IndexOf("\n\n", StringComparison.Ordinal);
            if (split < 0 || !raw.Substring(0, split).Contains("Content-Transfer-Encoding: base64"))
                return raw;
            return raw.Substring(0, split) + "\n\n" + Encoding.UTF8.GetString(Convert.FromBase64String(raw.Substring(split + 2).Replace("\n", "")));
        }
    }
}
