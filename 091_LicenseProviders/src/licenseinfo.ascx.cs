/*
 * Static wrappers that take object-typed arguments, cast them to a concrete framework type or a
 * nested helper type, and forward a single call, so the rest of LicenseKeyProvider can reach those
 * members through one object-based surface. The wrappers keep no state of their own; any state
 * lives in the instance passed in (a SettingsStore, list, stream, license context) or in Vault. If
 * an argument has the wrong runtime type, the cast throws InvalidCastException before the target
 * is touched. The groups cover license context access, assembly and AppDomain inspection,
 * collections, the stream and crypto steps that turn text into Base64 ciphertext, process queries,
 * and many SettingsStore setters.
 */
namespace LicenseProviders {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;

    internal partial class LicenseKeyProvider : LicenseProvider {

        /// <summary>
        /// checker must be a LicenseKeyProvider.HashChecker and data a byte[]; the result is
        /// whatever Verify returns.
        /// </summary>
        internal static bool VerifySignature(object checker, object data) => ((LicenseKeyProvider.HashChecker)checker).Verify((byte[])data);

        /// <summary>
        /// Reads four bytes as a little-endian Int32 and advances the reader; it throws
        /// EndOfStreamException if fewer than four bytes remain.
        /// </summary>
        internal static int ReadInt32Value(object reader) => ((BinaryReader)reader).ReadInt32();

        /// <summary>
        /// Indexer assignment overwrites an existing key, whereas AddToSortedList below uses Add,
        /// which throws ArgumentException on a duplicate key.
        /// </summary>
        internal static void SetSortedValue(object list, object key, object value) => ((SortedList)list)[key] = value;

        internal static object GetHostState() {
            return Vault.GetState();
        }

        /// <summary>
        /// The SettingsStore wrappers all cast the store first, so passing any other object fails
        /// at the cast.
        /// </summary>
        internal static void ApplyNotification(object store, Notification notification) => ((SettingsStore)store).Apply(notification);

        internal static void RegisterDescriptor(object store, Descriptor descriptor) => ((SettingsStore)store).Register(descriptor);

        internal static void RemoveDescriptor(object store, Descriptor descriptor) => ((SettingsStore)store).Remove(descriptor);

        internal static void ContainsDescriptor(object store, Descriptor descriptor) => ((SettingsStore)store).Contains(descriptor);

        internal static LicenseUsageMode GetUsageMode(object context) => ((LicenseContext)context).UsageMode;

        /// <summary>
        /// A null resourceAssembly still casts, so null is passed through to GetSavedLicenseKey
        /// unchanged.
        /// </summary>
        internal static object GetSavedLicenseKey2(object context, Type type, object resourceAssembly) => ((LicenseContext)context).GetSavedLicenseKey(type, (Assembly)resourceAssembly);

        internal static object GetAppDomain() {
            return AppDomain.CurrentDomain;
        }

        /// <summary>
        /// Returns the Assembly[] boxed as object; callers cast it back before indexing.
        /// </summary>
        internal static object GetDomainAssemblies(object domain) => ((AppDomain)domain).GetAssemblies();

        internal static object EncodeText(object text) {
            return EncodeString((string)text);
        }

        internal static object DecodeText(object text) {
            return DecodeString((string)text);
        }

        internal static void SetSavedLicenseKey2(object context, Type type, object key) => ((LicenseContext)context).SetSavedLicenseKey(type, (string)key);

        /// <summary>
        /// Throws ArgumentOutOfRangeException when startIndex plus length runs past the end, e.g.
        /// "ABCDE" with 3 and 3.
        /// </summary>
        internal static object SubstringOf(object text, int startIndex, int length) => ((string)text).Substring(startIndex, length);

        /// <summary>
        /// Both sides are cast to string first, so != compares contents; on plain objects it would
        /// compare references.
        /// </summary>
        internal static bool AreStringsDifferent(object first, object second) {
            return (string)first != (string)second;
        }

        /// <summary>
        /// The returned IDictionaryEnumerator starts before the first entry; call MoveNextEntry
        /// before GetEntryKey or GetEntryValue, or they throw InvalidOperationException.
        /// </summary>
        internal static object GetHashtableEnumerator(object table) => ((Hashtable)table).GetEnumerator();

