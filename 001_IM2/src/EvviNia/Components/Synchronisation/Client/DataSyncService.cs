/*
 * Acts as the SOAP client for the remote data sync service, built on SoapHttpClientProtocol and
 * pointed at the base URL given to the constructor. Calls that carry a sync group go through
 * InvokeWithGroup, which adds the method, group, device serial number and primary user to the URL
 * for that call only. Changed rows travel as DataSets packed into byte arrays with
 * CompactFormatterPlus. ApplyChanges converts date columns to UTC and packs the data before
 * sending, and GetChanges unpacks what GetChanges2 returns. Each group call updates usage metrics
 * with the payload size, the wrapper methods record a sync event with table and row counts, and
 * nested helpers count rows, set date handling and decompress gzip responses.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml.Serialization;
using Microsoft.Synchronization.Services;
using Microsoft.Synchronization.Data;
using System.Data;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using System.Runtime.CompilerServices;
using System.Data.Common;
using log4net;
using CompactFormatter;
using System.Data.SqlServerCe;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Synchronisation;

namespace Evvinia.Synchronization.Client
{
    [DesignerCategory("code"), WebServiceBinding(Name="BasicHttpBinding_IDataSyncContract", Namespace="http://evvinia.co.uk/")]
    internal class DataSyncService : SoapHttpClientProtocol
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(DataSyncService));

        public DataSyncService(string url) 
        {
            this.Url = url;
        }

        /// <summary>
        /// Locks this instance while the URL carries the query string, so calls do not overlap, and
        /// restores the plain URL in finally even when Invoke throws. With no device serial number
        /// and no primary user, a GetChanges2 call for group Users goes to the base URL followed by
        /// ?Method=GetChanges2;Group=Users;SN=;Usr=.
        /// </summary>
        private object[] InvokeWithGroup(string methodName, string groupName, params object[] parameters)
        {
            string url = base.Url;
            try
            {
                object[] objArray;
                lock (this)
                {
                    User primaryUser = UserAPI.PrimaryUser;
                    base.Url = string.Format("{0}?Method={1};Group={2};SN={3};Usr={4}", new object[] { url, Uri.EscapeUriString(methodName), Uri.EscapeUriString(groupName), Uri.EscapeUriString(Hardware.Instance.Device.ESN ?? string.Empty), Uri.EscapeUriString((primaryUser == null ? string.Empty : primaryUser.UserID)) });
                    objArray = base.Invoke(methodName, parameters);
                }
                return objArray;
            }
            finally
            {
                base.Url = url;
            }
        }

        public SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession)
        {
            Log.DebugFormat("ApplyChanges Start {0}", groupMetadata.GroupName);
            // Runs before serialisation so the packed DateTime columns are marked as UTC.
            SyncDataSetExtensions.ForceDataSetToUTC(dataSet);
            byte[] dataSetSurrogate;
            using (MemoryStream stream = new MemoryStream())
            {
                CompactFormatterPlus plus = new CompactFormatterPlus();
                plus.Serialize(stream, dataSet);
                dataSetSurrogate = stream.ToArray();
            }
            
            // The event is recorded only after the server call returns; if the call throws, no
            // event is recorded.
            SyncContext ret = ApplyChanges2(groupMetadata, dataSetSurrogate, syncSession);

            // Log events
            EventRecording.Sync(IM2.MAIN.Events.Sync.ApplyingChanges, groupMetadata, dataSet.Tables.Count, SyncDataSetExtensions.RowCount(dataSet.Tables, true));

            Log.DebugFormat("ApplyChanges End {0}", groupMetadata.GroupName);
            return ret;
        }

        [SoapDocumentMethod("http://evvinia.co.uk/IDataSyncContract/ApplyChanges2", RequestNamespace="http://evvinia.co.uk/", ResponseNamespace="http://evvinia.co.uk/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public SyncContext ApplyChanges2(SyncGroupMetadata groupMetadata, [XmlElement(DataType="base64Binary")] byte[] dataSetSurrogate, SyncSession syncSession)
        {
            Log.DebugFormat("ApplyChanges2 Start {0}", groupMetadata.GroupName);
            // Parameters are passed in the order the SOAP contract declares, and the first element
            // of the result array is the method's return value.
            object[] inv = this.InvokeWithGroup("ApplyChanges2", groupMetadata.GroupName, new object[] { groupMetadata, dataSetSurrogate, syncSession });
            // Passes false here and true in GetChanges2, together with the packed size in bytes.
            UsageMetricsHandler.IncrementCount(groupMetadata, false, dataSetSurrogate.Length);
            Log.DebugFormat("ApplyChanges End {0}", groupMetadata.GroupName);
            return (SyncContext)inv[0];
        }

        [SoapDocumentMethod("http://evvinia.co.uk/IDataSyncContract/GetChanges2", RequestNamespace = "http://evvinia.co.uk/", ResponseNamespace = "http://evvinia.co.uk/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession)
        {
            Log.DebugFormat("GetChanges Start {0}", groupMetadata.GroupName);
            byte[] dataSetSurrogateByteArray;
            // Calls GetChanges2 on this instance directly rather than through SOAP, so the
            // attribute above does not change how this method reaches the server.
            SyncContext ret = this.GetChanges2(groupMetadata, syncSession, out dataSetSurrogateByteArray);
            using (MemoryStream stream = new MemoryStream(dataSetSurrogateByteArray))
            {
                CompactFormatterPlus plus = new CompactFormatterPlus();
                object obj2 = plus.Deserialize(stream);
                // The as cast leaves dataSet null when the unpacked object is of another type.
                DataSet dataSet = obj2 as DataSet;
                ret.DataSet = dataSet;
            }

            // Log events
            EventRecording.Sync(IM2.MAIN.Events.Sync.GotChanges, groupMetadata, ret.DataSet.Tables.Count, SyncDataSetExtensions.RowCount(ret.DataSet.Tables));
            
            Log.DebugFormat("GetChanges End {0}", groupMetadata.GroupName);
            return ret;
        }

        [SoapDocumentMethod("http://evvinia.co.uk/IDataSyncContract/GetChanges2", RequestNamespace="http://evvinia.co.uk/", ResponseNamespace="http://evvinia.co.uk/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public SyncContext GetChanges2(SyncGroupMetadata groupMetadata, SyncSession syncSession, [XmlElement(DataType="base64Binary")] out byte[] dataSetSurrogateByteArray)
        {
            Log.DebugFormat("GetChanges2 Start {0}", groupMetadata.GroupName);
            object[] inv = this.InvokeWithGroup("GetChanges2", groupMetadata.GroupName, new object[] { groupMetadata, syncSession });
            // Invoke returns the return value first and any out parameters after it, so the packed
            // DataSet bytes are at index 1.
            dataSetSurrogateByteArray = (byte[])inv[1];
            UsageMetricsHandler.IncrementCount(groupMetadata, true, dataSetSurrogateByteArray.Length);
            Log.DebugFormat("GetChanges2 End {0}", groupMetadata.GroupName);
            return (SyncContext)inv[0];
        }

        [SoapDocumentMethod("http://evvinia.co.uk/IDataSyncContract/GetSchema", RequestNamespace="http://evvinia.co.uk/", ResponseNamespace="http://evvinia.co.uk/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public Microsoft.Synchronization.Data.SyncSchema GetSchema(string[] tableNames, SyncSession syncSession)
        {
            Log.DebugFormat("GetSchema Start {0},...", tableNames[0]);
            // Goes through the base Invoke, so the URL gets no method or group query string. The
            // first table name is logged, so tableNames must hold at least one entry.
            object[] inv = this.Invoke("GetSchema", new object[] { tableNames, syncSession });
            Log.DebugFormat("GetSchema End {0},...", tableNames[0]);
            return (Microsoft.Synchronization.Data.SyncSchema)inv[0];
        }

        [SoapDocumentMethod("http://evvinia.co.uk/IDataSyncContract/GetServerInfo", RequestNamespace="http://evvinia.co.uk/", ResponseNamespace="http://evvinia.co.uk/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public SyncServerInfo GetServerInfo(SyncSession syncSession)
        {
            Log.Debug("GetServerInfo Start");
            // Also uses the plain URL, without group details.
            object[] inv = this.Invoke("GetServerInfo", new object[] { syncSession });
            Log.Debug("GetServerInfo End");
            return (SyncServerInfo)inv[0];
        }

        internal static class SyncDataSetExtensions
        {
            /// <summary>
            /// Writes the private _dateTimeMode field of each DateTime column directly instead of
            /// using the DateTimeMode property, so it depends on that field name existing in the
            /// framework's DataColumn. Columns of other types are left alone.
            /// </summary>
            public static void ForceDataSetToUTC(DataSet dataset)
            {
                Type type = typeof(DataColumn);
                FieldInfo info = type.GetField("_dateTimeMode", BindingFlags.NonPublic | BindingFlags.SetField | BindingFlags.Instance);
                foreach (DataTable table in dataset.Tables)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.DataType == typeof(DateTime))
                        {
                            info.SetValue(column, DataSetDateTime.Utc);
                        }
                    }
                }
            }

            public static int RowCount(DataTableCollection tableColl)
            {
                return RowCount(tableColl, false);
            }

            /// <summary>
            /// With ignoreDeleted set, only added and modified rows are counted. Otherwise every
            /// row in Rows is counted, including deleted rows until changes are accepted. A table
            /// with 3 added, 1 modified and 2 deleted rows gives 4 with ignoreDeleted set and 6
            /// without it.
            /// </summary>
            public static int RowCount(DataTableCollection tableColl, bool ignoreDeleted)
            {
                int count = 0;
                foreach (DataTable table in tableColl)
                {
                    if (ignoreDeleted)
                    {
                        DataTable changes = table.GetChanges(DataRowState.Added | DataRowState.Modified); // Don't count deleted rows - they are the ones we are going to be deleting
                        // GetChanges returns null when the table has no added or modified rows.
                        if (changes != null) count += changes.Rows.Count;
                    }
                    else
                    {
                        count += table.Rows.Count;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Wraps an HttpWebResponse and returns its body decompressed when the server sent it
        /// gzip-encoded; the other members pass straight through.
        /// </summary>
        internal class HttpWebResponseDecompressed : WebResponse
        {
            private HttpWebResponse response;

            public HttpWebResponseDecompressed(WebRequest request)
            {
                // Calls GetResponse at construction, so the request is sent, and any HTTP error is
                // thrown, here.
                this.response = (HttpWebResponse)request.GetResponse();
            }

            /// <summary>
            /// Copies the decompressed stream into memory in 2048-byte chunks and rewinds the copy,
            /// so callers get a seekable stream holding the whole body.
            /// </summary>
            private Stream Decompress(Stream compressed)
            {
                DataSyncService.Log.Debug("Decompress start");
                MemoryStream stream = new MemoryStream();
                int count = 0x800;
                byte[] buffer = new byte[count];
                long compressedLength = -1L;
                while ((count = compressed.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (compressedLength == -1L) compressedLength = compressed.Length;
                    stream.Write(buffer, 0, count);
                }
                stream.Seek(0L, SeekOrigin.Begin);

                DataSyncService.Log.Debug("Decompress end");
                return stream;
            }

            public override void Close()
            {
                this.response.Close();
            }

            public override Stream GetResponseStream()
            {
                string contentEncoding;
                // Matches only the exact lowercase value gzip; any other encoding, or none,
                // returns the raw stream unchanged.
                if (((contentEncoding = this.response.ContentEncoding) != null) && (contentEncoding == "gzip"))
                {
                    using (GZipInputStream stream = new GZipInputStream(this.response.GetResponseStream()))
                    {
                        // The gzip stream can be disposed on return because Decompress has already
                        // copied all of it into memory.
                        return this.Decompress(stream);
                    }
                }
                return this.response.GetResponseStream();
            }

            public override long ContentLength
            {
                get
                {
                    return this.response.ContentLength;
                }
            }

            public override string ContentType
            {
                get
                {
                    return this.response.ContentType;
                }
            }

            public override WebHeaderCollection Headers
            {
                get
                {
                    return this.response.Headers;
                }
            }

            public override Uri ResponseUri
            {
                get
                {
                    return this.response.ResponseUri;
                }
            }
        }
    }
}
