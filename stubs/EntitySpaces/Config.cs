// Stand-in for the EntitySpaces configuration types (EntitySpaces.Interfaces: esSqlAccessType, esConfigSettings,
// esConnectionElement, esProviderFactory, esParameters, esConcurrencyException; EntitySpaces.LoaderMT and
// EntitySpaces.Loader: esDataProviderFactory): how the program names its database connection and data provider.
using System;
using System.Collections.Generic;

namespace EntitySpaces.Interfaces
{
	public enum esSqlAccessType
	{
		DynamicSQL,
		StoredProcedure,
		DynamicSql = DynamicSQL
	}

	/// <summary>One named connection: the provider and its connection string.</summary>
	public class esConnectionElement
	{
		public esConnectionElement()
		{
			SqlAccessType = esSqlAccessType.DynamicSQL;
		}

		public string Name { get; set; }
		public string ConnectionString { get; set; }
		public string Provider { get; set; }
		public string ProviderClass { get; set; }
		public esSqlAccessType SqlAccessType { get; set; }
		public string ProviderMetadataKey { get; set; }
		public string DatabaseVersion { get; set; }
	}

	public class esConnectionInfo
	{
		private readonly List<esConnectionElement> connections = new List<esConnectionElement>();

		public List<esConnectionElement> Connections { get { return connections; } }

		/// <summary>The name of the connection used when an entity names none.</summary>
		public string Default { get; set; }

		internal esConnectionElement Find(string name)
		{
			lock (connections)
			{
				esConnectionElement found = null;
				foreach (esConnectionElement c in connections)
					if (c.Name == name) found = c;	// the last one added under a name wins
				return found;
			}
		}
	}

	public static class esConfigSettings
	{
		private static readonly esConnectionInfo connectionInfo = new esConnectionInfo();

		public static esConnectionInfo ConnectionInfo { get { return connectionInfo; } }

		/// <summary>The element of the default connection; throws when the program has configured none.</summary>
		internal static esConnectionElement DefaultConnection
		{
			get
			{
				esConnectionElement element = connectionInfo.Find(connectionInfo.Default);
				if (element == null)
					throw new InvalidOperationException("EntitySpaces: no connection named '" + connectionInfo.Default + "' is configured");
				return element;
			}
		}
	}

	/// <summary>The connection an entity, collection or query uses (by name; null means the default one).</summary>
	public class esConnection
	{
		private esSqlAccessType? sqlAccessType;

		public string Name { get; set; }

		public esSqlAccessType SqlAccessType
		{
			get
			{
				if (sqlAccessType.HasValue) return sqlAccessType.Value;
				esConnectionElement element = esConfigSettings.ConnectionInfo.Find(Name ?? esConfigSettings.ConnectionInfo.Default);
				return element != null ? element.SqlAccessType : esSqlAccessType.DynamicSQL;
			}
			set { sqlAccessType = value; }
		}

		internal string ConnectionString
		{
			get
			{
				if (Name == null) return esConfigSettings.DefaultConnection.ConnectionString;
				esConnectionElement element = esConfigSettings.ConnectionInfo.Find(Name);
				if (element == null) throw new InvalidOperationException("EntitySpaces: no connection named '" + Name + "' is configured");
				return element.ConnectionString;
			}
		}
	}

	/// <summary>Creates the data provider (the loader) that runs queries and saves.</summary>
	public interface IDataProviderFactory
	{
	}

	public static class esProviderFactory
	{
		public static IDataProviderFactory Factory { get; set; }
	}

	public class esParameters : IEnumerable<KeyValuePair<string, object>>
	{
		private readonly List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();

		public void Add(string name, object value)
		{
			list.Add(new KeyValuePair<string, object>(name, value));
		}

		public int Count { get { return list.Count; } }

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	[Serializable]
	public class esConcurrencyException : Exception
	{
		public esConcurrencyException(string message) : base(message)
		{
		}
	}
}

namespace EntitySpaces.LoaderMT
{
	/// <summary>The thread-safe loader: every thread gets its own provider connection.</summary>
	public class esDataProviderFactory : EntitySpaces.Interfaces.IDataProviderFactory
	{
	}
}

namespace EntitySpaces.Loader
{
	/// <summary>The single-threaded loader.</summary>
	public class esDataProviderFactory : EntitySpaces.Interfaces.IDataProviderFactory
	{
	}
}