        internal static object GetEntryKey(object enumerator) => ((IDictionaryEnumerator)enumerator).Key;

        internal static object GetEntryValue(object enumerator) => ((IDictionaryEnumerator)enumerator).Value;

        internal static bool MoveNextEntry(object enumerator) => ((IEnumerator)enumerator).MoveNext();

        /// <summary>
        /// Every element of the buffer is overwritten, so the buffer's length decides how many
        /// random bytes are produced.
        /// </summary>
        internal static void FillRandomBytes(object random, object buffer) => ((Random)random).NextBytes((byte[])buffer);

        /// <summary>
        /// Throws if either range runs past its array's bounds.
        /// </summary>
        internal static void CopyArray(object source, int sourceIndex, object destination, int destinationIndex, int length) {
            Array.Copy((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
        }

        internal static object EncodeBytes(object codec, object data) => ((LicenseKeyProvider.TextCodec)codec).Encode((byte[])data);

        /// <summary>
        /// Encodes only bytes offset through offset+length-1; three bytes yield four Base64
        /// characters.
        /// </summary>
        internal static object ToBase64Range(object data, int offset, int length) {
            return Convert.ToBase64String((byte[])data, offset, length);
        }

        /// <summary>
        /// Because the wrapper is internal, its callers sit in this same assembly, so this
        /// generally names this assembly rather than any outside caller's.
        /// </summary>
        internal static object GetCallingAssembly() {
            return Assembly.GetCallingAssembly();
        }

        /// <summary>
        /// Uses Assembly's equality operators on the cast values rather than comparing plain object
        /// references.
        /// </summary>
        internal static bool AreAssembliesDifferent(object first, object second) {
            return (Assembly)first != (Assembly)second;
        }

        /// <summary>
        /// Returns the index of the new item, e.g. 0 for an empty list.
        /// </summary>
        internal static int AddToList(object list, object item) => ((ArrayList)list).Add(item);

        /// <summary>
        /// Can return null, for example when managed code is hosted by an unmanaged process;
        /// callers must allow for that.
        /// </summary>
        internal static object GetEntryAssembly() {
            return Assembly.GetEntryAssembly();
        }

        internal static object GetExecutingAssembly() {
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Replaces every occurrence; an empty oldValue throws ArgumentException.
        /// </summary>
        internal static object ReplaceText(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);

        internal static object GetListItem(object list, int index) => ((ArrayList)list)[index];

        internal static object GetResourceNames(object assembly) => ((Assembly)assembly).GetManifestResourceNames();

        /// <summary>
        /// Uppercases with the current culture's rules, so results can differ between machines.
        /// </summary>
        internal static object ToUpperText(object text) => ((string)text).ToUpper();

        /// <summary>
        /// May read fewer than count bytes and returns 0 at end of stream, so callers that need an
        /// exact count must loop.
        /// </summary>
        internal static int ReadStream(object stream, object buffer, int offset, int count) => ((Stream)stream).Read((byte[])buffer, offset, count);

        internal static int GetListCount(object list) => ((ArrayList)list).Count;

        internal static object GetCurrentProcessInfo() {
            return QueryProcessInfo();
        }

        internal static object GetBaseDirectory(object domain) => ((AppDomain)domain).BaseDirectory;

        internal static bool DirectoryExists(object path) {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Returns -1 when the item is absent; matches use Equals.
        /// </summary>
        internal static int IndexOfItem(object list, object item) => ((ArrayList)list).IndexOf(item);

        internal static object GetSetupInformation(object domain) => ((AppDomain)domain).SetupInformation;

        /// <summary>
        /// Null when the domain has no private bin path configured.
        /// </summary>
        internal static object GetPrivateBinPath(object setup) => ((AppDomainSetup)setup).PrivateBinPath;

        /// <summary>
        /// Returns null for a name that was never set.
        /// </summary>
        internal static object GetDomainData(object domain, object name) => ((AppDomain)domain).GetData((string)name);

        /// <summary>
        /// Returns full paths; a missing directory throws DirectoryNotFoundException, which
        /// DirectoryExists lets callers check first.
        /// </summary>
        internal static object GetFilesInDirectory(object path, object searchPattern) {
            return Directory.GetFiles((string)path, (string)searchPattern);
        }

        internal static object GetCurrentLicenseContext() {
            return LicenseManager.CurrentContext;
        }

        internal static LicenseUsageMode GetLicenseUsageMode() {
            return LicenseManager.UsageMode;
        }

        internal static void ReleaseVaultData(object data) {
            Vault.Release((byte[])data);
        }

        internal static object GetCurrentProcessObject() {
            return Process.GetCurrentProcess();
        }

        /// <summary>
        /// IntPtr.Zero when the process has no main window, e.g. a console or service process.
        /// </summary>
        internal static IntPtr GetMainWindowHandle(object process) => ((Process)process).MainWindowHandle;

        internal static void ShowMessageText(object message) {
            ShowMessage((string)message);
        }

        /// <summary>
        /// Local time; CompareTimes and IsTimeAtOrAfter compare ticks without regard to
        /// DateTimeKind, so mixing this with UTC values shifts results by the UTC offset.
        /// </summary>
        internal static DateTime GetCurrentTime() {
            return DateTime.Now;
        }

        internal static Notification GetCurrentNotification(object store) => ((SettingsStore)store).GetNotification();

        internal static Descriptor GetCurrentDescriptor(object store) => ((SettingsStore)store).GetDescriptor();

        /// <summary>
        /// The setters from here on each forward one value to the SettingsStore; any checking of
        /// the value is left to the store.
        /// </summary>
        internal static void SetAutoSave(object store, bool value) => ((SettingsStore)store).SetAutoSave(value);

        internal static void SetReadOnly(object store, bool value) => ((SettingsStore)store).SetReadOnly(value);

        internal static void SetRetryCount(object store, int value) => ((SettingsStore)store).SetRetryCount(value);

        internal static void SetTimeoutSeconds(object store, int value) => ((SettingsStore)store).SetTimeoutSeconds(value);

        internal static void SetActive(object store, bool value) => ((SettingsStore)store).SetActive(value);

        internal static void SetExpiryDate(object store, DateTime value) => ((SettingsStore)store).SetExpiryDate(value);

        internal static void SetEnabled(object store, bool value) => ((SettingsStore)store).SetEnabled(value);

        internal static void SetPriority(object store, int value) => ((SettingsStore)store).SetPriority(value);

        internal static void SetMaxItems(object store, int value) => ((SettingsStore)store).SetMaxItems(value);

        internal static void SetCompressed(object store, bool value) => ((SettingsStore)store).SetCompressed(value);

        internal static void SetBufferSize(object store, int value) => ((SettingsStore)store).SetBufferSize(value);

        internal static void SetOffset(object store, int value) => ((SettingsStore)store).SetOffset(value);

        internal static void SetStrictMode(object store, bool value) => ((SettingsStore)store).SetStrictMode(value);

        internal static void SetLimit(object store, int value) => ((SettingsStore)store).SetLimit(value);

        internal static void SetLogging(object store, bool value) => ((SettingsStore)store).SetLogging(value);

        internal static void SetDepth(object store, int value) => ((SettingsStore)store).SetDepth(value);

        internal static object GetTag(object store) => ((SettingsStore)store).GetTag();

        /// <summary>
        /// Clear followed by AddToSortedList rebuilds the list without duplicate-key errors from
        /// earlier contents.
        /// </summary>
        internal static void ClearSortedList(object list) => ((SortedList)list).Clear();

        internal static void AddToSortedList(object list, object key, object value) => ((SortedList)list).Add(key, value);

        internal static void SetDirty(object store, bool value) => ((SettingsStore)store).SetDirty(value);

        internal static void SetTitle(object store, object value) => ((SettingsStore)store).SetTitle((string)value);

        internal static void SetLabel(object store, object value) => ((SettingsStore)store).SetLabel((string)value);

        internal static void SetHidden(object store, bool value) => ((SettingsStore)store).SetHidden(value);

        internal static void SetLocked(object store, bool value) => ((SettingsStore)store).SetLocked(value);

        internal static void SetFrozen(object store, bool value) => ((SettingsStore)store).SetFrozen(value);

        internal static void SetSelected(object store, bool value) => ((SettingsStore)store).SetSelected(value);

        internal static void SetChecked(object store, bool value) => ((SettingsStore)store).SetChecked(value);

        internal static void SetExpanded(object store, bool value) => ((SettingsStore)store).SetExpanded(value);

        internal static void SetRequired(object store, bool value) => ((SettingsStore)store).SetRequired(value);

        internal static void SetWidth(object store, int value) => ((SettingsStore)store).SetWidth(value);

        internal static void SetFocusable(object store, bool value) => ((SettingsStore)store).SetFocusable(value);

        /// <summary>
        /// The next four wrappers cast to nested helper types of LicenseKeyProvider and forward a
        /// call with no arguments.
        /// </summary>
        internal static void ReleaseResource(object resource) => ((LicenseKeyProvider.ResourceHolder)resource).Release();

        internal static void LoadLicenseData(object loader) => ((LicenseKeyProvider.LicenseLoader)loader).Load();

        internal static void ReadLicenseData(object reader) => ((LicenseKeyProvider.LicenseReader)reader).Read();

        internal static void ReleaseWriterResource(object writer) => ((LicenseKeyProvider.LicenseWriter)writer).Release();

        internal static object GetProcessName(object process) => ((Process)process).ProcessName;

        /// <summary>
        /// Takes a name without the ".exe" extension and returns an empty array when nothing
        /// matches.
        /// </summary>
        internal static object GetProcessesByName(object name) {
            return Process.GetProcessesByName((string)name);
        }

        /// <summary>
        /// Math.Abs(int.MinValue) throws OverflowException because the positive value does not fit
        /// in an int.
        /// </summary>
        internal static int AbsoluteValue(int value) {
            return Math.Abs(value);
        }

        /// <summary>
        /// Negative when first is earlier, zero when equal, positive when later.
        /// </summary>
        internal static int CompareTimes(DateTime first, DateTime second) {
            return DateTime.Compare(first, second);
        }

        internal static bool IsTimeAtOrAfter(DateTime first, DateTime second) {
            return first >= second;
        }

        internal static bool AlwaysTrue() => true;

        internal static bool AlwaysFalse() => false;

        /// <summary>
        /// Set the mode before CreateEncryptor3, because the encryptor is created with the mode in
        /// effect at that moment.
        /// </summary>
        internal static void SetCipherMode2(object algorithm, CipherMode mode) => ((SymmetricAlgorithm)algorithm).Mode = mode;

        /// <summary>
        /// key and iv lengths must suit the algorithm's key and block sizes, otherwise a
        /// CryptographicException is thrown.
        /// </summary>
        internal static object CreateEncryptor3(object algorithm, object key, object iv) => ((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);

        /// <summary>
        /// UTF-16 little-endian, two bytes per character for most text, so "AB" gives four bytes.
        /// </summary>
        internal static object GetUnicodeEncoding() {
            return Encoding.Unicode;
        }

        internal static object GetEncodedBytes(object encoding, object text) => ((Encoding)encoding).GetBytes((string)text);

        internal static void WriteStream(object stream, object buffer, int offset, int count) => ((Stream)stream).Write((byte[])buffer, offset, count);

        /// <summary>
        /// Writes the final padded block; it must run before GetMemoryStreamArray or the last block
        /// is missing, and a second call throws NotSupportedException.
        /// </summary>
        internal static void FlushCryptoStream(object stream) => ((CryptoStream)stream).FlushFinalBlock();

        /// <summary>
        /// ToArray still works after the MemoryStream is closed, so the copy can be taken after
        /// CloseStream.
        /// </summary>
        internal static object GetMemoryStreamArray(object stream) => ((MemoryStream)stream).ToArray();

        internal static void CloseStream(object stream) => ((Stream)stream).Close();

        /// <summary>
        /// Encodes the whole array; output length is 4 * ceil(n / 3), e.g. 16 bytes give 24
        /// characters.
        /// </summary>
        internal static object ToBase64Text(object data) {
            return Convert.ToBase64String((byte[])data);
        }

        internal static bool ReturnsTrue() => true;

        internal static bool ReturnsFalse() => false;
    }
}
