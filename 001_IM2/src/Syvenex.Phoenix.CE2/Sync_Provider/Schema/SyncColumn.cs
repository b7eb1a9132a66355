using System;
using System.Data;
using System.Text;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    /// <summary>
    /// A column of a local synchronised table, as read from INFORMATION_SCHEMA.
    /// </summary>
    public class SyncColumn
    {
        public string Name { get; set; }

        public SqlType SqlType { get; set; }

        public int MaxLength { get; set; }

        public object DefaultValue { get; set; }

        public byte Precision { get; set; }

        public byte Scale { get; set; }

        public int Ordinal { get; set; }

        public bool IsAutoId { get; set; }

        public bool IsRowGuid { get; set; }

        public bool IsPrimaryKey { get; set; }

        public DataColumn DataColumn { get; set; }

        public Type ClrType
        {
            get { return this.SqlType.ClrType; }
        }

        /// <summary>
        /// Name of the command parameter that carries this column's value.
        /// </summary>
        public string ParamName
        {
            get
            {
                var name = new StringBuilder("@P");
                foreach (var c in this.Name)
                    name.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
                return name.ToString();
            }
        }
    }
}
