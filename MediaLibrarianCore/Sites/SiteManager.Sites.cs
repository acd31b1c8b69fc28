using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Hosting;

namespace MediaLibrarianCore
{
    public sealed partial class SiteManager
    {
        /// <summary>
        /// Gives the site the invitation "Default" its members are invited with: the file's first
        /// line is the subject of its message, the rest the body.
        /// </summary>
        public MembershipInvitation AddDefaultInvitation(Site site, string invitationFilePath)
        {
            if (site == null) throw new ArgumentNullException("site", "site can't be null");
            if (String.IsNullOrEmpty(invitationFilePath)) throw new ArgumentNullException("invitationFilePath", "invitationFilePath can't be null");
            string[] lines = File.ReadAllLines(invitationFilePath, Encoding.UTF8);

            MessageTemplate message = ObjectSpace.GetObject<MessageTemplate>();
            message.Subject = lines.Length > 0 ? lines[0].Trim() : String.Empty;
            message.Body = String.Join(Environment.NewLine, lines.Skip(1).ToArray()).Trim();
            message.IsBodyHtml = false;
            MessageTemplateManager.Instance.Save(message);

            MembershipInvitation invitation = ObjectSpace.GetObject<MembershipInvitation>();
            invitation.SiteName = site.SiteName;
            invitation.Name = "Default";
            invitation.MessageTemplateObject = message;
            MembershipInvitationManager.Instance.Save(invitation);
            return invitation;
        }
    }
}
