// The members of LicenseProviders.LicenseKeyProvider (091) that its four partial files call but that
// the project lacks. The evaluation refuses (GetLicense grants no licence, IsLicenseValid is false);
// every other member whose body is missing throws NotSupportedException; fields, enums, nested types
// and P/Invoke declarations are declarations only.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace LicenseProviders
{
    internal partial class LicenseKeyProvider
    {
        #region Fields

        private static string cachedLicenseKey;
        private static string cachedMachineId;
        private static string ModulePath;
        private static string cachedAdapterName;
        private static bool hasCachedAdapterName;
        private static string cachedFilePath;
        private static bool hasCachedFilePath;
        private static string cachedHardwareKey;
        private static bool hasCachedHardwareKey;
        private static string cachedAdapterAddress;
        private static bool hasCachedAdapterAddress;
        private static string cachedProcessName;
        private static bool hasCachedProcessName;
        private static string cachedWindowTitle;
        private static bool hasCachedWindowTitle;
        private static uint BitValue30;
        private static uint BitValue31;

        #endregion

        #region Evaluation

        /// <summary>
        /// The licence evaluation is missing from the project: no licence is granted, so
        /// LicenseManager.Validate throws LicenseException for every type that names this provider.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }

        /// <summary>
        /// The licence check is missing from the project: no licence is valid.
        /// </summary>
        internal static bool IsLicenseValid()
        {
            return false;
        }

        #endregion

        #region Missing members

        private static NotSupportedException Missing(string member)
        {
            return new NotSupportedException("LicenseKeyProvider." + member + " is missing from the project.");
        }

        internal static string HashKeyString(string text) => throw Missing("HashKeyString");
        internal static object BuildCryptoStream(bool e, bool u, bool v, bool w, bool x, bool y) => throw Missing("BuildCryptoStream");
        internal static string ebdbSL6CH(bool e, bool u, bool v, bool w, bool x, bool y) => throw Missing("ebdbSL6CH");
        internal static object EncodeString(string text) => throw Missing("EncodeString");
        internal static object DecodeString(string text) => throw Missing("DecodeString");
        internal static object QueryProcessInfo() => throw Missing("QueryProcessInfo");
        internal static void ShowMessage(string message) => throw Missing("ShowMessage");

        #endregion

        #region Native methods

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern uint CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint GetFileSize(uint file, IntPtr fileSizeHigh);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadFile(uint file, byte[] buffer, uint numberOfBytesToRead, ref uint numberOfBytesRead, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(uint file, byte[] buffer, uint numberOfBytesToWrite, ref uint numberOfBytesWritten, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(uint handle);

        [DllImport("iphlpapi.dll")]
        private static extern int GetAdaptersInfo(IntPtr adapterInfo, ref long size);

        #endregion

        #region Nested types

        private partial class HashChecker
        {
            internal bool Verify(byte[] e) => throw Missing("HashChecker.Verify");
        }

        internal class RsaSignatureVerifier
        {
            internal void FromXmlString(string xml) => throw Missing("RsaSignatureVerifier.FromXmlString");
            internal bool VerifySignedData(byte[] data, System.Security.Cryptography.HashAlgorithm algorithm, byte[] signature) => throw Missing("RsaSignatureVerifier.VerifySignedData");
        }

        internal class e3sP3KmkqDxjMOjDiD : EventArgs
        {
        }

        internal enum Notification
        {
        }

        internal enum Descriptor
        {
        }

        private partial class BigNumber
        {
            internal uint eeoEtPTLw;
            internal uint[] ek1PgMBA8;

            internal BigNumber(BigNumber value) => throw Missing("BigNumber");
            internal BigNumber(BigNumber value, uint length) => throw Missing("BigNumber");
            internal BigNumber(Sign sign, uint length) => throw Missing("BigNumber");

            internal enum Sign
            {
                Negative,
                Positive
            }

            internal void ehUTricQr() => throw Missing("BigNumber.ehUTricQr");
            internal static Sign er3XnCGbB(BigNumber left, BigNumber right) => throw Missing("BigNumber.er3XnCGbB");
            public static implicit operator BigNumber(int value) => throw Missing("BigNumber");
            public static implicit operator BigNumber(uint value) => throw Missing("BigNumber");
            public static BigNumber operator <<(BigNumber value, int shift) => throw Missing("BigNumber.<<");
            public static BigNumber operator >>(BigNumber value, int shift) => throw Missing("BigNumber.>>");
            public static BigNumber operator *(BigNumber left, BigNumber right) => throw Missing("BigNumber.*");
            public static BigNumber operator %(BigNumber left, BigNumber right) => throw Missing("BigNumber.%");
            public static uint operator %(BigNumber left, uint right) => throw Missing("BigNumber.%");
            public static bool operator ==(BigNumber left, uint right) => throw Missing("BigNumber.==");
            public static bool operator !=(BigNumber left, uint right) => throw Missing("BigNumber.!=");

            private sealed partial class BigNumberMath
            {
                internal static BigNumber[] eeoEtPTLw(BigNumber dividend, uint divisor) => throw Missing("BigNumberMath.eeoEtPTLw");
            }

            internal sealed class ModularReducer
            {
                internal ModularReducer(BigNumber modulus) => throw Missing("BigNumber.ModularReducer");
                internal BigNumber e4lBm6jgY(BigNumber left, BigNumber right) => throw Missing("BigNumber.ModularReducer.e4lBm6jgY");
            }
        }

        internal static class Vault
        {
            internal static object GetState() => throw Missing("Vault.GetState");
            internal static void Release(byte[] data) => throw Missing("Vault.Release");
        }

        internal sealed class SettingsStore
        {
            internal void Apply(Notification value) => throw Missing("SettingsStore.Apply");
            internal void Register(Descriptor value) => throw Missing("SettingsStore.Register");
            internal void Remove(Descriptor value) => throw Missing("SettingsStore.Remove");
            internal void Contains(Descriptor value) => throw Missing("SettingsStore.Contains");
            internal Notification GetNotification() => throw Missing("SettingsStore.GetNotification");
            internal Descriptor GetDescriptor() => throw Missing("SettingsStore.GetDescriptor");
            internal void SetAutoSave(bool value) => throw Missing("SettingsStore.SetAutoSave");
            internal void SetReadOnly(bool value) => throw Missing("SettingsStore.SetReadOnly");
            internal void SetRetryCount(int value) => throw Missing("SettingsStore.SetRetryCount");
            internal void SetTimeoutSeconds(int value) => throw Missing("SettingsStore.SetTimeoutSeconds");
            internal void SetActive(bool value) => throw Missing("SettingsStore.SetActive");
            internal void SetExpiryDate(DateTime value) => throw Missing("SettingsStore.SetExpiryDate");
            internal void SetEnabled(bool value) => throw Missing("SettingsStore.SetEnabled");
            internal void SetPriority(int value) => throw Missing("SettingsStore.SetPriority");
            internal void SetMaxItems(int value) => throw Missing("SettingsStore.SetMaxItems");
            internal void SetCompressed(bool value) => throw Missing("SettingsStore.SetCompressed");
            internal void SetBufferSize(int value) => throw Missing("SettingsStore.SetBufferSize");
            internal void SetOffset(int value) => throw Missing("SettingsStore.SetOffset");
            internal void SetStrictMode(bool value) => throw Missing("SettingsStore.SetStrictMode");
            internal void SetLimit(int value) => throw Missing("SettingsStore.SetLimit");
            internal void SetLogging(bool value) => throw Missing("SettingsStore.SetLogging");
            internal void SetDepth(int value) => throw Missing("SettingsStore.SetDepth");
            internal object GetTag() => throw Missing("SettingsStore.GetTag");
            internal void SetDirty(bool value) => throw Missing("SettingsStore.SetDirty");
            internal void SetTitle(string value) => throw Missing("SettingsStore.SetTitle");
            internal void SetLabel(string value) => throw Missing("SettingsStore.SetLabel");
            internal void SetHidden(bool value) => throw Missing("SettingsStore.SetHidden");
            internal void SetLocked(bool value) => throw Missing("SettingsStore.SetLocked");
            internal void SetFrozen(bool value) => throw Missing("SettingsStore.SetFrozen");
            internal void SetSelected(bool value) => throw Missing("SettingsStore.SetSelected");
            internal void SetChecked(bool value) => throw Missing("SettingsStore.SetChecked");
            internal void SetExpanded(bool value) => throw Missing("SettingsStore.SetExpanded");
            internal void SetRequired(bool value) => throw Missing("SettingsStore.SetRequired");
            internal void SetWidth(int value) => throw Missing("SettingsStore.SetWidth");
            internal void SetFocusable(bool value) => throw Missing("SettingsStore.SetFocusable");
        }

        internal sealed class TextCodec
        {
            internal object Encode(byte[] data) => throw Missing("TextCodec.Encode");
        }

        internal sealed class ResourceHolder
        {
            internal void Release() => throw Missing("ResourceHolder.Release");
        }

        internal sealed class LicenseLoader
        {
            internal void Load() => throw Missing("LicenseLoader.Load");
        }

        internal sealed class LicenseReader
        {
            internal void Read() => throw Missing("LicenseReader.Read");
        }

        internal sealed class LicenseWriter
        {
            internal void Release() => throw Missing("LicenseWriter.Release");
        }

        #endregion
    }
}
