/*
 * Installer helpers for a web application. The helpers configure IIS sites and application pools
 * through ADSI metabase paths, or through Microsoft.Web.Administration for IIS 7 and later. They
 * create databases and grant ownership over integrated-security SQL connections, manage local
 * Administrators membership, edit the site's web.config, create shortcuts, and check which account
 * runs each local sqlservr process. Site data moves through a chain: GetWebsiteID turns a site
 * name into the numeric ID that the other IIS methods take, and GetServerBindings feeds
 * ServerBinding.Parse and ServerBinding.GetWebsiteAddress to build the site URL. MakeUserDBOwner
 * connects to the target database, so CreateDatabase must run before it. SqlInstanceInfo turns
 * registry data into connection data sources, and FileLogger appends time-stamped entries to one
 * log file in a chosen folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;
using Microsoft.Web.Administration;
using System.Runtime.InteropServices;
using System.Diagnostics;
using WebDeployment.Installer;

namespace MediaLibrarian.Installer
{
    /// <summary>
    /// Holds no mutable state; every method builds its own DirectoryEntry, SqlConnection,
    /// configuration or WMI object per call, and only the readonly paths below are computed once.
    /// </summary>
    public static class InstallHelper
    {
        public const string DefaultDBName = "WebsiteDB";
        public const string DBBackupFileName = "telbeTix.db";
        public const string DBLogicalName = "MEDIALIBRARIANDB";
        public const string DBLogLogicalName = "MEDIALIBRARIANDB_log";
        /// <summary>
        /// Name under which AdjustConnectionString stores the connection string; after that call it
        /// is the only entry in the site's connectionStrings section.
        /// </summary>
        public const string ConnectionStringKey = "MediaLibrarianCore.DataManager";
        /// <summary>
        /// Passed to Process.GetProcessesByName, which takes a process name without the .exe
        /// extension.
        /// </summary>
        public const string SqlServerProcessName = "sqlservr";
        /// <summary>
        /// Compared case-insensitively, together with LocalSystemAccountDomain, against the owner
        /// WMI reports for each sqlservr process.
        /// </summary>
        public const string LocalSystemAccountName = "SYSTEM";
        public const string LocalSystemAccountDomain = "NT AUTHORITY";
        public const string WebConfigFileName = "web.config";
        /// <summary>
        /// Assigned as the managed runtime of the pool configured by IIS7.ConfigureApplicationPool.
        /// </summary>
        public const string IIS_ManagedRuntimeVersion = "v4.0";

        /// <summary>
        /// Read once at type initialization; GetEnvironmentVariable yields null if the variable is
        /// not defined.
        /// </summary>
        public static readonly string SystemRootFolder = Environment.GetEnvironmentVariable("SystemRoot");
        /// <summary>
        /// Both paths come from GetFrameworkDirectory at type initialization, so on a 64-bit OS
        /// they point into Framework64. An exception there would surface as a
        /// TypeInitializationException on the first use of InstallHelper.
        /// </summary>
        public static readonly string ASPNET_ISAPI_PATH = Path.Combine(GetFrameworkDirectory(), "aspnet_isapi.dll");
        public static readonly string ASPNET_REGIIS_PATH = Path.Combine(GetFrameworkDirectory(), "aspnet_regiis.exe");

        /// <summary>
        /// Adds the wild card mapping.
        /// </summary>
        /// <param name="siteID">The site ID.</param>
        /// <param name="libFilePath">The lib file path.</param>
        public static void AddWildCardMapping(int siteID, string libFilePath)
        {
            // A site ID of 0 passes this check, while GetWebsiteName and RegisterScriptMaps
            // require at least 1.
            if (siteID < 0)
                throw new ArgumentOutOfRangeException("siteID", "Invalid siteID while adding wild card mapping.");
            if (string.IsNullOrEmpty(libFilePath))
                throw new ArgumentNullException("libFilePath", "Invalid libFilePath while adding wild card mapping.");

            DirectoryEntry de = GetDirectoryEntry(string.Format("IIS://{0}/W3SVC/{1}/root", Environment.MachineName, siteID));
            // Script map entry: extension (* for wildcard), executable path, flags value 3, then
            // allowed verbs. For libFilePath C:\x\lib.dll this yields
            // "*,C:\x\lib.dll,3,GET,HEAD,POST,DEBUG".
            string iisEx = string.Format("*,{0},3,GET,HEAD,POST,DEBUG", libFilePath);

            // Containment is an exact string match, so a rerun with the same path adds no
            // duplicate, but an entry differing only in verbs or letter case is added beside the
            // old one.
            if (!de.Properties["ScriptMaps"].Contains(iisEx))
            {
                de.Properties["ScriptMaps"].Add(iisEx);
            }

            // Writes the property cache back to the metabase; until then the added entry exists
            // only in memory.
            de.CommitChanges();
        }
        /// <summary>
        /// Reads AppPoolId from the site's root directory; GetRootAppPoolUserName uses this pool
        /// name to look up the pool account.
        /// </summary>
        public static string GetRootAppPoolName(int siteID)
        {
            if (siteID < 0)
                throw new ArgumentOutOfRangeException("siteID", "Invalid siteID while getting AppPool name for root.");

            DirectoryEntry de = GetDirectoryEntry(string.Format("IIS://{0}/W3SVC/{1}/root", Environment.MachineName, siteID));
            PropertyValueCollection appPoolIDProp = de.Properties["AppPoolId"];
            if (appPoolIDProp == null || appPoolIDProp.Count == 0)
                throw new InvalidOperationException("Could not find a property 'AppPoolId'");

            // Only the first value is returned when the property holds several.
            return (string)appPoolIDProp[0];
        }
        /// <summary>
        /// Reads the site-level ServerBindings, not those of root. Each value is an IP:port:host
        /// string parsed by ServerBinding.Parse, which throws on a malformed entry, so one bad
        /// binding fails the whole call.
        /// </summary>
        public static List<ServerBinding> GetServerBindings(int siteID)
        {
            if (siteID < 0)
                throw new ArgumentOutOfRangeException("siteID", "Invalid siteID while getting server bindings.");

            List<ServerBinding> sbList = new List<ServerBinding>();
            DirectoryEntry de = GetDirectoryEntry(string.Format("IIS://{0}/W3SVC/{1}", Environment.MachineName, siteID));
            foreach (string sbStr in de.Properties["ServerBindings"])
            {
                ServerBinding sb = ServerBinding.Parse(sbStr);
                sbList.Add(sb);
            }
            return sbList;
        }
        /// <summary>
        /// A site with no bindings makes ServerBinding.GetWebsiteAddress throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetWesiteAddress(int siteID)
        {
            if (siteID < 0)
                throw new ArgumentOutOfRangeException("siteID", "Invalid siteID while getting server address.");

            List<ServerBinding> sbList = GetServerBindings(siteID);
            return ServerBinding.GetWebsiteAddress(sbList);
        }
        /// <summary>
        /// Resolves the root pool first, so it throws InvalidOperationException when the site root
        /// has no AppPoolId.
        /// </summary>
        public static string GetRootAppPoolUserName(int siteID)
        {
            string appPoolName = GetRootAppPoolName(siteID);
            return GetAppPoolUserName(appPoolName);
        }
        public static string GetAppPoolUserName(string appPoolName)
        {
            if (string.IsNullOrEmpty(appPoolName))
                throw new ArgumentNullException("appPoolName", "Invalid appPoolName while getting user name for application pool");

            string applicationPoolName = "IIS://" + Environment.MachineName + "/W3SVC/AppPools/" + appPoolName;
            DirectoryEntry de = new DirectoryEntry(applicationPoolName);
            de.InvokeSet("AppPoolIdentityType", new object[] { 3 }); //make sure the identity is set to specific user!
            // WAMUserName holds the account the pool runs as under a specific-user identity; the
            // first value is returned.
            PropertyValueCollection appPoolUserProp = de.Properties["WAMUserName"];

            if (appPoolUserProp == null || appPoolUserProp.Count == 0)
                throw new InvalidOperationException("Could not find a property 'WAMUserName'");

            return (string)appPoolUserProp[0];
        }
        public static void ChangeAppPoolIdentityToUser(string appPoolName)
        {
            if (string.IsNullOrEmpty(appPoolName))
                throw new ArgumentNullException("appPoolName", "Invalid appPoolName while switching app pool identity to user.");

            string applicationPoolName = "IIS://" + Environment.MachineName + "/W3SVC/AppPools/" + appPoolName;
            DirectoryEntry de = new DirectoryEntry(applicationPoolName);
            de.InvokeSet("AppPoolIdentityType", new object[] { 3 }); //make sure the identity is set to specific user!
            // Committing persists the identity-type change to the metabase.
            de.CommitChanges();
        }
        /// <summary>
        /// Scans every child of W3SVC and matches only IIsWebServer entries whose ServerComment
        /// equals websiteName, ignoring case; the child's Name is the numeric site ID. Returns -1
        /// when nothing matches, a value every site-ID method here rejects.
        /// </summary>
        public static int GetWebsiteID(string websiteName)
        {
            if (string.IsNullOrEmpty(websiteName))
                throw new ArgumentException("websiteName", "Invalid websiteName while getting website id.");

            int Result = 0;
            DirectoryEntry de = new DirectoryEntry("IIS://" + Environment.MachineName + "/W3SVC");
            foreach (DirectoryEntry child in de.Children)
            {
                // Indexing [0] throws if a web server entry has no ServerComment value.
                if (child.SchemaClassName == "IIsWebServer" && string.Compare(child.Properties["ServerComment"][0].ToString(), websiteName, true) == 0)
                {
                    // int.Parse throws if the matching entry's name is not numeric.
                    Result = int.Parse(child.Name);
                    return Result;
                }
            }
            return -1;
        }
        /// <summary>
        /// Inverse of GetWebsiteID: ServerComment holds the site's display name.
        /// </summary>
        public static string GetWebsiteName(int siteID)
        {
            if (siteID < 1)
                throw new ArgumentOutOfRangeException("siteID", "Invalid siteID while getting website name.");

            string iisPath = string.Format("IIS://{0}/W3SVC/{1}", Environment.MachineName, siteID);
            DirectoryEntry de = GetDirectoryEntry(iisPath);
            return (string)de.Properties["ServerComment"][0];
        }
        /// <summary>
        /// Runs aspnet_regiis -s on the site root or a virtual directory under it. Site 2 with
        /// targetVDir lib gives the arguments "-s W3SVC/2/ROOT/lib", and a null or empty targetVDir
        /// gives "-s W3SVC/2/ROOT".
        /// </summary>
        public static void RegisterScriptMaps(int siteID, string targetVDir)
        {
            if (siteID < 1)
                throw new ArgumentOutOfRangeException("siteID", "Invalid siteID while registering script maps.");

            string systemRoot = Environment.GetEnvironmentVariable("SystemRoot");
            // Process.Start returns without waiting, so the registration may still be running when
            // this method returns, and its exit code is not read.
            Process.Start(new ProcessStartInfo
            {
                FileName = ASPNET_REGIIS_PATH,
                Arguments =
                    string.Format("-s W3SVC/{0}/ROOT{1}", siteID,
                        string.IsNullOrEmpty(targetVDir) ? "" : "/" + targetVDir),
                CreateNoWindow = true,
                UseShellExecute = false
            });
        }
        /// <summary>
        /// Takes the text after the last slash: "/LM/W3SVC/5" gives 5, and "5" gives 5 because
        /// LastIndexOf returns -1 and Substring(0) keeps the whole string. "/LM/W3SVC/abc" gives
        /// -1.
        /// </summary>
        public static int ParseSiteID(string targetSiteString)
        {
            if (string.IsNullOrEmpty(targetSiteString))
                return -1;
            string siteString = targetSiteString.Substring(targetSiteString.LastIndexOf("/") + 1);
            int result;
            if (int.TryParse(siteString, out result))
                return result;
            return -1;
        }
        /// <summary>
        /// DirectoryEntry binds to the directory lazily, on first property access or CommitChanges,
        /// so a bad path shows up as an exception in the caller at that point.
        /// </summary>
        private static DirectoryEntry GetDirectoryEntry(string path)
        {
            DirectoryEntry de = new DirectoryEntry(path);

            if (de == null)
                throw new InvalidOperationException(string.Format("Invallid directory entry: '{0}'", path));

            return de;
        }

        /// <summary>
        /// Gets the version of IIS running on the system.
        /// </summary>
        public static Version GetIISVersion()
        {
            try
            {
                return GetIISVersionOlderWindows();
            }
            catch
            {
                return GetIIsVersionWindows7();
            }
 
        }
        public static Version GetIISVersionOlderWindows()
        {
            // Uses the file's major, minor and build parts, so this result has three components,
            // unlike the two-part version from the registry.
            FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(Environment.SystemDirectory + "\\inetsrv\\inetinfo.exe");
            return new Version(verInfo.FileMajorPart, verInfo.FileMinorPart, verInfo.FileBuildPart);
        }
        public static Version GetIIsVersionWindows7()
        {
            // Opened read-only. A missing MajorVersion or MinorVersion value reads as -1, and
            // either one missing yields version 0.0.
            using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp", false))
            {
                if(localKey!=null)
                {
                    // The cast needs DWORD values; a value stored under another registry type
                    // throws InvalidCastException.
                    Int32 iMajorVersion = (Int32)localKey.GetValue("MajorVersion", -1);
                    Int32 iMinorVersion = (Int32)localKey.GetValue("MinorVersion", -1);
                    if(iMajorVersion != -1 && iMinorVersion != -1)
                    {
                        return new Version(iMajorVersion, iMinorVersion);
                    }
                }
                // 0.0 stands for an unknown version, for which IsIIS5 and IsIIS7AndUp both return
                // false.
                return new Version(0, 0);
            }
        }

        public static bool IsIIS5()
        {
            // Each call reads the version again; nothing is cached between calls.
            Version v = GetIISVersion();
            return v.Major == 5;
        }

        public static bool IsIIS7AndUp()
        {
            Version v = GetIISVersion();
            return v.Major >= 7;
        }

        /// <summary>
        /// Gets the list of local SQL instances.
        /// </summary>
        public static List<SqlInstanceInfo> GetLocalSQLInstances()
        {
            // Searched first in the registry view of the current process, then, only when that
            // finds nothing on a 64-bit OS, in the 64-bit view.
            string baseRegKey = @"Software\Microsoft\Microsoft SQL Server\";

            List<SqlInstanceInfo> infos;
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(baseRegKey, false))
            {
                infos = getLocalSQLInstancesBasedOnRegKey(regKey);
            }
            
            // A non-empty result from the first view is returned as is, so instances listed only
            // in the other view are then not reported.
            if (infos.Count > 0)
                return infos;

            //if there are some instances listed under 64-bit registry view
            //check that one as well
            if (CheckOS.Is64BitOperatingSystem())
            {
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    // OpenSubKey returns null when the key is absent in this view; the helper
                    // turns null into an empty list.
                    infos = getLocalSQLInstancesBasedOnRegKey(regKey.OpenSubKey(baseRegKey));
                }
            }
            return infos;
        }

        /// <summary>
        /// Yields one SqlInstanceInfo per subkey whose name starts with MSSQL (case-sensitive) and
        /// whose default value is non-empty. That value becomes the instance name, and
        /// Setup\Version becomes the version.
        /// </summary>
        private static List<SqlInstanceInfo> getLocalSQLInstancesBasedOnRegKey(RegistryKey registryKey)
        {
            List<SqlInstanceInfo> infos = new List<SqlInstanceInfo>();
            
            if (registryKey == null)
                return infos;

            string[] subKeys = registryKey.GetSubKeyNames();
            if (subKeys.Length == 0)
                return infos;

            foreach (string subKey in subKeys)
            {
                if (subKey.StartsWith("MSSQL") == false)
                    continue;

                using (RegistryKey rk1 = registryKey.OpenSubKey(subKey, false))
                {
                    // GetValue("") reads the key's default, unnamed value.
                    string instanceName = (string)rk1.GetValue("");
                    if (string.IsNullOrEmpty(instanceName))
                        continue;

                    SqlInstanceInfo info = new SqlInstanceInfo(instanceName);
                    using (RegistryKey rk2 = registryKey.OpenSubKey(subKey + @"\Setup\", false))
                    {
                        // Version stays null when the Setup key has no Version value;
                        // InstanceDescription then shows the name alone.
                        info.Version = (string)rk2.GetValue("Version");
                    }
                    infos.Add(info);
                }
            }
            return infos;
        }

        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <param name="dataSource">Instance of SQL Server to use when making the connection.</param>
        /// <param name="databaseName">Name of the database to create.</param>
        public static void CreateDatabase(string dataSource, string databaseName)
        {
            if (string.IsNullOrEmpty(dataSource))
                throw new ArgumentNullException("dataSource", "Invalid dataSource while creating database.");
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentNullException("databaseName", "Invalid databaseName while creating database.");

            // The name is bracket-quoted, so spaces and brackets survive, e.g. my]db becomes
            // [my]]db].
            string sql = "CREATE DATABASE " + QuoteIdentifier(databaseName);
            ExecuteMasterNonQuery(dataSource, sql);
        }

        /// <summary>
        /// Deletes the database.
        /// </summary>
        /// <param name="dataSource">Instance of SQL Server to use when making the connection.</param>
        /// <param name="databaseName">Name of the database to delete.</param>
        public static void DeleteDatabase(string dataSource, string databaseName)
        {
            if (string.IsNullOrEmpty(dataSource))
                throw new ArgumentNullException("dataSource", "Invalid dataSource while creating database.");
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentNullException("databaseName", "Invalid databaseName while creating database.");

            // SQL Server refuses to drop a database that other connections are using; the
            // resulting SqlException propagates to the caller.
            string sql = "DROP DATABASE " + QuoteIdentifier(databaseName);
            ExecuteMasterNonQuery(dataSource, sql);
        }

        /// <summary>
        /// Doubles every ] and wraps the name in brackets, the T-SQL escaping rule for delimited
        /// identifiers.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        public static int ExecuteMasterNonQuery(string dataSource, string sql)
        {
            // Passes no database, so the connection has no Initial Catalog and opens in the
            // login's default database.
            return ExecuteNonQuery(dataSource, null, sql);
        }

        /// <summary>
        /// Returns the affected-row count from SqlCommand.ExecuteNonQuery, which is -1 for DDL such
        /// as CREATE DATABASE. Returns int.MinValue without connecting when sql is null or empty.
        /// </summary>
        public static int ExecuteNonQuery(string dataSource, string databaseName, string sql)
        {
            if (string.IsNullOrEmpty(dataSource))
                throw new ArgumentNullException("dataSource", "Invalid dataSource while executing non-query.");
            if (string.IsNullOrEmpty(sql))
                return int.MinValue;

            SqlConnectionStringBuilder strBuilder = new SqlConnectionStringBuilder();
            strBuilder.DataSource = dataSource;
            if (!string.IsNullOrEmpty(databaseName))
            {
                strBuilder.InitialCatalog = databaseName;
            }
            // Windows authentication with the installer process's own account, which needs the SQL
            // rights each statement requires.
            strBuilder.IntegratedSecurity = true;
            using (SqlConnection connection = new SqlConnection(strBuilder.ToString()))
            {
                // CommandTimeout keeps its default of 30 seconds.
                SqlCommand command = new SqlCommand(sql, connection);
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        public static string GetDatabaseNameForSite(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
                throw new ArgumentNullException("siteName", "Invalid siteName while getting database name for site.");

            string result = System.Text.RegularExpressions.Regex.Replace(siteName, @"[^\w\.]", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"\.(com|org|net|mil|edu|mobi|eu)$", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // An input such as "!!!" or ".com" leaves nothing, so WebsiteDB is used.
            if (result.Length == 0)
                return DefaultDBName;

            //turn the first character into upper case
            return result[0].ToString().ToUpper() + result.Substring(1) + "DB";
        }

        /// <summary>
        /// Makes the user the owner of the database.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="dataSource">Instance of SQL Server to use when making the connection.</param>
        /// <param name="databaseName">Name of the database for which to set the owner.</param>
        public static void MakeUserDBOwner(string machineName, string userName, string dataSource, string databaseName)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName", "Invalid userName while making an user db owner.");
            if (string.IsNullOrEmpty(dataSource))
                throw new ArgumentNullException("dataSource", "Invalid dataSource while making an user db owner.");
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentNullException("databaseName", "Invalid databaseName while making an user db owner.");

            // An empty machine name falls back to the local one, producing an account such as
            // WEB01\appuser.
            if (string.IsNullOrEmpty(machineName))
                machineName = Environment.MachineName;

            string userFullName = machineName + "\\" + userName;
            // The account is escaped two ways: doubled quotes inside string literals and doubled ]
            // inside bracketed identifiers. WEB01\o'neil becomes 'WEB01\o''neil' in the WHERE
            // clause and [WEB01\o'neil] in CREATE LOGIN.
            string userLiteral = userFullName.Replace("'", "''");
            string userIdentifier = userFullName.Replace("]", "]]");
            string databaseIdentifier = databaseName.Replace("]", "]]");
            
            // The first batch runs in the login's default database and creates the Windows login
            // only when syslogins has no row of that name, so a rerun does not fail on an existing
            // login. The new login's default database is the target database.
            string sql = string.Format(@"IF NOT EXISTS (SELECT loginname FROM master.dbo.syslogins WHERE name = '{0}')
            BEGIN
		        CREATE LOGIN [{1}] FROM WINDOWS WITH DEFAULT_DATABASE=[{2}]
            END", userLiteral, userIdentifier, databaseIdentifier);
            ExecuteMasterNonQuery(dataSource, sql);

            // The second batch runs inside the target database, which must therefore exist. It
            // creates the database user mapped to the login when missing and then adds that user
            // to db_owner.
            sql = string.Format(@"IF NOT EXISTS (SELECT * FROM sys.sysusers WHERE name = '{0}')
            BEGIN
		        CREATE USER [{1}] FOR LOGIN [{1}]
            END
            EXEC sp_addrolemember N'db_owner', [{1}]", userLiteral, userIdentifier);

            ExecuteNonQuery(dataSource, databaseName, sql);
        }

        /// <summary>
        /// Adds the user to admin group.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        public static bool AddUserToAdminGroup(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName", "Invalid user name while adding it to admin group.");

            const string AdminGroupName = "Administrators";
            if (IsUserInGroup(userName, AdminGroupName))
                return false;

            // The WinNT provider addresses the group by name with a ,group class suffix, and the
            // member as a user path on the local machine.
            DirectoryEntry ent = new DirectoryEntry("WinNT://" + Environment.MachineName + "/" + AdminGroupName + ",group");
            ent.Invoke("Add", new object[] { "WinNT://" + Environment.MachineName + "/" + userName + ",user" });
            ent.CommitChanges();
            return true;
        }

        /// <summary>
        /// Removes the user from admin group.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        public static bool RemoveUserFromAdminGroup(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName", "Invalid user name while adding it to admin group.");

            const string AdminGroupName = "Administrators";
            if (IsUserInGroup(userName, AdminGroupName) == false)
                return false;

            DirectoryEntry ent = new DirectoryEntry("WinNT://" + Environment.MachineName + "/" + AdminGroupName + ",group");
            ent.Invoke("Remove", new object[] { "WinNT://" + Environment.MachineName + "/" + userName + ",user" });
            ent.CommitChanges();
            return true;
        }

        /// <summary>
        /// Determines whether user is in specified group.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="groupName">Name of the group.</param>
        public static bool IsUserInGroup(string userName, string groupName)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(groupName))
                return false;

            DirectoryEntry comp = new DirectoryEntry("WinNT://" + Environment.MachineName + ",Computer");
            DirectoryEntry grp = comp.Children.Find("Administrators", "group");
            // The ADSI members method returns a COM collection enumerated as IEnumerable; each
            // item is wrapped in a DirectoryEntry to read its Name.
            System.Collections.IEnumerable members = (System.Collections.IEnumerable)grp.Invoke("members", null);

            foreach (object member in members)
            {
                DirectoryEntry user = new DirectoryEntry(member);
                if (user.Name == userName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses the name of the user.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="user">The user.</param>
        public static void ParseUserName(string userName, out string domain, out string user)
        {
            // Both outputs start empty, so callers get empty strings rather than null on empty
            // input.
            domain = string.Empty;
            user = string.Empty;

            if (string.IsNullOrEmpty(userName))
                return;

            // Backslashes become slashes and the text is split at the first slash. CORP\alice
            // gives domain CORP and user alice, alice alone gives an empty domain, and a\b\c gives
            // domain a and user b/c.
            userName = userName.Replace(@"\", @"/");

            if (!userName.Contains(@"/"))
            {
                user = userName;
                return;
            }

            domain = userName.Substring(0, userName.IndexOf(@"/"));
            user = userName.Substring(userName.IndexOf(@"/") + 1);
        }

        /// <summary>
        /// Creates an internet shortcut at specified folder (with given filename and URL).
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="fileName">Name of the shortcut file.</param>
        /// <param name="url">Internet URL to which the shortcut will point to.</param>
        public static string CreateInternetShortcut(string folderPath, string fileName, string url)
        {
            if (string.IsNullOrEmpty(folderPath))
                throw new ArgumentNullException("Invalid folderPath while creating internet shortcut.");
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException("Invalid url while creating internet shortcut.");
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "Invalid fileName while creating internet shorcut.");

            // Appends .url unless the name already ends with it in any letter case: Home becomes
            // Home.url, and HOME.URL is kept.
            if (fileName.ToLower().EndsWith(".url") == false)
                fileName = fileName + ".url";

            if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);

            string shortcutFile = Path.Combine(folderPath, fileName);
            // StreamWriter overwrites an existing file. The two lines form the INI-style content
            // Windows reads for .url shortcuts.
            using (StreamWriter writer = new StreamWriter(shortcutFile))
            {
                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine("URL={0}", url);
            }
            return shortcutFile;
        }

        /// <summary>
        /// Creates the lnk shortcut file with the given path.
        /// </summary>
        /// <param name="linkDirectoryPath">The link directory path.</param>
        /// <param name="linkFileName">Name of the link file.</param>
        /// <param name="targetPath">The target path.</param>
        public static string CreateShortcut(string linkDirectoryPath, string linkFileName, string targetPath, string arguments)
        {
            if (string.IsNullOrEmpty(linkDirectoryPath))
                throw new ArgumentNullException("linkDirectoryPath", "Invalid linkDirectoryPath while creating the shortcut.");
            if (string.IsNullOrEmpty(targetPath))
                throw new ArgumentNullException("targetPath", "Invalid targetPath while creating shortcut.");

            if (Directory.Exists(linkDirectoryPath) == false) Directory.CreateDirectory(linkDirectoryPath);

            // The link name comes from linkFileName, or from targetPath when that is empty, with
            // any extension replaced by .lnk; target C:\app\run.exe gives run.lnk.
            string outputFileName = string.IsNullOrEmpty(linkFileName) == false ? Path.GetFileNameWithoutExtension(linkFileName) : Path.GetFileNameWithoutExtension(targetPath);
            outputFileName = outputFileName + ".lnk";

            string outputFile = Path.Combine(linkDirectoryPath, outputFileName);

            // Creates the shortcut through the Windows Script Host COM shell; the .lnk file is
            // written only by Save.
            IWshRuntimeLibrary.WshShell wshShell = new IWshRuntimeLibrary.WshShellClass();
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(outputFile);
            shortcut.TargetPath = targetPath;
            shortcut.Arguments = arguments;
            shortcut.Save();

            return outputFile;
        }

        /// <summary>
        /// Sets an app setting in the web.config of a virtual path in the named site. The key must
        /// already exist in appSettings, because only its value is assigned.
        /// </summary>
        public static void AdjustRootSiteURL(string websiteURL, string websiteName, string targetVDir)
        {
            if (string.IsNullOrEmpty(websiteURL))
                throw new ArgumentNullException("websiteURL", "Invalid websiteURL while adjusting root site URL.");

            if (string.IsNullOrEmpty(websiteName))
                throw new ArgumentNullException("websiteName", "Invalid websiteName while adjusting root site URL.");

            // A null or empty targetVDir opens "/", the site root.
            System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("/" + targetVDir, websiteName); //config for website...

            config.AppSettings.Settings["MediaLibrarian.RootSite.URL"].Value = websiteURL;
            // Minimal mode writes only properties that differ from inherited values, and false
            // leaves unmodified sections unsaved.
            config.Save(System.Configuration.ConfigurationSaveMode.Minimal, false);
        }

        /// <summary>
        /// Makes an integrated-security connection string the site's only connection string, under
        /// ConnectionStringKey. WEB01\SQLEXPRESS with MysiteDB gives Data
        /// Source=WEB01\SQLEXPRESS;Initial Catalog=MysiteDB;Integrated Security=True.
        /// </summary>
        public static void AdjustConnectionString(string dataSource, string databaseName, string websiteName, string targetVDir)
        {
            if (string.IsNullOrEmpty(dataSource))
                throw new ArgumentNullException("dataSource", "Invalid dataSource while adjusting connection string.");
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentNullException("databaseName", "Invalid databaseName while adjusting connection string.");
            if (string.IsNullOrEmpty(websiteName))
                throw new ArgumentNullException("websiteName", "Invalid websiteName while adjusting connection string.");

            SqlConnectionStringBuilder strBuilder = new SqlConnectionStringBuilder();
            strBuilder.DataSource = dataSource;
            strBuilder.InitialCatalog = databaseName;
            strBuilder.IntegratedSecurity = true;
            
            System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("/" + targetVDir, websiteName); //config for website...
            ConnectionStringSettings conStrSettings = new ConnectionStringSettings();
            conStrSettings.Name = ConnectionStringKey;
            conStrSettings.ConnectionString = strBuilder.ToString() ;
            // Clearing first means a rerun replaces the entry instead of adding a second one with
            // the same key.
            config.ConnectionStrings.ConnectionStrings.Clear();
            config.ConnectionStrings.ConnectionStrings.Add(conStrSettings);
            config.Save(System.Configuration.ConfigurationSaveMode.Minimal, false);
        }

        /// <summary>
        /// Edits web.config directly as XML instead of through the configuration API. Returns
        /// silently when the file or an enabled compressor element is absent.
        /// </summary>
        public static void TurnOffGZipCompressionForTinyMCE(string targetDirectory)
        {
            if (string.IsNullOrEmpty(targetDirectory))
                throw new ArgumentException("Invalid target directory while turning off GZip compression for TinyMCE.");

            string webConfigPath = Path.Combine(targetDirectory, WebConfigFileName);
            if (!File.Exists(webConfigPath))
            {
                return;
            }

            System.Xml.XmlDocument webConfigXmlDoc = new System.Xml.XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities the file
            // refers to.
            webConfigXmlDoc.XmlResolver = null;
            webConfigXmlDoc.Load(webConfigPath);
            // Matches only a gzipCompressor element under configuration/TinyMCE whose enabled
            // attribute is exactly "yes"; any other value leaves the file untouched.
            System.Xml.XmlNode tinyMCEGZipCompressorNode = webConfigXmlDoc.SelectSingleNode("configuration/TinyMCE/gzipCompressor[@enabled=\"yes\"]");
            if (tinyMCEGZipCompressorNode == null)
            {
                return;
            }

            tinyMCEGZipCompressorNode.Attributes["enabled"].Value = "no";
            // Save rewrites the whole document; whitespace was not preserved on load, so
            // indentation may change along with the attribute.
            webConfigXmlDoc.Save(webConfigPath);
        }

        /// <summary>
        /// True when any process named sqlservr is running, whatever account owns it.
        /// </summary>
        public static bool AnySqlRunning()
        {
            Process[] sqlProcesses = GetSqlProcesses();
            return sqlProcesses != null && sqlProcesses.Length > 0;
        }

        /// <summary>
        /// Queries WMI for the owner of each sqlservr process and returns true at the first one
        /// owned by NT AUTHORITY\SYSTEM. Processes whose owner cannot be read are skipped and
        /// reported through exceptionCaught, so a false result with exceptionCaught set is
        /// uncertain.
        /// </summary>
        public static bool AnyLocalSystemSqlProcessPresent(out bool exceptionCaught)
        {
            exceptionCaught = false;
            Process[] sqlProcesses = GetSqlProcesses();
            if (sqlProcesses == null || sqlProcesses.Length == 0)
                return false;

            foreach (Process process in sqlProcesses)
            {
                try
                {
                    string domain,user;
                    GetProcessUser(process.Id, out domain, out user);
                    if (isUserLocalSystemAccount(domain, user))
                        return true;
                }
                catch
                {
                    exceptionCaught = true;
                }
            }
            return false;
        }

        private static bool isUserLocalSystemAccount(string domain, string userName)
        {
            if (string.IsNullOrEmpty(domain) || string.IsNullOrEmpty(userName))
                return false;

            return string.Compare(domain, LocalSystemAccountDomain, true) == 0 && string.Compare(userName, LocalSystemAccountName, true) == 0;
        }

        private static Process[] GetSqlProcesses()
        {
            return Process.GetProcessesByName(SqlServerProcessName);
        }

        /// <summary>
        /// Binds a WMI Win32_Process object by its Handle key, which holds the process ID, e.g.
        /// Win32_Process.Handle='1234'.
        /// </summary>
        private static void GetProcessUser(int handle, out string domain, out string userName)
        {
            domain = string.Empty;
            userName = string.Empty;

            const string queryString = "Win32_Process.Handle='{0}'";
            using (System.Management.ManagementObject mo = new System.Management.ManagementObject(string.Format(queryString, handle)))
            {
                mo.Get();
                string[] result = new string[2];
                // InvokeMethod copies GetOwner's out parameters back into the array, user first
                // and domain second, which is why they are read after the call.
                mo.InvokeMethod("GetOwner", (object[])result);
                if (result == null || result.Length == 0)
                    return;
                userName = result[0];
                domain = result[1];
            }
        }

        #region IIS7 stuff

        /// <summary>
        /// Configures the application pool in IIS7
        /// </summary>
        public static class IIS7
        {
            /// <summary>
            /// Sets the identity type, the integrated pipeline and the v4.0 runtime on an existing
            /// pool, starts the pool if it is stopped, then commits. An unknown pool name throws
            /// InvalidOperationException.
            /// </summary>
            public static void ConfigureApplicationPool(string appPoolName, ProcessModelIdentityType identityType)
            {
                if (string.IsNullOrEmpty(appPoolName))
                    throw new ArgumentNullException("Invalid appPoolName while changing application pool identity to system for IIS7.");

                using (ServerManager serverManager = new ServerManager())
                {
                    ApplicationPool applicationPool = serverManager.ApplicationPools[appPoolName];
                    if (applicationPool == null)
                        throw new InvalidOperationException(string.Format("Application pool: '{0}' does not exist while setting application pool identity.", appPoolName));

                    applicationPool.ProcessModel.IdentityType = identityType;
                    applicationPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                    applicationPool.ManagedRuntimeVersion = IIS_ManagedRuntimeVersion;

                    if (applicationPool.State == ObjectState.Stopped)
                    {
                        applicationPool.Start();
                    }
                    serverManager.CommitChanges();
                }
            }
        }

        #endregion

        #region .NET Framework
        /// <summary>
        /// Returns the directory of the running CLR. On a 64-bit OS, a path without Framework64 is
        /// rewritten so that a folder under Microsoft.NET\Framework maps to the same version folder
        /// under Framework64. aspnet_regiis and aspnet_isapi then come from the 64-bit framework
        /// even when the installer runs as a 32-bit process.
        /// </summary>
        public static string GetFrameworkDirectory()
        {
            string result = RuntimeEnvironment.GetRuntimeDirectory();
            if(CheckOS.Is64BitOperatingSystem() && !result.Contains("Framework64"))
            {
                result = result.Replace("Framework", "Framework64");
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Representation of a SQL instance installed locally.
    /// </summary>
    public sealed class SqlInstanceInfo
    {
        /// <summary>
        /// Name of the default instance; InstanceName also reports it when no name was given.
        /// </summary>
        public const string DefaultSqlInstanceName = "MSSQLSERVER";

        private string _instanceName;
        private string _version;

        public SqlInstanceInfo(string instanceName)
        {
            _instanceName = instanceName;
        }

        public SqlInstanceInfo(string instanceName, string version)
        {
            _instanceName = instanceName;
            _version = version;
        }

        /// <summary>
        /// A version is shown in parentheses after the name, e.g. "SQLEXPRESS (1.0)"; without a
        /// version, only the name is shown.
        /// </summary>
        public string InstanceDescription
        {
            get
            {
                return string.IsNullOrEmpty(this.Version) == false ? string.Format("{0} ({1})", this.InstanceName, this.Version) : this.InstanceName;
            }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string InstanceName
        {
            get 
            {
                // A null or empty name reads as MSSQLSERVER, so such an instance counts as the
                // default instance.
                if (!string.IsNullOrEmpty(_instanceName))
                    return _instanceName;

                return DefaultSqlInstanceName; 
            }
        }

        public bool IsDefaultInstance
        {
            get
            {
                return string.Compare(this.InstanceName, DefaultSqlInstanceName, true) == 0;
            }
        }

        /// <summary>
        /// Converts the instance name to datasource string, which is used 
        /// for the connection strings.
        /// </summary>
        /// <returns>Data source string for this instance.</returns>
        public string ToDataSourceString()
        {
            // The default instance is addressed by machine name alone and a named one as
            // machine\instance, e.g. WEB01\SQLEXPRESS. The local machine name is always used, so
            // the result addresses only local instances.
            return this.IsDefaultInstance ? Environment.MachineName : string.Format(@"{0}\{1}", Environment.MachineName, this.InstanceName);
        }
    }

    /// <summary>
    /// Server binding information for the site.
    /// </summary>
    public sealed class ServerBinding
    {
        public string IPAddress { get; set; }
        public int TCPPort { get; set; }
        public string HostHeader { get; set; }

        /// <summary>
        /// A binding with no host header is the one GetWebsiteAddress prefers.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return string.IsNullOrEmpty(this.HostHeader);
            }
        }

        /// <summary>
        /// Splits on every colon and needs exactly three pieces: ":80:" gives an empty IP, port 80
        /// and an empty host. Extra colons, as in IPv6 addresses, throw InvalidOperationException,
        /// and a non-numeric port makes int.Parse throw.
        /// </summary>
        public static ServerBinding Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                throw new ArgumentNullException("text", "Invalid text while parsing ServerBinding data.");

            string[] pieces = text.Split(":".ToCharArray());
            if (pieces == null || pieces.Length != 3)
                throw new InvalidOperationException("Could not parse the text for ServerBinding.");

            return new ServerBinding() { IPAddress = pieces[0], TCPPort = int.Parse(pieces[1]), HostHeader = pieces[2] };
        }

        /// <summary>
        /// Takes the first binding without a host header, otherwise the first binding in list
        /// order.
        /// </summary>
        public static string GetWebsiteAddress(List<ServerBinding> bindings)
        {
            if (bindings == null || bindings.Count == 0)
                throw new ArgumentNullException("bindings");

            ServerBinding defaultBinding = bindings.FirstOrDefault(b => b.IsDefault);
            if (defaultBinding != null)
                return GetFormattedAddress(defaultBinding);

            return GetFormattedAddress(bindings[0]);
        }

        private static string GetFormattedAddress(ServerBinding binding)
        {
            if (binding == null)
                return string.Empty;

            // An empty IP, meaning all unassigned addresses, is replaced by the machine name.
            string ipAddress = string.IsNullOrEmpty(binding.IPAddress) ? Environment.MachineName : binding.IPAddress;

            return string.Format("http://{0}{1}", string.IsNullOrEmpty(binding.HostHeader) ? ipAddress : binding.HostHeader, binding.TCPPort > 0 && binding.TCPPort != 80 ? ":" + binding.TCPPort : "");
        }
    }

    /// <summary>
    /// Foundation for the file-based logging.
    /// </summary>
    public sealed class FileLogger
    {
        public static readonly string NewLine = Environment.NewLine;
        /// <summary>
        /// A fixed file name, so every logger writes this same name inside its own folder.
        /// </summary>
        public readonly string LogFileName = "TelbeTixInstall.log";

        private string _logFolder;

        /// <summary>
        /// Creates the folder when missing, so the directory of LogFilePath exists after
        /// construction.
        /// </summary>
        public FileLogger(string logFolder)
        {
            if (string.IsNullOrEmpty(logFolder))
                throw new ArgumentNullException("Invalid logFolder while initializing FileLogger");

            if (Directory.Exists(logFolder) == false)
                Directory.CreateDirectory(logFolder);

            _logFolder = logFolder;
        }

        public string LogFolder
        {
            get
            {
                return _logFolder;
            }
        }

        public string LogFilePath
        {
            get
            {
                return Path.Combine(LogFolder, LogFileName);
            }
        }

        /// <summary>
        /// Writes the entry.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteEntry(string message)
        {
            // Each entry is a header line with the local time in general format, the message on
            // the following line, and a closing line break. AppendAllText creates the file on the
            // first write and appends afterwards.
            message = string.Format("--- {0:G} ---{1}{2}{1}", DateTime.Now, FileLogger.NewLine, message);
            File.AppendAllText(LogFilePath, message);
        }

        /// <summary>
        /// Writes the entry.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="myCol">My col.</param>
        public void WriteEntry(string message, System.Collections.Specialized.NameValueCollection myCol)
        {
            // Pairs follow the message as key:value lines. A line break precedes a pair only when
            // the builder already has text, so with an empty message the first pair starts the
            // body.
            StringBuilder sb = new StringBuilder();
            sb.Append(message);

            for (int i = 0; i < myCol.Count; i++)
            {
                sb.AppendFormat("{0}{1}:{2}", sb.Length > 0 ? FileLogger.NewLine : "", myCol.GetKey(i), myCol.Get(i));
            }
            WriteEntry(sb.ToString());
        }

        /// <summary>
        /// Writes the entry.
        /// </summary>
        /// <param name="myCol">My col.</param>
        public void WriteEntry(System.Collections.Specialized.NameValueCollection myCol)
        {
            // Same key:value layout without a leading message; an empty collection writes a header
            // with an empty body.
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < myCol.Count; i++)
            {
                sb.AppendFormat("{0}{1}:{2}", sb.Length > 0 ? FileLogger.NewLine : "", myCol.GetKey(i), myCol.Get(i));
            }
            WriteEntry(sb.ToString());
        }
    }
}
