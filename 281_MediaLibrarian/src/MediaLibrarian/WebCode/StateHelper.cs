/*
 * Reads the current request's query string and turns its parameters into domain objects. GUID
 * parameters are parsed and looked up through each manager's singleton, and string parameters are
 * returned as read. Secured parameters are rebuilt from their encoded form. For most methods, a
 * missing, unparseable or failing value gives null or Guid.Empty instead of an exception. Every
 * read goes through GetCurrentQuery and HttpContext.Current.
 */
using System;
using System.Web;
using System.Web.Security;
using MediaLibrarianCore;
using PrinoRen;
using PrinoRen.Security;

namespace MediaLibrarian.WebCode
{
    public static class StateHelper
    {
        /// <summary>
        /// Throwing in a static constructor makes the first use outside a request fail with
        /// TypeInitializationException, and the type then stays unusable for the rest of the
        /// application domain.
        /// </summary>
        static StateHelper()
        {
            if (HttpContext.Current == null)
                throw new HttpException(Constants.ExceptionMessages.ObjectCanBeUsedOnlyInWebApplicationsMessage);
        }

        public static Media GetCurrentMedia()
        {
            var mediaGuid = GetQueryParameterAsGuid(Constants.CHMediaGuid);
            // Guid.Empty means the parameter was missing or not a GUID, so no lookup is made.
            if (mediaGuid.Equals(Guid.Empty))
                return null;
            var ret = MediaManager.Instance.Retrieve(mediaGuid);
            return ret;
        }

        public static BlogPost GetCurrentBlogPost()
        {
            var blogPostGuid = GetQueryParameterAsGuid(Constants.CHBlogPostGuid);
            if (blogPostGuid.Equals(Guid.Empty))
                return null;
            var ret = BlogPostManager.Instance.Retrieve(blogPostGuid);
            return ret;
        }

        public static Classified GetCurrentClassified()
        {
            var c = GetQueryParameterAsGuid(Constants.CHClassifiedGuid);
            return c.Equals(Guid.Empty) ? null : ClassifiedManager.Instance.Retrieve(c);
        }

        public static Form GetCurrentForm()
        {
            var c = GetQueryParameterAsGuid(Constants.CHFormGuid);
            return c.Equals(Guid.Empty) ? null : FormManager.Instance.Retrieve(c);
        }

        public static User GetCurrentUser()
        {
            var id = GetQueryParameterAsGuid(Constants.CHUserGuid);
            // If Membership returns a user that is not of type User, the as cast yields null.
            return id.Equals(Guid.Empty) ? null : Membership.GetUser(id) as User;
        }

        public static User GetCurrentUserSecured()
        {
            var id = GetSecuredGuidQueryParameter(Constants.CHUserGuid);
            // A parameter that could not be decoded arrives here as null. An expired one is
            // refused before its decrypted GUID is used.
            return id == null || id.IsExpired() ? null : Membership.GetUser(id.DecryptedValue) as User;
        }

        public static string GetCurrentCustomerID()
        {
            return GetCurrentQuery(Constants.CHCustomerID);
        }

        public static string GetCurrentSubscriptionLevelID()
        {
            return GetCurrentQuery(Constants.CHSubscriptionLevelID);
        }

        public static string GetCurrentHelpTopicID()
        {
            return GetCurrentQuery(Constants.CHHelpTopicID);
        }

        public static string GetCurrentVideoTitle()
        {
            return GetCurrentQuery(Constants.CHVideoTitle);
        }

        public static HelpTopic GetCurrentHelpTopic()
        {
            var helpTopicId = GetCurrentHelpTopicID();
            if (string.IsNullOrEmpty(helpTopicId))
                return null;
            // Any exception from the help lookup is caught and reported as null.
            try
            {
                return HelpManager.Instance.GetHelpTopic(helpTopicId);
            }
            catch 
            {
                return null;
            }
        }
        
        public static HelpVideo GetCurrentHelpVideo()
        {
            // Both the topic ID and the video title must be present; if either is missing, null is
            // returned without calling the manager.
            var helpTopicId = GetCurrentHelpTopicID();
            var videoTitle = GetCurrentVideoTitle();
            if (string.IsNullOrEmpty(helpTopicId))
                return null;
            if (string.IsNullOrEmpty(videoTitle))
                return null;
            try
            {
                return HelpManager.Instance.GetHelpVideo(helpTopicId, videoTitle);
            }
            catch
            {
                return null;
            }
        }
        public static MediaCategory GetCurrentMediaCategory()
        {
            var mediaCategoryGuid = GetQueryParameterAsGuid(Constants.CHMediaCategoryGuid);
            if (mediaCategoryGuid.Equals(Guid.Empty))
                return null;
            var ret = MediaCategoryManager.Instance.Retrieve(mediaCategoryGuid);
            return ret;
        }

        public static string GetCurrentUICulture()
        {
            return GetCurrentQuery(Constants.CHUICulture);
        }

        public static bool IsCurrentUICultureAuto()
        {
            // The comparison ignores case.
            return (String.Compare(GetCurrentUICulture(), Constants.UICultureAutoValue, true) == 0);
        }

        /// <summary>
        /// Example: "?id=abc", or no id parameter at all, yields Guid.Empty, which callers treat as
        /// no value.
        /// </summary>
        public static Guid GetQueryParameterAsGuid(string parameterName)
        {
            Guid id;
            if (GuidHelper.TryParseGuid(GetCurrentQuery(parameterName), out id))
                return id;
            return Guid.Empty;
        }

        public static GuidQueryParameter GetSecuredGuidQueryParameter(string parameterName)
        {
            var urlEncodedValue = GetCurrentQuery(parameterName);
            try
            {
                // The constructor decodes the query value. Any failure there ends in the catch and
                // returns null.
                var ret = new GuidQueryParameter(Guid.Empty, urlEncodedValue) {Expiration = TimeSpan.Zero};
                return ret;
            }
            catch
            {
                return null;
            }
        }

        public static SecureQueryParameter<T> GetSecuredQueryParameter<T>(string parameterName, string siteName)
        {
            var urlEncodedValue = GetCurrentQuery(parameterName);
            try
            {
                var ret = new SecureQueryParameter<T>(default(T), urlEncodedValue) { Expiration = TimeSpan.Zero };
                // When a site name is given, the parameter is accepted only if its Salt matches
                // that name, ignoring case. An empty site name skips the check.
                if (!String.IsNullOrEmpty(siteName) && String.Compare(siteName, ret.Salt, true) != 0)
                    return null;
                return ret;
            }
            catch
            {
                return null;
            }
        }
        
        public static string GetCurrentQuery(string queryParameter)
        {
            // A null or empty name returns null without touching the request.
            if (String.IsNullOrEmpty(queryParameter))
                return null;
            return HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request.QueryString[queryParameter]);
        }
    }
}
