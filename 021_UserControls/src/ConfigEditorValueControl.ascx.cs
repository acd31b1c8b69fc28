/*
 * Chooses, hosts and reads back a single editor control for one configuration entry, whose Key and
 * Value are kept in view state. The editor type is picked from Key and Value, added to
 * PlaceHolder1 the first time it is needed, and reused after that. Data binding creates the editor
 * and copies Value into it. Page_Load only recreates the editor once Key or Value has been stored.
 * GetValue converts the editor's current content back into a string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using zalnoRo.WebControls.WebParts;

namespace UserControls
{
    /// <summary>
    /// Validators attached to this control check the stored Value property, not the text currently
    /// in the editor.
    /// </summary>
    [ValidationProperty("Value")]
    public class ConfigEditorValueControl : System.Web.UI.UserControl
    {
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

        protected new global::ProfileCommon Profile
        {
            get
            {
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }

        protected new global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        public string Value
        {
            get
            {
                return (string)ViewState["Value"];
            }
            set
            {
                ViewState["Value"] = value;
            }
        }

        public string Key
        {
            get
            {
                return (string)ViewState["Key"];
            }
            set
            {
                ViewState["Key"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // On a first request that has not been bound yet, both are null, so no editor is
            // created here.
            if (Value != null || Key != null)
            {
                ShapeControl(false);
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            // The base call raises DataBinding, which is where bound Key and Value are assigned,
            // so the editor is chosen from the new values.
            ShapeControl(true);
        }

        public string GetValue()
        {
            // With no editor this returns an empty string, while an editor holding no value gives
            // null.
            if (PlaceHolder1.Controls.Count == 0)
            {
                return string.Empty;
            }

            IWebEditor editor = PlaceHolder1.Controls[0] as IWebEditor;
            if (editor == null)
            {
                throw new HttpException("PlaceHolder should only contain one control of type IWebEditor");
            }
            if (editor.EditorValue != null)
            {
                if (editor.EditorValue is bool)
                {
                    // True becomes "true", which LoadProperControl still recognises
                    // case-insensitively on a later load.
                    return editor.EditorValue.ToString().ToLower();
                }
                else if (editor.EditorValue is DateTime && keyEditsTime())
                {
                    // Time keys keep only the time part, formatted in the short style of the
                    // current culture.
                    return ((DateTime)editor.EditorValue).ToShortTimeString();
                }
                else
                {
                    return editor.EditorValue.ToString();
                }
            }
            return null;
        }

        public void ShapeControl(bool dataBinding)
        {
            IWebEditor editor = GetOrCreateIWebEditor();
            if (dataBinding)
            {
                // The editor always receives the stored string, even when it is a number or
                // checkbox editor.
                editor.EditorValue = Value;
            }
        }

        protected IWebEditor GetOrCreateIWebEditor()
        {
            // With more than one child the editor would be ambiguous, so that case is refused;
            // exactly one child is reused.
            if (PlaceHolder1.Controls.Count > 1)
            {
                throw new HttpException("PlaceHolder1 is not expected to have more than 1 control.");
            }

            Control editorControl = null;
            if (PlaceHolder1.Controls.Count == 1)
            {
                editorControl = PlaceHolder1.Controls[0];
            }

            if (editorControl == null)
            {
                // The editor type is fixed when it is first loaded, so later changes to Key or
                // Value do not swap it.
                editorControl = LoadProperControl();
                PlaceHolder1.Controls.Add(editorControl);
            }
            if (!(editorControl is IWebEditor))
            {
                throw new HttpException("PlaceHolder1 is expected to have a control of type IWebEditor");
            }
            return (IWebEditor)editorControl;
        }

        protected Control LoadProperControl()
        {
            // The checks run in order and the first match wins; key comparisons ignore case.
            if (String.Compare(Key, "MediaLibrarian.DefaultTemplate", true) == 0)
            {
                var ddl = (ddSiteTemplate)this.LoadControl("~/Controls/Site/ddSiteTemplate.ascx");
                ddl.DisableFiltering = true;
                return ddl;
            }


            if (String.Compare(Key, "MediaLibrarian.RootSite.Template", true) == 0)
            {
                ddSiteTemplate ddl;
                ddl = (ddSiteTemplate)this.LoadControl("~/Controls/Site/ddSiteTemplate.ascx");
                ddl.DisableFiltering = true;
                ddl.ShowRootTemplates = true;
                return ddl;
            }


            // For example, "Mail.SendTime" gets the time editor whatever its value.
            if (keyEditsTime())
            {
                return this.LoadControl("~/Widgets/PropertyEditors/txtTime.ascx");
            }

            // A null Value matches neither string and also fails the integer parse below, so it
            // ends up with plain text.
            if (String.Compare(Value, bool.TrueString, true) == 0 || String.Compare(Value, bool.FalseString, true) == 0)
            {
                return this.LoadControl("~/Widgets/PropertyEditors/cbTrueFalse.ascx");
            }

            int n;
            // For example, "42" gets the number editor, but "4.2" or a value outside the int range
            // falls through to plain text.
            if (int.TryParse(Value, out n))
            {
                return this.LoadControl("~/Widgets/PropertyEditors/txtNumber.ascx");
            }

            return this.LoadControl("~/Widgets/PropertyEditors/txtPlainText.ascx");
        }

        private bool keyEditsTime()
        {
            return Key != null && Key.ToLower().EndsWith("time");
        }
    }
}
