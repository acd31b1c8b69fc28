/*
 * Adapts the generic editable grid to PaymentSchema records by supplying its data manager, the
 * path of its edit control, translated labels and a search filter.
 */
using System;
using System.Text;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public partial class Root_Admin_Controls_gridPaymentSchema : BaseEditGridView<PaymentSchema, Guid>
{
    protected override ORMapperBasedManager<PaymentSchema, Guid> Manager
    {
        get { return PaymentSchemaManager.Instance; }
    }

    public override string EditUserControlPath
    {
        get { return MediaLibrarianCore.Helpers.URLs.Controls.EditPaymentSchemaControlURL; }
    }

    public override string DataObjectName
    {
        get { return TH.Translate("CommonStrings", "PaymentOption"); }
    }

    public override string NoObjectsFoundText
    {
        get { return TH.Translate(this, "Text_NoPaymentOptions"); }
    }

    public override string FindObjectsText
    {
        get { return TH.Translate(this, "Text_FindPaymentOptions"); }
    }

    public override string AddNewObjectText
    {
        get { return TH.Translate(this, "Text_AddNewPayment"); }
    }

    protected override string GetWhereExpression()
    {
        StringBuilder where = new StringBuilder();
        // An empty search box leaves the builder empty, so an empty string is returned.
        if (SearchBox.Text.Length > 0)
        {
            // Single quotes are doubled before the text goes into quoted literals, so O'Neil
            // becomes O''Neil; it matches Currency or Method exactly, or anywhere in Description.
            string search = SearchBox.Text.Replace("'", "''");
            where.AppendFormat("Currency = '{0}' OR Method = '{0}' OR Description LIKE '%{0}%'", search);
        }
        return where.ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
