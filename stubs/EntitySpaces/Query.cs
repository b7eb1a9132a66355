// Stand-in for the EntitySpaces dynamic query (EntitySpaces.DynamicQuery: esQueryItem, esComparison, esSystemType,
// esQueryType, esOrderByItem, esOrderByDirection, esConjunction, esExpression, esColumnItem; EntitySpaces.Interfaces:
// esDynamicQuery): the query objects the generated XQuery classes expose, turned into parameterised SQL in the
// SQL Server Compact dialect ([brackets], @name parameters, TOP (n)) and run on the configured connection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace EntitySpaces.DynamicQuery
{
	public enum esSystemType
	{
		Unassigned,
		Boolean,
		Byte,
		ByteArray,
		Char,
		DateTime,
		Decimal,
		Double,
		Guid,
		Int16,
		Int32,
		Int64,
		Object,
		Single,
		String
	}

	public enum esQueryType
	{
		Unassigned,
		StoredProcedure,
		Text,
		DynamicSQL,
		ByPrimaryKey,
		SPNoCleanup
	}

	public enum esOrderByDirection
	{
		Ascending,
		Descending,
		DESC = Descending
	}

	public enum esConjunction
	{
		And,
		Or
	}

	public class esColumnItem
	{
		public string Name { get; set; }
	}

	public class esExpression
	{
		public esColumnItem Column { get; set; }
	}

	public class esOrderByItem
	{
		public esExpression Expression { get; set; }
		public esOrderByDirection Direction { get; set; }

		/// <summary>The column or expression ordered by, when the item comes from a query item.</summary>
		internal esQueryItem Item;
	}

	/// <summary>A column of a query, possibly wrapped in functions and given an alias.</summary>
	public class esQueryItem
	{
		internal readonly esDynamicQuery Query;
		internal readonly string Column;
		internal readonly esSystemType SystemType;
		internal string Alias;
		/// <summary>Functions applied to the column, innermost first: "COALESCE", "SUM", "MAX".</summary>
		internal List<KeyValuePair<string, object>> Functions = new List<KeyValuePair<string, object>>();

		public esQueryItem(esDynamicQuery query, string columnName, esSystemType datatype)
		{
			Query = query;
			Column = columnName;
			SystemType = datatype;
		}

		private esQueryItem Copy()
		{
			esQueryItem item = (esQueryItem)MemberwiseClone();
			item.Functions = new List<KeyValuePair<string, object>>(Functions);
			return item;
		}

		private esQueryItem Wrap(string function, object argument)
		{
			esQueryItem item = Copy();
			item.Functions.Add(new KeyValuePair<string, object>(function, argument));
			return item;
		}

		public esQueryItem As(string alias)
		{
			esQueryItem item = Copy();
			item.Alias = alias;
			return item;
		}

		/// <summary>COALESCE(column, value): a string value is a SQL literal, as written (e.g. "''").</summary>
		public esQueryItem Coalesce(object value)
		{
			return Wrap("COALESCE", value);
		}

		/// <summary>
		/// This stub can wrap a column only in SUM, MAX or COALESCE, while EntitySpaces query items
		/// also offer other aggregates such as Count, Avg and Min.
		/// </summary>
		public esQueryItem Sum()
		{
			return Wrap("SUM", null);
		}

		public esQueryItem Max()
		{
			return Wrap("MAX", null);
		}

		public esOrderByItem Ascending
		{
			get { return OrderBy(esOrderByDirection.Ascending); }
		}

		public esOrderByItem Descending
		{
			get { return OrderBy(esOrderByDirection.Descending); }
		}

		internal esOrderByItem OrderBy(esOrderByDirection direction)
		{
			return new esOrderByItem
			{
				Item = this,
				Direction = direction,
				Expression = new esExpression { Column = new esColumnItem { Name = Column } }
			};
		}

		public esComparison Equal(object value) { return new esComparison(this, "=", value); }
		public esComparison NotEqual(object value) { return new esComparison(this, "<>", value); }
		public esComparison LessThan(object value) { return new esComparison(this, "<", value); }
		public esComparison LessThanOrEqual(object value) { return new esComparison(this, "<=", value); }
		public esComparison GreaterThan(object value) { return new esComparison(this, ">", value); }
		public esComparison GreaterThanOrEqual(object value) { return new esComparison(this, ">=", value); }
		public esComparison Like(object value) { return new esComparison(this, "LIKE", value); }
		public esComparison IsNull() { return new esComparison(this, "IS NULL", null); }
		public esComparison IsNotNull() { return new esComparison(this, "IS NOT NULL", null); }
		public esComparison In(params object[] values) { return new esComparison(this, "IN", esComparison.Flatten(values)); }
		public esComparison NotIn(params object[] values) { return new esComparison(this, "NOT IN", esComparison.Flatten(values)); }
		public esComparison Between(object start, object end) { return new esComparison(this, "BETWEEN", new List<object> { start, end }); }

		public static esComparison operator ==(esQueryItem item, object value) { return new esComparison(item, "=", value); }
		public static esComparison operator !=(esQueryItem item, object value) { return new esComparison(item, "<>", value); }
		public static esComparison operator <(esQueryItem item, object value) { return new esComparison(item, "<", value); }
		public static esComparison operator <=(esQueryItem item, object value) { return new esComparison(item, "<=", value); }
		public static esComparison operator >(esQueryItem item, object value) { return new esComparison(item, ">", value); }
		public static esComparison operator >=(esQueryItem item, object value) { return new esComparison(item, ">=", value); }

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>True when the item is an aggregate (its rows are grouped).</summary>
		internal bool IsAggregate
		{
			get { return Functions.Exists(f => f.Key == "SUM" || f.Key == "MAX"); }
		}

		/// <summary>The SQL of the column with its functions, without the alias.</summary>
		internal string ToSql(esSqlBuilder builder)
		{
			string sql = builder.ColumnRef(Query, Column);
			foreach (KeyValuePair<string, object> f in Functions)
			{
				if (f.Key == "COALESCE")
					sql = "COALESCE(" + sql + ", " + builder.Operand(f.Value, this, true) + ")";
				else
					sql = f.Key + "(" + sql + ")";
			}
			return sql;
		}

		/// <summary>The CLR type of the values this item gives: the column's own type, or its declared type.</summary>
		internal Type ResultType
		{
			get
			{
				IMetadata meta = Query != null ? Query.MetaInternal : null;
				esColumnMetadata col = meta != null ? meta.Columns.FindByColumnName(Column) : null;
				return col != null ? col.Type : esSqlBuilder.ClrType(SystemType);
			}
		}
	}

	/// <summary>A condition: a comparison of a query item, or conditions joined with AND/OR.</summary>
	public class esComparison
	{
		internal readonly esQueryItem Item;
		internal readonly string Operator;
		internal readonly object Value;
		internal readonly List<esComparison> Children;

		internal esComparison(esQueryItem item, string op, object value)
		{
			Item = item;
			Operator = op;
			Value = value;
		}

		internal esComparison(string conjunction, IEnumerable<esComparison> children)
		{
			Operator = conjunction;
			Children = new List<esComparison>(children);
		}

		public static esComparison operator &(esComparison left, esComparison right)
		{
			return new esComparison("AND", new[] { left, right });
		}

		public static esComparison operator |(esComparison left, esComparison right)
		{
			return new esComparison("OR", new[] { left, right });
		}

		// Neither operand decides a && or || on its own: both always become part of the condition.
		public static bool operator true(esComparison c) { return false; }
		public static bool operator false(esComparison c) { return false; }

		internal static List<object> Flatten(IEnumerable values)
		{
			List<object> list = new List<object>();
			if (values == null) return list;
			foreach (object v in values)
			{
				if (v is IEnumerable && !(v is string) && !(v is byte[]))
					list.AddRange(Flatten((IEnumerable)v));
				else
					list.Add(v);
			}
			return list;
		}

		internal static List<esComparison> Conditions(object[] items)
		{
			List<esComparison> list = new List<esComparison>();
			foreach (object o in Flatten(items))
			{
				esComparison c = o as esComparison;
				if (c == null) throw new ArgumentException("EntitySpaces: not a condition: " + o);
				list.Add(c);
			}
			return list;
		}

		internal string ToSql(esSqlBuilder builder)
		{
			if (Children != null)
			{
				List<string> parts = Children.ConvertAll(c => c.ToSql(builder));
				return "(" + string.Join(" " + Operator + " ", parts.ToArray()) + ")";
			}
			string left = Item.ToSql(builder);
			switch (Operator)
			{
				case "IS NULL":
				case "IS NOT NULL":
					return left + " " + Operator;
				case "IN":
				case "NOT IN":
					{
						List<object> values = (List<object>)Value;
						if (values.Count == 0) return Operator == "IN" ? "1 = 0" : "1 = 1";
						List<string> parts = values.ConvertAll(v => builder.Operand(v, Item, false));
						return left + " " + Operator + " (" + string.Join(", ", parts.ToArray()) + ")";
					}
				case "BETWEEN":
					{
						List<object> values = (List<object>)Value;
						return left + " BETWEEN " + builder.Operand(values[0], Item, false) + " AND " + builder.Operand(values[1], Item, false);
					}
				default:
					if (Value == null || Value == DBNull.Value)
					{
						if (Operator == "=") return left + " IS NULL";
						if (Operator == "<>") return left + " IS NOT NULL";
					}
					return left + " " + Operator + " " + builder.Operand(Value, Item, false);
			}
		}
	}

	/// <summary>A join of a query into another: On(conditions) completes it.</summary>
	public class esJoinItem
	{
		internal readonly esDynamicQuery Parent;
		internal readonly esDynamicQuery Query;
		internal readonly string Kind;
		internal List<esComparison> Conditions = new List<esComparison>();

		internal esJoinItem(esDynamicQuery parent, esDynamicQuery query, string kind)
		{
			Parent = parent;
			Query = query;
			Kind = kind;
		}

		public esDynamicQuery On(params object[] items)
		{
			Conditions.AddRange(esComparison.Conditions(items));
			return Parent;
		}
	}

	/// <summary>Builds the SQL text and the parameters of one command.</summary>
	internal class esSqlBuilder
	{
		private readonly Dictionary<esDynamicQuery, string> aliases = new Dictionary<esDynamicQuery, string>();
		private readonly IDbCommand command;
		private int parameterCount;

		internal esSqlBuilder(IDbCommand command)
		{
			this.command = command;
		}

		internal void SetAlias(esDynamicQuery query, string alias)
		{
			aliases[query] = alias;
		}

		internal string ColumnRef(esDynamicQuery query, string column)
		{
			string alias;
			if (query == null || !aliases.TryGetValue(query, out alias))
				alias = query != null ? query.es.JoinAlias : null;
			string col = column == "*" ? "*" : "[" + column + "]";
			return string.IsNullOrEmpty(alias) ? col : "[" + alias + "]." + col;
		}

		internal string Parameter(object value)
		{
			string name = "@p" + (parameterCount++).ToString(CultureInfo.InvariantCulture);
			esDb.AddParameter(command, name, value);
			return name;
		}

		/// <summary>
		/// The SQL for a value compared with (or coalesced into) <paramref name="item"/>: another query item, a
		/// literal (a string given to Coalesce is SQL as written), or a parameter typed for the item's column.
		/// </summary>
		internal string Operand(object value, esQueryItem item, bool literal)
		{
			esQueryItem other = value as esQueryItem;
			if (!ReferenceEquals(other, null)) return other.ToSql(this);
			if (literal)
			{
				if (value is string) return (string)value;
				return Parameter(ParameterValue(value, item));
			}
			return Parameter(ParameterValue(value, item));
		}

		internal static object ParameterValue(object value, esQueryItem item)
		{
			if (value == null || value == DBNull.Value) return DBNull.Value;
			Type type = !ReferenceEquals(item, null) ? item.ResultType : null;
			if (type == typeof(string) && !(value is string))
			{
				if (value is DateTime) return value;
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (value is Enum)
				return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
			if (value is char) return value.ToString();
			if (type == typeof(Guid) && value is string)
			{
				Guid g;
				if (Guid.TryParse((string)value, out g)) return g;
			}
			return value;
		}

		internal static Type ClrType(esSystemType type)
		{
			switch (type)
			{
				case esSystemType.Boolean: return typeof(bool);
				case esSystemType.Byte: return typeof(byte);
				case esSystemType.ByteArray: return typeof(byte[]);
				case esSystemType.Char: return typeof(string);
				case esSystemType.DateTime: return typeof(DateTime);
				case esSystemType.Decimal: return typeof(decimal);
				case esSystemType.Double: return typeof(double);
				case esSystemType.Guid: return typeof(Guid);
				case esSystemType.Int16: return typeof(short);
				case esSystemType.Int32: return typeof(int);
				case esSystemType.Int64: return typeof(long);
				case esSystemType.Single: return typeof(float);
				case esSystemType.String: return typeof(string);
				default: return null;
			}
		}
	}
}

namespace EntitySpaces.Interfaces
{
	using EntitySpaces.DynamicQuery;

	/// <summary>Options of a query: its alias in joins, TOP, DISTINCT, COUNT(*), how Where conditions are joined.</summary>
	public class esDynamicQueryHelper
	{
		public esDynamicQueryHelper()
		{
			Top = -1;
			DefaultConjunction = esConjunction.And;
		}

		public string JoinAlias { get; set; }
		public int Top { get; set; }
		public bool Distinct { get; set; }
		public bool CountAll { get; set; }
		public esConjunction DefaultConjunction { get; set; }
	}

	public class esDynamicQueryHelper2
	{
		public esConnection Connection { get; set; }
	}

	/// <summary>
	/// A query on one table (the generated query's Meta), with select list, joins, conditions, grouping and order;
	/// Load() runs it and hands the rows (a DataTable typed by the metadata) to OnLoadDelegate.
	/// </summary>
	[Serializable]
	public abstract class esDynamicQuery
	{
		public delegate bool QueryLoadedDelegate(DataTable table);

		[NonSerialized]
		public QueryLoadedDelegate OnLoadDelegate;

		private readonly esDynamicQueryHelper helper = new esDynamicQueryHelper();
		private readonly esDynamicQueryHelper2 helper2 = new esDynamicQueryHelper2();
		private readonly List<object> selectItems = new List<object>();
		private readonly List<esComparison> whereItems = new List<esComparison>();
		private readonly List<esJoinItem> joins = new List<esJoinItem>();
		private readonly List<esQueryItem> groupByItems = new List<esQueryItem>();
		private readonly List<esOrderByItem> orderByItems = new List<esOrderByItem>();
		private bool selectAll;

		protected esDynamicQuery()
		{
		}

		public esDynamicQueryHelper es { get { return helper; } }

		public esDynamicQueryHelper2 es2 { get { return helper2; } }

		protected virtual IMetadata Meta { get { return null; } }

		protected virtual string GetQueryName()
		{
			return GetType().Name;
		}

		internal IMetadata MetaInternal { get { return Meta; } }

		/// <summary>Items are query items, column names, or raw SQL written as "&lt;expression AS name&gt;".</summary>
		public esDynamicQuery Select(params object[] items)
		{
			foreach (object o in esComparison.Flatten(items))
			{
				if (!(o is esQueryItem) && !(o is string))
					throw new ArgumentException("EntitySpaces: cannot select " + o);
				selectItems.Add(o);
			}
			return this;
		}

		public esDynamicQuery SelectAll()
		{
			selectAll = true;
			return this;
		}

		public esDynamicQuery Where(params object[] items)
		{
			whereItems.AddRange(esComparison.Conditions(items));
			return this;
		}

		public esComparison And(params object[] items)
		{
			return new esComparison("AND", esComparison.Conditions(items));
		}

		public esComparison Or(params object[] items)
		{
			return new esComparison("OR", esComparison.Conditions(items));
		}

		public esJoinItem InnerJoin(esDynamicQuery query)
		{
			esJoinItem join = new esJoinItem(this, query, "INNER JOIN");
			joins.Add(join);
			return join;
		}

		public esJoinItem LeftJoin(esDynamicQuery query)
		{
			esJoinItem join = new esJoinItem(this, query, "LEFT OUTER JOIN");
			joins.Add(join);
			return join;
		}

		public esDynamicQuery GroupBy(params object[] items)
		{
			foreach (object o in esComparison.Flatten(items))
			{
				esQueryItem item = o as esQueryItem;
				if (ReferenceEquals(item, null) && o is string) item = new esQueryItem(this, (string)o, esSystemType.Unassigned);
				if (ReferenceEquals(item, null)) throw new ArgumentException("EntitySpaces: cannot group by " + o);
				groupByItems.Add(item);
			}
			return this;
		}

		/// <summary>Items are esOrderByItems (item.Ascending), or query items/column names each optionally followed by a direction.</summary>
		public esDynamicQuery OrderBy(params object[] items)
		{
			List<object> list = esComparison.Flatten(items);
			for (int i = 0; i < list.Count; i++)
			{
				object o = list[i];
				esOrderByItem order = o as esOrderByItem;
				if (order == null)
				{
					esQueryItem item = o as esQueryItem;
					if (ReferenceEquals(item, null) && o is string) item = new esQueryItem(this, (string)o, esSystemType.Unassigned);
					if (ReferenceEquals(item, null)) throw new ArgumentException("EntitySpaces: cannot order by " + o);
					esOrderByDirection direction = esOrderByDirection.Ascending;
					if (i + 1 < list.Count && list[i + 1] is esOrderByDirection)
						direction = (esOrderByDirection)list[++i];
					order = item.OrderBy(direction);
				}
				orderByItems.Add(order);
			}
			return this;
		}

		public esDynamicQuery OrderBy(esQueryItem item, esOrderByDirection direction)
		{
			orderByItems.Add(item.OrderBy(direction));
			return this;
		}

		/// <summary>Runs the query; the rows go to OnLoadDelegate (whose answer is returned), else true when there are rows.</summary>
		public virtual bool Load()
		{
			DataTable table = esDb.Run(helper2.Connection, command =>
			{
				Dictionary<string, Type> types = BuildSelect(command, false);
				using (IDataReader reader = command.ExecuteReader())
				{
					return esDb.Fill(reader, name =>
					{
						Type t;
						return types.TryGetValue(name, out t) ? t : null;
					});
				}
			});
			if (OnLoadDelegate != null)
				return OnLoadDelegate(table);
			return table.Rows.Count > 0;
		}

		/// <summary>The first column of the first row (COUNT(*) when es.CountAll), as an Int32 for a count.</summary>
		public object ExecuteScalar()
		{
			return esDb.Run(helper2.Connection, command =>
			{
				Dictionary<string, Type> types = BuildSelect(command, true);
				object value = command.ExecuteScalar();
				if (value == null || value == DBNull.Value) return value;
				Type type = null;
				if (helper.CountAll) type = typeof(int);
				else if (selectItems.Count > 0 && selectItems[0] is esQueryItem) type = ((esQueryItem)selectItems[0]).ResultType;
				return type != null ? esDb.Coerce(value, type) : value;
			});
		}

		/// <summary>Writes the SELECT into <paramref name="command"/>; returns the CLR type of each result column by name.</summary>
		private Dictionary<string, Type> BuildSelect(IDbCommand command, bool scalar)
		{
			esSqlBuilder builder = new esSqlBuilder(command);
			Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
			IMetadata meta = Meta;
			if (meta == null) throw new InvalidOperationException("EntitySpaces: query " + GetQueryName() + " has no metadata");

			// aliases: the join alias of each query; a query without one gets t0, t1... when there are joins
			List<esDynamicQuery> queries = new List<esDynamicQuery> { this };
			foreach (esJoinItem j in joins) queries.Add(j.Query);
			for (int i = 0; i < queries.Count; i++)
			{
				string alias = queries[i].es.JoinAlias;
				if (string.IsNullOrEmpty(alias) && joins.Count > 0) alias = "t" + i.ToString(CultureInfo.InvariantCulture);
				builder.SetAlias(queries[i], alias);
			}

			StringBuilder sql = new StringBuilder("SELECT ");
			if (helper.Distinct) sql.Append("DISTINCT ");
			if (helper.Top >= 0) sql.Append("TOP (").Append(helper.Top.ToString(CultureInfo.InvariantCulture)).Append(") ");

			List<string> columns = new List<string>();
			if (helper.CountAll)
			{
				columns.Add("COUNT(*) AS [Count]");
				types["Count"] = typeof(int);
			}
			else
			{
				if (selectAll || selectItems.Count == 0)
				{
					columns.Add(builder.ColumnRef(this, "*"));
					foreach (esColumnMetadata c in meta.Columns)
						types[c.Name] = c.Type;
				}
				foreach (object o in selectItems)
				{
					esQueryItem item = o as esQueryItem;
					if (ReferenceEquals(item, null))
					{
						string text = (string)o;
						if (text.Length > 1 && text[0] == '<' && text[text.Length - 1] == '>')
							columns.Add(text.Substring(1, text.Length - 2));	// "<raw SQL>"
						else if (text.IndexOfAny(new[] { '[', '(', ' ', '*', '.' }) >= 0)
							columns.Add(text);
						else
						{
							columns.Add(builder.ColumnRef(this, text));
							esColumnMetadata c = meta.Columns.FindByColumnName(text);
							if (c != null) types[c.Name] = c.Type;
						}
						continue;
					}
					string expr = item.ToSql(builder);
					// a function's result is named by its alias, else by its column
					string alias = !string.IsNullOrEmpty(item.Alias) ? item.Alias : item.Functions.Count > 0 ? item.Column : null;
					if (alias != null)
					{
						expr += " AS [" + alias + "]";
						types[alias] = item.ResultType;
					}
					else if (!types.ContainsKey(item.Column))
						types[item.Column] = item.ResultType;
					columns.Add(expr);
				}
			}
			sql.Append(string.Join(", ", columns.ToArray()));

			sql.Append(" FROM [").Append(esMetadata.TableName(meta)).Append("]");
			string rootAlias = builder.ColumnRef(this, "*");
			if (rootAlias != "*") sql.Append(" ").Append(rootAlias.Substring(0, rootAlias.Length - 2));
			foreach (esJoinItem j in joins)
			{
				IMetadata jmeta = j.Query.MetaInternal;
				if (jmeta == null) throw new InvalidOperationException("EntitySpaces: joined query " + j.Query.GetQueryName() + " has no metadata");
				string jref = builder.ColumnRef(j.Query, "*");
				sql.Append(" ").Append(j.Kind).Append(" [").Append(esMetadata.TableName(jmeta)).Append("] ")
					.Append(jref.Substring(0, jref.Length - 2));
				if (j.Conditions.Count > 0)
					sql.Append(" ON ").Append(Join(j.Conditions, "AND", builder));
			}

			// the conditions of the query, joined by its conjunction, and those given on the joined queries
			List<string> clauses = new List<string>();
			if (whereItems.Count > 0)
				clauses.Add(Join(whereItems, helper.DefaultConjunction == esConjunction.Or ? "OR" : "AND", builder));
			foreach (esJoinItem j in joins)
				foreach (esComparison c in j.Query.whereItems)
					clauses.Add(c.ToSql(builder));
			if (clauses.Count > 0)
				sql.Append(" WHERE ").Append(string.Join(" AND ", clauses.ToArray()));

			if (groupByItems.Count > 0)
				sql.Append(" GROUP BY ").Append(string.Join(", ", groupByItems.ConvertAll(g => g.ToSql(builder)).ToArray()));

			if (orderByItems.Count > 0 && !helper.CountAll)
			{
				List<string> orders = orderByItems.ConvertAll(o =>
				{
					string expr = !ReferenceEquals(o.Item, null) ? o.Item.ToSql(builder) : "[" + o.Expression.Column.Name + "]";
					return expr + (o.Direction == esOrderByDirection.Descending ? " DESC" : " ASC");
				});
				sql.Append(" ORDER BY ").Append(string.Join(", ", orders.ToArray()));
			}

			command.CommandText = sql.ToString();
			return types;
		}

		private static string Join(List<esComparison> conditions, string conjunction, esSqlBuilder builder)
		{
			List<string> parts = conditions.ConvertAll(c => c.ToSql(builder));
			return parts.Count == 1 ? parts[0] : "(" + string.Join(" " + conjunction + " ", parts.ToArray()) + ")";
		}
	}
}
