using System;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A dated fact a site tells about itself.
    /// </summary>
    public partial class FunFact
    {
        [DataObjectField(true)]
        public Guid FunFactID { get; set; }

        public string SiteName { get; set; }

        /// <summary>
        /// The day the fact tells of.
        /// </summary>
        public DateTime DateTime { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The member who wrote the fact.
        /// </summary>
        public Guid? MembershipID { get; set; }
    }

    /// <summary>
    /// The fun facts of the sites.
    /// </summary>
    public sealed partial class FunFactManager : ORMapperBasedManager<FunFact, Guid>, IComponentManager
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
