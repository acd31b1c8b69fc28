using System;
using System.IO;

namespace MediaLibrarianCore.Helpers
{
    public static partial class FileUtils
    {
        /// <summary>
        /// Clears the read-only attribute of the file, so it can be written.
        /// </summary>
        public static void RemoveReadOnlyFileAttribute(string filePath)
        {
            if (String.IsNullOrEmpty(filePath)) throw new ArgumentNullException("filePath", "filePath can't be null");
            FileAttributes attributes = File.GetAttributes(filePath);
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);
        }
    }
}
