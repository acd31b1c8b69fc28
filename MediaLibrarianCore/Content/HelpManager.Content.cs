using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.Hosting;
using System.Xml;

namespace MediaLibrarianCore
{
    public sealed partial class HelpManager
    {
        /// <summary>
        /// The topics the help index lists (main="true" in the help file), in the file's order,
        /// with their content and videos.
        /// </summary>
        public Collection<HelpTopic> GetMainHelpTopics()
        {
            var document = new XmlDocument();
            document.Load(HostingEnvironment.MapPath(HelpFileURL));
            var topics = new Collection<HelpTopic>();
            foreach (XmlElement topic in document.DocumentElement.SelectNodes("topic[@main='true']"))
                topics.Add(GetHelpTopic(topic.GetAttribute("id")));
            return topics;
        }

        /// <summary>
        /// The videos of the topics, in order.
        /// </summary>
        public Collection<HelpVideo> ExtractVideos(IEnumerable<HelpTopic> helpTopics)
        {
            if (helpTopics == null) throw new ArgumentNullException("helpTopics", "helpTopics can't be null");
            var videos = new Collection<HelpVideo>();
            foreach (HelpTopic topic in helpTopics)
                foreach (HelpVideo video in topic.Videos)
                    videos.Add(video);
            return videos;
        }

        /// <summary>
        /// The videos of the topic other than the given one.
        /// </summary>
        public Collection<HelpVideo> ExtractVideosExcept(HelpTopic helpTopic, HelpVideo helpVideo)
        {
            if (helpTopic == null) throw new ArgumentNullException("helpTopic", "helpTopic can't be null");
            var videos = new Collection<HelpVideo>();
            foreach (HelpVideo video in helpTopic.Videos)
                if (!video.Equals(helpVideo))
                    videos.Add(video);
            return videos;
        }
    }
}
