// Stand-in for Microsoft.Synchronization.Data.SyncSchema (Sync Services for ADO.NET): the schema of the tables a server
// serves, as a DataSet (one DataTable per table with typed columns, MaxLength, AllowDBNull, AutoIncrement, PrimaryKey,
// foreign keys) whose columns carry the server's column facts in ExtendedProperties: "ProviderDataType" (type name),
// "MaxLength" (for binary columns), "NumericPrecision", "NumericScale", "DefaultValue" (SQL default expression), "RowGuid". ExtendedProperties travel
// with the DataSet's XML schema, so SyncSchema crosses the SOAP service as it is.
using System;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;

namespace Microsoft.Synchronization.Data
{
	public class SyncSchema
	{
		public SyncSchema()
		{
			SchemaDataSet = new DataSet();
		}

		public DataSet SchemaDataSet { get; set; }

		[XmlIgnore]
		public SyncSchemaTableCollection Tables
		{
			get { return new SyncSchemaTableCollection(this); }
		}
	}

	public class SyncSchemaTableCollection
	{
		readonly SyncSchema schema;

		internal SyncSchemaTableCollection(SyncSchema schema)
		{
			this.schema = schema;
		}

		public SyncSchemaTable this[string tableName]
		{
			get
			{
				DataTable table = schema.SchemaDataSet.Tables[tableName];
				return table == null ? null : new SyncSchemaTable(table);
			}
		}
	}

	public class SyncSchemaTable
	{
		readonly DataTable table;

		internal SyncSchemaTable(DataTable table)
		{
			this.table = table;
		}

		public SyncSchemaColumnCollection Columns
		{
			get { return new SyncSchemaColumnCollection(table); }
		}
	}

	public class SyncSchemaColumnCollection
	{
		readonly DataTable table;

		internal SyncSchemaColumnCollection(DataTable table)
		{
			this.table = table;
		}

		public SyncSchemaColumn this[string columnName]
		{
			get
			{
				DataColumn column = table.Columns[columnName];
				return column == null ? null : new SyncSchemaColumn(column);
			}
		}
	}

	public class SyncSchemaColumn
	{
		readonly DataColumn column;

		internal SyncSchemaColumn(DataColumn column)
		{
			this.column = column;
		}

		public string ColumnName
		{
			get { return column.ColumnName; }
		}

		public Type DataType
		{
			get { return column.DataType; }
		}

		public string ProviderDataType
		{
			get { return Property("ProviderDataType"); }
		}

		/// <summary>Maximum length of a text/binary column (DataColumn.MaxLength, else the "MaxLength" property); -1 when none.</summary>
		public int MaxLength
		{
			get { return column.MaxLength >= 0 ? column.MaxLength : IntProperty("MaxLength"); }
		}

		/// <summary>Precision of a numeric column; -1 when the server gave none.</summary>
		public int NumericPrecision
		{
			get { return IntProperty("NumericPrecision"); }
		}

		/// <summary>Scale of a numeric column; -1 when the server gave none.</summary>
		public int NumericScale
		{
			get { return IntProperty("NumericScale"); }
		}

		/// <summary>The column's SQL default expression, or null.</summary>
		public string DefaultValue
		{
			get { return Property("DefaultValue"); }
		}

		public bool AutoIncrement
		{
			get { return column.AutoIncrement; }
		}

		public long AutoIncrementSeed
		{
			get { return column.AutoIncrementSeed; }
		}

		public long AutoIncrementStep
		{
			get { return column.AutoIncrementStep; }
		}

		public bool Unique
		{
			get { return column.Unique; }
		}

		public bool RowGuid
		{
			get
			{
				string value = Property("RowGuid");
				return value != null && bool.Parse(value);
			}
		}

		public bool AllowNull
		{
			get { return column.AllowDBNull; }
		}

		string Property(string name)
		{
			object value = column.ExtendedProperties[name];
			return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		int IntProperty(string name)
		{
			string value = Property(name);
			return string.IsNullOrEmpty(value) ? -1 : int.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
