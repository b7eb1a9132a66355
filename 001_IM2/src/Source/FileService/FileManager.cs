using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using log4net;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.FileService;
using Evvinia.WindowsCE.RadioManager;

namespace Evvinia.CEApp
{
    public class FileManager
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FileManager));

        /// <summary>
        /// Queues file for deferred uploading to the WebServices
        /// </summary>
        public class FileUploadRequest
        {
            /// <summary>
            /// The name of the file to upload
            /// </summary>
            public string FileName { get; set; }
            /// <summary>
            /// The file type name, Used to store the file on the webservice and to specify the upload folder on IM2
            /// </summary>
            public string FileType { get; set; }
        }
        private static bool enabled;
        private static List<FileUploadRequest> queuedFiles;
        private static Thread currentUploadThread;

        /// <summary>
        /// Initialise the file manager.
        /// </summary>
        public static void Initialise()
        {
            queuedFiles = new List<FileUploadRequest>();
            enabled = true;
        }

        /// <summary>
        /// Gets the path of the special folder.
        /// </summary>
        /// <param name="specialFolder"></param>
        /// <returns></returns>
        public static string GetIM2FolderPath(string specialFolder)
        {
            switch (specialFolder)
            {
                case "Logging": return AppFolders.LoggingFolder;
                case "Database": return Program.DatabaseStrategy.DatabaseFolder;
                case "Configuration": return AppFolders.ConfigurationFileFolder;
                default:
                    return specialFolder;
            }
        }

        /// <summary>
        /// Returns the files in the special folder, or an empty list if it cannot be read.
        /// </summary>
        /// <param name="specialFolder"></param>
        /// <returns></returns>
        public static FileInfo[] GetIM2FolderListing(string specialFolder)
        {
            DirectoryInfo DI;
            try
            {
                DI = new DirectoryInfo(FileManager.GetIM2FolderPath(specialFolder));
                return DI.GetFiles();
            }
            catch
            {
                return new FileInfo[] { };
            }
        }

        /// <summary>
        /// Queue a file to be sent to the webservice.
        /// </summary>
        /// <param name="fileToUpload">The file to upload; its FileType is one of Logging, Database, Configuration or a folder path</param>
        public static void QueueUpload(FileUploadRequest fileToUpload)
        {

            bool startfileThread = false;
            ThreadStart childref;

            lock (queuedFiles)
            {
                if (enabled)
                {
                    if (queuedFiles.Count == 0)
                        startfileThread = true;
                    queuedFiles.Add(fileToUpload);
                }
            }
            if (startfileThread)
            {
                childref = new ThreadStart(FileUploadThread);
                currentUploadThread = new Thread(childref);
                currentUploadThread.Start();
            }
        }

        /// <summary>
        /// Background thread to handle file uploads one by one
        /// </summary>
        private static void FileUploadThread()
        {
            FileManager.FileUploadRequest nextFile;
            while (true)
            {
                nextFile = null;
                lock (queuedFiles)
                {
                    if (enabled && queuedFiles.Count > 0)
                    {
                        nextFile = queuedFiles[0];
                        queuedFiles.RemoveAt(0);
                    }
                    else
                        break;
                }
                try
                {
                    DirectoryInfo DI = new DirectoryInfo(GetIM2FolderPath(nextFile.FileType));
                    FileInfo[] FI = DI.GetFiles(nextFile.FileName);
                    FileInfo thisFile = FI[0];
                    if (thisFile.Exists && thisFile.Length > 0)
                    {
                        FileMetaData nextMetaData = new FileMetaData
                        {
                            SerialNo = Hardware.Instance.Device.ESN,
                            FileName = nextFile.FileName,
                            FileType = nextFile.FileType,
                            FileLastWriteTime = thisFile.LastWriteTime
                        };
                        byte[] contents;
                        using (FileStream file = thisFile.OpenRead())
                        {
                            contents = new byte[file.Length];
                            file.Read(contents, 0, contents.Length);
                        }
                        FileService.FileService fileService = GetService(nextMetaData);
                        if (fileService != null)
                        {
                            fileService.UploadFile(contents);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("[{0}] Error [{1}]: {2}", "FileManager", "FileUploadThread", e.Message);
                    Log.Error(e.StackTrace);
                }
            }
        }

        private static FileService.FileService GetService(FileMetaData nextMetaData)
        {
            RadioManager.NetworkRoute nr = RadioManager.GetNetworkRoute();
            FileService.FileService fs = null;

            switch (nr)
            {
                case RadioManager.NetworkRoute.GPRS:
                    fs = new FileService.FileService(Program.BaseConfig.ActiveSettings.InternalFileURL, nextMetaData);
                    break;
                case RadioManager.NetworkRoute.WIFI:
                    fs = new FileService.FileService(Program.BaseConfig.ActiveSettings.ExternalFileURL, nextMetaData);
                    break;
                case RadioManager.NetworkRoute.None:
                    fs = null;
                    break;
            }

            return fs;

            
        }
    }
}
