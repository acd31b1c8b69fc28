/*
 * Holds one help topic: an ID that is required and fixed at construction, plus a settable title,
 * content, content file path and anchor, and a list of videos.
 */
using System.Collections.ObjectModel;

/// <summary>
/// Summary description for HelpTopic
/// </summary>
public class HelpTopic
{
	public HelpTopic(string helpTopicID)
	{
        // A null or empty ID is rejected, so HelpTopicID is never empty.
        if (string.IsNullOrEmpty(helpTopicID))
            throw new System.ArgumentNullException("helpTopicID", "helpTopicID can't be empty");

        _helpTopicID = helpTopicID;
	}

    #region properties

    public string Content
    {
        get { return _content; }
        set { _content = value; }
    }

    private string _helpTopicID = null;


    private string _content = null;

    public string Anchor { get; set; }

    public string Title
    {
        get { return _title; }
        set { _title = value; }
    }
    private string _title = null;

    public string ContentFilePath
    {
        get { return _contentFilePath; }
        set { _contentFilePath = value; }
    }
    private string _contentFilePath = null;


    public Collection<HelpVideo> Videos
    {
        get
        {
            // Created on first access, so Videos never returns null and callers can add to it
            // directly.
            if (_videos == null)
            {
                _videos = new Collection<HelpVideo>();
            }

            return _videos;
        }
    }
    private Collection<HelpVideo> _videos;



    public string HelpTopicID
    {
        get
        {
            return _helpTopicID;
        }
    }

    #endregion
}
