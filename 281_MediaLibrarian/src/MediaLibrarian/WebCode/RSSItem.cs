/*
 * Holds the four fields of one RSS feed item as a mutable value type, so assigning or passing an
 * item copies it and changes to the copy leave the original unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

namespace MediaLibrarian.WebCode
{
    public struct RSSItem
    {
        #region members
        private string _title;
        private string _link;
        private string _description;
        private DateTime? _pubDate;
        #endregion

        #region public properties etc.
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Nullable, so an item can lack a publication date; default(RSSItem) has every field null.
        /// </summary>
        public DateTime? PubDate
        {
            get { return _pubDate; }
            set { _pubDate = value;}
        }
        #endregion
    }
}
