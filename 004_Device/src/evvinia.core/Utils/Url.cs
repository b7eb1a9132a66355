/*
 * Joins two URL parts with a slash unless either side already has one; when both have one, the
 * result keeps both, as in "a/" + "/b" giving "a//b".
 */
using System;

namespace Evvinia.Utils
{
	public class URL
	{
        public static string Combine(string part1, string part2)
        {

            if (part1.EndsWith("/") || part2.StartsWith("/"))
            {
                return String.Format("{0}{1}", part1, part2);
            }
            else
            {
                return String.Format("{0}/{1}", part1, part2);
            }
        }
	}
}
