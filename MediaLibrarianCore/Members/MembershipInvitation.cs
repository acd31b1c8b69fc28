using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// An invitation e-mail a site owner keeps for inviting people to become members of the site.
    /// </summary>
    public partial class MembershipInvitation
    {
        [DataObjectField(true)]
        public Guid MembershipInvitationID { get; set; }

        public string SiteName { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The sites' membership invitations.
    /// </summary>
    public sealed partial class MembershipInvitationManager : ORMapperBasedManager<MembershipInvitation, Guid>
    {
        private static readonly object _syncLock = new object();
        private static MembershipInvitationManager _instance;

        private MembershipInvitationManager()
        {
        }

        public static MembershipInvitationManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new MembershipInvitationManager();
                return _instance;
            }
        }
    }
}
