using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using zalnoRo.WebControls;

/// <summary>
/// Builds the content of the subscription pages of the current request: the texts of the group
/// "SubscriptionsRuntimeManager" and the price matrix of the subscription levels offered.
/// </summary>
public sealed class SubscriptionsRuntimeManager
{
    #region Singleton

    public const string TextGroup = "SubscriptionsRuntimeManager";

    private static readonly object _syncLock = new object();
    private static SubscriptionsRuntimeManager _instance;

    private SubscriptionsRuntimeManager()
    {
    }

    public static SubscriptionsRuntimeManager Instance
    {
        get
        {
            if (_instance == null)
                lock (_syncLock)
                    if (_instance == null)
                        _instance = new SubscriptionsRuntimeManager();
            return _instance;
        }
    }

    #endregion

    /// <summary>
    /// How to set PayPal up for the portal: the notification (IPN) URL to enter in the PayPal
    /// account of the business e-mail.
    /// </summary>
    public string GetSetupPayPalIPNPageContent(string businessEmail)
    {
        return String.Format(TH.Translate(TextGroup, "Content_SetupPayPalIPN"),
            HttpUtility.HtmlEncode(URLs.ResolveToExternal(URLs.PayPalIPNURL)), HttpUtility.HtmlEncode(businessEmail ?? String.Empty));
    }

    /// <summary>
    /// The levels a site can subscribe to, in the price matrix with their subscribe buttons.
    /// </summary>
    public string GetSubscribePageContent()
    {
        return TH.Translate(TextGroup, "Content_Subscribe") + renderMatrix(SubscriptionLevelManager.Instance.RetrieveLevelsOffered());
    }

    /// <summary>
    /// The site's level and, in the price matrix, the other levels it can change to.
    /// </summary>
    public string GetUpdatePageContent(Site site)
    {
        if (site == null) throw new ArgumentNullException("site", "site can't be null");
        SubscriptionLevel current = site.SubscriptionLevelObject;
        string text = String.Format(TH.Translate(TextGroup, "Content_Update"),
            HttpUtility.HtmlEncode(current == null ? TH.Translate(TextGroup, "Text_NotSubscribed") : current.Name));
        return text + renderMatrix(SubscriptionLevelManager.Instance.RetrieveLevelsOffered()
            .Where(level => level.SubscriptionLevelID != site.SubscriptionLevelID).ToList());
    }

    /// <summary>
    /// The thanks shown when PayPal sends the subscriber back, with a link to the site's home page.
    /// </summary>
    public string GetSubscribeReturnPageContent()
    {
        var siteHelper = new SiteHelper();
        string home = VirtualPathUtility.ToAbsolute(siteHelper.SiteName == null ? "~/" : siteHelper.HomeURL);
        return String.Format(TH.Translate(TextGroup, "Content_SubscribeReturn"), HttpUtility.HtmlAttributeEncode(home));
    }

    /// <summary>
    /// The HTML of the price matrix control bound to the levels, run on a page of its own.
    /// </summary>
    private static string renderMatrix(IList<SubscriptionLevel> levels)
    {
        var page = new Page { EnableViewState = false };
        var form = new CustomForm { DoNotRenderFormTag = true };
        page.Controls.Add(form);
        var matrix = (Controls_Subscriptions_standardMatrix)page.LoadControl(URLs.Controls.StandardMatrixControlURL);
        form.Controls.Add(matrix);
        page.Load += (sender, e) =>
        {
            matrix.DataSource = levels;
            matrix.DataBind();
        };
        var writer = new StringWriter();
        HttpContext.Current.Server.Execute(page, writer, false);
        return writer.ToString();
    }
}
