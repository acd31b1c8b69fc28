using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A message a site invites its new members with.
    /// </summary>
    public partial class MembershipInvitation
    {
        private MessageTemplate _messageTemplate;

        [DataObjectField(true)]
        public Guid MembershipInvitationID { get; set; }

        public string SiteName { get; set; }

        public string Name { get; set; }

        public Guid? MessageTemplateID { get; set; }

        public MessageTemplate MessageTemplateObject
        {
            get
            {
                if (_messageTemplate == null && MessageTemplateID.HasValue)
                    _messageTemplate = MessageTemplateManager.Instance.Retrieve(MessageTemplateID.Value);
                return _messageTemplate;
            }
            set
            {
                _messageTemplate = value;
                MessageTemplateID = value == null ? (Guid?)null : value.MessageTemplateID;
            }
        }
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
