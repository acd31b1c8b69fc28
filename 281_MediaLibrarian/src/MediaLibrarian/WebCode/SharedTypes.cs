/*
 * Declares shared string constants, enums, interfaces and delegates for the web layer, with no
 * logic of its own. Constant values act as lookup keys, so editing a value changes the key itself,
 * not just its label.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Runtime.InteropServices;using System.Collections;using System.Threading;using System.Threading.Tasks;using System.ComponentModel;using System.Diagnostics;using System.Drawing;using System.Drawing.Drawing2D;
using System.Web;using System.Web.Security;using System.Security.Principal;using System.Web.SessionState;using System.Web.Services;using System.Web.Services.Protocols;using System.Web.Caching;using System.Web.Compilation;using System.Web.Configuration;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;using System.Web.UI.HtmlControls;using System.Web.Hosting;using System.Web.Management;using System.Web.Profile;using System.Web.Routing;using IL=System.Web.SiteMap;using System.Data; using System.Data.SqlClient;using d=System.Data.SqlClient.SqlConnection;using System.Configuration;using System.Security.Cryptography;using System.Text.RegularExpressions;using System.Collections.Specialized;using System.Reflection;using System.Reflection.Emit;
public static class AdaptersHelper{public const string EmptyCssClassName="empty";}
public static class SiteMapHelper{public const string SetupXmlSiteMapProviderName="SetupXmlSiteMapProvider";}
public static class WebPartsHelper{
/// <summary>
/// Nested inside WebPartsHelper, so callers reach these as
/// WebPartsHelper.AuthorizationFilters.Announcements or .Classifieds.
/// </summary>
public static class AuthorizationFilters{public const string Announcements="AnnouncementsFilter";public const string Classifieds="ClassifiedsFilter";}}
/// <summary>
/// Holds the same "uiculture" text as QueryParams.UICulture; the two are separate constants, so
/// changing one leaves the other as it is.
/// </summary>
public static class JobDataMapProperties{public const string UICulture="uiculture";}
/// <summary>
/// Keys are compared as exact strings, so UICulture and Culture are two different keys even though
/// their names overlap.
/// </summary>
public static class QueryParams{public const string UICulture="uiculture";public const string Culture="culture";public const string UserID="uid";public const string FormID="FormID";public const string ClassifiedID="ClassifiedID";public const string BlogPostID="BlogPostID";public const string MediaID="MediaID";public const string MediaCategoryID="MediaCategoryID";public const string CustomerID="CustomerID";public const string SubscriptionLevelID="SubscriptionLevelID";public const string ShowEmail="seml";public const string RejectionReason="rre";}
/// <summary>
/// Default and Twenty share the value 20, so Enum.ToString on 20 may return either name. Casting a
/// member to int gives the row count directly, for example (int)PageSize.Fifty is 50.
/// </summary>
public enum PageSize{Ten=10,Twenty=20,Fifty=50,Hundred=100,Default=20}
public enum PhotoTypeEnum{MostRecent=0,MostPopular=1,Tag=2}
public interface IClearableControl{void ClearControl();}
/// <summary>
/// Takes one string and returns a replacement string, so any matching static or instance method can
/// be passed in.
/// </summary>
public delegate string ReplaceInvalidCharactersMethod(string inputString);
public delegate void ProcessCompletedEventHandler<T>(object sender,ProcessCompletedEventArgs<T>e);
/// <summary>
/// Success is 0, so default(SaveCurrentObjectStatus) and an unassigned field both read as Success.
/// </summary>
public enum SaveCurrentObjectStatus{Success=0,DatabaseFailure=1,MapperFailure=2,GeneralFailure=3}
public interface IValidateableControl{string ValidationGroup{get;set;}System.Web.UI.WebControls.BaseValidator Validator{get;}}
/// <summary>
/// Transparent is 0 and is therefore the default skin value.
/// </summary>
public enum StyledPanelSkin{Transparent=0,Gray=1}
namespace MediaLibrarian.WebCode{public enum InlineMessageType{Error=0,Info=1}}
namespace MediaLibrarian.UIModels{public enum SchedulerViewTypeUI{[MediaLibrarianCore.LocalizedDescriptionAttribute("SchedulerViewTypeUI_Day","Day")]
Day=0,[MediaLibrarianCore.LocalizedDescriptionAttribute("SchedulerViewTypeUI_Week","Week")]
Week=1,[MediaLibrarianCore.LocalizedDescriptionAttribute("SchedulerViewTypeUI_Month","Month")]
Month=2,[MediaLibrarianCore.LocalizedDescriptionAttribute("SchedulerViewTypeUI_Timeline","Timeline")]
Timeline=4}}
namespace MediaLibrarian.WebCode.HttpHandlers{public enum EditableTextType{MediaCategoryDescription=0,MediaDescription=1}}
