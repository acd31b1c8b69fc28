// Stands in for the AjaxControlToolkit's Rating control and RatingEventArgs (the toolkit is not
// served by any registry). The media page (106) sets CurrentRating to the user's earlier rating
// and handles Changed, reading the new rating from e.Value. Here the control writes MaxRating
// star links (filled up to CurrentRating); clicking one posts back, the control takes that
// rating as CurrentRating and raises Changed with it.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Arguments of Rating.Changed: the chosen rating as text.
    /// </summary>
    public class RatingEventArgs : EventArgs
    {
        private readonly string _value;

        /// <summary>
        /// Creates the arguments for the chosen rating.
        /// </summary>
        public RatingEventArgs(string value)
        {
            if (value == null) throw new ArgumentNullException("value", "value can't be null");
            _value = value;
        }

        /// <summary>
        /// Gets the chosen rating, e.g. "4".
        /// </summary>
        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// A row of stars the user clicks to rate something.
    /// </summary>
    [DefaultEvent("Changed")]
    public class Rating : WebControl, IPostBackEventHandler
    {
        #region Fields

        private static readonly object _changedEventKey = new object();

        #endregion

        #region Constructors

        public Rating()
            : base(HtmlTextWriterTag.Span)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the rating shown (0 for none).
        /// </summary>
        public int CurrentRating
        {
            get { return (int?)ViewState["CurrentRating"] ?? 0; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value", "CurrentRating can't be negative");
                ViewState["CurrentRating"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of stars (5 by default).
        /// </summary>
        public int MaxRating
        {
            get { return (int?)ViewState["MaxRating"] ?? 5; }
            set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("value", "MaxRating must be at least 1");
                ViewState["MaxRating"] = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised on the postback of a star click, after CurrentRating has taken the new rating.
        /// </summary>
        public event EventHandler<RatingEventArgs> Changed
        {
            add { Events.AddHandler(_changedEventKey, value); }
            remove { Events.RemoveHandler(_changedEventKey, value); }
        }

        protected virtual void OnChanged(RatingEventArgs e)
        {
            EventHandler<RatingEventArgs> handler = Events[_changedEventKey] as EventHandler<RatingEventArgs>;
            if (handler != null)
                handler(this, e);
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int rating;
            if (!int.TryParse(eventArgument, NumberStyles.None, CultureInfo.InvariantCulture, out rating) || rating < 1 || rating > MaxRating)
                throw new ArgumentOutOfRangeException("eventArgument", string.Format("'{0}' is not a rating of 1 to {1}.", eventArgument, MaxRating));
            CurrentRating = rating;
            OnChanged(new RatingEventArgs(rating.ToString(CultureInfo.InvariantCulture)));
        }

        #endregion

        #region Rendering

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rating");
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Writes one link per star, each posting back its rating.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 1; i <= MaxRating; i++)
            {
                string rating = i.ToString(CultureInfo.InvariantCulture);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, rating, true));
                writer.AddAttribute(HtmlTextWriterAttribute.Title, rating);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, i <= CurrentRating ? "ratingStar filledRatingStar" : "ratingStar emptyRatingStar");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(i <= CurrentRating ? "&#9733;" : "&#9734;");
                writer.RenderEndTag();
            }
        }

        #endregion
    }
}
