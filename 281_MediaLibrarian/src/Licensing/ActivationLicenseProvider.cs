/*
 * Implements a component-model licence provider and the helpers it relies on. GetLicense lets one
 * evaluation run at a time and hands the work to exXdSHNYJ. Static helpers find the directory that
 * holds the assembly, build messages, MD5-hash strings, read assembly attributes, detect old
 * Windows versions, show a message through whichever channel works, resolve the application path
 * and build a machine fingerprint. Each instance also carries a four-word shift-and-xor random
 * generator. SeedGenerator sets those words, and every Next* method advances them, so the order of
 * calls decides the values.
 */
namespace Licensing
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    internal partial class ActivationLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext e, Type m, object n, bool s)
        {
            // While a check is running, every call is refused (no licence) instead of evaluating
            // again. The flag is read and set outside the lock.
            if (ersrecIYTb) return null;
            ersrecIYTb = true;
            License @as;
            lock (LicenseLock)
            {
                // The four arguments pass straight through, and every other parameter gets a fixed
                // default. Whatever exXdSHNYJ returns, null included, is what the caller receives.
                try { @as = exXdSHNYJ(e, m, n, s, false, false, false, string.Empty, string.Empty, null, false, false, false); }
                // The flag is cleared however the evaluation ends, still inside the lock.
                finally { ersrecIYTb = false; }
            }
            return @as;
        }
        internal static string BuildLicenseMessage(string e)
        {
            // A null context is accepted: GetLicenseDirectory then falls back to the assembly's
            // own location.
            string m = GetLicenseDirectory(System.ComponentModel.LicenseManager.CurrentContext);
            // The decrypted format string receives two arguments. The first is the directory. The
            // second is the assembly's simple name, followed by a decrypted separator and then e.
            return string.Format(ProcessPatching.MemoryPatcher.DecryptText(43706), m, Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(33554592)).Assembly.GetName().Name + ProcessPatching.MemoryPatcher.DecryptText(43732) + e);
        }
        internal static string ComputeMd5Hex(string e)
        {
            // Null and empty input both give an empty string, without creating a hash object.
            if (string.IsNullOrEmpty(e)) return string.Empty;
            System.Security.Cryptography.MD5 m = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Encoding.Default is the system's ANSI code page, so the same text with non-ASCII
            // characters can hash differently on machines with other code pages.
            byte[] n = System.Text.Encoding.Default.GetBytes(e);
            byte[] s = m.ComputeHash(n);
            // BitConverter.ToString writes the 16 digest bytes as uppercase hex pairs joined by
            // hyphens, 47 characters in all. Every occurrence of the decrypted text is then
            // removed from that string.
            return System.BitConverter.ToString(s).Replace(ProcessPatching.MemoryPatcher.DecryptText(43738), string.Empty);
        }
        internal static string GetLicenseDirectory(LicenseContext e)
        {
            string m = null;
            if (e != null)
            {
                // At design time the context can supply a type-resolution service that knows where
                // the assembly really lives. In that case its path wins over the runtime location.
                System.ComponentModel.Design.ITypeResolutionService n = (System.ComponentModel.Design.ITypeResolutionService)e.GetService(typeof(System.ComponentModel.Design.ITypeResolutionService));
                // If GetPathOfAssembly yields null, GetDirectoryName also returns null, and the
                // code drops through to the fallback below.
                if (n != null) m = System.IO.Path.GetDirectoryName(n.GetPathOfAssembly(Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(33554592)).Assembly.GetName()));
            }
            if (m != null) return m;
            m = Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(33554592)).Assembly.CodeBase;
            // Replace removes every occurrence of the decrypted text, not only the leading one
            // that StartsWith checked. A CodeBase without that prefix is discarded in favour of
            // the module's file path.
            if (m.StartsWith(ProcessPatching.MemoryPatcher.DecryptText(43744))) m = m.Replace(ProcessPatching.MemoryPatcher.DecryptText(43764), string.Empty);
            else m = Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(33554592)).Module.FullyQualifiedName;
            return System.IO.Path.GetDirectoryName(m);
        }

        internal void SeedGenerator(int e)
        {
            // A negative seed is cast to uint by reinterpreting its bits, so -1 becomes
            // 4294967295. The other three words always restart from the same constants.
            stateA = (uint)e;
            stateB = DefaultSeedY;
            stateC = DefaultSeedZ;
            stateD = DefaultSeedW;
        }

        internal int NextInt()
        {
            // Each step of the shift-and-xor generator uses left 11, right 19 and right 8. It
            // moves the four words down one place and builds the new last word from the old first
            // and last words. The Next* methods repeat this step inline.
            uint e = stateA ^ (stateA << 11);

            stateA = stateB;
            stateB = stateC;
            stateC = stateD;

            stateD = (stateD ^ (stateD >> 19)) ^ (e ^ (e >> 8));

            // Masking the sign bit leaves a value from 0 to int.MaxValue.
            uint m = stateD & int.MaxValue;
            // int.MaxValue is redrawn by calling again, so the result always lies from 0 to
            // int.MaxValue - 1.
            if (m == int.MaxValue) return NextInt();
            return (int)m;
        }

        internal int NextIntBelow(int e)
        {
            if (e < 0)
            {
                throw new Exception(ProcessPatching.MemoryPatcher.DecryptText(43784) + e.ToString() + ProcessPatching.MemoryPatcher.DecryptText(43810));
            }

            uint s = stateA ^ (stateA << 11);
            stateA = stateB; stateB = stateC; stateC = stateD;

            stateD = (stateD ^ (stateD >> 19)) ^ (s ^ (s >> 8));

            // The 31-bit value is multiplied by RandomScale and by e, then truncated toward zero.
            // An e of 0 gives 0.
            return (int)(RandomScale * (int.MaxValue & stateD) * e);
        }

        internal int NextClampedInt(int e, int m)
        {
            int n = NextRangeInt(e, m);
            // Any draw outside [e, m] is replaced by m.
            if (n < e || n > m) return m;
            return n;
        }

        private int NextRangeInt(int e, int m)
        {
            if (e > m)
            {
                throw new Exception(ProcessPatching.MemoryPatcher.DecryptText(43862));
            }
            uint @as = stateA ^ (stateA << 11);

            stateA = stateB;
            stateB = stateC;
            stateC = stateD;
            // by overflows to a negative number when the range is wider than int.MaxValue, for
            // example e = -2000000000 and m = 2000000000. The first branch then scales the full
            // 32-bit word by RangeScale and multiplies by the difference computed in long.
            int by = m - e;

            // Only the new stateD is assigned inside these expressions. The other three words have
            // already shifted above, whichever branch runs.
            if (by < 0) return e + (int)(RangeScale * (stateD = stateD ^ (stateD >> 19) ^ (@as ^ (@as >> 8))) * (m - (long)e));
            // With e == m, by is 0, the product is 0, and the result is e.
            return e + (int)(RandomScale * (int.MaxValue & (stateD = stateD ^ (stateD >> 19) ^ (@as ^ (@as >> 8)))) * by);
        }

        internal double NextDouble()
        {
            uint e = stateA ^ (stateA << 11);

            stateA = stateB;
            stateB = stateC;
            stateC = stateD;
            stateD = (stateD ^ (stateD >> 19)) ^ (e ^ (e >> 8));

            // The same 31-bit word as NextInt, scaled by RandomScale. Here the value int.MaxValue
            // is not redrawn.
            return RandomScale * (int.MaxValue & stateD);
        }

        internal void NextBytes2(byte[] e)
        {
            // The state is copied into locals for the loop and written back once at the end. A
            // throw partway through therefore leaves the generator unchanged.
            uint m = stateA;
            uint n = stateB;
            uint s = stateC;
            uint @as = stateD;

            int by = 0;
            // The bound Length - 3 guarantees four free slots for each full step. Each step writes
            // its word lowest byte first. For a 10-byte array, the loop fills bytes 0–7 in two
            // steps and the tail fills bytes 8–9 from a third. An empty array runs no step.
            for (int ch = e.Length - 3; by < ch;)
            {
                uint ci = m ^ (m << 11);
                m = n;
                n = s;
                s = @as;
                @as = (@as ^ (@as >> 19)) ^ (ci ^ (ci >> 8));
                e[by++] = (byte)@as;
                e[by++] = (byte)(@as >> 8);
                e[by++] = (byte)(@as >> 16);
                e[by++] = (byte)(@as >> 24);
            }
            if (by < e.Length)
            {
                // One extra step covers the 1 to 3 leftover bytes, and its unused high bytes are
                // discarded.
                uint cj = m ^ (m << 11);
                m = n;
                n = s;
                s = @as;
                @as = (@as ^ (@as >> 19)) ^ (cj ^ (cj >> 8));
                e[by++] = (byte)@as;
                if (by < e.Length)
                {
                    e[by++] = (byte)(@as >> 8);
                    if (by < e.Length)
                    {
                        e[by++] = (byte)(@as >> 16);
                        if (by < e.Length) { e[by] = (byte)(@as >> 24); }
                    }
                }
            }

            stateA = m;
            stateB = n;
            stateC = s;
            stateD = @as;
        }

        internal uint NextUInt()
        {
            uint e = stateA ^ (stateA << 11);

            stateA = stateB;
            stateB = stateC;
            stateC = stateD;
            // All 32 bits of the new word are returned unmasked.
            return stateD = (stateD ^ (stateD >> 19)) ^ (e ^ (e >> 8));
        }

        internal int NextPositiveInt()
        {
            uint e = stateA ^ (stateA << 11);

            stateA = stateB;
            stateB = stateC;
            stateC = stateD;

            // Unlike NextInt, this can return int.MaxValue, because nothing is redrawn.
            return int.MaxValue & (int)(stateD = (stateD ^ (stateD >> 19)) ^ (e ^ (e >> 8)));
        }

        internal bool NextBit()
        {
            // The mask reaching 1 means the buffered word is used up. A new word is drawn only
            // then, and the mask restarts at HighBitMask.
            if (eUfroHS734 == 1)
            {
                uint e = stateA ^ (stateA << 11);

                stateA = stateB;
                stateB = stateC;
                stateC = stateD;
                bitBuffer = stateD = (stateD ^ (stateD >> 19)) ^ (e ^ (e >> 8));

                eUfroHS734 = HighBitMask;
                // The result is true when the tested bit is clear.
                return (bitBuffer & eUfroHS734) == 0;
            }
            // Each further call shifts the mask right one place and tests the next lower bit of
            // the same buffered word.
            return (bitBuffer & (eUfroHS734 = eUfroHS734 >> 1)) == 0;
        }
        private string GetAssemblyAttributeValue(Assembly e, Type m)
        {
            try
            {
                // Each branch compares m with a type resolved from a handle, then casts the first
                // matching attribute on e to the class named in that branch.
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777233)))
                {
                    // An assembly without this attribute makes [0] throw. The catch below turns
                    // that into an empty string.
                    AssemblyCompanyAttribute n = (AssemblyCompanyAttribute)e.GetCustomAttributes(m, false)[0];
                    return n.Company.ToString();
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777235)))
                {
                    AssemblyCopyrightAttribute s = (AssemblyCopyrightAttribute)e.GetCustomAttributes(m, false)[0];
                    return s.Copyright.ToString();
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777223)))
                {
                    AssemblyDescriptionAttribute @as = (AssemblyDescriptionAttribute)e.GetCustomAttributes(m, false)[0];
                    return @as.Description.ToString();
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777234)))
                {
                    AssemblyProductAttribute by = (AssemblyProductAttribute)e.GetCustomAttributes(m, false)[0];
                    return by.Product.ToString();
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777229)))
                {
                    AssemblyTitleAttribute ch = (AssemblyTitleAttribute)e.GetCustomAttributes(m, false)[0];
                    return ch.Title.ToString();
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777228)))
                {
                    AssemblyTrademarkAttribute ci = (AssemblyTrademarkAttribute)e.GetCustomAttributes(m, false)[0];
                    return ci.Trademark.ToString();
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777658)))
                {
                    Version cj = e.GetName().Version;

                    // The version's text has two decrypted substrings removed before it is
                    // returned.
                    return cj.ToString().Replace(ProcessPatching.MemoryPatcher.DecryptText(45080), string.Empty).Replace(ProcessPatching.MemoryPatcher.DecryptText(45088), string.Empty);
                }
                if (m == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777632))) return e.GetName().Name;
            }
            catch
            {
                return string.Empty;
            }
            // A type that matches no branch also yields an empty string.
            return string.Empty;
        }
        private bool HasAssemblyAttributeValue(Type e, string m)
        {
            // The search covers every assembly currently loaded in this AppDomain. It stops at the
            // first exact, case-sensitive match.
            foreach (Assembly @as in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    // Any exception for one assembly, such as a missing attribute, is swallowed,
                    // and the search moves on to the next assembly.
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777233)))
                    {
                        AssemblyCompanyAttribute by = (AssemblyCompanyAttribute)@as.GetCustomAttributes(e, false)[0];
                        if (by.Company.ToString() == m) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777235)))
                    {
                        AssemblyCopyrightAttribute ch = (AssemblyCopyrightAttribute)@as.GetCustomAttributes(e, false)[0];
                        if (ch.Copyright.ToString() == m) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777223)))
                    {
                        AssemblyDescriptionAttribute ci = (AssemblyDescriptionAttribute)@as.GetCustomAttributes(e, false)[0];
                        if (ci.Description.ToString() == m) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777234)))
                    {
                        AssemblyProductAttribute cj = (AssemblyProductAttribute)@as.GetCustomAttributes(e, false)[0];
                        if (cj.Product.ToString() == m) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777229)))
                    {
                        AssemblyTitleAttribute ck = (AssemblyTitleAttribute)@as.GetCustomAttributes(e, false)[0];
                        if (ck.Title.ToString() == m) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777228)))
                    {
                        AssemblyTrademarkAttribute cl = (AssemblyTrademarkAttribute)@as.GetCustomAttributes(e, false)[0];
                        if (cl.Trademark.ToString() == m) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777658)))
                    {
                        Version cm = @as.GetName().Version;
                        // The same two decrypted substrings are removed from both sides, so m may
                        // be given with or without them.
                        if (cm.ToString().Replace(ProcessPatching.MemoryPatcher.DecryptText(45094), string.Empty).Replace(ProcessPatching.MemoryPatcher.DecryptText(45102), string.Empty) == m.Replace(ProcessPatching.MemoryPatcher.DecryptText(45108), string.Empty).Replace(ProcessPatching.MemoryPatcher.DecryptText(45116), string.Empty)) return true;
                    }
                    if (e == Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(16777632)) && @as.GetName().Name.ToString() == m) return true;
                }
                catch { }
            }
            return false;
        }
        internal static bool IsLegacyWindows()
        {
            OperatingSystem e = System.Environment.OSVersion;
            // The result is true for the Win32Windows platform family and for NT version 5.1. NT
            // 4, NT 5 with any other minor number and all later versions give false.
            if (e.Platform == PlatformID.Win32Windows) return true;
            if (e.Platform == PlatformID.Win32NT)
            {
                if (e.Version.Major == 4) return false;
                if (e.Version.Major == 5)
                {
                    if (e.Version.Minor != 1) return false;
                    return true;
                }
            }
            return false;
        }
        internal static void ShowMessage(string message)
        {
            try
            {
                try
                {
                    // First choice: scan the types of one assembly for a type carrying an
                    // attribute with the given full name. On the first such type, a member named
                    // by a decrypted text is invoked with the message. The target is null, so the
                    // member must be static.
                    System.Type[] et = Type.GetTypeFromHandle(edlABhelPjxr1iAuO7.ResourceTypeLocator.e53w34m968awCm9P85taUZe(33554598)).Assembly.GetTypes();
                    for (int i = 0; i < et.Length; i++)
                    {
                        object[] attr = et[i].GetCustomAttributes(false);
                        foreach (object o in attr)
                            if (o.GetType().FullName == "eCs0v89KdkypQk9yPY.ehAjArGCIjo7HPSwQ6")
                            {
                                et[i].InvokeMember(ProcessPatching.MemoryPatcher.DecryptText(45122), BindingFlags.InvokeMethod, null, null, new object[] { message });
                                // The other channels are tried only if no such type exists or this
                                // search throws.
                                return;
                            }
                    }
                }
                catch { }
                try
                {
                    // A message box is shown. The HTTP response below is used only if this call
                    // throws.
                    System.Windows.Forms.MessageBox.Show(message);
                }
                catch
                {
                    try
                    {
                        // The message is written between two decrypted texts, and only when a
                        // current request with a response exists.
                        if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Response != null)
                            System.Web.HttpContext.Current.Response.Write(ProcessPatching.MemoryPatcher.DecryptText(45148) + message + ProcessPatching.MemoryPatcher.DecryptText(45228));
                    }
                    catch { }
                }
            }
            catch { }
        }
        private static string GetApplicationPath()
        {
            try
            {
                // The path is worked out once and kept in the static cachedAssemblyPath for later
                // calls.
                if (cachedAssemblyPath == null)
                {
                    Assembly e = System.Reflection.Assembly.GetEntryAssembly();
                    // The entry assembly is null when no managed entry point started the process.
                    // The path is then read through enupUCV1F into a 260-character buffer.
                    if (e == (Assembly)null)
                    {
                        try
                        {
                            System.Text.StringBuilder m = new System.Text.StringBuilder(260);
                            enupUCV1F(System.IntPtr.Zero, m, m.Capacity);

                            cachedAssemblyPath = System.IO.Path.GetFullPath(m.ToString());
                        }
                        catch
                        {
                            string n = e.EscapedCodeBase;
                            System.Uri s = new System.Uri(n);
                            // A URI whose scheme equals the decrypted text goes through
                            // UriToLocalPath. Any other URI is kept in its URI form.
                            if (s.Scheme == ProcessPatching.MemoryPatcher.DecryptText(45258)) cachedAssemblyPath = UriToLocalPath(n);
                            else cachedAssemblyPath = s.ToString();
                        }
                        return cachedAssemblyPath;
                    }

                    string @as = e.EscapedCodeBase;
                    System.Uri by = new System.Uri(@as);
                    if (by.Scheme == ProcessPatching.MemoryPatcher.DecryptText(45270)) cachedAssemblyPath = UriToLocalPath(@as);
                    else cachedAssemblyPath = by.ToString();
                }
                // An exception anywhere gives an empty string. That value is not cached, so the
                // next call tries again.
                return cachedAssemblyPath;
            }
            catch { return ""; }
        }
        internal static string UriToLocalPath(string e)
        {
            System.Uri m = new System.Uri(e);
            return m.LocalPath + m.Fragment;
        }
        internal static string ComputeFingerprint(bool e, bool m, bool n, bool s, bool @as, bool by)
        {
            // The lock serialises fingerprint building across threads. Each call still creates its
            // own MD5 instance.
            lock (FingerprintLock)
            {
                string ch = string.Empty;
                System.Security.Cryptography.MD5 ci = new System.Security.Cryptography.MD5CryptoServiceProvider();
                // The sections are built in the order @as, e, m, n, s, by, not in parameter order.
                // An enabled section hashes the UTF-16 text from its own source method and appends
                // bytes 3 and 11 of that hash, each formatted with a decrypted format string.
                if (@as)
                {
                    byte[] j = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(eKPImVckv()));
                    ch = j[3].ToString(ProcessPatching.MemoryPatcher.DecryptText(45282));
                    ch += j[11].ToString(ProcessPatching.MemoryPatcher.DecryptText(45290)) + ProcessPatching.MemoryPatcher.DecryptText(45298);
                }
                else ch = ProcessPatching.MemoryPatcher.DecryptText(45304);
                if (e)
                {
                    byte[] k = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(eW3JsP3Kk()));
                    ch = ch + k[3].ToString(ProcessPatching.MemoryPatcher.DecryptText(45318));
                    ch += k[11].ToString(ProcessPatching.MemoryPatcher.DecryptText(45326)) + ProcessPatching.MemoryPatcher.DecryptText(45334);
                }
                else
                {
                    // A disabled section hashes the fingerprint built so far and appends two bytes
                    // from that hash. Later parts therefore still depend on the earlier ones.
                    byte[] l = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(ch));
                    ch = ch + l[6].ToString(ProcessPatching.MemoryPatcher.DecryptText(45340));
                    ch += l[7].ToString(ProcessPatching.MemoryPatcher.DecryptText(45348)) + ProcessPatching.MemoryPatcher.DecryptText(45356);
                }
                if (m)
                {
                    byte[] n2 = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(eDiyDJGD1()));
                    ch = ch + n2[3].ToString(ProcessPatching.MemoryPatcher.DecryptText(45362));
                    ch = ch + n2[11].ToString(ProcessPatching.MemoryPatcher.DecryptText(45370)) + ProcessPatching.MemoryPatcher.DecryptText(45378);
                }
                else
                {
                    byte[] o = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(ch));
                    // Each disabled section picks its own pair of digest bytes: 6 and 7, 15 and 7,
                    // 2 and 14, 1 and 9, 6 and 8. Swapping two flags therefore changes the result.
                    ch = ch + o[15].ToString(ProcessPatching.MemoryPatcher.DecryptText(45384));
                    ch = ch + o[7].ToString(ProcessPatching.MemoryPatcher.DecryptText(45392)) + ProcessPatching.MemoryPatcher.DecryptText(45400);
                }
                if (n)
                {
                    byte[] p = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(eqDExjMOj()));
                    ch = ch + p[3].ToString(ProcessPatching.MemoryPatcher.DecryptText(45406));
                    ch = ch + p[11].ToString(ProcessPatching.MemoryPatcher.DecryptText(45414)) + ProcessPatching.MemoryPatcher.DecryptText(45422);
                }
                else
                {
                    byte[] q = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(ch));
                    ch = ch + q[2].ToString(ProcessPatching.MemoryPatcher.DecryptText(45428));
                    ch = ch + q[14].ToString(ProcessPatching.MemoryPatcher.DecryptText(45436)) + ProcessPatching.MemoryPatcher.DecryptText(45444);
                }
                if (s)
                {
                    byte[] r = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(e2EK2Xmny()));
                    ch = ch + r[3].ToString(ProcessPatching.MemoryPatcher.DecryptText(45450));
                    ch = ch + r[11].ToString(ProcessPatching.MemoryPatcher.DecryptText(45458)) + ProcessPatching.MemoryPatcher.DecryptText(45466);
                }
                else
                {
                    byte[] s2 = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(ch));
                    ch = ch + s2[1].ToString(ProcessPatching.MemoryPatcher.DecryptText(45472));
                    ch = ch + s2[9].ToString(ProcessPatching.MemoryPatcher.DecryptText(45480)) + ProcessPatching.MemoryPatcher.DecryptText(45488);
                }
                if (by)
                {
                    // The last section appends no trailing separator, unlike the five before it.
                    byte[] t = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(eOm5faV32()));
                    ch = ch + t[3].ToString(ProcessPatching.MemoryPatcher.DecryptText(45494));
                    ch += t[11].ToString(ProcessPatching.MemoryPatcher.DecryptText(45502));
                }
                else
                {
                    byte[] u = ci.ComputeHash(System.Text.Encoding.Unicode.GetBytes(ch));
                    ch = ch + u[6].ToString(ProcessPatching.MemoryPatcher.DecryptText(45510));
                    ch += u[8].ToString(ProcessPatching.MemoryPatcher.DecryptText(45518));
                }
                return ch;
            }
        }
    }
}
