/*
 * Lets an administrator send one email to the users of either the chosen sites or every site, and
 * then shows how the sending is going. Clicking send builds a ContactUsersWork from the form,
 * keeps its WorkID in ViewState and runs SendEmails on a background thread. That worker reports
 * back through two callbacks, which write the percentage, last site, error and completed flag into
 * the ASP.NET Cache under keys prefixed with the work ID. On each postback a Timer reads those
 * keys back to redraw the progress bar and status, and it switches to the completed view once the
 * completed flag appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public partial class Root_Admin_ContactUsers : BaseRootAdminPage
{
    public const string EventSource = "RootAdmin";

    protected Telerik.Web.UI.RadScriptManager ScriptManager1;
    protected SiteMapPath SiteMapPath1;
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected RadioButtonList rblTargetUsers;
    protected RadioButtonList rblTargetSites;
    protected Root_Admin_Controls_listSitesSelective listSitesSelective1;
    protected UpdatePanel UpdatePanel1;
    protected UserControls.Controls_txtEmail txtFrom;
    protected UserControls.Controls_txtEmail txtBCC;
    protected zalnoRo.WebControls.TextBoxPlus txtSubject;
    protected RequiredFieldValidator rfvSubject;
    protected Controls_txtHtmlFullPage txtBody;
    protected Button btnSendMessage;
    protected View ViewMessage;
    protected HtmlGenericControl bar;
    protected Label labPercent;
    protected Label labLastSite;
    protected Label labStatus;
    protected HtmlGenericControl divSendInProgress;
    protected View vSendingProgress;
    protected Button btnSendMore;
    protected View vSendingComplete;
    protected MultiView mvSending;
    protected UpdatePanel upProgress;
    protected System.Web.UI.Timer Timer1;
    protected View ViewProgress;
    protected MultiView MultiView1;

    protected new ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Held in ViewState so the ID survives the Timer's postbacks, and the cache keys read there
    /// match the ones the worker writes; before any send has started it returns Guid.Empty.
    /// </summary>
    protected Guid CurrentWorkID
    {
        get
        {
            object value = ViewState["CurrentWorkID"];
            if (value != null)
                return (Guid)value;
            else
                return Guid.Empty;
        }
        set
        {
            ViewState["CurrentWorkID"] = value;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        txtFrom.Text = ConfigHelper.Smtp.From;
        // Set during OnInit, before postback data is loaded, so a body the user has edited
        // replaces this default on later requests.
        txtBody.Text = String.Format("<p>{0}: %SiteName%</p><p>{1}: %Email%</p>"
            , TH.Translate("CommonStrings", "SiteName")
            , TH.Translate("CommonStrings", "Email"));
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void Timer1_Tick(object sender, EventArgs e)
    {
        int percentage;
        Exception error;
        bool completed;
        string lastSite;
        ExtractValuesFromCache(out percentage, out error, out completed, out lastSite);

        // The completed flag takes priority over errors and progress, and turning off the Timer
        // stops any further polling.
        if (completed == true)
        {
            mvSending.SetActiveView(vSendingComplete);
            Timer1.Enabled = false;
        }
        else
        {
            mvSending.SetActiveView(vSendingProgress);

            labLastSite.Text = string.IsNullOrEmpty(lastSite) ? ("[" + TH.Translate(this, "Text_Preparing") + "...]") : lastSite;

            // When an error is present, the percentage label and bar keep whatever they last
            // showed.
            if (error != null)
            {
                labStatus.ForeColor = Color.Red;
                labStatus.Text = String.Format("{0}{1}.", error.Message, ((error.InnerException != null) ? " " + error.InnerException.Message : ""));
            }
            else
            {
                labStatus.ForeColor = Color.Green;
                labStatus.Text = string.IsNullOrEmpty(lastSite) ? ("[" + TH.Translate(this, "Text_Preparing") + "...]") : TH.Translate("CommonStrings", "OK");
                labPercent.Text = percentage.ToString() + " %";

                // The bar gets 3 pixels per percent, so 50 % draws 150px and 100 % draws 300px.
                int barWidth = percentage * 3;
                bar.Style[HtmlTextWriterStyle.Width] = barWidth.ToString() + "px";
            }
        }
    }
    
    /// <summary>
    /// Each output keeps its default when its key is absent; before the first progress report that
    /// means 0 percent and an empty last site, which shows the "Preparing" text.
    /// </summary>
    protected void ExtractValuesFromCache(out int percentage, out Exception error, out bool completed, out string lastSite)
    {
        percentage = 0;
        error = null;
        completed = false;
        lastSite = string.Empty;

        string key = string.Format("{0}_Percentage", CurrentWorkID);
        if (Cache[key] != null)
        {
            percentage = (int)Cache[key];
        }

        key = string.Format("{0}_Error", CurrentWorkID);
        if (Cache[key] != null)
        {
            error = (Exception)Cache[key];
        }

        key = string.Format("{0}_Completed", CurrentWorkID);
        if (Cache[key] != null)
        {
            completed = (bool)Cache[key];
        }

        key = string.Format("{0}_LastSite", CurrentWorkID);
        if (Cache[key] != null)
        {
            lastSite = (string)Cache[key];
        }
    }

    protected void btnSendMessage_Click(Object sender, EventArgs e)
    {
        // Stops here if the page's validators, such as the required subject, have failed.
        if (!Page.IsValid)
            return;

        // load list of sites to send to
        IList<Site> siteList = GetSitesToSend();
        if (siteList == null || siteList.Count == 0)
        {
            InlineMessage1.Text = TH.Translate(this, "Text_NoSitesSelected");
            return;
        }

        // The site-owners flag is true only when the second option of rblTargetUsers is selected.
        ContactUsersWork work = new ContactUsersWork(siteList                  // list of sites
                                        , (this.rblTargetUsers.SelectedIndex == 1)      // site owners
                                        , this.txtFrom.Text                             // from
                                        , this.txtBCC.Text                              // BCC
                                        , this.txtSubject.Text                          // subject
                                        , this.txtBody.Text                             // body
                                        , new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged)
                                        , new ProcessCompletedEventHandler<string>(backgroundWorker_RunWorkerCompleted)
                                        );
        // Stored before the thread starts, because both callbacks run on this page instance and
        // build some of their keys from this property.
        this.CurrentWorkID = work.WorkID;
        System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(work.SendEmails));
        // Marked as a background thread, so it does not keep the process alive at shutdown.
        thread.IsBackground = true;
        thread.Start();

        this.MultiView1.SetActiveView(this.ViewProgress);
        this.Timer1.Enabled = true;
    }

    /// <summary>
    /// On error only the _Error key is written and never _Completed, so the Timer keeps ticking and
    /// shows the error message instead of the complete view.
    /// </summary>
    void backgroundWorker_RunWorkerCompleted(object sender, ProcessCompletedEventArgs<string> e)
    {
        if (e.Error != null)
        {
            // save error to cache
            String key = String.Format("{0}_Error", this.CurrentWorkID);
            this.Cache[key] = e.Error;

            // The translated template receives e.UserState, the error message, and the inner
            // exception's message prefixed with a space, or an empty string when there is none.
            String desc = String.Format(TH.Translate(this, "Error_SendingEmails"), e.UserState, e.Error.Message, ((e.Error.InnerException != null) ? " " + e.Error.InnerException.Message : ""));
            MediaLibrarianCore.EventLogManager.Instance.WriteEntry(EventSource, MediaLibrarianCore.EventLogType.Error, "CONTACT_USERS", null, desc);
        }
        else
        {
            // save completed to cache
            String key = String.Format("{0}_Completed", this.CurrentWorkID);
            this.Cache[key] = true;

            MediaLibrarianCore.EventLogManager.Instance.WriteEntry(EventSource, MediaLibrarianCore.EventLogType.Information, "CONTACT_USERS", null, TH.Translate(this, "Text_WorkCompleted"));
        }
    }

    void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
        // The percentage key uses the sender's WorkID while the last-site key below uses
        // CurrentWorkID; they match because both come from the same work object.
        var contactWork = sender as ContactUsersWork;

        // save percentage to cache
        String key = String.Format("{0}_Percentage", contactWork.WorkID);
        this.Cache[key] = e.ProgressPercentage;

        string lastSite = e.UserState as string;
        // The last site is updated only when UserState is a string, so reports without one leave
        // the earlier value in the cache.
        if (lastSite != null)
        {
            // save last site to cache
            key = String.Format("{0}_LastSite", this.CurrentWorkID);
            this.Cache[key] = lastSite;
        }
    }


    protected void btnSendMore_Click(object sender, EventArgs e)
    {
        // Redirecting to the same URL starts a fresh request, which clears ViewState, the current
        // work ID and the active views so another message can be written.
        this.Response.Redirect(this.Request.RawUrl);
    }

    protected IList<Site> GetSitesToSend()
    {
        // Option 0 takes the sites ticked in the selective list; any other choice retrieves every
        // site from SiteManager.
        if (this.rblTargetSites.SelectedIndex == 0)
        {
            return this.listSitesSelective1.GetDataList();
        }
        else
        {
            return SiteManager.Instance.RetrieveAll("SiteName");
        }
    }
    
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Done in PreRender so the list's enabled state follows the radio choice after any
        // postback events have run.
        this.listSitesSelective1.Enabled = (this.rblTargetSites.SelectedIndex == 0);
    }
}
