using System;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The fun facts of the sites: what the notifications need of it.
    /// </summary>
    public sealed partial class FunFactManager : IComponentManager
    {
        private static readonly object _syncLock = new object();
        private static FunFactManager _instance;

        private FunFactManager()
        {
        }

        public static FunFactManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new FunFactManager();
                return _instance;
            }
        }

        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_FunFact");
        }
    }
}
