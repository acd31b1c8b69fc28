using System;

namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// Whether visitors must register as members to use the site; null when never set.
        /// </summary>
        public bool? RequiresRegistration { get; set; }

        public bool RequiresRegistrationOrDefault
        {
            get { return RequiresRegistration.GetValueOrDefault(false); }
        }
    }
}
