using System;
using System.CodeDom;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;

namespace MediaLibrarianWeb.CustomWebControls
{
    /// <summary>
    /// Writes the text of KeyID in the group ContextKey (TH.Translate), followed by its own
    /// content (e.g. ":").
    /// </summary>
    public class TranslatedText : Control
    {
        public string ContextKey { get; set; }

        public string KeyID { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(TH.Translate(ContextKey, KeyID));
            base.Render(writer);
        }
    }

    /// <summary>
    /// A hyperlink whose text is that of KeyID in the group KeyContext (TH.Translate); its own
    /// text is used when the key has no text.
    /// </summary>
    public class TranslatedHyperLink : HyperLink
    {
        public string KeyContext { get; set; }

        public string KeyID { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Text = TH.TranslateOrDefault(KeyContext, KeyID, Text.Trim());
        }
    }

    /// <summary>
    /// The expressions &lt;%$ TranslateS: Group.Key %&gt;: the text of the key in the group (TH.Translate).
    /// </summary>
    [ExpressionPrefix("TranslateS")]
    public class TranslateExpressionBuilder : ExpressionBuilder
    {
        public override CodeExpression GetCodeExpression(BoundPropertyEntry entry, object parsedData, ExpressionBuilderContext context)
        {
            string expression = entry.Expression.Trim();
            int dot = expression.IndexOf('.');
            if (dot <= 0 || dot == expression.Length - 1)
                throw new InvalidOperationException(String.Format("'{0}' isn't a TranslateS expression of the form Group.Key", expression));
            return new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(TH)), "Translate",
                new CodePrimitiveExpression(expression.Substring(0, dot)), new CodePrimitiveExpression(expression.Substring(dot + 1)));
        }
    }
}
