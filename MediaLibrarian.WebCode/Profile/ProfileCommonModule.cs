using System;
using System.Reflection;
using System.Web;
using System.Web.Profile;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Puts a ProfileCommon into every request and stores its changes at the end of the request.
    /// The typed profile can't come from Web.config on Mono (it generates its own ProfileCommon),
    /// so the profile is off there and this module sets HttpContext.Profile, through Mono's
    /// private field behind it.
    /// </summary>
    public class ProfileCommonModule : IHttpModule
    {
        private static readonly FieldInfo _profileField = typeof(HttpContext).GetField("profile", BindingFlags.Instance | BindingFlags.NonPublic);

        public void Init(HttpApplication application)
        {
            if (application == null) throw new ArgumentNullException("application", "application can't be null");
            if (_profileField == null || _profileField.FieldType != typeof(ProfileBase))
                throw new InvalidOperationException("HttpContext has no field 'profile' of type ProfileBase to put the profile into (Mono's System.Web has one).");
            application.PostAuthenticateRequest += (sender, e) =>
            {
                HttpContext context = ((HttpApplication)sender).Context;
                _profileField.SetValue(context, new ProfileCommon(context));
            };
            application.EndRequest += (sender, e) =>
            {
                var profile = _profileField.GetValue(((HttpApplication)sender).Context) as ProfileCommon;
                if (profile != null)
                    profile.Save();
            };
        }

        public void Dispose()
        {
        }
    }
}
