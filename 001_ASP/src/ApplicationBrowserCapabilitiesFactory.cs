/*
 * Extends the ASP.NET browser capabilities factory so that requests matched as the default browser
 * get a set of control adapters, and requests matched as Safari get a scroll-position capability.
 * The base factory calls the overridden browser hooks with the request headers and the
 * capabilities object it is building. Each hook hands off to a private method that writes into
 * that object.
 */
namespace ASP {
    using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

    
    public class ApplicationBrowserCapabilitiesFactory : System.Web.Configuration.BrowserCapabilitiesFactory {
        
        /// <summary>
        /// Left empty, so no capabilities are added beyond those set by the browser hooks.
        /// </summary>
        public override void ConfigureCustomCapabilities(System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
        }
        
        protected override void DefaultProcessBrowsers(bool ignoreApplicationBrowsers, System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            DefaultrefbrowseridAProcess(headers, browserCaps);
        }
        
        protected override void SafariProcessBrowsers(bool ignoreApplicationBrowsers, System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            SafarirefbrowseridAProcess(headers, browserCaps);
        }
        
        /// <summary>
        /// Registers the same five control adapters for any request that reaches the default
        /// browser node, then reports a match by returning true.
        /// </summary>
        private bool DefaultrefbrowseridAProcess(System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            System.Collections.IDictionary capabilities = browserCaps.Capabilities;
            // Each key is an assembly-qualified control type name, and each value is the adapter
            // type name used for that control. Assigning by key replaces any adapter already set
            // for the same control.
            browserCaps.Adapters["System.Web.UI.HtmlControls.HtmlForm, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "FormRewriterControlAdapter";
            browserCaps.Adapters["System.Web.UI.WebControls.Button, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "ButtonControlAdapter";
            browserCaps.Adapters["System.Web.UI.WebControls.TextBox, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "TextBoxControlAdapter";
            browserCaps.Adapters["System.Web.UI.WebControls.DropDownList, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "DropDownListAdapter";
            browserCaps.Adapters["System.Web.UI.WebControls.WebParts.WebPartZone, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "WebPartZoneAdapter";
            return true;
        }
        
        /// <summary>
        /// Changes only one capability and leaves adapters untouched.
        /// </summary>
        private bool SafarirefbrowseridAProcess(System.Collections.Specialized.NameValueCollection headers, System.Web.HttpBrowserCapabilities browserCaps) {
            System.Collections.IDictionary capabilities = browserCaps.Capabilities;
            // Capability values are stored as strings, so the flag is written as "true" rather
            // than as a bool.
            capabilities["supportsMaintainScrollPositionOnPostback"] = "true";
            return true;
        }
        
        /// <summary>
        /// Defers wholly to the base class, so the set of headers recorded for matching is
        /// unchanged.
        /// </summary>
        protected override void PopulateMatchedHeaders(System.Collections.IDictionary dictionary) {
            base.PopulateMatchedHeaders(dictionary);
        }
    }
}
