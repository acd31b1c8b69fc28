using System.Web.Profile;

/// <summary>
/// The typed Profile of the web application (Web.config: profile inherits="ProfileCommon").
/// </summary>
public partial class ProfileCommon : ProfileBase
{
}
