/*
 * Holds a help video's title, display HTML and parent help topic ID, and counts two videos as
 * equal when their title and parent topic ID match.
 */
using System;

public class HelpVideo : IEquatable<HelpVideo>
{
    private String _title;
    private String _displayHtml;
    private String _parentHelpTopicID;

    public String Title
    {
        get
        {
            return _title;
        }
        set
        {
            _title = value;
        }
    }

    public String DisplayHtml
    {
        get
        {
            return _displayHtml;
        }
        set
        {
            _displayHtml = value;
        }
    }

    public String ParentHelpTopicID
    {
        get
        {
            return _parentHelpTopicID;
        }
        set
        {
            _parentHelpTopicID = value;
        }
    }

    public bool Equals(HelpVideo other)
    {
        if (other == null) 
            return false;
        // Display HTML is not compared, so two videos that differ only in their HTML are still
        // equal.
        return (other.Title == Title && other.ParentHelpTopicID == ParentHelpTopicID);
    }
}
