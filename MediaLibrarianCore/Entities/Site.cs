using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A member site of the portal, keyed by its name.
    /// </summary>
    public class Site
    {
        [DataObjectField(true)]
        public string SiteName { get; set; }

        public DateTime Created { get; set; }
    }
}
