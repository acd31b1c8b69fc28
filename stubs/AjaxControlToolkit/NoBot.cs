// Stands in for the AjaxControlToolkit's NoBot control and NoBotState (the toolkit is not served by
// any registry). The noBot user control (229) sets the cut-off window, the number of postbacks one
// address may make in it and the minimum response delay, then asks IsValid(out state) and shows a
// message for the state. Here each rendering sets a challenge (two random numbers, remembered in
// the application cache under a random key for 20 minutes) that a small script sums into a hidden
// field, so a client that runs no script can't answer it; on postback IsValid checks the answer
// (once: the challenge is then dropped), the time since the challenge was written and, for a
// right and timely answer, the number of such answers from the client's address within the
// window.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Security.Cryptography;
using System.Web;
using System.Web.Caching;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// The outcome of a NoBot check.
    /// </summary>
    public enum NoBotState
    {
        /// <summary>The response came from a person as far as NoBot can tell.</summary>
        Valid,
        /// <summary>The response doesn't answer the challenge.</summary>
        InvalidBadResponse,
        /// <summary>The response came sooner than ResponseMinimumDelaySeconds after the page was written.</summary>
        InvalidResponseTooSoon,
        /// <summary>The client's address posted more than CutoffMaximumInstances times within CutoffWindowSeconds.</summary>
        InvalidAddressTooActive,
        /// <summary>The challenge is unknown: expired, already answered, or never written.</summary>
        InvalidBadSession,
        /// <summary>The check could not be made (no postback or no request).</summary>
        InvalidUnknown
    }

    /// <summary>
    /// An invisible check that a postback comes from a browser run by a person.
    /// </summary>
    public class NoBot : Control, IPostBackDataHandler
    {
        #region Fields

        private const string CacheKeyPrefix = "AjaxControlToolkit.NoBot.";
        private static readonly TimeSpan _challengeLifetime = TimeSpan.FromMinutes(20);
        private static readonly object _checksLock = new object();

        private string _response;
        private NoBotState? _state;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the length of the window, in seconds, in which one address may post back
        /// at most CutoffMaximumInstances times (60 by default).
        /// </summary>
        public int CutoffWindowSeconds
        {
            get { return (int?)ViewState["CutoffWindowSeconds"] ?? 60; }
            set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("value", "CutoffWindowSeconds must be at least 1");
                ViewState["CutoffWindowSeconds"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of postbacks one address may make within the window (5 by default).
        /// </summary>
        public int CutoffMaximumInstances
        {
            get { return (int?)ViewState["CutoffMaximumInstances"] ?? 5; }
            set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("value", "CutoffMaximumInstances must be at least 1");
                ViewState["CutoffMaximumInstances"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the least time, in seconds, between writing the page and its postback
        /// (2 by default).
        /// </summary>
        public int ResponseMinimumDelaySeconds
        {
            get { return (int?)ViewState["ResponseMinimumDelaySeconds"] ?? 2; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value", "ResponseMinimumDelaySeconds can't be negative");
                ViewState["ResponseMinimumDelaySeconds"] = value;
            }
        }

        private string ResponseFieldID
        {
            get { return ClientID + "_Response"; }
        }

        #endregion

        #region Check

        /// <summary>
        /// Checks the postback; the result is worked out once per request, so asking again gives
        /// the same answer.
        /// </summary>
        public bool IsValid(out NoBotState state)
        {
            if (_state == null)
                _state = Check();
            state = _state.Value;
            return state == NoBotState.Valid;
        }

        private NoBotState Check()
        {
            HttpContext context = Context;
            if (context == null || Page == null || !Page.IsPostBack)
                return NoBotState.InvalidUnknown;

            // The response is "<challenge key>:<sum>".
            string[] parts = (_response ?? string.Empty).Split(':');
            if (parts.Length != 2 || parts[0].Length == 0)
                return NoBotState.InvalidBadResponse;

            Challenge challenge = context.Cache.Remove(CacheKeyPrefix + parts[0]) as Challenge;
            if (challenge == null)
                return NoBotState.InvalidBadSession;

            int answer;
            if (!int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out answer) || answer != challenge.Answer)
                return NoBotState.InvalidBadResponse;

            DateTime now = DateTime.UtcNow;
            if (now - challenge.IssuedUtc < TimeSpan.FromSeconds(ResponseMinimumDelaySeconds))
                return NoBotState.InvalidResponseTooSoon;

            // The times of the checks from each address are kept in the application cache for one
            // window after the address's last check.
            string addressKey = CacheKeyPrefix + "Address." + (context.Request.UserHostAddress ?? string.Empty);
            lock (_checksLock)
            {
                List<DateTime> checks = context.Cache[addressKey] as List<DateTime> ?? new List<DateTime>();
                DateTime windowStart = now.AddSeconds(-CutoffWindowSeconds);
                checks.RemoveAll(time => time < windowStart);
                checks.Add(now);
                context.Cache.Insert(addressKey, checks, null, DateTime.Now.AddSeconds(CutoffWindowSeconds), Cache.NoSlidingExpiration);
                if (checks.Count > CutoffMaximumInstances)
                    return NoBotState.InvalidAddressTooActive;
            }
            return NoBotState.Valid;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            _response = postCollection[postDataKey];
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Sets a new challenge and registers the script that answers it.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            byte[] bytes = new byte[12];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            string challengeKey = HttpServerUtility.UrlTokenEncode(new[] { bytes[0], bytes[1], bytes[2], bytes[3], bytes[4], bytes[5], bytes[6], bytes[7] });
            int a = BitConverter.ToUInt16(bytes, 8) % 1000;
            int b = BitConverter.ToUInt16(bytes, 10) % 1000;
            Context.Cache.Insert(CacheKeyPrefix + challengeKey,
                new Challenge(a + b, DateTime.UtcNow),
                null, DateTime.Now.Add(_challengeLifetime), Cache.NoSlidingExpiration);

            string script = string.Format(CultureInfo.InvariantCulture,
                "(function(){{var f=document.getElementById('{0}');if(f)f.value='{1}:'+({2}+{3});}})();",
                ResponseFieldID, challengeKey, a, b);
            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.RegisterStartupScript(this, GetType(), "NoBot_" + ClientID, script, true);
            else
                Page.ClientScript.RegisterStartupScript(GetType(), "NoBot_" + ClientID, script, true);
        }

        /// <summary>
        /// Writes the hidden field the script fills in.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ResponseFieldID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        #endregion

        #region Challenge

        /// <summary>
        /// A written challenge: its answer and when it was written.
        /// </summary>
        private class Challenge
        {
            public readonly int Answer;
            public readonly DateTime IssuedUtc;

            public Challenge(int answer, DateTime issuedUtc)
            {
                Answer = answer;
                IssuedUtc = issuedUtc;
            }
        }

        #endregion
    }
}
