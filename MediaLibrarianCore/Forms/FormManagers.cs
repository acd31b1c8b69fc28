using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MediaLibrarianCore.Helpers;
using PrinoRen;

namespace MediaLibrarianCore
{
    public sealed partial class FormManager : IComponentManager
    {
        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_Form");
        }

        /// <summary>
        /// Saves the form with its fields, in their order, as the site's form and makes it the
        /// site's current form, all in one transaction. Stored fields the form no longer has are
        /// deleted.
        /// </summary>
        public void SaveForSite(Form form, Site site)
        {
            if (form == null) throw new ArgumentNullException("form", "form can't be null");
            if (site == null) throw new ArgumentNullException("site", "site can't be null");

            form.SiteObject = site;
            Save(form, false);
            List<object> changed = new List<object> { form };

            List<FormField> stored = FormFieldManager.Instance.RetrieveForForm(form.FormID);
            for (int i = 0; i < form.FormFieldList.Count; i++)
            {
                FormField field = form.FormFieldList[i];
                field.FormID = form.FormID;
                field.WebOrder = i;
                FormFieldManager.Instance.Save(field, false);
                changed.Add(field);
            }
            foreach (FormField field in stored)
            {
                if (form.FormFieldList.Exists(f => f.FormFieldID == field.FormFieldID))
                    continue;
                ObjectSpace.MarkForDeletion(field);
                changed.Add(field);
            }

            site.CurrentFormID = form.FormID;
            SiteManager.Instance.Save(site, false);
            changed.Add(site);

            ObjectSpace.PersistChanges(changed);
        }

