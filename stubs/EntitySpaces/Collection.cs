// Stand-in for the EntitySpaces collection (EntitySpaces.Core: IEntityCollection, esEntityCollection,
// esEntityCollectionView<T>): the rows of a query in one DataTable, each wrapped in an entity of the generated class;
// filtered through the table's DataView, saved row by row inside one transaction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace EntitySpaces.Core
{
	public interface IEntityCollection
	{
		esConnection Connection { get; set; }
	}

	[Serializable]
	public abstract class esEntityCollection : IEntityCollection, IEnumerable, IDisposable
	{
		[NonSerialized]
		private DataTable table;
		private readonly List<esEntity> entities = new List<esEntity>();
		private esConnection connection;
		private string filter;

		protected esEntityCollection()
		{
		}

		#region Overridden by the generated classes

		protected virtual string GetCollectionName()
		{
			return GetType().Name;
		}

		public virtual Type GetEntityType()
		{
			return typeof(esEntity);
		}

		protected virtual void HookupQuery(esDynamicQuery query)
		{
		}

		protected virtual esEntity CreateEntity()
		{
			throw new NotSupportedException("EntitySpaces: " + GetType().Name + " cannot create entities");
		}

		protected virtual esEntity CreateEntityForCollection(DataRow row)
		{
			throw new NotSupportedException("EntitySpaces: " + GetType().Name + " cannot create entities");
		}

		protected virtual esDynamicQuery GetDynamicQuery()
		{
			return null;
		}

		protected virtual IMetadata Meta
		{
			get { return null; }
		}

		#endregion

		public esConnection Connection
		{
			get { return connection ?? (connection = new esConnection()); }
			set { connection = value; }
		}

		esConnection IEntityCollection.Connection
		{
			get { return Connection; }
			set { Connection = value; }
		}

		private DataTable Table
		{
			get
			{
				if (table == null)
				{
					IMetadata meta = Meta;
					if (meta == null) throw new InvalidOperationException("EntitySpaces: " + GetType().Name + " has no metadata");
					table = esEntity.CreateTable(meta);
				}
				return table;
			}
		}

		private static bool Live(esEntity e)
		{
			return e.Row != null && e.Row.RowState != DataRowState.Deleted && e.Row.RowState != DataRowState.Detached;
		}

		/// <summary>The entities seen by enumeration, Count and the indexer: not deleted, and passing the Filter.</summary>
		private List<esEntity> Visible
		{
			get
			{
				if (string.IsNullOrEmpty(filter) || table == null)
					return entities.FindAll(Live);
				Dictionary<DataRow, esEntity> byRow = new Dictionary<DataRow, esEntity>();
				foreach (esEntity e in entities)
					if (Live(e)) byRow[e.Row] = e;
				List<esEntity> list = new List<esEntity>();
				foreach (DataRowView v in table.DefaultView)
				{
					esEntity e;
					if (byRow.TryGetValue(v.Row, out e)) list.Add(e);
				}
				return list;
			}
		}

		internal DataView View
		{
			get { return Table.DefaultView; }
		}

		/// <summary>The entity of each row of the collection's table.</summary>
		internal Dictionary<DataRow, esEntity> EntitiesByRow()
		{
			Dictionary<DataRow, esEntity> byRow = new Dictionary<DataRow, esEntity>();
			foreach (esEntity e in entities)
				if (e.Row != null) byRow[e.Row] = e;
			return byRow;
		}

		public esEntity this[int index]
		{
			get
			{
				if (string.IsNullOrEmpty(filter) && entities.TrueForAll(Live)) return entities[index];
				return Visible[index];
			}
		}

		public int Count
		{
			get { return Visible.Count; }
		}

		public int RowCount
		{
			get { return entities.FindAll(Live).Count; }
		}

		public bool HasData
		{
			get { return RowCount > 0; }
		}

		public bool IsDirty
		{
			get { return entities.Exists(e => e.Row != null && e.Row.RowState != DataRowState.Unchanged && e.Row.RowState != DataRowState.Detached); }
		}

		/// <summary>A DataView row filter (e.g. "CategoryID = 'x'") applied to enumeration, Count and the indexer.</summary>
		public string Filter
		{
			get { return filter; }
			set
			{
				filter = value;
				Table.DefaultView.RowFilter = value ?? string.Empty;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Visible.GetEnumerator();
		}

		public void Dispose()
		{
		}

		#region Loading

		protected void PopulateCollection(DataTable loaded)
		{
			entities.Clear();
			table = loaded;
			if (!string.IsNullOrEmpty(filter)) table.DefaultView.RowFilter = filter;
			foreach (DataRow r in loaded.Rows)
				entities.Add(CreateEntityForCollection(r));
		}

		public bool LoadAll()
		{
			esDynamicQuery query = GetDynamicQuery();
			if (query == null) throw new InvalidOperationException("EntitySpaces: " + GetType().Name + " has no query");
			return query.Load();
		}

		private static readonly Regex Placeholder = new Regex(@"\{(\d+)\}");

		/// <summary>Loads the rows of SQL text whose {0}, {1}... stand for the given parameter values.</summary>
		protected bool Load(esQueryType queryType, string query, params object[] parms)
		{
			// Only Text and DynamicSQL loads run in this stub; EntitySpaces can also load through
			// a stored procedure, which throws NotSupportedException here.
			if (queryType != esQueryType.Text && queryType != esQueryType.DynamicSQL)
				throw new NotSupportedException("EntitySpaces: " + queryType + " loads are not supported");
			IMetadata meta = Meta;
			DataTable loaded = esDb.Run(Connection, command =>
			{
				command.CommandText = Placeholder.Replace(query, m => "@p" + m.Groups[1].Value);
				for (int i = 0; parms != null && i < parms.Length; i++)
					esDb.AddParameter(command, "@p" + i, esSqlBuilder.ParameterValue(parms[i], null));
				using (IDataReader reader = command.ExecuteReader())
				{
					return esDb.Fill(reader, name =>
					{
						esColumnMetadata c = meta != null ? meta.Columns.FindByColumnName(name) : null;
						return c != null ? c.Type : null;
					});
				}
			});
			PopulateCollection(loaded);
			return RowCount > 0;
		}

		#endregion

		#region Entities

		protected esEntity AddNewEntity()
		{
			esEntity entity = CreateEntity();
			DataRow row = Table.NewRow();
			Table.Rows.Add(row);
			entity.Row = row;
			entities.Add(entity);
			return entity;
		}

		/// <summary>The entity whose primary key columns (in metadata order) have the given values.</summary>
		protected esEntity FindByPrimaryKey(params object[] keys)
		{
			IMetadata meta = Meta;
			List<esColumnMetadata> pk = meta.Columns.PrimaryKeys;
			if (pk.Count != keys.Length)
				throw new ArgumentException("EntitySpaces: " + esMetadata.TableName(meta) + " has " + pk.Count + " primary key columns");
			foreach (esEntity e in entities)
			{
				if (!Live(e)) continue;
				bool match = true;
				for (int i = 0; i < pk.Count && match; i++)
				{
					object value = e.GetColumn(pk[i].Name);
					object key = keys[i] == null ? DBNull.Value : esDb.Coerce(keys[i], value == DBNull.Value ? keys[i].GetType() : value.GetType());
					match = object.Equals(value, key);
				}
				if (match) return e;
			}
			return null;
		}

		/// <summary>Takes the entity into this collection: its row (with its state) joins the collection's table.</summary>
		public esEntity AttachEntity(esEntity entity)
		{
			if (entity.Row == null) entity.AddNew();
			if (table == null && entity.Row.Table != null && entity.Row.Table.Rows.Count <= 1)
				table = entity.Row.Table.Clone();
			Table.ImportRow(entity.Row);
			entity.Row = Table.Rows[Table.Rows.Count - 1];
			entities.Add(entity);
			return entity;
		}

		/// <summary>Takes the entity out of this collection, keeping its row (and state) in a table of its own.</summary>
		public esEntity DetachEntity(esEntity entity)
		{
			if (!entities.Remove(entity)) return null;
			DataRow old = entity.Row;
			if (old != null)
			{
				DataTable own = old.Table.Clone();
				own.ImportRow(old);
				entity.Row = own.Rows[0];
				old.Table.Rows.Remove(old);
			}
			return entity;
		}

		/// <summary>Adds the rows of another collection; a row with the same primary key overwrites this one's.</summary>
		public void Combine(esEntityCollection collection)
		{
			List<esColumnMetadata> pk = Meta.Columns.PrimaryKeys;
			foreach (esEntity other in collection.entities.FindAll(Live))
			{
				object[] key = pk.ConvertAll(c => other.GetColumn(c.Name)).ToArray();
				esEntity mine = pk.Count > 0 ? FindByPrimaryKey(key) : null;
				if (mine == null)
				{
					Table.ImportRow(other.Row);
					entities.Add(CreateEntityForCollection(Table.Rows[Table.Rows.Count - 1]));
				}
				else
				{
					foreach (DataColumn c in other.Row.Table.Columns)
						if (mine.Row.Table.Columns.Contains(c.ColumnName))
							mine.Row[c.ColumnName] = esDb.Coerce(other.Row[c], mine.Row.Table.Columns[c.ColumnName].DataType);
				}
			}
		}

		public void MarkAllAsDeleted()
		{
			foreach (esEntity e in entities.ToArray())
				e.MarkAsDeleted();
			entities.RemoveAll(e => e.Row == null || e.Row.RowState == DataRowState.Detached);
		}

		#endregion

		/// <summary>Saves every added, modified or deleted row in one transaction.</summary>
		public virtual void Save()
		{
			using (esTransactionScope scope = new esTransactionScope())
			{
				foreach (esEntity e in entities.ToArray())
				{
					if (e.Row == null) continue;
					if (e.Connection != Connection) e.Connection = Connection;
					e.SaveRow();
				}
				scope.Complete();
			}
			entities.RemoveAll(e => e.Row == null || e.Row.RowState == DataRowState.Detached);
		}
	}

	/// <summary>A filtered view of a collection's rows, giving back the collection's entities.</summary>
	public class esEntityCollectionView<T> : IList where T : esEntity
	{
		private readonly esEntityCollection collection;
		private readonly DataView view;

		public esEntityCollectionView(esEntityCollection collection)
		{
			this.collection = collection;
			view = new DataView(collection.View.Table);
		}

		public string Filter
		{
			get { return view.RowFilter; }
			set { view.RowFilter = value ?? string.Empty; }
		}

		private List<T> Items
		{
			get
			{
				List<T> list = new List<T>();
				Dictionary<DataRow, esEntity> byRow = collection.EntitiesByRow();
				foreach (DataRowView v in view)
				{
					esEntity e;
					if (byRow.TryGetValue(v.Row, out e) && e is T) list.Add((T)e);
				}
				return list;
			}
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public T this[int index]
		{
			get { return Items[index]; }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		bool IList.IsReadOnly { get { return true; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		int IList.Add(object value) { throw new NotSupportedException(); }
		void IList.Clear() { throw new NotSupportedException(); }
		bool IList.Contains(object value) { return Items.Contains(value as T); }
		int IList.IndexOf(object value) { return Items.IndexOf(value as T); }
		void IList.Insert(int index, object value) { throw new NotSupportedException(); }
		void IList.Remove(object value) { throw new NotSupportedException(); }
		void IList.RemoveAt(int index) { throw new NotSupportedException(); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
	}
}
