// The members of Licensing.ActivationLicenseProvider (281 Licensing/) that its three partial files
// call but that the project lacks. The evaluation refuses (no licence is granted); every other member
// whose body is missing throws NotSupportedException; fields, enums, nested types, the delegate and
// the P/Invoke declarations are declarations only.
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace Licensing
{
    internal partial class ActivationLicenseProvider
    {
        #region Fields

        private static readonly object LicenseLock = new object();
        private static readonly object FingerprintLock = new object();
        private static string cachedAssemblyPath;
        internal bool ersrecIYTb;
        private uint stateA;
        private uint stateB;
        private uint stateC;
        private uint stateD;
        private static uint DefaultSeedY;
        private static uint DefaultSeedZ;
        private static uint DefaultSeedW;
        private static double RandomScale;
        private static double RangeScale;
        private static uint HighBitMask;
        private uint eUfroHS734;
        private uint bitBuffer;

        #endregion

        #region Evaluation

        /// <summary>
        /// The licence evaluation is missing from the project: it grants no licence, whatever the
        /// context, type or licence file.
        /// </summary>
        private License exXdSHNYJ(LicenseContext context, Type type, object instance, bool allowExceptions, bool e, bool m, bool n, string s, string @as, object by, bool ch, bool ci, bool cj)
        {
            return null;
        }

        #endregion

        #region Missing members

        private static NotSupportedException Missing(string member)
        {
            return new NotSupportedException("ActivationLicenseProvider." + member + " is missing from the project.");
        }

        private static string eKPImVckv() => throw Missing("eKPImVckv");
        private static string eW3JsP3Kk() => throw Missing("eW3JsP3Kk");
        private static string eDiyDJGD1() => throw Missing("eDiyDJGD1");
        private static string eqDExjMOj() => throw Missing("eqDExjMOj");
        private static string e2EK2Xmny() => throw Missing("e2EK2Xmny");
        private static string eOm5faV32() => throw Missing("eOm5faV32");

        #endregion

        #region Native methods

        [DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", CharSet = CharSet.Auto)]
        private static extern int enupUCV1F(IntPtr module, StringBuilder fileName, int size);

        [DllImport("kernel32.dll")]
        private static extern bool TerminateProcess(IntPtr process, uint exitCode);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("user32.dll")]
        private static extern bool EnableWindow(IntPtr window, bool enable);

        #endregion

        #region Nested types

        internal delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);

        internal enum SessionInfo
        {
            Running,
            Waiting
        }

        internal enum ActionCode
        {
            LicenseInvalid
        }

        internal class LicenseData
        {
        }

        partial class LicenseData2
        {
            internal Hashtable Entries = new Hashtable();
            internal Hashtable Extras = new Hashtable();
            internal bool AllowCopy, AllowDebug, AllowDebugger, AllowEdit, AllowExport, AllowExport2, AllowHardwareChange, AllowLicenseCopy,
                AllowMigration, AllowMultiMachine, AllowNetwork, AllowNetwork2, AllowOffline, AllowPlugins, AllowPrint, AllowRemoteDesktop,
                AllowRetry, AllowRoaming, AllowTransfer, AllowTrialReset, AllowVirtualMachine, AllowVmHost, AutoRenew, CheckRemote, IsBlocked,
                IsDemo, IsEvaluation, IsMachineLimited, IsPerpetual, IsSiteLimited, LogEvents, LogEvents2, LogToFile, RequireReactivation,
                ShowExpiredNotice, ShowMessage2;
            internal int BatchSize, GraceDays, GracePeriodDays, IntervalSeconds, MaxAttempts, MaxUsers, Quantity;
            internal DateTime ExpiryDate;
            internal string ApiEndpoint, BackupPath, CertificateName, Comment, ContactEmail, ContactUrl, ContactUrl2, Customer, Edition,
                Features, LastError, MessageText, OwnerName, ServerUrl;
        }

        internal sealed class ActionDispatcher
        {
            internal static object GetStore() => throw Missing("ActionDispatcher.GetStore");
            internal static void ApplyBytes(byte[] data) => throw Missing("ActionDispatcher.ApplyBytes");
            internal static ActionDispatcher GetInstance() => throw Missing("ActionDispatcher.GetInstance");
            internal void Dispatch(ActionCode code) => throw Missing("ActionDispatcher.Dispatch");
            internal SessionInfo GetSessionState() => throw Missing("ActionDispatcher.GetSessionState");
            internal object GetCurrentSession() => throw Missing("ActionDispatcher.GetCurrentSession");
            internal void EndSession(object session) => throw Missing("ActionDispatcher.EndSession");
            internal void CancelSession(object session) => throw Missing("ActionDispatcher.CancelSession");
        }

        internal sealed class SessionHost
        {
            internal void RegisterHandler(SessionInfo value) => throw Missing("SessionHost.RegisterHandler");
            internal void ApplyRule(ActionCode value) => throw Missing("SessionHost.ApplyRule");
            internal void RemoveRule(ActionCode value) => throw Missing("SessionHost.RemoveRule");
            internal void ValidateRule(ActionCode value) => throw Missing("SessionHost.ValidateRule");
            internal SessionInfo GetState() => throw Missing("SessionHost.GetState");
            internal ActionCode GetRule() => throw Missing("SessionHost.GetRule");
            internal void SetFlag(bool value) => throw Missing("SessionHost.SetFlag");
            internal void SetEnabled(bool value) => throw Missing("SessionHost.SetEnabled");
            internal void SetLevel(int value) => throw Missing("SessionHost.SetLevel");
            internal void SetCount(int value) => throw Missing("SessionHost.SetCount");
            internal void SetVisible(bool value) => throw Missing("SessionHost.SetVisible");
            internal void SetTime(DateTime value) => throw Missing("SessionHost.SetTime");
            internal void SetActive(bool value) => throw Missing("SessionHost.SetActive");
            internal void SetIndex(int value) => throw Missing("SessionHost.SetIndex");
            internal void SetWidth(int value) => throw Missing("SessionHost.SetWidth");
            internal void SetLocked(bool value) => throw Missing("SessionHost.SetLocked");
            internal void SetHeight(int value) => throw Missing("SessionHost.SetHeight");
            internal void SetOffset(int value) => throw Missing("SessionHost.SetOffset");
            internal void SetSaved(bool value) => throw Missing("SessionHost.SetSaved");
            internal void SetPriority(int value) => throw Missing("SessionHost.SetPriority");
            internal void SetEditable(bool value) => throw Missing("SessionHost.SetEditable");
            internal void SetLimit(int value) => throw Missing("SessionHost.SetLimit");
            internal object GetName() => throw Missing("SessionHost.GetName");
            internal void SetHidden(bool value) => throw Missing("SessionHost.SetHidden");
            internal void SetTitle(string value) => throw Missing("SessionHost.SetTitle");
            internal void SetLabel(string value) => throw Missing("SessionHost.SetLabel");
            internal void SetDirty(bool value) => throw Missing("SessionHost.SetDirty");
            internal void SetReadOnly(bool value) => throw Missing("SessionHost.SetReadOnly");
            internal void SetBorder(bool value) => throw Missing("SessionHost.SetBorder");
            internal void SetTopmost(bool value) => throw Missing("SessionHost.SetTopmost");
            internal void SetPinned(bool value) => throw Missing("SessionHost.SetPinned");
            internal void SetExpanded(bool value) => throw Missing("SessionHost.SetExpanded");
            internal void SetSelected(bool value) => throw Missing("SessionHost.SetSelected");
            internal void SetMargin(int value) => throw Missing("SessionHost.SetMargin");
            internal void SetOption(bool value) => throw Missing("SessionHost.SetOption");
        }

        internal sealed class ResettableHandle
        {
            internal void Reset() => throw Missing("ResettableHandle.Reset");
        }

        internal sealed class ResettableSession
        {
            internal void Reset() => throw Missing("ResettableSession.Reset");
        }

        #endregion
    }
}
