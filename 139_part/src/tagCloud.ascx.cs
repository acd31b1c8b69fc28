/*
 * Builds a tag cloud from a tag-to-count dictionary: on data binding it clears the weighted list,
 * gives each tag a size class scaled against the highest count, and binds the tag-to-class pairs
 * to the repeater, where GetCssClass marks the tag named in the query string. DataSource and
 * MinimumPosts have to be set before DataBind is called.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Threading;

public class Controls_tagCloud : System.Web.UI.UserControl {

    #region Fields & Properties

    protected Repeater rptTags;

    protected new ProfileCommon Profile { get { return ((ProfileCommon)(Context.Profile)); } }
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    private SortedDictionary<string, int> _dataSource;
    public SortedDictionary<string, int> DataSource {
        get { return _dataSource; }
        set { _dataSource = value; }
    }

    private int _minumumPosts;
    public int MinimumPosts {
        get { return _minumumPosts; }
        set { _minumumPosts = value; }
    }

    private Dictionary<string, string> _weightedList;
    private static object _syncRoot = new Object();
    /// <summary>
    /// Created on first read, with a second null check inside the lock so two threads arriving
    /// together still create one dictionary.
    /// </summary>
    public Dictionary<string, string> WeightedList {
        get {
            if (_weightedList == null) {
                object lockInstance = null;
                bool lockTaken = false;
                try {
                    Monitor.Enter(lockInstance = _syncRoot, ref lockTaken);
                    if (_weightedList == null) {
                        _weightedList = new Dictionary<string, string>();
                    }
                } finally {
                    if (lockTaken) {
                        Monitor.Exit(lockInstance);
                    }
                }
            }
            return _weightedList;
        }
    }


    #endregion

    #region Protected Virtuals

    protected virtual void CreateTagCloud() {
        // The list is cleared first, so a second data binding starts from an empty list.
        WeightedList.Clear();
        CreateWeightedList(DataSource);
        rptTags.DataSource = WeightedList;
        rptTags.DataBind();
    }

    #endregion

    #region Overrides

    protected override void OnDataBinding(EventArgs e) {
        base.OnDataBinding(e);
        // Runs after the base call, so handlers of the DataBinding event can still set DataSource
        // before the cloud is built.
        CreateTagCloud();
    }

    #endregion

    #region Protected Members

    protected string GetCssClass(string tag, string weightClass) {
        // Case-sensitive match: with tag=news in the query string, tag news and class big give
        // "big selected"; a missing parameter matches no tag.
        return Request.QueryString["tag"] == tag ? weightClass + " selected" : weightClass;
    }

    #endregion

    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e) {

    }

    #endregion

    #region Methods

    protected virtual void CreateWeightedList(SortedDictionary<string, int> usageDictionary) {
        // Null or empty input leaves the list empty, so the repeater binds no rows.
        if (usageDictionary == null || usageDictionary.Count == 0) {
            return;
        }

        int maxUsage = 0;
        foreach (int val in usageDictionary.Values) {
            if (val > maxUsage) {
                maxUsage = val;
            }
        }

        double percentage;
        foreach (string key in usageDictionary.Keys) {
            // Tags under MinimumPosts are skipped, but the maximum was taken over all tags, so
            // they still set the scale.
            if (usageDictionary[key] >= MinimumPosts) {
                // With a top count of 50, a tag used 20 times gets 40 and is medium; one used once
                // gets 2 and falls under every band, so it is left out.
                percentage = ((double)usageDictionary[key] / (double)maxUsage) * 100;

                if (percentage >= 99) {
                    // Add meets no duplicate here, since the source keys are unique and
                    // CreateTagCloud clears the list first.
                    WeightedList.Add(key, "biggest");
                } else if (percentage >= 70) {
                    WeightedList.Add(key, "big");
                } else if (percentage >= 40) {
                    WeightedList.Add(key, "medium");
                } else if (percentage >= 20) {
                    WeightedList.Add(key, "small");
                } else if (percentage >= 3) {
                    WeightedList.Add(key, "smallest");
                }
            }
        }
    }

    #endregion

}
