using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Mono.Data.Sqlite;
using Wilson.ORMapper;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Holds the application's ObjectSpace over the database named by the connection string
    /// "MediaLibrarianCore.DataManager". A database file that doesn't exist yet is created from
    /// the schema in ~/App_Data/Schema.sql on first use.
    /// </summary>
    public static class DataManager
    {
        #region constants

        public const string ConnectionStringName = "MediaLibrarianCore.DataManager";
        public const string SchemaFileName = "Schema.sql";

        #endregion

        private static readonly object _syncLock = new object();
        private static ObjectSpace _objectSpace;

        /// <summary>
        /// Gets the ObjectSpace every manager persists through.
        /// </summary>
        public static ObjectSpace ObjectSpace
        {
            get
            {
                if (_objectSpace == null)
                {
                    lock (_syncLock)
                    {
                        if (_objectSpace == null)
                        {
                            string connectionString = ResolveConnectionString();
                            EnsureDatabase(connectionString);
                            _objectSpace = new ObjectSpace(connectionString);
                        }
                    }
                }
                return _objectSpace;
            }
        }

        /// <summary>
        /// The configured connection string, with |DataDirectory| replaced by the App_Data folder.
        /// </summary>
        public static string ResolveConnectionString()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            if (settings == null || String.IsNullOrEmpty(settings.ConnectionString))
                throw new ConfigurationErrorsException(String.Format("Connection string '{0}' is missing.", ConnectionStringName));
            return settings.ConnectionString.Replace("|DataDirectory|", DataDirectory + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The App_Data folder of the web application.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (String.IsNullOrEmpty(dir) && HostingEnvironment.IsHosted)
                    dir = HostingEnvironment.MapPath("~/App_Data");
                return (dir ?? AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Creates the database file from the schema when it doesn't exist yet.
        /// </summary>
        private static void EnsureDatabase(string connectionString)
        {
            var builder = new SqliteConnectionStringBuilder(connectionString);
            if (File.Exists(builder.DataSource))
                return;

            string schema = File.ReadAllText(Path.Combine(DataDirectory, SchemaFileName));
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }
    }
}
