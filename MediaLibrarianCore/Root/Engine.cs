using System;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// The portal's engine, the MediaLibrarian assembly.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// The version of the engine's assembly.
        /// </summary>
        public static Version GetCurrentVersion()
        {
            return typeof(Engine).Assembly.GetName().Version;
        }
    }
}
