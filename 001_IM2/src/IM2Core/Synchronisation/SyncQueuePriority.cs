/*
 * Orders and filters sync queue entries by priority class first and relative priority second.
 * CompareTo sorts lower class values ahead of higher ones. Equality and hashing use both fields,
 * so equal priorities compare as zero and hash alike. ContinueChecking and CurrentlyUsable decide
 * during a scan whether a profile may run now.
 */
using System;

namespace Evvinia.CEApp.Synchronisation
{
    /// <summary>
    ///     Combining Enum (SyncPriorityClass) and Int (RelativePriority within a priorityClass).
    ///     SyncPriorityClass is the primary importance, 
    ///     RelativePriority defines the precedence within a class
    /// </summary>
    public class SyncQueuePriority : IComparable<SyncQueuePriority>, IEquatable<SyncQueuePriority>
    {
        public SyncQueuePriority(SyncPriorityClass priorityClass, int relativePriority)
        {
            PriorityClass = priorityClass;
            RelativePriority = relativePriority;
        }

        public readonly SyncPriorityClass PriorityClass;
        public readonly int RelativePriority;

        /// <summary>
        /// Used across a sequence of entries with one shared flag: a UserBlocking entry sets it and
        /// is always accepted, and any other entry is accepted only while no blocking entry has
        /// been seen.
        /// </summary>
        public bool ContinueChecking(ref bool blockingProfileFound)
        {
            if (PriorityClass == SyncPriorityClass.UserBlocking)
            {
                blockingProfileFound = true;
                return true;
            }

            return !blockingProfileFound;
        }

        /// <summary>
        /// Only classes other than UserBlocking and Normal are held back; they run when
        /// idleSyncTime is zero or the inactivity check passes for that time.
        /// </summary>
        public bool CurrentlyUsable(int idleSyncTime)
        {
            switch (PriorityClass)
            {
                case SyncPriorityClass.UserBlocking:
                    return true;

                case SyncPriorityClass.Normal:
                    return true;

                default:
                    return idleSyncTime == 0 || Program.Inactivity.ExternalInactivityCheck(idleSyncTime);
            }
        }

        public int CompareTo(SyncQueuePriority other)
        {
            // Subtracting the enum values gives the difference of their underlying numbers, so the
            // sign reflects class order; for example (Normal, 5) against (Normal, 2) falls through
            // to 5.CompareTo(2), which is positive.
            var compareClass = PriorityClass - other.PriorityClass;
            if (compareClass == 0)
            {
                compareClass = RelativePriority.CompareTo(other.RelativePriority);
            }
            return compareClass;
        }

        #region Equality

        public bool Equals(SyncQueuePriority other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.PriorityClass, PriorityClass) && other.RelativePriority.Equals(RelativePriority);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived type never equals a
            // SyncQueuePriority.
            if (obj.GetType() != typeof(SyncQueuePriority)) return false;
            return Equals((SyncQueuePriority)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (PriorityClass.GetHashCode() * 397) ^ RelativePriority.GetHashCode();
            }
        }

        #endregion Equality

        public override string ToString()
        {
            // A zero relative priority prints just the class name; otherwise it prints the class,
            // a hyphen, and the number, such as "Normal-3".
            return RelativePriority == 0 ? 
                PriorityClass.ToString() : 
                String.Format("{0}-{1}", PriorityClass, RelativePriority);
        }
    }
}
