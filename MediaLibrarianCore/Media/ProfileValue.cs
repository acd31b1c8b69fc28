using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// One property of a member's or visitor's profile, serialized.
    /// </summary>
    public partial class ProfileValue
    {
        [DataObjectField(true)]
        public Guid ProfileValueID { get; set; }

        /// <summary>
        /// Whose profile it is: "user:{UserID}" or "visitor:{id of the visitor's cookie}".
        /// </summary>
        public string Owner { get; set; }

        public string PropertyName { get; set; }

        public string Value { get; set; }

        public DateTime LastUpdated { get; set; }
    }

    /// <summary>
    /// The stored properties of the profiles.
    /// </summary>
    public sealed partial class ProfileValueManager : ORMapperBasedManager<ProfileValue, Guid>
    {
        private static readonly object _syncLock = new object();
        private static ProfileValueManager _instance;

        private ProfileValueManager()
        {
        }

        public static ProfileValueManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new ProfileValueManager();
                return _instance;
            }
        }

        /// <summary>
        /// The stored value of the owner's property, or null.
        /// </summary>
        public string GetValue(string owner, string propertyName)
        {
            ProfileValue stored = QueryScalar("Owner = @p0 AND PropertyName = @p1", owner, propertyName);
            return stored == null ? null : stored.Value;
        }

        public void SetValue(string owner, string propertyName, string value)
        {
            if (String.IsNullOrEmpty(owner)) throw new ArgumentNullException("owner", "owner can't be null");
            if (String.IsNullOrEmpty(propertyName)) throw new ArgumentNullException("propertyName", "propertyName can't be null");
            ProfileValue stored = QueryScalar("Owner = @p0 AND PropertyName = @p1", owner, propertyName);
            if (stored == null)
            {
                stored = ObjectSpace.GetObject<ProfileValue>();
                stored.Owner = owner;
                stored.PropertyName = propertyName;
            }
            stored.Value = value;
            stored.LastUpdated = DateTime.Now;
            Save(stored);
        }
    }
}
