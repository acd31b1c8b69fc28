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

        /// <summary>
        /// Moves the file to the destination, replacing a file that is there already.
        /// </summary>
        public static void MoveFile(string sourceFilePath, string destinationFilePath)
        {
            if (String.IsNullOrEmpty(sourceFilePath)) throw new ArgumentNullException("sourceFilePath", "sourceFilePath can't be null");
            if (String.IsNullOrEmpty(destinationFilePath)) throw new ArgumentNullException("destinationFilePath", "destinationFilePath can't be null");
            if (!File.Exists(sourceFilePath))
                throw new FileNotFoundException(String.Format("File '{0}' can't be moved: it doesn't exist.", sourceFilePath), sourceFilePath);
            if (File.Exists(destinationFilePath))
            {
                RemoveReadOnlyFileAttribute(destinationFilePath);
                File.Delete(destinationFilePath);
            }
            File.Move(sourceFilePath, destinationFilePath);
        }
    }
}
