/*
 * Returns a string's final tailLength characters, or the whole string when it is shorter.
 */
namespace Evvinia.Utils
{
	public static class StringExtensions
	{
		public static string Last(this string source, int tailLength)
		{
			return tailLength >= source.Length ? source : source.Substring(source.Length - tailLength);
		}
	}
}
