using System;

namespace WebDeployment.Installer
{
    /// <summary>
    /// Facts about the operating system the installer runs on.
    /// </summary>
    public static class CheckOS
    {
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
