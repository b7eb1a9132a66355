// Stand-in for the EntitySpaces metadata types (EntitySpaces.Interfaces: IMetadata, esColumnMetadata,
// esColumnMetadataCollection, esTypeMap, esProviderSpecificMetadata; EntitySpaces.Core: esMetadata): the description
// of a table that the generated XMetadata classes fill in (columns, types, primary key, table name).
using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;

namespace EntitySpaces.Interfaces
{
	public interface IMetadata
	{
		esColumnMetadataCollection Columns { get; }
		Guid DataID { get; }
		bool MultiProviderMode { get; }
		esProviderSpecificMetadata GetProviderMetadata(string mapName);
	}

	public class esColumnMetadata
	{
		public esColumnMetadata(string name, int ordinal, Type type, esSystemType esType)
		{
			Name = name;
			PropertyName = name;
			Ordinal = ordinal;
			Type = type;
			this.esType = esType;
		}

		public string Name { get; private set; }
		public int Ordinal { get; private set; }
		public Type Type { get; private set; }
		public esSystemType esType { get; private set; }
		public string PropertyName { get; set; }
		public long CharacterMaxLength { get; set; }
		public int NumericPrecision { get; set; }
		public int NumericScale { get; set; }
		public bool IsNullable { get; set; }
		public bool IsInPrimaryKey { get; set; }
	}

	public class esColumnMetadataCollection : IEnumerable<esColumnMetadata>
	{
		private readonly List<esColumnMetadata> list = new List<esColumnMetadata>();

		public void Add(esColumnMetadata column)
		{
			list.Add(column);
		}

		public int Count { get { return list.Count; } }

		public esColumnMetadata this[int index] { get { return list[index]; } }

		public esColumnMetadata FindByPropertyName(string propertyName)
		{
			foreach (esColumnMetadata c in list)
				if (c.PropertyName == propertyName) return c;
			return null;
		}

		public esColumnMetadata FindByColumnName(string columnName)
		{
			foreach (esColumnMetadata c in list)
				if (string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase)) return c;
			return null;
		}

		public List<esColumnMetadata> PrimaryKeys
		{
			get { return list.FindAll(c => c.IsInPrimaryKey); }
		}

		public IEnumerator<esColumnMetadata> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	public class esTypeMap
	{
		public esTypeMap(string nativeType, string systemType)
		{
			NativeType = nativeType;
			SystemType = systemType;
		}

		public string NativeType { get; private set; }
		public string SystemType { get; private set; }
	}

	public class esProviderSpecificMetadata
	{
		private readonly Dictionary<string, esTypeMap> typeMaps = new Dictionary<string, esTypeMap>();

		public string Source { get; set; }
		public string Destination { get; set; }

		public void AddTypeMap(string columnName, esTypeMap typeMap)
		{
			typeMaps[columnName] = typeMap;
		}

		public esTypeMap GetTypeMap(string columnName)
		{
			esTypeMap map;
			return typeMaps.TryGetValue(columnName, out map) ? map : null;
		}
	}
}

namespace EntitySpaces.Core
{
	using EntitySpaces.Interfaces;

	public abstract class esMetadata
	{
		public delegate esProviderSpecificMetadata MapToMeta(string mapName);

		protected esColumnMetadataCollection _columns;
		protected Guid _dataID = Guid.NewGuid();
		protected Dictionary<string, esProviderSpecificMetadata> _providerMetadataMaps = new Dictionary<string, esProviderSpecificMetadata>();

		/// <summary>The table a metadata class describes.</summary>
		internal static string TableName(IMetadata meta)
		{
			esProviderSpecificMetadata map = meta.GetProviderMetadata("esDefault");
			return map.Destination ?? map.Source;
		}
	}
}
