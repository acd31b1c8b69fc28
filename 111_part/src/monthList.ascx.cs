/*
 * Renders a year-and-month archive list: a caller sets DataSource to a nested dictionary and calls
 * DataBind, which hands the outer dictionary to the years repeater. The markup calls the protected
 * helpers per item to read the "year" and "month" query-string values. From them it picks each
 * month's CSS class, whether a year block is shown, the month label and the link URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Threading;
using MediaLibrarianCore.Helpers;

public class Controls_monthList : System.Web.UI.UserControl
{
    protected Repeater rptYears;
    /// <summary>
    /// Holds whatever the caller assigns. It is read only when data binding runs, so it must be set
    /// before DataBind is called.
    /// </summary>
    private Dictionary<int, Dictionary<int, int>> dataSource;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    /// <summary>
    /// Current year
    /// </summary>
    public int? CurrentYear
    {
        get
        {
            int result;
            // A missing or non-numeric "year" value (for example "?year=abc") gives null rather
            // than throwing.
            if (int.TryParse(Request.QueryString["year"], out result))
                return result;
            return null;
        }
    }
    /// <summary>
    /// Data source
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> DataSource
    {
        get { return dataSource; }
        set { dataSource = value; }
    }

    /// <summary>
    /// Binding data to controls
    /// </summary>
    /// <param name="e"></param>
    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
        // bingding data.
        this.rptYears.DataSource = this.DataSource;
        // The repeater is bound only from this override, so it shows nothing until DataBind is
        // called on this control or its container.
        this.rptYears.DataBind();
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Return the class of month node
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <returns></returns>
    protected string GetMonthClass(string year, string month)
    {
        // Plain string equality, so "?month=03" does not select a month passed as "3".
        bool selected = (Request.QueryString["year"] == year) && (Request.QueryString["month"] == month);
        if (!selected)
        {
            return "month";
        }
        else
        {
            return "month selected";
        }
    }

    protected string GetMonthText(int month, int number)
    {
        // Month names come from the current thread's culture; in en-US, month 3 with number 5
        // gives "March (5)".
        return string.Format("{0:MMMM} ({1})", Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetMonthName(month), number);
    }

    /// <summary>
    /// Change the calendar state
    /// </summary>
    /// <param name="index"></param>
    /// <param name="year"></param>
    /// <returns></returns>
    protected string GetDisplay(int index, int year)
    {
        // With ?year=2010, only the item whose year is 2010 gets "block". With no valid year, only
        // the first item (index 0) is expanded.
        if (CurrentYear != null)
        {
            if (CurrentYear.Value != year)
                return "none";
            return "block";
        }
        else
        {
            if (index != 0)
                return "none";
            return "block";
        }
    }

    /// <summary>
    /// Add query parameters
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <returns></returns>
    protected string AddQueryParameters(string year, string month)
    {
        // Builds on the raw URL of the current request, path and query string included.
        string url = Request.RawUrl;
        url = URLs.AddQueryParameter(url, "year", year, true);
        url = URLs.AddQueryParameter(url, "month", month, false);
        return url;
    }
}
