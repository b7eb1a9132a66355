namespace BraneRio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;

    using EntitySpaces.Core;

    [System.SerializableAttribute()]
    public abstract class EntityBase : esEntity
    {
        protected EntityBase()
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="EntityBase"/> with a data row.
        /// </summary>
        /// <param name="row"></param>
        protected EntityBase(System.Data.DataRow row)
            : base(row)
        {
        }

        /// <summary>
        /// Convenience method to get the value of a column as type T, with minor 
        /// assumption that <typeparamref name="T"/> should be the null value if the
        /// database column is null.
        /// </summary>
        /// <typeparam name="T">The type to return, this should match that of the DB column, 
        /// and will throw an exception if not.</typeparam>
        /// <param name="columnName">Name of the column to get.</param>
        /// <returns>If the value of the column is DBNull, returns <c>null</c>, 
        /// otherwise returns the non-null value of the column.</returns>
        public T GetValue<T>(string columnName)
        {
            object value = this.GetColumn(columnName);
            if (value == DBNull.Value)
            {
                return default(T);
            }
            else
            {
                return (T)value;
            }
        }

        /// <summary>
        /// Convenience method to get the value of a string column as type T, with an override to make
        /// the value explicit if DB value is null.
        /// </summary>
        /// <typeparam name="T">The type to return, this should match that of the DB column, 
        /// and will throw an exception if not.</typeparam>
        /// <param name="columnName">Name of the column to get.</param>
        /// <param name="defaultValue">The value to return if DB is null.</param>
        /// <returns>If the value of the column is DBNull, returns <c>defaultValue</c>, 
        /// otherwise returns the non-null value of the column.</returns>
        public T GetValue<T>(string columnName, T defaultValue)
        {
            object value = this.GetColumn(columnName);
            if (value == DBNull.Value)
            {
                return defaultValue;
            }
            else
            {
                return (T)value;
            }
        }

        public bool ConvertBool(string originalValue)
        {
            string newValue = originalValue.ToUpper();
            switch (newValue)
            {
                case "1":
                case "Y":
                case "YES":
                case "TRUE":
                    return true;
            }
            return false;
        }

        public string GetKeyValueFromXml(string xmlcolumnValue, string key)
        {
            return this.GetKeyValuesFromXml(xmlcolumnValue).Where(kv => kv.Key == key).Select(kv => kv.Value).FirstOrDefault();
        }

        public class KeyValue
        {
            public readonly string Key;
            public readonly string Value;

            public KeyValue(string key, string value)
            {
                Key = key;
                Value = value;
            }
        }

        public IEnumerable<KeyValue> GetKeyValuesFromXml(string xmlColumnValue)
        {
            if(!string.IsNullOrEmpty(xmlColumnValue))
            using (StringReader reader = new StringReader(xmlColumnValue))
            using (XmlReader xml = XmlReader.Create(reader))
            {
                while (xml.ReadToFollowing("add"))
                {
                    string key = xml.GetAttribute("key");
                    if (key != null)
                    {
                        string value = xml.GetAttribute("value");

                        yield return new KeyValue(key, value);
                    }
                }
            }
        }
    }
}
