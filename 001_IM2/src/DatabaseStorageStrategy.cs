/*
 * Works out where the SQL Server Compact database file lives and how to connect to it, creates the
 * file when it is missing, and deletes .sdf files on request. The file name comes from the project
 * code, profile and schema version in the configuration, so a different schema version gives a
 * different file; subclasses supply only the folder. Initialise must run before use: it creates
 * the file if absent and test-opens it, and on failure wipes the folder's .sdf files and creates
 * the database again. OnCreateDatabase fires only when a new file has just been created.
 */
using System;
using System.Text;
using Evvinia.CEApp.HHT;
using Evvinia.Utils;
using log4net;
using System.Data.SqlServerCe;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Data.Common;


namespace Evvinia.CEApp.Database
{
    public abstract class DatabaseStorageStrategy
    {
        protected static readonly ILog log =
            LogManager.GetLogger(typeof(DatabaseStorageStrategy));

        /// <summary>
        /// Supplied by each subclass; every path, delete and create operation below is rooted here.
        /// </summary>
        public abstract string DatabaseFolder { get; }

        public delegate void CreateDatabaseHandler(string connectionString);
        public event CreateDatabaseHandler OnCreateDatabase;

        /// <summary>
        /// For example, ProjectCode "ABC", Profile "Live" and SchemaVersion 3 give
        /// "IM2_ABC_Live_3".
        /// </summary>
        public string DatabaseName
        {
            get
            {
                BaseConfigurationData config = Program.BaseConfig;
                return string.Format("IM2_{0}_{1}_{2}", config.ProjectCode, config.Profile, config.ActiveSettings.SchemaVersion);
            }
        }

        public string DatabaseFile
        {
            get { return Path.ChangeExtension(DatabaseName, ".sdf"); }
        }

        public string DatabasePath
        {
            get { return Path.Combine(DatabaseFolder, DatabaseFile); }
        }

        private string connectionString;
        /// <summary>
        /// Built on first read and cached, so later changes to the folder, the configuration or the
        /// encryption flag have no effect on it. The lock timeout of 90000 is in milliseconds.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (connectionString == null)
                {
                    string connString = string.Format("SSCE:Default Lock Timeout=90000;Data Source={0};Max Buffer Size=256", DatabasePath);
                    if (Program.BaseConfig.DatabaseEncryption)
                    {
                        connString += string.Format(";Password={0}", DatabasePassword);
                    }
                    this.connectionString = connString;
                }
                return connectionString;
            }
        }

        /// <summary>
        /// SHA-1 gives 20 bytes, which Base64-encode to 28 characters ending in one '='. The regex
        /// strips '=', '+' and '/', so the password is at most 27 letters and digits, and it is the
        /// same on every run on one device.
        /// </summary>
        private string DatabasePassword
        {
            get
            {
                SHA1Managed sha1Managed = new SHA1Managed();
                byte[] hash = sha1Managed.ComputeHash(Encoding.UTF8.GetBytes(Hardware.Instance.Device.ESN));
                return Regex.Replace(Convert.ToBase64String(hash), "[^0-9a-zA-Z]+", "");
            }
        }

        /// <summary>
        /// Scans only the top level of the folder, which must exist for Directory.GetFiles to
        /// succeed. Exclusions are matched against bare file names with exact, case-sensitive
        /// string equality. A file that cannot be deleted is logged and skipped, and the loop
        /// carries on.
        /// </summary>
        public static void DeleteDatabases(string folder, params string[] excludeThese)
        {
            string[] files = Directory.GetFiles(folder, "*.sdf");
            foreach (string file in files)
            {
                string filename = Path.GetFileName(file);
                if (Array.IndexOf(excludeThese, filename) == -1)
                {
                    try
                    {
                        System.IO.File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        log.Info("DeleteDatabases failed, error: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the current schema's file and deletes every other .sdf in the folder.
        /// </summary>
        public void PurgeDatabases()
        {
            DeleteDatabases(DatabaseFolder, DatabaseFile);
        }

        /// <summary>
        /// Deletes every .sdf in the folder, including the current database.
        /// </summary>
        public void FactoryReset()
        {
            DeleteDatabases(DatabaseFolder);
        }

        public virtual void Initialise()
        {
            CreateDatabase();

            // test connectivity
            SqlCeConnection conn = new SqlCeConnection(this.ConnectionString);
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                // The Close in the finally block runs whether or not Open succeeded. After a
                // failure, all .sdf files in the folder are removed and a fresh database is
                // created from scratch.
                log.Info(String.Format("Database initial connection failed '{0}'", e.Message));
                DeleteDatabases(DatabaseFolder);
                CreateDatabase();
            }
            finally
            {
                conn.Close();
            }
        }

        private void CreateDatabase()
        {
            if (!System.IO.File.Exists(DatabasePath))
            {
                // The folder has to exist before SqlCeEngine can create the file inside it.
                if (!Directory.Exists(DatabaseFolder))
                    Directory.CreateDirectory(DatabaseFolder);

                using (SqlCeEngine engine =
                    new SqlCeEngine(ConnectionString))
                {
                    engine.CreateDatabase();
                }

                // Raised after the empty file exists, with the same cached connection string used
                // to create it.
                OnCreateDatabase(ConnectionString);

                log.Info(String.Format("Created Database '{0}'", DatabasePath));
            }
        }

        /// <summary>
        /// No-op by default; subclasses may override it.
        /// </summary>
        public virtual void CheckPoint()
        {

        }

        virtual public InactivityFunction InactivityFunction
        {
            get { return null; }
        }
    }


    public class FlashStrategy : DatabaseStorageStrategy
    {
        public override string DatabaseFolder
        {
            get
            {
                // Subfolder "Database" under the application path.
                return Path.Combine(Evvinia.Utils.File.AppPath, "Database");
            }
        }
    }


    public class CustomStrategy : DatabaseStorageStrategy
    {
        public override string DatabaseFolder
        {
            get
            {
                // Folder taken from the "DatabaseStoragePath" configuration entry.
                return Program.BaseConfig.Lookup("DatabaseStoragePath");
            }
        }
    }
}
