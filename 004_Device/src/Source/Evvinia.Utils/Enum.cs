/*
 * Generic enum helpers that report failure or fall back to a default instead of throwing.
 */
using System;

namespace Evvinia.Utils
{
    /// <summary>
    /// Typed helpers over System.Enum.
    /// </summary>
    public static class Enum<T>
    {
        public static bool TryParse(string text, out T value)
        {
            value = default(T);
            // An empty text, or a T that is not an enum, gives false with default(T).
            if (string.IsNullOrEmpty(text) || !typeof(T).IsEnum)
                return false;
            try
            {
                // The match ignores case and surrounding spaces. A numeric string is accepted even
                // when no member has that value, so "7" yields (T)7, while a number outside the
                // underlying type gives OverflowException.
                value = (T)System.Enum.Parse(typeof(T), text.Trim(), true);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        public static T Parse(string text, T defaultValue)
        {
            T value;
            return TryParse(text, out value) ? value : defaultValue;
        }

        public static T ClearFlag(T value, T flag)
        {
            // This works on Int64 bits. For example, value 0b0111 with flag 0b0010 gives 0b0101.
            long bits = Convert.ToInt64(value) & ~Convert.ToInt64(flag);
            return (T)System.Enum.ToObject(typeof(T), bits);
        }
    }
}
