/*
 * Extension methods that read a named field from a SqlCeDataReader and turn DBNull into null for
 * reference types and nullable value types.
 */
using System;

namespace Evvinia.CEApp
{
    public static class SqlCeDataReaderHelpers
    {
        public static T GetValue<T>(this System.Data.SqlServerCe.SqlCeDataReader reader, string fieldName) where T : class
        {
            object value = reader[fieldName];
            if (value is DBNull)
            {
                return null;
            }
            else
            {
                // A stored value of another type throws InvalidCastException.
                return (T)value;
            }
        }

        public static T? GetNullableValue<T>(this System.Data.SqlServerCe.SqlCeDataReader reader, string fieldName) where T : struct
        {
            object value = reader[fieldName];
            if (value is DBNull)
            {
                return null;
            }
            else
            {
                // Unboxing needs the exact type, so a boxed Int32 read as long? throws.
                return (T?)value;
            }
        }
    }
}
