/*
 * Maps short permission flag strings to Permission values, falling back to a caller-supplied
 * default or, in the one-argument overload, to YesAllowed.
 */
using System;

namespace Evvinia.EPOD.Processes
{
    public static class Permissions
    {
        public static Permission ToPermission(string value)
        {
            return ToPermission(value, Permission.YesAllowed);
        }

        public static Permission ToPermission(string value, Permission defaultPermission)
        {
            // Null becomes an empty string and matching is case-insensitive, so null and
            // unrecognised text both return the default. TRUE and FALSE are accepted as synonyms
            // for Y and N.
            switch ((value ?? "").ToUpper())
            {
                case "Y": case "TRUE":  return Permission.YesAllowed;
                case "N": case "FALSE": return Permission.NotAllowed;
                case "W":               return Permission.Warn;
                case "C":               return Permission.CommentRequired;
                default:                return defaultPermission;
            }
        }
    }
}
