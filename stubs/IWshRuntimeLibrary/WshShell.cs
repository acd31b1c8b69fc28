// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary, a COM library no
// registry serves). A shortcut is saved as a small text file naming its target and arguments,
// since this machine has no Windows shell links.
using System;
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string Arguments { get; set; }
        void Save();
    }

    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            if (String.IsNullOrEmpty(pathLink)) throw new ArgumentNullException("pathLink", "pathLink can't be null");
            return new Shortcut(pathLink);
        }

        private sealed class Shortcut : IWshShortcut
        {
            public Shortcut(string fullName)
            {
                FullName = fullName;
            }

            public string FullName { get; private set; }
            public string TargetPath { get; set; }
            public string Arguments { get; set; }

            public void Save()
            {
                File.WriteAllText(FullName, String.Format("[Shortcut]{0}Target={1}{0}Arguments={2}{0}", Environment.NewLine, TargetPath, Arguments));
            }
        }
    }
}
