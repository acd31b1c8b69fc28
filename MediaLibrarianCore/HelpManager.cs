using System;
using System.IO;
using System.Web.Hosting;
using System.Xml;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The help of the portal, read from ~/App_Data/Help/Help.xml: topics (id, title, anchor and
    /// the file of their content) with their videos (title and the HTML that shows them).
    /// </summary>
    public sealed partial class HelpManager
    {
        public const string HelpFileURL = "~/App_Data/Help/Help.xml";

        private static readonly object _syncLock = new object();
        private static HelpManager _instance;

        private HelpManager()
        {
        }

        public static HelpManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new HelpManager();
                return _instance;
            }
        }

        /// <summary>
        /// The topic with the id, with its content and videos; ArgumentException when there is none.
        /// </summary>
        public HelpTopic GetHelpTopic(string helpTopicID)
        {
            if (String.IsNullOrEmpty(helpTopicID)) throw new ArgumentNullException("helpTopicID", "helpTopicID can't be null");
            XmlElement node = findTopic(helpTopicID);
            var topic = new HelpTopic(helpTopicID);
            topic.Title = node.GetAttribute("title");
            topic.Anchor = node.GetAttribute("anchor");
            topic.ContentFilePath = node.GetAttribute("contentFile");
            if (!String.IsNullOrEmpty(topic.ContentFilePath))
                topic.Content = File.ReadAllText(HostingEnvironment.MapPath(topic.ContentFilePath));
            foreach (XmlElement video in node.SelectNodes("video"))
                topic.Videos.Add(new HelpVideo { Title = video.GetAttribute("title"), DisplayHtml = video.InnerXml, ParentHelpTopicID = helpTopicID });
            return topic;
        }

        /// <summary>
        /// The video of the topic with the title; ArgumentException when there is none.
        /// </summary>
        public HelpVideo GetHelpVideo(string helpTopicID, string videoTitle)
        {
            foreach (HelpVideo video in GetHelpTopic(helpTopicID).Videos)
                if (video.Title == videoTitle)
                    return video;
            throw new ArgumentException(String.Format("Help topic {0} has no video '{1}'.", helpTopicID, videoTitle), "videoTitle");
        }

        private static XmlElement findTopic(string helpTopicID)
        {
            var document = new XmlDocument();
            document.Load(HostingEnvironment.MapPath(HelpFileURL));
            foreach (XmlElement topic in document.DocumentElement.SelectNodes("topic"))
                if (topic.GetAttribute("id") == helpTopicID)
                    return topic;
            throw new ArgumentException(String.Format("Help topic {0} not found.", helpTopicID), "helpTopicID");
        }
    }
}
