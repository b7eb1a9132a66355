/*
 * Keeps a fixed registry of SQL Server Compact column types, looked up both by type name (with
 * aliases) and by CLR type, and filled once during static initialisation. For(string) resolves a
 * schema type name and For(Type) picks a store type for a .NET type. MapSqlValueToSqlCe, called on
 * the resolved instance, coerces an incoming server value into that type's CLR form before it is
 * written locally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    /// <summary>
    /// A SQL Server Compact column type: its name, the CLR type of its values, and the conversion of
    /// values that arrive from the server into values the local store accepts.
    /// </summary>
    public sealed class SqlType
    {
        /// <summary>
        /// Name lookup ignores case, so "NVARCHAR" and "nvarchar" resolve to the same entry.
        /// </summary>
        private static readonly Dictionary<string, SqlType> ByName = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds the first type registered for each CLR type; later registrations with the same CLR
        /// type do not replace it.
        /// </summary>
        private static readonly Dictionary<Type, SqlType> ByClrType = new Dictionary<Type, SqlType>();

        /// <summary>
        /// Must stay below the two dictionaries. Static field initialisers run in textual order
        /// before the static constructor, and Register needs both dictionaries already created.
        /// Register skips this type in the CLR-type map, so byte[] resolves to varbinary instead.
        /// </summary>
        public static readonly SqlType RowVersion = Register("rowversion", typeof(byte[]), "timestamp");

        static SqlType()
        {
            // Registration order decides the CLR-type defaults: string resolves to nvarchar,
            // decimal to numeric, and byte[] to varbinary.
            Register("nvarchar", typeof(string));
            Register("nchar", typeof(string));
            Register("ntext", typeof(string));
            Register("int", typeof(int));
            Register("bigint", typeof(long));
            Register("smallint", typeof(short));
            Register("tinyint", typeof(byte));
            Register("bit", typeof(bool));
            Register("datetime", typeof(DateTime));
            Register("numeric", typeof(decimal), "decimal");
            Register("money", typeof(decimal));
            Register("float", typeof(double));
            Register("real", typeof(float));
            Register("uniqueidentifier", typeof(Guid));
            Register("varbinary", typeof(byte[]));
            Register("binary", typeof(byte[]));
            Register("image", typeof(byte[]));
        }

        private SqlType(string name, Type clrType)
        {
            this.Name = name;
            this.ClrType = clrType;
        }

        public string Name { get; private set; }

        public Type ClrType { get; private set; }

        private static SqlType Register(string name, Type clrType, params string[] aliases)
        {
            var type = new SqlType(name, clrType);
            // Registering a name or alias again overwrites the earlier entry.
            ByName[name] = type;
            foreach (var alias in aliases)
                ByName[alias] = type;
            if (!ByClrType.ContainsKey(clrType) && name != "rowversion")
                ByClrType[clrType] = type;
            return type;
        }

        /// <summary>
        /// The type of the given name (as INFORMATION_SCHEMA.COLUMNS.DATA_TYPE reports it).
        /// </summary>
        public static SqlType For(string typeName)
        {
            SqlType type;
            // Example: " nvarchar(100) " trims to "nvarchar(100)", and the bracket at index 8 cuts
            // it to "nvarchar". A bracket at index 0 is left in place, and the lookup then fails.
            var name = typeName.Trim();
            var bracket = name.IndexOf('(');
            if (bracket > 0)
                name = name.Substring(0, bracket).Trim();
            if (!ByName.TryGetValue(name, out type))
                throw new ArgumentException("Unsupported SQL Server Compact type: " + typeName, "typeName");
            return type;
        }

        /// <summary>
        /// The type that stores values of the given CLR type.
        /// </summary>
        public static SqlType For(Type clrType)
        {
            SqlType type;
            // int? and int resolve alike, because a nullable type is reduced to its underlying
            // type first.
            var underlying = Nullable.GetUnderlyingType(clrType) ?? clrType;
            if (!ByClrType.TryGetValue(underlying, out type))
                throw new ArgumentException("No SQL Server Compact type for " + clrType, "clrType");
            return type;
        }

        /// <summary>
        /// Converts a value received from the server into the value this type stores.
        /// </summary>
        public object MapSqlValueToSqlCe(object value)
        {
            // null and DBNull both become DBNull.Value, the form a data row or command parameter
            // uses for a missing value.
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            // A value already of the target CLR type is returned as is, so the cases below handle
            // only mismatches.
            if (this.ClrType.IsInstanceOfType(value))
                return value;
            // A byte array must be the 16-byte form that Guid's constructor accepts; any other
            // value goes through its invariant string form.
            if (this.ClrType == typeof(Guid))
                return value is byte[] ? new Guid((byte[])value) : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (this.ClrType == typeof(byte[]))
                return value is Guid ? ((Guid)value).ToByteArray() : Convert.FromBase64String(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (this.ClrType == typeof(string) && value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
            if (this.ClrType == typeof(string) && value is DateTimeOffset)
                return ((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", CultureInfo.InvariantCulture);
            // Keeps the clock time of the offset value and drops the offset itself.
            if (this.ClrType == typeof(DateTime) && value is DateTimeOffset)
                return ((DateTimeOffset)value).DateTime;
            // Every other pair falls to Convert.ChangeType, which throws if the value cannot be
            // converted; for example, "42" becomes 42 for int.
            return Convert.ChangeType(value, this.ClrType, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
