using System;

namespace MediaLibrarianCore
{
    public partial class MediaLibrarianMembershipProvider
    {
    }
}
