/*
 * Builds the SQL Server CE "CREATE TABLE" text for one table of a sync schema. BuildCreateCommand
 * walks the DataTable's columns and gets each column's clause from GetColumnDefinition, then
 * appends a named primary key constraint. GetColumnDefinition turns the provider type into a CE
 * type through the static map, which the static constructor fills once. PromoteDatatype then
 * widens oversized or unbounded types, and the method appends size, precision, default, identity,
 * unique, rowguid and nullability clauses. All names pass through the injected syncUtils for
 * escaping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    ///<summary>
    /// A little class to make the creation of SQL Server CE SQL query text much easier.
    ///</summary>
    public class CreateTableStatementBuilder
    {
        private readonly SyncUtils syncUtils;

        /// <summary>
        /// Keyed by source type name with the default comparer, so lookups are case-sensitive:
        /// "decimal" maps but "DECIMAL" passes through unchanged.
        /// </summary>
        private static readonly IDictionary<string, string> SqlServerToCeTypeMap;

        /// <summary>
        /// Returns Ce datatype given base sql datatype.
        /// </summary>
        /// <param name="sqlServerType"></param>
        /// <returns></returns>
        private string GetCeType(string sqlServerType)
        {
            string newType;
            // Types not in the map are used as given, e.g. "int" stays "int" and "nvarchar" stays
            // "nvarchar".
            if (!SqlServerToCeTypeMap.TryGetValue(sqlServerType, out newType))
            {
                newType = sqlServerType;
            }
            return newType;
        }


        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each source type name may appear only once
        /// below.
        /// </summary>
        static CreateTableStatementBuilder()
        {
            var sqlCeTypeMap = new Dictionary<string, string>();

            sqlCeTypeMap.Add("decimal", "numeric");
            sqlCeTypeMap.Add("smallmoney", "money");
            sqlCeTypeMap.Add("smalldatetime", "datetime");
            // These date and time types become fixed-length nchar text with the length already
            // inside the type string.
            sqlCeTypeMap.Add("datetimeoffset", "nchar(34)");
            sqlCeTypeMap.Add("datetime2", "nchar(27)");
            sqlCeTypeMap.Add("date", "nchar(27)");
            sqlCeTypeMap.Add("time", "nchar(16)");
            sqlCeTypeMap.Add("char", "nchar");
            sqlCeTypeMap.Add("varchar", "nvarchar");
            sqlCeTypeMap.Add("text", "ntext");
            sqlCeTypeMap.Add("sql_variant", "ntext");
            sqlCeTypeMap.Add("xml", "ntext");
            sqlCeTypeMap.Add("guid", "uniqueidentifier");
            sqlCeTypeMap.Add("uuid", "uniqueidentifier");
            sqlCeTypeMap.Add("currency", "money");

            //HACK For Oracle
            sqlCeTypeMap.Add("varchar2", "nvarchar");
            sqlCeTypeMap.Add("nvarchar2", "nvarchar");
            sqlCeTypeMap.Add("number", "numeric");
            sqlCeTypeMap.Add("clob", "ntext");
            sqlCeTypeMap.Add("nclob", "ntext");
            sqlCeTypeMap.Add("blob", "image");
            sqlCeTypeMap.Add("long", "ntext");
            // The key contains a space, so the provider type text must match it exactly.
            sqlCeTypeMap.Add("long raw", "image");

            SqlServerToCeTypeMap = sqlCeTypeMap;
        }


        public CreateTableStatementBuilder(SyncUtils syncUtils)
        {
            this.syncUtils = syncUtils;
        }

        ///<summary>
        /// This function prepares the Create Command for processing the Snapshot in Sql CE
        ///</summary>
        ///<param name="syncSchema"></param>
        internal string BuildCreateCommand(Microsoft.Synchronization.Data.SyncSchema syncSchema, string tableName)
        {
            bool firstProp = true;
            var fieldsResult = new StringBuilder();

            DataTable table = syncSchema.SchemaDataSet.Tables[tableName];

            fieldsResult.Append(" CREATE TABLE ").Append(syncUtils.EscapeName(tableName)).Append(" (");

            // firstProp puts the " , " separator between column clauses only, never before the
            // first.
            foreach (DataColumn loopColumn in table.Columns)
            {
                if (!firstProp)
                    fieldsResult.Append(" , ");

                firstProp = false;
                // The column clause is read from syncSchema.Tables, not from this DataTable, using
                // the DataTable's own TableName.
                fieldsResult.Append(GetColumnDefinition(syncSchema, table.TableName, loopColumn.ColumnName));
            }

            DataColumn[] primaryKeys = table.PrimaryKey;

            // A table without primary key columns gets no constraint clause at all.
            if (primaryKeys.Length > 0)
            {
                string pkName = PrimaryKeyName(table.TableName);
                fieldsResult.Append(", CONSTRAINT ").Append(syncUtils.EscapeName(pkName)).Append(" PRIMARY KEY (");

                for (int keyIter = 0; keyIter < primaryKeys.Length; keyIter++)
                {
                    // columns of a primary key constraint must be indexable (either ntext is not allowed)
                    // and not long typed. therefore we do not check for escaping
                    fieldsResult.Append(syncUtils.EscapeName(primaryKeys[keyIter].ColumnName));
                    
                    // The separator is skipped after the last key, so keys A and B give "A , B".
                    if (keyIter < primaryKeys.Length - 1)
                    {
                        fieldsResult.Append(" , ");
                    }
                }

                fieldsResult.Append(" ) ");
            }

            // A full result looks like " CREATE TABLE T (c1 ... , c2 ..., CONSTRAINT PK_T PRIMARY
            // KEY (c1 ) ); ", with names escaped.
            fieldsResult.Append(" ); ");

            return fieldsResult.ToString();
        }

        private string PrimaryKeyName(string tableName)
        {
            var builder = new StringBuilder();
            // The table name is unescaped first so escape characters do not end up inside the
            // constraint name; the caller escapes the finished name. "Orders" gives "PK_Orders".
            builder.Append("PK_").Append(syncUtils.UnescapeName(tableName));
            // The name is cut to 128 characters, the SQL Server identifier limit, so a
            // 130-character name loses its last 2.
            if (builder.Length > 128)
                builder.Remove(128, builder.Length - 128);

            return builder.ToString();
        }

        ///<summary>
        /// Creates the column metadata from the Table meta data
        ///</summary>
        ///<param name="schema"></param>
        ///<param name="tableName"></param>
        ///<param name="columnName"></param>
        private string GetColumnDefinition(Microsoft.Synchronization.Data.SyncSchema schema, string tableName, string columnName)
        {
            var schemaColumn = schema.Tables[tableName].Columns[columnName];
            if (schemaColumn == null)
                throw new Im2SyncException("Missing column definition for {0}.{1}", tableName, columnName);

            var result = new StringBuilder();
            result.Append(syncUtils.EscapeName(columnName));
            var sqlDbType = schemaColumn.ProviderDataType;
            var maxLength = schemaColumn.MaxLength;
            // When ProviderDataType is empty, the type name comes from SqlType.For on the .NET
            // data type; otherwise it goes through the CE map.
            var dataType = string.IsNullOrEmpty(sqlDbType) ? SqlType.For(schemaColumn.DataType).Name : GetCeType(sqlDbType);

            // Promotion can replace the type and set maxLength to 0, so it must run before the
            // length is written.
            PromoteDatatype(ref dataType, ref maxLength);

            result.Append(dataType);
            if (maxLength > 0)
            {
                // Only char and binary types get a length: nvarchar with MaxLength 50 gives
                // "nvarchar(50) ". A mapped "nchar(27)" ends with ")" and so gets no second
                // length.
                if (dataType.EndsWith("char", StringComparison.OrdinalIgnoreCase) || dataType.EndsWith("binary", StringComparison.OrdinalIgnoreCase))
                    result.Append("(").Append(maxLength).Append(") ");
            }

            if (dataType.Equals("numeric", StringComparison.OrdinalIgnoreCase))
            {
                int precision = schemaColumn.NumericPrecision;
                int scale = schemaColumn.NumericScale;

                // A negative precision or scale is treated as missing. Convert.ToInt16 throws
                // OverflowException for values outside the short range. decimal 18/2 gives
                // "numeric(18, 2) ".
                if (precision < 0 || scale < 0)
                    throw new Im2SyncException("Missing precision/scale for {0}.{1}", tableName, columnName);

                result.Append("(").Append(Convert.ToInt16(precision)).Append(", ").Append(Convert.ToInt16(scale)).Append(") ");
            }

            string defaultValue = schemaColumn.DefaultValue;
            if (!string.IsNullOrEmpty(defaultValue))
            {
                // The default text is appended as given, so it must already be valid SQL, such as
                // a quoted literal.
                result.Append(" DEFAULT ").Append(defaultValue);
            }

            if (schemaColumn.AutoIncrement)
            {
                result.Append(" IDENTITY(").Append(schemaColumn.AutoIncrementSeed).Append(",").Append(schemaColumn.AutoIncrementStep).Append(")");
            }

            if (schemaColumn.Unique || schemaColumn.RowGuid)
            {
                DataColumn[] primaryKeys = schema.SchemaDataSet.Tables[tableName].PrimaryKey;
                // UNIQUE is left out when this column is the table's single primary key column,
                // compared case-insensitively, because the constraint already makes it unique.
                // RowGuid columns otherwise get UNIQUE too.
                if (primaryKeys.Length != 1 || string.Compare(primaryKeys[0].ColumnName, schemaColumn.ColumnName, StringComparison.OrdinalIgnoreCase) != 0)
                    result.Append(" UNIQUE ");
            }

            // ROWGUIDCOL is added only when the final type is uniqueidentifier, which "guid" and
            // "uuid" also map to.
            if (schemaColumn.RowGuid && dataType.Equals("uniqueidentifier", StringComparison.OrdinalIgnoreCase))
                result.Append(" ROWGUIDCOL ");

            // Autoincrement columns automatically get NOT NULL
            if (!schemaColumn.AllowNull || schemaColumn.AutoIncrement)
                result.Append(" NOT ");

            // Every clause ends with NULL, giving " NOT  NULL " for required and identity columns.
            result.Append(" NULL ");
            return result.ToString();
        }

        /// <summary>
        /// Promote data type to max supported in mobile SQL.
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <param name="maxLength"></param>
        private static void PromoteDatatype(ref string dataTypeName, ref int maxLength)
        {
            // Checks run in order: char types over 4000 become ntext, binary types over 8000
            // become image, and a negative length on a "var" type becomes image for varbinary or
            // ntext otherwise. Each of these sets maxLength to 0 so no size is written. Example:
            // nvarchar 5000 becomes ntext with length 0.
            if (maxLength > 4000 && dataTypeName.EndsWith("char", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "ntext";
                maxLength = 0; //let ntext work out its max size
            }

            if (maxLength > 8000 && dataTypeName.EndsWith("binary", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "image";
                maxLength = 0; //let image work out its max size
            }

            if (maxLength < 0 && dataTypeName.IndexOf("var", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dataTypeName = dataTypeName.Equals("varbinary", StringComparison.OrdinalIgnoreCase) ? "image" : "ntext";
                maxLength = 0; //let image/ntext work out its max size
            }

            // timestamp and rowversion become binary with length 8, giving "binary(8) ".
            if (dataTypeName.Equals("timestamp", StringComparison.OrdinalIgnoreCase) || dataTypeName.Equals("rowversion", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "binary";
                maxLength = 8;
            }
        }

    }
}
