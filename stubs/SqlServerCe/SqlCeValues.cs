// Part of the SQL Server Compact 3.5 stand-in (System.Data.SqlServerCe over SQLite): conversions between the values SQLite
// stores and the CLR types SQL CE returns for its column types.
using System.Globalization;

namespace System.Data.SqlServerCe
{
	internal static class SqlCeValues
	{
		/// <summary>How a datetime is stored: sortable text that Mono.Data.Sqlite reads back as DateTime.</summary>
		internal static string FormatDateTime(DateTime value)
		{
			return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
		}

		/// <summary>Converts a value to the given CLR type (Int64 to Int32, text to Guid/DateTime/Decimal, ...).</summary>
		internal static object Coerce(object v, Type target)
		{
			if (v == null || v is DBNull || target == typeof(object) || target.IsInstanceOfType(v))
				return v;
			if (target == typeof(Guid))
				return v is byte[] ? new Guid((byte[])v) : new Guid(Convert.ToString(v, CultureInfo.InvariantCulture));
			if (target == typeof(DateTime) && v is string)
				return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
			if (target == typeof(byte[]) && v is string)
				return Text.Encoding.UTF8.GetBytes((string)v);
			if (target == typeof(string) && v is byte[])
				return Text.Encoding.UTF8.GetString((byte[])v);
			if (target == typeof(string) && v is DateTime)
				return FormatDateTime((DateTime)v);
			if (target == typeof(bool) && v is string)
				return ((string)v) == "1" || string.Equals((string)v, "true", StringComparison.OrdinalIgnoreCase);
			return Convert.ChangeType(v, target, CultureInfo.InvariantCulture);
		}

		/// <summary>SQL CE type name of a CLR type (for columns without a declared type).</summary>
		internal static string TypeName(Type t)
		{
			if (t == typeof(int)) return "int";
			if (t == typeof(long)) return "bigint";
			if (t == typeof(short)) return "smallint";
			if (t == typeof(byte)) return "tinyint";
			if (t == typeof(bool)) return "bit";
			if (t == typeof(double)) return "float";
			if (t == typeof(float)) return "real";
			if (t == typeof(decimal)) return "numeric";
			if (t == typeof(DateTime)) return "datetime";
			if (t == typeof(Guid)) return "uniqueidentifier";
			if (t == typeof(byte[])) return "image";
			return "ntext";
		}
	}
}
