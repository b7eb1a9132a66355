// Stand-in for the provider types of Microsoft.Synchronization.Data (Sync Services for ADO.NET): the ClientSyncProvider base
// that the client store provider implements, the ServerSyncProvider contract, and ServerSyncProviderProxy, which
// forwards that contract to a service object (the SOAP client of the sync service) by calling its methods
// ApplyChanges(SyncGroupMetadata, DataSet, SyncSession), GetChanges(SyncGroupMetadata, SyncSession),
// GetSchema(string[] or Collection<string>, SyncSession) and GetServerInfo(SyncSession).
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Synchronization;

namespace Microsoft.Synchronization.Data
{
	public abstract class ClientSyncProvider : SyncProvider, IDisposable
	{
		public abstract Guid ClientId { get; set; }

		public abstract event EventHandler<CreatingSchemaEventArgs> CreatingSchema;
		public abstract event EventHandler<SchemaCreatedEventArgs> SchemaCreated;
		public abstract event EventHandler<ApplyingChangesEventArgs> ApplyingChanges;
		public abstract event EventHandler<ChangesAppliedEventArgs> ChangesApplied;
		public abstract event EventHandler<SelectingChangesEventArgs> SelectingChanges;
		public abstract event EventHandler<ChangesSelectedEventArgs> ChangesSelected;
		public abstract event EventHandler<SyncProgressEventArgs> SyncProgress;

		public abstract SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession);
		public abstract SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession);
		public abstract void CreateSchema(SyncTable syncTable, SyncSchema syncSchema);
		public abstract void BeginTransaction(SyncSession syncSession);
		public abstract void EndTransaction(bool commit, SyncSession syncSession);
		public abstract SyncAnchor GetTableSentAnchor(string tableName);
		public abstract SyncAnchor GetTableReceivedAnchor(string tableName);
		public abstract void SetTableSentAnchor(string tableName, SyncAnchor anchor);
		public abstract void SetTableReceivedAnchor(string tableName, SyncAnchor anchor);
		public abstract void Dispose();
	}

	public abstract class ServerSyncProvider : SyncProvider
	{
		public abstract SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession);
		public abstract SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession);
		public abstract SyncSchema GetSchema(string[] tableNames, SyncSession syncSession);
		public abstract SyncServerInfo GetServerInfo(SyncSession syncSession);
	}

	public class ServerSyncProviderProxy : ServerSyncProvider
	{
		readonly object serviceProxy;

		public ServerSyncProviderProxy(object serviceProxy)
		{
			if (serviceProxy == null)
				throw new ArgumentNullException("serviceProxy");
			this.serviceProxy = serviceProxy;
		}

		public object ServiceProxy
		{
			get { return serviceProxy; }
		}

		public override SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession)
		{
			return (SyncContext)Call("ApplyChanges", typeof(SyncGroupMetadata), groupMetadata, typeof(DataSet), dataSet, typeof(SyncSession), syncSession);
		}

		public override SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession)
		{
			return (SyncContext)Call("GetChanges", typeof(SyncGroupMetadata), groupMetadata, typeof(SyncSession), syncSession);
		}

		public override SyncSchema GetSchema(string[] tableNames, SyncSession syncSession)
		{
			MethodInfo method = Find("GetSchema", typeof(string[]), typeof(SyncSession));
			if (method != null)
				return (SyncSchema)Invoke(method, tableNames, syncSession);
			return (SyncSchema)Call("GetSchema", typeof(Collection<string>), new Collection<string>(tableNames.ToList()), typeof(SyncSession), syncSession);
		}

		public override SyncServerInfo GetServerInfo(SyncSession syncSession)
		{
			return (SyncServerInfo)Call("GetServerInfo", typeof(SyncSession), syncSession);
		}

		MethodInfo Find(string name, params Type[] parameterTypes)
		{
			return serviceProxy.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, parameterTypes, null);
		}

		/// <summary>Calls the service method <paramref name="name"/>; typesAndValues alternates parameter type and value.</summary>
		object Call(string name, params object[] typesAndValues)
		{
			Type[] types = new Type[typesAndValues.Length / 2];
			object[] values = new object[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				types[i] = (Type)typesAndValues[2 * i];
				values[i] = typesAndValues[2 * i + 1];
			}
			MethodInfo method = Find(name, types);
			if (method == null)
				throw new MissingMethodException(serviceProxy.GetType().FullName, name);
			return Invoke(method, values);
		}

		object Invoke(MethodInfo method, params object[] values)
		{
			try
			{
				return method.Invoke(serviceProxy, values);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
