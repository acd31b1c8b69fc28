using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// An appointment of a site's calendar.
    /// </summary>
    public partial class Appointment
    {
        public Appointment()
        {
            AppointmentID = Guid.NewGuid();
        }

        [DataObjectField(true)]
        public Guid AppointmentID { get; set; }

        public string SiteName { get; set; }

        public string Subject { get; set; }

        public string Description { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }
    }

    /// <summary>
    /// The appointments of the sites' calendars.
    /// </summary>
    public sealed partial class AppointmentManager : ORMapperBasedManager<Appointment, Guid>
    {
        private static readonly object _syncLock = new object();
        private static AppointmentManager _instance;

        private AppointmentManager()
        {
        }

        public static AppointmentManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new AppointmentManager();
                return _instance;
            }
        }

        /// <summary>
        /// The appointments matching the where clause, by start; the calendar's select method.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Collection<Appointment> RetrieveAppointments(string whereClause)
        {
            return RetrieveQuery(whereClause, "[Start], [End]");
        }
    }
}
