/*
 * Shows why a license was rejected, taking the reason from a secured query parameter; Page_Load
 * fills the explanation text and OnPreRender hides the reason panel when there is none.
 */
using System;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using PrinoRen.Security;

public partial class Root_License_LicenseLimit : BaseRootPage
{
    #region Properties

    #region Page Parameters

    private LicenseRejectionReason RejectionReason 
    { 
        get 
        {
            // Read again on each access, so Page_Load and OnPreRender each fetch it; a missing
            // parameter gives null, which maps to None.
            var encryptedParam = StateHelper.GetSecuredQueryParameter<LicenseRejectionReason>("rre", null);
            return encryptedParam == null 
                ? LicenseRejectionReason.None 
                : encryptedParam.DecryptedValue;
        } 
    }

    #endregion

    #endregion // Properties

    #region Event Handlers
    protected void Page_Load(object sender, EventArgs e)
    {
        litExplanation.Text = GetRejectionExplanation(RejectionReason);
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // With None, the empty explanation set in Page_Load is hidden along with its panel.
        phRejectionReason.Visible = RejectionReason != LicenseRejectionReason.None;
    }

    #endregion

    #region Functions

    protected string GetRejectionExplanation(LicenseRejectionReason rejectionReason)
    {
        // Only TooManySites has text; every other reason, None included, yields an empty string.
        switch (rejectionReason)
        {
            case LicenseRejectionReason.TooManySites:
                return TH.Translate(this, "Text_TooManySites");
            default:
                return string.Empty;
        }
    }

    #endregion
}
