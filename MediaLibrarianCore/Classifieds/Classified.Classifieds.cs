using System;
using System.Collections.Generic;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public partial class Classified : IComponent
    {
        public string Title { get; set; }

        /// <summary>
        /// The HTML of the ad; an uploaded picture is appended to it.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The ID of the ad's category in the categories file (ClassifiedCategoryManager).
        /// </summary>
        public int CategoryID { get; set; }

        /// <summary>
        /// The English name of the country, as the country list keeps it.
        /// </summary>
        public string Country { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Where in the city (street, area ...).
        /// </summary>
        public string Location { get; set; }

        public DateTime CreatedTime { get; set; }

        public DateTime? UpdatedTime { get; set; }

        /// <summary>
        /// The last day the ad is shown.
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        public bool IsFree { get { return Compensation == 0; } }

        /// <summary>
        /// The price asked or offered; null when none is given.
        /// </summary>
        public decimal? Compensation { get; set; }

        public bool HasPicture { get; set; }

        /// <summary>
        /// How many times the ad was viewed (ClassifiedManager.IncreaseViewNumber).
        /// </summary>
        public int? Views { get; set; }

        #region Custom fields (CustomField)

        public string UdfChar1 { get; set; }

        public string UdfChar2 { get; set; }

        public string UdfChar3 { get; set; }

        public string UdfChar4 { get; set; }

        public string UdfChar5 { get; set; }

        public DateTime? UdfDatetime1 { get; set; }

        public DateTime? UdfDatetime2 { get; set; }

        public int? UdfInt1 { get; set; }

        public int? UdfInt2 { get; set; }

        /// <summary>
        /// The values by their CustomField name, as the list of an ad's custom fields reads them.
        /// </summary>
        public string Char1 { get { return UdfChar1; } }

        public string Char2 { get { return UdfChar2; } }

        public string Char3 { get { return UdfChar3; } }

        public string Char4 { get { return UdfChar4; } }

        public string Char5 { get { return UdfChar5; } }

        public DateTime? Datetime1 { get { return UdfDatetime1; } }

        public DateTime? Datetime2 { get { return UdfDatetime2; } }

        public int? Int1 { get { return UdfInt1; } }

        public int? Int2 { get { return UdfInt2; } }

        #endregion

        /// <summary>
        /// An ad is shown until the end of its expiration day.
        /// </summary>
        public bool IsExpired
        {
            get { return ExpirationDate.Date < DateTime.Today; }
        }

        /// <summary>
        /// The comments on the ad, oldest first; read anew on each call.
        /// </summary>
        public IList<ClassifiedFeedback> ClassifiedFeedbackList
        {
            get { return ClassifiedFeedbackManager.Instance.RetrieveByClassified(ClassifiedID); }
        }

        /// <summary>
        /// Location, city, state and country, those given, joined by commas.
        /// </summary>
        public string GetLocationString()
        {
            List<string> parts = new List<string>();
            foreach (string part in new[] { Location, City, State, Country })
            {
                if (!String.IsNullOrEmpty(part) && part.Trim().Length > 0)
                    parts.Add(part.Trim());
            }
            return String.Join(", ", parts.ToArray());
        }

        public string GetExternalURL(SiteHelper siteHelper)
        {
            if (siteHelper == null) throw new ArgumentNullException("siteHelper", "siteHelper can't be null");
            return String.Format(siteHelper.External_ClassifiedWithParameter, ClassifiedID);
        }
    }

    /// <summary>
    /// The columns of Classified an administrator can use as custom fields (five texts, two dates,
    /// two numbers). The kinds of value, which the setup checks default values by, are other names
    /// of the same fields.
    /// </summary>
    public enum CustomField
    {
        Char1 = 1,
        Char2 = 2,
        Char3 = 3,
        Char4 = 4,
        Char5 = 5,
        Datetime1 = 6,
        Datetime2 = 7,
        Int1 = 8,
        Int2 = 9,
        Text = Char1,
        DateTime = Datetime1,
        DateTimeWithTime = Datetime2,
        SingleIntegerValue = Int1,
        MultipleIntegerValue = Int2
    }

    /// <summary>
    /// How a custom field's value searched for is compared with the ads' values.
    /// </summary>
    public enum CompareOperator
    {
        [Description("=")]
        EqualTo = 0,
        [Description("contains")]
        Like = 1,
        [Description(">=")]
        GreaterThanOrEqualTo = 2,
        [Description("<=")]
        LessThanOrEqualTo = 3
    }
}
