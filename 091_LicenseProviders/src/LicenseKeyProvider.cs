namespace LicenseProviders
{
    internal partial class LicenseKeyProvider : System.ComponentModel.LicenseProvider
    {
        private partial class HashChecker
        {
            internal string Message;
            internal System.Collections.ArrayList Warnings;
            internal bool AllowRun;
            internal bool AllowSave;
            internal bool AllowExport;
            internal bool AllowPrint;
            internal bool AllowNetwork;
            internal string Host;
            internal bool ShowBanner;
            internal bool ShowNotice;
            internal bool AllowImport;
            internal bool AutoRenew;
            internal bool ReportUsage;
            internal bool AllowUpdate;
            internal bool StrictMode;
            internal string Label;
            internal bool Enabled;
            internal bool RequireKey;
            internal bool LogEvents;
            internal string ProductName;
            internal string UsageName;
            internal int GraceDays;
            internal int WarnDays;
            internal bool Verbose;
            internal bool UseCache;
            internal int MaxRetries;
            internal bool DebugMode;
            internal System.DateTime NextCheck;
            internal bool Throttle;
            internal int TimeoutSeconds;
            internal bool Compress;
            internal int Interval;
            internal bool Encrypt;
            internal int CacheMinutes;
            internal bool Notify;
            internal int Attempts;
            internal bool Sync;
            internal bool Backup;
            internal bool Logging;
            internal bool Silent;
            internal bool Trace;
            internal bool Autosave;
            internal bool Prompt;
            internal bool Validate;
            internal bool Retain;
            internal bool Refresh;
            internal bool Secure;
            internal bool Compact;
            internal bool Indexed;
            internal bool Purge;
            internal string Title;
            internal string Subtitle;
            internal string Footer;
            internal string Url;
            internal string Email;
            internal string Phone;
            internal string Address;
            internal string Company;
            internal string Reference;
            internal string Salt;
            internal System.Collections.Hashtable Entries;

            public HashChecker()
            {
                Message = "";
                Warnings = new System.Collections.ArrayList();
                AllowRun = true;
                AllowSave = true;
                Host = "";
                ShowNotice = true;
                ReportUsage = true;
                Label = "";
                Enabled = true;
                ProductName = FlowCheck.StringDecoder.Decode(4734);
                UsageName = LicenseKeyProvider.LicenseKeys.SeatLimitKey;
                GraceDays = 5;
                MaxRetries = 31;
                NextCheck = System.DateTime.Now.AddDays(1);
                TimeoutSeconds = 20;
                Interval = 10;
                CacheMinutes = 60;
                Attempts = 1;
                Backup = true;
                Logging = true;
                Silent = true;
                Trace = true;
                Autosave = true;
                Prompt = true;
                Validate = true;
                Retain = true;
                Refresh = true;
                Secure = true;
                Compact = true;
                Indexed = true;
                Title = FlowCheck.StringDecoder.Decode(4752);
                Subtitle = FlowCheck.StringDecoder.Decode(5064);
                Footer = FlowCheck.StringDecoder.Decode(5286);
                Url = FlowCheck.StringDecoder.Decode(5714);
                Email = FlowCheck.StringDecoder.Decode(5984);
                Phone = FlowCheck.StringDecoder.Decode(6158);
                Address = FlowCheck.StringDecoder.Decode(6492);
                Company = FlowCheck.StringDecoder.Decode(6546);
                Reference = "";
                Salt = FlowCheck.StringDecoder.Decode(6708);
                Entries = new System.Collections.Hashtable();
            }

            internal bool TryVerify(byte[] e)
            {
                try {
                    System.IO.MemoryStream u = new System.IO.MemoryStream(e);
                    System.IO.BinaryReader v = new System.IO.BinaryReader(u);
                    v.BaseStream.Position = 0;
                    byte[] w = v.ReadBytes(v.ReadInt32());
                    byte[] x = v.ReadBytes((int)(u.Length - 4 - w.Length));
                    v.Close();
                    if (LicenseKeyProvider.VerifySignature(LicenseKeyProvider.LoadRsaFromXml(FlowCheck.StringDecoder.Decode(6730)), x, w)) return true; else return false;
                }
                catch { return false; }
            }
        }

        internal class LicenseData
        {
            internal System.DateTime IssueDate;
            internal System.DateTime ExpiryDate;
            internal int LicenseCount;
            internal int SeatLimit;
            internal int Version;
            internal ulong Ticks;
            internal int Retry;
            internal string Note;
            private string buffer;

            public LicenseData()
            {
                IssueDate = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                ExpiryDate = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                Version = 1;
                Note = "";
                buffer = "";
            }

            internal bool TryLoad(string e, byte[] u, byte[] v)
            {
                byte[] w = System.Convert.FromBase64String(e);
                System.Security.Cryptography.RijndaelManaged x = new System.Security.Cryptography.RijndaelManaged();
                x.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform y = x.CreateDecryptor(u, v);
                System.IO.MemoryStream z = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream aa = new System.Security.Cryptography.CryptoStream(z, y, System.Security.Cryptography.CryptoStreamMode.Write);
                aa.Write(w, 0, w.Length);
                aa.FlushFinalBlock();
                byte[] ab = z.ToArray();
                z.Close();
                aa.Close();
                e = System.Text.Encoding.Unicode.GetString(ab, 0, ab.Length);
                try {
                    {
                        string[] ac = e.Split('|');
                        for (int ad=0;ad<ac.Length/2;ad++)
                            if (ac[ad * 2] == LicenseKeys.LicenseCountKey) LicenseCount = ParseInt(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.ProductKey) SeatLimit = ParseInt(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.UsageKey) Version = ParseInt(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.DurationKey) Retry = ParseInt(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.SerialKey) Ticks = ParseUlong(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.IssueDateKey) IssueDate = ParseDate(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.ExpiryDateKey) ExpiryDate = ParseDate(ac[(ad * 2) + 1]);
                            else if (ac[ad * 2] == LicenseKeys.OwnerKey) Note = ac[(ad * 2) + 1];
                    }
                }
                catch { return false; }
                return true;
            }

            internal bool IsTrueValue(string e)
            {
                if (e == FlowCheck.StringDecoder.Decode(4656)) return true; else return false;
            }

            internal int ParseInt(string e)
            {
                return System.Convert.ToInt32(e);
            }

            internal ulong ParseUlong(string e)
            {
                return System.Convert.ToUInt64(e);
            }

            internal System.DateTime ParseDate(string e)
            {
                string u = e.Substring(0, 4);
                string v = e.Substring(4, 2);
                string w = e.Substring(6, 2);
                return new System.DateTime(System.Convert.ToInt32(u), System.Convert.ToInt32(v), System.Convert.ToInt32(w));
            }

            internal string Save(byte[] e, byte[] u)
            {
                buffer = "";
                AppendField(LicenseKeys.LicenseCountKey);
                AppendValue(LicenseCount);
                AppendField(LicenseKeys.ProductKey);
                AppendValue(SeatLimit);
                AppendField(LicenseKeys.UsageKey);
                AppendValue(Version);
                AppendField(LicenseKeys.DurationKey);
                AppendValue(Retry);
                AppendField(LicenseKeys.SerialKey);
                AppendValue(Ticks);
                AppendField(LicenseKeys.IssueDateKey);
                AppendValue(IssueDate);
                AppendField(LicenseKeys.ExpiryDateKey);
                AppendValue(ExpiryDate);
                AppendField(LicenseKeys.OwnerKey);
                AppendValue(Note);
                byte[] v = System.Text.Encoding.Unicode.GetBytes(buffer);
                System.Security.Cryptography.RijndaelManaged w = new System.Security.Cryptography.RijndaelManaged();
                w.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform x = w.CreateEncryptor(e, u);
                System.IO.MemoryStream y = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream z = new System.Security.Cryptography.CryptoStream(y, x, System.Security.Cryptography.CryptoStreamMode.Write);
                z.Write(v, 0, v.Length);
                z.FlushFinalBlock();
                byte[] aa = y.ToArray();
                y.Close();
                z.Close();
                buffer = System.Convert.ToBase64String(aa);
                return buffer;
            }

            internal void AppendField(string e)
            {
                if (buffer.Length > 0) buffer += FlowCheck.StringDecoder.Decode(4662);
                buffer += e;
            }

            internal void AppendValue(object e)
            {
                buffer += FlowCheck.StringDecoder.Decode(4668);
                if (e is int) {
                    buffer += e.ToString();
                } else if (e is System.DateTime) {
                    buffer = buffer + ((System.DateTime)e).Year.ToString(FlowCheck.StringDecoder.Decode(4674)) + ((System.DateTime)e).Month.ToString(FlowCheck.StringDecoder.Decode(4682)) + ((System.DateTime)e).Day.ToString(FlowCheck.StringDecoder.Decode(4690));
                } else if (e is ulong) {
                    buffer += e.ToString();
                } else if (e is string) {
                    buffer += e.ToString();
                } else throw new System.Exception(FlowCheck.StringDecoder.Decode(4698));
            }
        }

        internal class LicenseKeys
        {
            internal static string LicenseIdKey;
            internal static string TrueValue;
            internal static string EditionKey;
            internal static string MaxUsersKey;
            internal static string ModuleKey;
            internal static string SignatureKey;
            internal static string ListKey;
            internal static string ValueKey;
            internal static string StartDateKey;
            internal static string EndDateKey;
            internal static string SeatCountKey;
            internal static string SeatLimitKey;
            internal static string VersionKey;
            internal static string TicksKey;
            internal static string RetryKey;
            internal static string NoteKey;
            internal static string AlgorithmKey;
            internal static string HostKey;
            internal static string ActiveKey;
            internal static string StageKey;
            internal static string ChecksumKey;
            internal static string ContactKey;
            internal static string LockedKey;
            internal static string RegionKey;
            internal static string LicenseCountKey;
            internal static string ProductKey;
            internal static string UsageKey;
            internal static string DurationKey;
            internal static string SerialKey;
            internal static string IssueDateKey;
            internal static string ExpiryDateKey;
            internal static string OwnerKey;
            internal static string ReleaseKey;
            internal static string RenewalKey;

            static LicenseKeys()
            {
                LicenseIdKey = FlowCheck.StringDecoder.Decode(3722);
                TrueValue = FlowCheck.StringDecoder.Decode(3772);
                EditionKey = FlowCheck.StringDecoder.Decode(3788);
                MaxUsersKey = FlowCheck.StringDecoder.Decode(3826);
                ModuleKey = FlowCheck.StringDecoder.Decode(3858);
                SignatureKey = FlowCheck.StringDecoder.Decode(3896);
                ListKey = FlowCheck.StringDecoder.Decode(3938);
                ValueKey = FlowCheck.StringDecoder.Decode(3980);
                StartDateKey = FlowCheck.StringDecoder.Decode(4018);
                EndDateKey = FlowCheck.StringDecoder.Decode(4056);
                SeatCountKey = FlowCheck.StringDecoder.Decode(4102);
                SeatLimitKey = FlowCheck.StringDecoder.Decode(4136);
                VersionKey = FlowCheck.StringDecoder.Decode(4198);
                TicksKey = FlowCheck.StringDecoder.Decode(4230);
                RetryKey = FlowCheck.StringDecoder.Decode(4256);
                NoteKey = FlowCheck.StringDecoder.Decode(4286);
                AlgorithmKey = FlowCheck.StringDecoder.Decode(4310);
                HostKey = FlowCheck.StringDecoder.Decode(4348);
                ActiveKey = FlowCheck.StringDecoder.Decode(4380);
                StageKey = FlowCheck.StringDecoder.Decode(4422);
                ChecksumKey = FlowCheck.StringDecoder.Decode(4458);
                ContactKey = FlowCheck.StringDecoder.Decode(4496);
                LockedKey = FlowCheck.StringDecoder.Decode(4530);
                RegionKey = FlowCheck.StringDecoder.Decode(4566);
                LicenseCountKey = FlowCheck.StringDecoder.Decode(4594);
                ProductKey = FlowCheck.StringDecoder.Decode(4600);
                UsageKey = FlowCheck.StringDecoder.Decode(4606);
                DurationKey = FlowCheck.StringDecoder.Decode(4612);
                SerialKey = FlowCheck.StringDecoder.Decode(4618);
                IssueDateKey = FlowCheck.StringDecoder.Decode(4624);
                ExpiryDateKey = FlowCheck.StringDecoder.Decode(4630);
                OwnerKey = FlowCheck.StringDecoder.Decode(4636);
                ReleaseKey = FlowCheck.StringDecoder.Decode(4642);
                RenewalKey = FlowCheck.StringDecoder.Decode(4650);
            }
        }
    }
}
