/*
 * Builds two hardware-bound strings and supplies the file, registry, crypto and reflection helpers
 * used by the license checks. ComputeMachineId takes the first hardware identifier it can get from
 * WMI, adds a suffix and the module path, hashes the result, and formats it into blocks with
 * separators. ComputeLicenseKey runs the same pipeline on a fixed seed. The WMI lookups keep their
 * results in static fields behind "checked" flags, so each source is queried at most once per
 * process. The long run of NoInlining wrappers at the end takes object arguments, casts them, and
 * forwards each call to one framework or class method.
 */
using System.Runtime.CompilerServices;

namespace LicenseProviders {
    internal partial class LicenseKeyProvider : System.ComponentModel.LicenseProvider {
        /// <summary>
        /// Calls ComputeMachineId first and discards its return value; that call refreshes
        /// cachedMachineId. The key is then built in cachedLicenseKey, which is reused as scratch
        /// space and left holding the final string.
        /// </summary>
        internal static string ComputeLicenseKey() {
            ComputeMachineId();
            cachedLicenseKey = FlowCheck.StringDecoder.Decode(2596);
            if (ModulePath.Length > 0) cachedLicenseKey = ModulePath + cachedLicenseKey;
            cachedLicenseKey = HashKeyString(cachedLicenseKey);
            // Only the first 16 bytes of the UTF-16 encoding are used, so HashKeyString must
            // return at least 8 characters; a shorter result makes e[u] throw. Unicode encoding is
            // little-endian, so "AB" gives 41 00 42 00 and the zero high bytes are formatted too.
            byte[] e = System.Text.Encoding.Unicode.GetBytes(cachedLicenseKey);
            cachedLicenseKey = "";
            // The string is cleared before the loop so the formatted bytes replace the hash text
            // instead of being appended to it.
            for (int u = 0; u < 16; u++) cachedLicenseKey += e[u].ToString(FlowCheck.StringDecoder.Decode(2680));
            cachedLicenseKey = FlowCheck.StringDecoder.Decode(2688) + cachedLicenseKey + FlowCheck.StringDecoder.Decode(2694);
            // Format string into typical serial number format
            cachedLicenseKey = cachedLicenseKey.Insert(9, FlowCheck.StringDecoder.Decode(2700));
            // Each insert index counts positions in the string left by the previous insert, so the
            // indexes 14, 19 and 24 already include the separators added before them.
            cachedLicenseKey = cachedLicenseKey.Insert(14, FlowCheck.StringDecoder.Decode(2706));
            cachedLicenseKey = cachedLicenseKey.Insert(19, FlowCheck.StringDecoder.Decode(2712));
            cachedLicenseKey = cachedLicenseKey.Insert(24, FlowCheck.StringDecoder.Decode(2718));
            return cachedLicenseKey;
        }
        /// <summary>
        /// Follows the same hash-and-format steps as ComputeLicenseKey, but the seed comes from
        /// hardware and cachedMachineId holds both the working text and the result.
        /// </summary>
        internal static string ComputeMachineId() {
            // Seed string with machine ID
            cachedMachineId = "";
            // The next source is tried only when a call throws. A getter that returns an empty
            // string ends the chain, and the empty seed goes on to be hashed with the suffix.
            try {
                cachedMachineId = GetProcessorId();
            } catch {
                try {
                    cachedMachineId = GetDiskSerial();
                } catch {
                    try {
                        cachedMachineId = GetWmiSerialNumber();
                    } catch {
                        cachedMachineId = "";
                    }
                }
            }
            // The decoded suffix is appended even when no hardware value was found, so the hashed
            // input is never just the bare module path.
            cachedMachineId += FlowCheck.StringDecoder.Decode(2724);
            if (ModulePath.Length > 0) cachedMachineId = ModulePath + cachedMachineId;
            cachedMachineId = HashKeyString(cachedMachineId);
            byte[] e = System.Text.Encoding.Unicode.GetBytes(cachedMachineId);
            cachedMachineId = "";
            for (int u = 0; u < 16; u++) cachedMachineId += e[u].ToString(FlowCheck.StringDecoder.Decode(2808));
            cachedMachineId = FlowCheck.StringDecoder.Decode(2816) + cachedMachineId + FlowCheck.StringDecoder.Decode(2822);
            cachedMachineId = cachedMachineId.Insert(9, FlowCheck.StringDecoder.Decode(2828));
            cachedMachineId = cachedMachineId.Insert(14, FlowCheck.StringDecoder.Decode(2834));
            cachedMachineId = cachedMachineId.Insert(19, FlowCheck.StringDecoder.Decode(2840));
            cachedMachineId = cachedMachineId.Insert(24, FlowCheck.StringDecoder.Decode(2846));
            return cachedMachineId;
        }
        /// <summary>
        /// Reorders its arguments: v is the text to write, and e and u are joined to form the
        /// target name. Any exception gives 0, which is also the result when zero bytes are
        /// written.
        /// </summary>
        internal static uint TryComputeHash(string e, string u, string v) {
            try {
                return ComputeHashValue(v, e, u);
            } catch {
                return 0u;
            }
        }
        /// <summary>
        /// Turns any failure, including the exception for a file that cannot be opened, into an
        /// empty string.
        /// </summary>
        internal static string TryReadNativeString(string e, string u) {
            try {
                return ReadNativeString(e, u);
            } catch {
                return "";
            }
        }
        //
        // Parse a public key XML into an RSA object
        //
        internal static LicenseKeyProvider.RsaSignatureVerifier LoadRsaFromXml(string e) {
            // FromXmlString throws on malformed key XML, and nothing here catches that exception.
            LicenseKeyProvider.RsaSignatureVerifier u = new LicenseKeyProvider.RsaSignatureVerifier();
            u.FromXmlString(e);
            return u;
        }
        /// <summary>
        /// The hash algorithm is created by name on every call and passed to the verifier together
        /// with the data u and the signature v.
        /// </summary>
        internal static bool VerifySignature(LicenseKeyProvider.RsaSignatureVerifier e, byte[] u, byte[] v) => e.VerifySignedData(u, System.Security.Cryptography.HashAlgorithm.Create(FlowCheck.StringDecoder.Decode(2852)), v);
        //
        // Read the key file information
        //
        internal static byte[] ReadAllFileBytes(string e) {
            // The whole file is read into a single array sized from the stream length at open
            // time.
            byte[] u;
            using (System.IO.FileStream v = new System.IO.FileStream(e, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                int w = 0;
                long x = v.Length;
                int y = (int)x;
                u = new byte[y];
                int z;
                // Read may return fewer bytes than requested, so the loop moves offset w forward
                // and shrinks remaining y. For a 10-byte file whose reads return 6 and then 4, w
                // goes 6, 10 and y goes 4, 0.
                for (; y > 0; w += z, y -= z) z = v.Read(u, w, y);
            }
            return u;
        }
        //
        // Save the key file information
        //
        public static void WriteAllFileBytes(string e, byte[] u) {
            // FileMode.Create replaces an existing file or creates a new one. FileShare.Read lets
            // other readers open the file while it is being written.
            using (System.IO.FileStream v = new System.IO.FileStream(e, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                v.Write(u, 0, u.Length);
            }
        }
        // Read the whole content of a native file as ASCII text
        private static string ReadNativeString(string e, string u) {
            // Opens the name e + separator + u through native CreateFile with share mode 1 (read
            // sharing) and disposition 3 (open existing).
            uint v = CreateFile(e + FlowCheck.StringDecoder.Decode(2862) + u, BitValue31, 1u, System.IntPtr.Zero, 3u, 0u, System.IntPtr.Zero);
            // uint.MaxValue is the 32-bit form of the invalid handle value that CreateFile returns
            // on failure.
            if (v != uint.MaxValue) {
                // GetFileSize with a null high-part pointer returns only the low 32 bits of the
                // size, and the buffer is allocated to exactly that length.
                uint w = GetFileSize(v, System.IntPtr.Zero); // Create a buffer to hold the incoming string
                byte[] x = new byte[w];
                uint y = 0u;
                ReadFile(v, x, w, ref y, System.IntPtr.Zero);
                CloseHandle(v);
                // The whole buffer is decoded as ASCII, and the handle has already been closed by
                // this point.
                return System.Text.Encoding.ASCII.GetString(x, 0, x.Length);
            }
            // The exception carries only the first name part as its message; TryReadNativeString
            // catches it.
            throw new System.Exception(e);
        }
        // Write the given text as ASCII to a native file
        private static uint ComputeHashValue(string e, string u, string v) {
            // Return the number of bytes written
            byte[] w = System.Text.Encoding.ASCII.GetBytes(e);
            uint x = 0u;
            // Disposition 2 creates the file or overwrites an existing one, and share mode 2
            // allows concurrent writers. The handle is not checked before WriteFile.
            uint y = CreateFile(u + FlowCheck.StringDecoder.Decode(2868) + v, BitValue30, 2u, System.IntPtr.Zero, 2u, 0u, System.IntPtr.Zero);
            bool z = WriteFile(y, w, (uint)w.Length, ref x, System.IntPtr.Zero);
            CloseHandle(y);
            // The handle is closed before the error is raised, so an exception here does not leave
            // the file open.
            if (!z) throw new System.ComponentModel.Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
            return x;
        }
        private static string GetWmiSerialNumber() {
            // The flag is set after the query, including after a failed one, so later calls return
            // the cached value without querying WMI again.
            if (!hasCachedAdapterName) {
                try {
                    string e = string.Empty;
                    System.Management.ManagementClass v = new System.Management.ManagementClass(FlowCheck.StringDecoder.Decode(2874));
                    System.Management.ManagementObjectCollection w = v.GetInstances(); // Run the query
                    // Read in the first valid value
                    foreach (System.Management.ManagementObject x in w) {
                        // A null property value makes ToString throw; the empty catch skips that
                        // instance and moves on to the next.
                        if (e == string.Empty) {
                            try {
                                e = x.Properties[FlowCheck.StringDecoder.Decode(2908)].Value.ToString(); // If the value is valid, return it
                                if (e.Length == 0) e = string.Empty; else {
                                    break;
                                }
                            } catch {
                            }
                        }
                    }
                    // The assignment sits inside the try, so if the query throws,
                    // cachedAdapterName keeps its previous value.
                    cachedAdapterName = e;
                } catch {
                }
                // Cache we have checked this value once
                hasCachedAdapterName = true;
            }
            if (cachedAdapterName == string.Empty) cachedAdapterName = "";
            return cachedAdapterName;
        }
        private static string GetProcessorId() {
            if (!hasCachedFilePath) {
                // Cache we have checked this value once
                hasCachedFilePath = true;
                // The flag is set before the query, so a WMI failure is not retried on later
                // calls.
                try {
                    System.Management.ManagementObjectCollection e = GetWmiInstances(FlowCheck.StringDecoder.Decode(2934)); // Create a single string out of the resulting components
                    // The three property reads walk the same collection separately, and each takes
                    // the first instance that yields a value. Any missing part adds nothing to the
                    // concatenation.
                    cachedFilePath = GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(2968)) + GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(2986)) + GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(3014));
                } catch {
                }
                if (cachedFilePath == string.Empty) cachedFilePath = "";
            }
            return cachedFilePath;
        }
        private static string GetMacAddress() {
            if (!hasCachedHardwareKey) {
                try {
                    // Native adapter data from GetFirmwareUuid is tried first; WMI is queried only
                    // when that returns an empty string.
                    string e = GetFirmwareUuid();
                    if (e.Length == 0) {
                        e = string.Empty;
                        System.Management.ManagementClass u = new System.Management.ManagementClass(FlowCheck.StringDecoder.Decode(3042)); // Create our query
                        System.Management.ManagementObjectCollection v = u.GetInstances(); // Run the query
                        // Read in the first valid value we find
                        foreach (System.Management.ManagementObject w in v) {
                            if (e != string.Empty) break;
                            try {
                                // An instance is accepted only when all of these property checks
                                // pass. The bool cast throws if the value is not a bool, and the
                                // catch then skips that instance.
                                if (w[FlowCheck.StringDecoder.Decode(3112)] != null && (bool)w[FlowCheck.StringDecoder.Decode(3134)] && w[FlowCheck.StringDecoder.Decode(3156)] != null && w[FlowCheck.StringDecoder.Decode(3180)].ToString().Length > 0) {
                                    e = w[FlowCheck.StringDecoder.Decode(3204)].ToString().ToUpper();
                                    // The value is upper-cased and then a decoded substring is
                                    // removed from it, so values from different instances come out
                                    // in the same form.
                                    e = e.Replace(FlowCheck.StringDecoder.Decode(3228), "");
                                }
                            } catch {
                            }
                        }
                    }
                    cachedHardwareKey = e;
                } catch {
                }
                // Cache we have checked this value once
                hasCachedHardwareKey = true;
            }
            if (cachedHardwareKey == string.Empty) cachedHardwareKey = "";
            return cachedHardwareKey;
        }
        /// <summary>
        /// Returns the property u of the first instance whose value converts to a string, even if
        /// that string is empty. A bad class name or any other failure gives an empty string.
        /// </summary>
        internal static string GetWmiPropertyValue(string e, string u) {
            string v = "";
            try {
                System.Management.ManagementClass w = new System.Management.ManagementClass(e);
                System.Management.ManagementObjectCollection x = w.GetInstances(); // Run the query
                foreach (System.Management.ManagementObject y in x) {
                    if (v == "") {
                        // Attempt to read in a valid system identifier
                        try {
                            // A missing or null property throws here, and the inner catch moves on
                            // to the next instance.
                            v = y[u].ToString(); // If the identifier is valid, return it
                            break;
                        } catch {
                            v = "";
                        }
                    }
                }
            } catch {
                v = "";
            }
            // If we had an error, return blank
            return v;
        }
        // Retrieve the first valid element from the system query
        internal static string GetFirstPropertyValue(System.Management.ManagementObjectCollection e, string u) {
            // Same first-value rule as GetWmiPropertyValue, but it works on a collection the
            // caller already holds, so several properties can be read from one query.
            string v = "";
            try {
                foreach (System.Management.ManagementObject w in e) {
                    if (v == "") {
                        // Attempt to read in a valid system identifier
                        try {
                            v = w[u].ToString(); // If the identifier is valid, return it
                            break;
                        } catch {
                            v = "";
                        }
                    }
                }
            } catch {
                v = "";
            }
            // Otherwise abort the item read and return empty
            return v;
        }
        //
        // Retrieve all instances of the given WMI class
        //
        internal static System.Management.ManagementObjectCollection GetWmiInstances(string e) {
            // Exceptions from the query are not caught here; callers wrap this method in try.
            System.Management.ManagementClass u = new System.Management.ManagementClass(e);
            return u.GetInstances(); // Run the query
        }
        private static string GetSystemIdentifier() {
            // Get only if needed
            if (!hasCachedAdapterAddress) {
                try {
                    // The flag is set inside the try before the query, so a failed query caches an
                    // empty string and is not retried.
                    hasCachedAdapterAddress = true;
                    System.Management.ManagementObjectCollection e = GetWmiInstances(FlowCheck.StringDecoder.Decode(3234));
                    // Four first-found property values are concatenated in a fixed order, so the
                    // result depends on that order.
                    cachedAdapterAddress = GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(3258)) + GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(3286)) + GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(3324)) + GetFirstPropertyValue(e, FlowCheck.StringDecoder.Decode(3350));
                } catch {
                    cachedAdapterAddress = "";
                }
            }
            return cachedAdapterAddress;
        }
        private static string GetBaseBoardSerial() {
            // Get only once
            if (!hasCachedProcessName) {
                try {
                    hasCachedProcessName = true;
                    // GetWmiPropertyValue already returns an empty string on failure; this catch
                    // covers anything that escapes it.
                    cachedProcessName = GetWmiPropertyValue(FlowCheck.StringDecoder.Decode(3368), FlowCheck.StringDecoder.Decode(3414));
                } catch {
                    cachedProcessName = "";
                }
            }
            return cachedProcessName;
        }
        private static string GetDiskSerial() {
            // The flag is set before the query, so the result, found or empty, is computed only
            // once per process.
            if (!hasCachedWindowTitle) {
                // Cache we have checked this value once
                hasCachedWindowTitle = true;
                try {
                    string e = string.Empty;
                    System.Management.ManagementClass v = new System.Management.ManagementClass(FlowCheck.StringDecoder.Decode(3442));
                    System.Management.ManagementObjectCollection w = v.GetInstances(); // Run the query
                    // Iterate through all the devices until one yields a usable value
                    foreach (System.Management.ManagementObject x in w) {
                        try {
                            // Only a non-null property value is read, and only while nothing has
                            // been accepted yet.
                            if (e == string.Empty && x.Properties[FlowCheck.StringDecoder.Decode(3476)] != null && x.Properties[FlowCheck.StringDecoder.Decode(3502)].Value != null) {
                                e = x.Properties[FlowCheck.StringDecoder.Decode(3528)].Value.ToString();
                                // A value that contains the decoded marker substring is rejected
                                // by resetting it to empty.
                                if (e.Length > 0 && e.IndexOf(FlowCheck.StringDecoder.Decode(3554)) >= 0) e = "";
                                // Check if it's a valid ID to use
                                if (x.Properties[FlowCheck.StringDecoder.Decode(3572)] != null && x.Properties[FlowCheck.StringDecoder.Decode(3602)].Value != null)
                                {
                                    // Two further property comparisons can also reject the value.
                                    // Either match clears it, so the loop keeps looking at the
                                    // next instance.
                                    if (x.Properties[FlowCheck.StringDecoder.Decode(3632)].Value.ToString() == FlowCheck.StringDecoder.Decode(3662)) e = "";
                                    if (x.Properties[FlowCheck.StringDecoder.Decode(3672)].Value.ToString() == FlowCheck.StringDecoder.Decode(3702)) e = "";
                                }
                                // If the value is valid, return it
                                if (e.Length == 0) e = string.Empty; else {
                                    break;
                                }
                            }
                        } catch {
                        }
                    }
                    if (e == string.Empty) e = "";
                    cachedWindowTitle = e;
                    // Keep only the last path segment
                    string[] ab;
                    if (cachedWindowTitle.Length > 0) {
                        // Keeps only the text after the last backslash: "A\B\C" becomes "C", and a
                        // value with no backslash is unchanged.
                        ab = cachedWindowTitle.Split('\\');
                        cachedWindowTitle = ab[ab.Length - 1];
                    }
                } catch {
                    cachedWindowTitle = "";
                }
            }
            return cachedWindowTitle;
        }
        //
        // Return the address of the first network adapter
        //
        internal static string GetFirmwareUuid() {
            string e = string.Empty;
            try {
                // The first buffer holds only one FileEntryInfo. GetAdaptersInfo writes the size
                // it needs back into u.
                long u = System.Runtime.InteropServices.Marshal.SizeOf(typeof(FileEntryInfo));
                nint v = System.Runtime.InteropServices.Marshal.AllocHGlobal(new System.IntPtr(u));
                int w = GetAdaptersInfo(v, ref u); // First call always fails and sets iSize, must redim
                // 111 is the Win32 buffer-overflow code. The buffer is reallocated to the reported
                // size and the call is made again.
                if (w == 111) {
                    v = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(v, new System.IntPtr(u));
                    w = GetAdaptersInfo(v, ref u);
                }
                if (w == 0) {
                    nint x = v;
                    // Only the first structure in the returned list is read, so later adapters are
                    // ignored.
                    LicenseKeyProvider.FileEntryInfo y = (LicenseKeyProvider.FileEntryInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(x, typeof(FileEntryInfo));
                    // FileEntryInfo.FileAttributes is used as the number of AddressBytes to
                    // format, and each byte is appended in order using a decoded format string.
                    for (int z = 0; z < y.FileAttributes; z++) e += y.AddressBytes[z].ToString(FlowCheck.StringDecoder.Decode(3714));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(v);
                } else System.Runtime.InteropServices.Marshal.FreeHGlobal(v);
            } catch {
            }
            // Last resort return nothing
            if (e == string.Empty) e = "";
            return e;
        }
        /// <summary>
        /// Instance state that starts at 1; the code shown never reads or changes it.
        /// </summary>
        private uint providerState = 1u;
        /// <summary>
        /// Both predicates return constants, so callers always get true from IsAllowed and false
        /// from IsDenied.
        /// </summary>
        internal static bool IsAllowed() => true;
        internal static bool IsDenied() => false;
        /// <summary>
        /// NoInlining keeps each wrapper as a separate call that the JIT will not fold into its
        /// caller. Every wrapper casts its object arguments, so a wrong type throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyFullName(object e) => ((System.Reflection.Assembly)e).FullName;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSortedListItem(object e, object u) => ((System.Collections.SortedList)e)[u];
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle e) => System.Type.GetTypeFromHandle(e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReferencedAssemblies2(object e) => ((System.Reflection.Assembly)e).GetReferencedAssemblies();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object e) => ((System.Reflection.Assembly)e).GetName();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyNameFullName(object e) => ((System.Reflection.AssemblyName)e).FullName;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object e, object u) => (string)e == (string)u;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenManifestResourceStream(object e, object u) => ((System.Reflection.Assembly)e).GetManifestResourceStream((string)u);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReaderBaseStream(object e) => ((System.IO.BinaryReader)e).BaseStream;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStreamPosition(object e, long u) => ((System.IO.Stream)e).Position = u;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object e) => ((System.IO.Stream)e).Length;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadReaderBytes(object e, int u) => ((System.IO.BinaryReader)e).ReadBytes(u);
        /// <summary>
        /// Recomputes the key on every call instead of returning the cached field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLicenseKey() => ComputeLicenseKey();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object e, object u) => string.Concat((string)e, (string)u);
        /// <summary>
        /// Forwards to IsLicenseValid and returns its result unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckLicenseValid() => IsLicenseValid();
        /// <summary>
        /// OpenSubKey returns null when the subkey does not exist, and v chooses whether the key is
        /// opened writable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenRegistrySubKey(object e, object u, bool v) => ((Microsoft.Win32.RegistryKey)e).OpenSubKey((string)u, v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegistryValue(object e, object u) => ((Microsoft.Win32.RegistryKey)e).GetValue((string)u);
        /// <summary>
        /// Passes the name and two byte arrays to LicenseData.TryLoad and returns its success flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifySignatureData(object e, object u, object v, object w) => ((LicenseKeyProvider.LicenseData)e).TryLoad((string)u, (byte[])v, (byte[])w);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UnwrapObject(object e) => FlowCheck.StringDecoder.Unwrap(e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object e) => ((string)e).Length;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object e) => System.IO.File.Exists((string)e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object e) => System.IO.Path.GetDirectoryName((string)e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadNativeStringObject(object e, object u) => TryReadNativeString((string)e, (string)u);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFolderPath(System.Environment.SpecialFolder e) => System.Environment.GetFolderPath(e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object e, object u, object v) => string.Concat((string)e, (string)u, (string)v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnicodeEncoding2() => System.Text.Encoding.Unicode;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileBytesObject(object e) => ReadAllFileBytes((string)e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeBytes(object e, object u) => ((System.Text.Encoding)e).GetString((byte[])u);
        /// <summary>
        /// Environment.TickCount counts milliseconds since system start as an int. It becomes
        /// negative after about 24.9 days, so differences between readings are safer than absolute
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTickCount() => System.Environment.TickCount;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRegistrySubKey(object e, object u) => ((Microsoft.Win32.RegistryKey)e).CreateSubKey((string)u);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SignData(object e, object u, object v) => ((LicenseKeyProvider.LicenseData)e).Save((byte[])u, (byte[])v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRegistryValue(object e, object u, object v) => ((Microsoft.Win32.RegistryKey)e).SetValue((string)u, v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseRegistryKey(object e) => ((Microsoft.Win32.RegistryKey)e).Close();
        /// <summary>
        /// Passes its three strings in order to TryComputeHash, which reorders them for
        /// ComputeHashValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint ComputeHashFromObjects(object e, object u, object v) => TryComputeHash((string)e, (string)u, (string)v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncodeString(object e, object u) => ((System.Text.Encoding)e).GetBytes((string)u);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteStreamBytes(object e, object u, int v, int w) => ((System.IO.Stream)e).Write((byte[])u, v, w);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream2(object e) => ((System.IO.Stream)e).Close();
        /// <summary>
        /// Sets the cipher mode; this has to happen before CreateEncryptor2 or CreateDecryptor2
        /// builds a transform, because the transform is made with the current mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCipherMode(object e, System.Security.Cryptography.CipherMode u) => ((System.Security.Cryptography.SymmetricAlgorithm)e).Mode = u;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor2(object e, object u, object v) => ((System.Security.Cryptography.SymmetricAlgorithm)e).CreateEncryptor((byte[])u, (byte[])v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAsciiEncoding() => System.Text.Encoding.ASCII;
        /// <summary>
        /// Passes six flags straight to BuildCryptoStream and returns whatever stream it builds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateCryptoStream(bool e, bool u, bool v, bool w, bool x, bool y) => BuildCryptoStream(e, u, v, w, x, y);
        /// <summary>
        /// FlushFinalBlock writes the last padded block. It has to run before ToByteArray reads the
        /// backing MemoryStream, or the output is cut short.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushCryptoStream2(object e) => ((System.Security.Cryptography.CryptoStream)e).FlushFinalBlock();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object e) => ((System.IO.MemoryStream)e).ToArray();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object e) => System.Convert.ToBase64String((byte[])e);
        /// <summary>
        /// Convert.FromBase64String throws FormatException on text that is not valid Base64.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64(object e) => System.Convert.FromBase64String((string)e);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptor2(object e, object u, object v) => ((System.Security.Cryptography.SymmetricAlgorithm)e).CreateDecryptor((byte[])u, (byte[])v);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeByteRange(object e, object u, int v, int w) => ((System.Text.Encoding)e).GetString((byte[])u, v, w);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object e, object u) => ((string)e).IndexOf((string)u);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object e) => ((System.IO.BinaryReader)e).Close();
        /// <summary>
        /// Hands the byte array to HashChecker.TryVerify and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyHashData(object e, object u) => ((LicenseKeyProvider.HashChecker)e).TryVerify((byte[])u);
    }
}