        /// <summary>
        /// Deletes the form with its fields.
        /// </summary>
        public override void Delete(Form instance)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            foreach (FormField field in FormFieldManager.Instance.RetrieveForForm(instance.FormID))
                FormFieldManager.Instance.Delete(field);
            base.Delete(instance);
        }

        /// <summary>
        /// Makes the fields of a form read from a file fit for tracking on the form: each gets a
        /// new ID (so a form saved from the file never takes over the rows of another) and the
        /// form's ID.
        /// </summary>
        public void EnsureTrackingFormsWithFields(Form form)
        {
            if (form == null) throw new ArgumentNullException("form", "form can't be null");
            foreach (FormField field in form.FormFieldList)
            {
                if (field == null)
                    throw new InvalidOperationException(String.Format("Form '{0}' has an empty field", form.Name));
                field.FormFieldID = Guid.NewGuid();
                field.FormID = form.FormID;
            }
        }

        /// <summary>
        /// The HTML of what was sent with the form: a row of label and value for each field, then
        /// who sent it (the user, or nobody signed in) and when. Values are HTML already or plain
        /// text whose line breaks become &lt;br/&gt;.
        /// </summary>
        public string FormatResults(Form form, FormSubmissionResults results, User user)
        {
            if (form == null) throw new ArgumentNullException("form", "form can't be null");
            if (results == null) throw new ArgumentNullException("results", "results can't be null");

            StringBuilder html = new StringBuilder();
            html.AppendFormat("<h3>{0}</h3>", HttpUtility.HtmlEncode(form.Name));
            html.Append("<table>");
            foreach (Pair<string, FormSubmissionData> result in results)
            {
                string value = result.Second == null ? null : result.Second.Value;
                if (value != null && !result.Second.IsHtml)
                    value = Regex.Replace(value.Trim(), "\r\n|\n|\r", "<br/>");
                html.AppendFormat("<tr><td valign=\"top\"><b>{0}</b></td><td>{1}</td></tr>", HttpUtility.HtmlEncode(result.First), value);
            }
            html.Append("</table>");

            string sender = user == null
                ? TH.Translate("FormManager", "Text_NotSignedIn")
                : String.Format("{0} ({1})", HttpUtility.HtmlEncode(user.UserName), HttpUtility.HtmlEncode(user.Email));
            html.AppendFormat("<p>{0}</p>", String.Format(TH.Translate("FormManager", "Text_SentByOn"), sender, DateTime.Now));
            return html.ToString();
        }

        /// <summary>
        /// Keeps the results (HTML) of the form for the site.
        /// </summary>
        public FormResults SaveResults(Form form, string results, Site site)
        {
            if (form == null) throw new ArgumentNullException("form", "form can't be null");
            if (site == null) throw new ArgumentNullException("site", "site can't be null");

            FormResults formResults = ObjectSpace.GetObject<FormResults>();
            formResults.SiteName = site.SiteName;
            formResults.FormName = form.Name;
            formResults.Results = results;
            FormResultsManager.Instance.Save(formResults);
            return formResults;
        }
    }

    /// <summary>
    /// The fields of the forms stored in the database, and the rules of their values.
    /// </summary>
    public sealed partial class FormFieldManager : ORMapperBasedManager<FormField, Guid>
    {
        /// <summary>
        /// Separates the values of DefaultValues.
        /// </summary>
        public const char ValuesSeparator = ';';

        /// <summary>
        /// The choices a choice field shows until it is given its own.
        /// </summary>
        public const string SampleChoiceDefaultValues = "Choice 1;Choice 2;Choice 3";

        private static readonly object _syncLock = new object();
        private static FormFieldManager _instance;

        private FormFieldManager()
        {
        }

        public static FormFieldManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new FormFieldManager();
                return _instance;
            }
        }

        /// <summary>
        /// The stored fields of the form in their order.
        /// </summary>
        public List<FormField> RetrieveForForm(Guid formID)
        {
            return new List<FormField>(Query("FormID = @p0", "WebOrder", formID));
        }

        /// <summary>
        /// The label a new field of the type gets.
        /// </summary>
        public string GetFriendlyFieldName(FormFieldType type)
        {
            return TH.Translate("FormFieldManager", "Name_" + type);
        }

        /// <summary>
        /// The hint a new field of the type gets.
        /// </summary>
        public string GetFriendlyHint(FormFieldType type)
        {
            return TH.Translate("FormFieldManager", "Hint_" + type);
        }

        /// <summary>
        /// The values as one DefaultValues text; blank values are left out.
        /// </summary>
        public string JoinDefaultValues(string[] values)
        {
            if (values == null) throw new ArgumentNullException("values", "values can't be null");
            List<string> kept = new List<string>();
            foreach (string value in values)
                if (!String.IsNullOrEmpty(value) && value.Trim().Length > 0)
                    kept.Add(value.Trim());
            return String.Join(ValuesSeparator.ToString(), kept.ToArray());
        }

        /// <summary>
        /// The values of a DefaultValues text, trimmed, without blank ones; HTML-encoded for
        /// controls that show them as HTML.
        /// </summary>
        public string[] SplitDefaultValues(string defaultValues, bool html)
        {
            List<string> values = new List<string>();
            foreach (string value in TextHelper.SplitString(defaultValues, ValuesSeparator.ToString()))
                if (value.Trim().Length > 0)
                    values.Add(html ? HttpUtility.HtmlEncode(value.Trim()) : value.Trim());
            return values.ToArray();
        }

        /// <summary>
        /// The two parts of a value such as a name ("first;last") or a phone ("number;extension");
        /// a missing part is empty.
        /// </summary>
        public void ParseForTwoValues(string values, out string first, out string second)
        {
            first = String.Empty;
            second = String.Empty;
            if (String.IsNullOrEmpty(values))
                return;
            int separator = values.IndexOf(ValuesSeparator);
            if (separator < 0)
            {
                first = values.Trim();
                return;
            }
            first = values.Substring(0, separator).Trim();
            second = values.Substring(separator + 1).Trim();
        }
    }

    /// <summary>
    /// The kept results of the sites' forms.
    /// </summary>
    public sealed partial class FormResultsManager : ORMapperBasedManager<FormResults, Guid>
    {
        private static readonly object _syncLock = new object();
        private static FormResultsManager _instance;

        private FormResultsManager()
        {
        }

        public static FormResultsManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new FormResultsManager();
                return _instance;
            }
        }
    }
}
