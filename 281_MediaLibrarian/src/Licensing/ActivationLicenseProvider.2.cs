/*
 * Gives the license provider one-line static proxies, each casting its object arguments to one
 * concrete type and forwarding to a single framework or program member. The NoInlining attribute
 * keeps every proxy as its own call frame. A failed cast throws InvalidCastException, and a null
 * receiver throws NullReferenceException inside the proxy. Some proxies are only correct when
 * called in a fixed order, such as the enumerator and crypto-stream groups. No proxy keeps state
 * between calls, so every result depends only on its arguments and on the forwarded member.
 */
namespace Licensing {
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Collections;
    using System.Security.Cryptography;
    using System.Reflection;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Text;

	#region license provider
	internal partial class ActivationLicenseProvider : LicenseProvider {
		/// <summary>
		/// Casts the first argument to LicenseData2 and the second to a byte array, then returns
		/// whatever ParseLicense reports for that array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool VerifySignature(object data, object signature) => ((LicenseData2)data).ParseLicense((byte[])signature);
		/// <summary>
		/// BinaryReader.ReadInt32 consumes four bytes in little-endian order and throws
		/// EndOfStreamException if fewer remain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ReadInt(object reader) => ((BinaryReader)reader).ReadInt32();
		/// <summary>
		/// Assigning through the SortedList indexer adds a missing key or overwrites an existing
		/// one, so repeated keys never throw here, unlike AddSortedEntry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSortedEntry(object list, object key, object value) => ((SortedList)list)[key] = value;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStoreInstance() {
			return ActionDispatcher.GetStore();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RegisterHandler(object host, SessionInfo info) => ((SessionHost)host).RegisterHandler(info);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyRule(object host, ActionCode code) => ((SessionHost)host).ApplyRule(code);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RemoveRule(object host, ActionCode code) => ((SessionHost)host).RemoveRule(code);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ValidateRule(object host, ActionCode code) => ((SessionHost)host).ValidateRule(code);
		/// <summary>
		/// The result is either Runtime or Designtime, taken from the passed context rather than
		/// from LicenseManager, which GetManagerUsageMode reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static LicenseUsageMode GetUsageMode(object context) => ((LicenseContext)context).UsageMode;
		/// <summary>
		/// The base LicenseContext returns null here, so a caller must handle a missing key; only
		/// contexts that store keys return one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSavedKey(object context, Type type, object assembly) => ((LicenseContext)context).GetSavedLicenseKey(type, (Assembly)assembly);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentDomain() {
			return AppDomain.CurrentDomain;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadedAssemblies(object domain) => ((AppDomain)domain).GetAssemblies();
		/// <summary>
		/// Passes the string through to ComputeMd5Hex and hands back its result as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ForwardStringCall(object text) {
			return ComputeMd5Hex((string)text);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ProcessStringValue(object text) {
			return BuildLicenseMessage((string)text);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSavedKey(object context, Type type, object key) => ((LicenseContext)context).SetSavedLicenseKey(type, (string)key);
		/// <summary>
		/// Throws ArgumentOutOfRangeException when start plus length runs past the end, so callers
		/// must bound both against the string length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstringOf(object text, int start, int length) => ((string)text).Substring(start, length);
		/// <summary>
		/// The string operator compares characters by ordinal value, not references; two nulls
		/// count as equal, and null against any string counts as different.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNotEqual(object first, object second) {
			return (string)first != (string)second;
		}
		/// <summary>
		/// Call MoveToNext and get true before reading GetEntryKey or GetEntryValue; reading before
		/// the first move or after the end throws InvalidOperationException. Changing the table
		/// while enumerating makes the next move throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTableEnumerator(object table) => ((Hashtable)table).GetEnumerator();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntryKey(object enumerator) => ((IDictionaryEnumerator)enumerator).Key;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntryValue(object enumerator) => ((IDictionaryEnumerator)enumerator).Value;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveToNext(object enumerator) => ((System.Collections.IEnumerator)enumerator).MoveNext();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillRandomBytes(object random, object buffer) => ((Random)random).NextBytes((byte[])buffer);
		/// <summary>
		/// Array.Copy throws if either range runs past its array; overlapping ranges in the same
		/// array are copied as if through a temporary buffer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyArray(object source, int sourceIndex, object destination, int destinationIndex, int length) {
			Array.Copy((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object EncodeBytes(object activator, object data) => ((LicenseActivator)activator).Activate2((byte[])data);
		/// <summary>
		/// Every three input bytes become four characters, padded with '=': a five-byte segment
		/// gives eight characters ending in one '='.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64Segment(object data, int offset, int length) {
			return Convert.ToBase64String((byte[])data, offset, length);
		}
		/// <summary>
		/// GetCallingAssembly reports the assembly of the method that called this proxy; NoInlining
		/// keeps this frame real, because inlining it would make the result the caller's own
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCallerAssembly() {
			return Assembly.GetCallingAssembly();
		}
		/// <summary>
		/// Uses the Assembly equality operator; two nulls count as the same assembly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDifferentAssembly(object first, object second) {
			return (Assembly)first != (Assembly)second;
		}
		/// <summary>
		/// Returns the zero-based index where the item was placed, which equals the list count
		/// before the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddToList(object list, object item) => ((ArrayList)list).Add(item);
		/// <summary>
		/// GetEntryAssembly can return null when the process was not started from a managed
		/// executable, such as under some hosts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntryAssemblyRef() {
			return Assembly.GetEntryAssembly();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExecutingAssemblyRef() {
			return Assembly.GetExecutingAssembly();
		}
		/// <summary>
		/// Replaces every occurrence, not only the first, and returns a new string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReplaceText(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListItem(object list, int index) => ((ArrayList)list)[index];
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceNames(object assembly) => ((Assembly)assembly).GetManifestResourceNames();
		/// <summary>
		/// ToUpper uses the current culture, so the same text can convert differently under
		/// different cultures.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToUpperText(object text) => ((string)text).ToUpper();
		/// <summary>
		/// Stream.Read may return fewer bytes than asked and returns zero at end of stream, so a
		/// caller wanting exactly count bytes must loop.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ReadBytes(object stream, object buffer, int offset, int count) => ((Stream)stream).Read((byte[])buffer, offset, count);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetListCount(object list) => ((ArrayList)list).Count;
		/// <summary>
		/// Despite its name, it forwards to GetApplicationPath and returns that result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDefaultContext() {
			return GetApplicationPath();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBaseDirectory(object domain) => ((AppDomain)domain).BaseDirectory;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object path) {
			return Directory.Exists((string)path);
		}
		/// <summary>
		/// Returns -1 when the item is absent; matching uses each element's Equals.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOfItem(object list, object item) => ((ArrayList)list).IndexOf(item);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSetupInformation(object domain) => ((AppDomain)domain).SetupInformation;
		/// <summary>
		/// PrivateBinPath is null unless the domain was set up with one; it may hold several paths
		/// separated by semicolons.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPrivateBinPath(object setup) => ((AppDomainSetup)setup).PrivateBinPath;
		/// <summary>
		/// Returns null when no value is stored under the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDomainData(object domain, object name) => ((AppDomain)domain).GetData((string)name);
		/// <summary>
		/// Throws DirectoryNotFoundException for a missing path, which is why DirectoryExists is
		/// also offered; the pattern accepts only '*' and '?' wildcards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFilePaths(object path, object pattern) {
			return Directory.GetFiles((string)path, (string)pattern);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentLicenseContext() {
			return LicenseManager.CurrentContext;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static LicenseUsageMode GetManagerUsageMode() {
			return LicenseManager.UsageMode;
		}
		/// <summary>
		/// Converts the argument to a byte array before passing it to ActionDispatcher.ApplyBytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyBytesRule(object data) {
			ActionDispatcher.ApplyBytes((byte[])data);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentProcessInfo() {
			return Process.GetCurrentProcess();
		}
		/// <summary>
		/// IntPtr.Zero means the process has no main window, as for a console or service process.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static IntPtr GetMainWindowHandle(object process) => ((Process)process).MainWindowHandle;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowMessageText(object text) {
			ShowMessage((string)text);
		}
		/// <summary>
		/// Local wall-clock time, so the value shifts with time zone and daylight-saving changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetCurrentTime() {
			return DateTime.Now;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SessionInfo GetSessionState(object host) => ((SessionHost)host).GetState();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCode GetSessionRule(object host) => ((SessionHost)host).GetRule();
		/// <summary>
		/// Each proxy in this group casts its first argument to SessionHost and forwards one value
		/// to the matching setter, whose effect the host decides.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionFlag(object host, bool value) => ((SessionHost)host).SetFlag(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionEnabled(object host, bool value) => ((SessionHost)host).SetEnabled(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionLevel(object host, int value) => ((SessionHost)host).SetLevel(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionCount(object host, int value) => ((SessionHost)host).SetCount(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionVisible(object host, bool value) => ((SessionHost)host).SetVisible(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionTime(object host, DateTime value) => ((SessionHost)host).SetTime(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionActive(object host, bool value) => ((SessionHost)host).SetActive(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionIndex(object host, int value) => ((SessionHost)host).SetIndex(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionWidth(object host, int value) => ((SessionHost)host).SetWidth(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionLocked(object host, bool value) => ((SessionHost)host).SetLocked(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionHeight(object host, int value) => ((SessionHost)host).SetHeight(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionOffset(object host, int value) => ((SessionHost)host).SetOffset(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionSaved(object host, bool value) => ((SessionHost)host).SetSaved(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionPriority(object host, int value) => ((SessionHost)host).SetPriority(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionEditable(object host, bool value) => ((SessionHost)host).SetEditable(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionLimit(object host, int value) => ((SessionHost)host).SetLimit(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSessionName(object host) => ((SessionHost)host).GetName();
		/// <summary>
		/// Clear removes every entry, though the list's capacity stays unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearSortedList(object list) => ((SortedList)list).Clear();
		/// <summary>
		/// SortedList.Add throws ArgumentException when the key is already present and
		/// ArgumentNullException for a null key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSortedEntry(object list, object key, object value) => ((SortedList)list).Add(key, value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionHidden(object host, bool value) => ((SessionHost)host).SetHidden(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionTitle(object host, object value) => ((SessionHost)host).SetTitle((string)value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionLabel(object host, object value) => ((SessionHost)host).SetLabel((string)value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionDirty(object host, bool value) => ((SessionHost)host).SetDirty(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionReadOnly(object host, bool value) => ((SessionHost)host).SetReadOnly(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionBorder(object host, bool value) => ((SessionHost)host).SetBorder(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionTopmost(object host, bool value) => ((SessionHost)host).SetTopmost(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionPinned(object host, bool value) => ((SessionHost)host).SetPinned(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionExpanded(object host, bool value) => ((SessionHost)host).SetExpanded(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionSelected(object host, bool value) => ((SessionHost)host).SetSelected(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionMargin(object host, int value) => ((SessionHost)host).SetMargin(value);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSessionOption(object host, bool value) => ((SessionHost)host).SetOption(value);
		/// <summary>
		/// These four casts pick out a handle, target or session type whose Reset or Release runs,
		/// so the object passed must match that exact type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResetHandle(object handle) => ((ResettableHandle)handle).Reset();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushHandle(object handle) => ((FlushableHandle)handle).Release();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushTarget(object target) => ((FlushableTarget)target).Release();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResetSession(object session) => ((ResettableSession)session).Reset();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetProcessName(object process) => ((Process)process).ProcessName;
		/// <summary>
		/// The name must omit the file extension; no match gives an empty array, not null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FindProcessesByName(object name) {
			return Process.GetProcessesByName((string)name);
		}
		/// <summary>
		/// Math.Abs throws OverflowException for int.MinValue, because its positive value does not
		/// fit in an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AbsoluteValue(int value) {
			return Math.Abs(value);
		}
		/// <summary>
		/// Returns a negative number, zero or a positive number; only ticks are compared and
		/// DateTimeKind is ignored, so times in different kinds should be converted first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CompareTimes(DateTime first, DateTime second) {
			return DateTime.Compare(first, second);
		}
		/// <summary>
		/// Like CompareTimes, this compares ticks alone: equal times return true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsTimeAtOrAfter(DateTime time, DateTime reference) {
			return time >= reference;
		}
		/// <summary>
		/// These two return fixed constants and, unlike the proxies around them, lack NoInlining,
		/// so the JIT may inline them.
		/// </summary>
		internal static bool AlwaysTrue() => true;
		internal static bool AlwaysFalse() => false;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCipherMode(object algorithm, CipherMode mode) => ((SymmetricAlgorithm)algorithm).Mode = mode;
		/// <summary>
		/// Throws CryptographicException when the key or IV length does not suit the algorithm; set
		/// the mode with SetCipherMode before creating the encryptor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateEncryptorFor(object algorithm, object key, object iv) => ((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);
		/// <summary>
		/// UTF-16 little-endian: "abc" encodes to six bytes, and GetBytes adds no byte-order mark.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetUnicodeEncoding() {
			return Encoding.Unicode;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEncodedBytes(object encoding, object text) => ((Encoding)encoding).GetBytes((string)text);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteBytes(object stream, object buffer, int offset, int count) => ((Stream)stream).Write((byte[])buffer, offset, count);
		/// <summary>
		/// Writes the last padded block, so call this after every WriteBytes and before ToByteArray
		/// or the output lacks its final block; calling it twice throws NotSupportedException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushCryptoBlock(object stream) => ((CryptoStream)stream).FlushFinalBlock();
		/// <summary>
		/// MemoryStream.ToArray still works after the stream is closed, so CloseStream may come
		/// either before or after this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToByteArray(object stream) => ((MemoryStream)stream).ToArray();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseStream(object stream) => ((Stream)stream).Close();
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64Text(object data) {
			return Convert.ToBase64String((byte[])data);
		}
		/// <summary>
		/// A second pair of constant-returning helpers, again without NoInlining.
		/// </summary>
		internal static bool ReturnTrueFlag() => true;
		internal static bool ReturnFalseFlag() => false;
	}
	#endregion
}
