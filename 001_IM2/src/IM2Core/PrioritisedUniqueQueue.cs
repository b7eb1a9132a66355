using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.Synchronisation
{
    public class PrioritisedUniqueQueue<TPriority, TValue> 
        where TPriority : IComparable<TPriority> 
        where TValue : class, IEquatable<TValue>
    {
        #region Private Classes

        private struct Entry
        {
            public readonly TPriority Priority;
            public readonly TValue Value;

            public Entry(TPriority priority, TValue value)
            {
                Priority = priority;
                Value = value;
            }

            public override string ToString()
            {
                return string.Format("{0}/{1}", Value, Priority);
            }
        }

        #endregion Private Classes

        #region Private Members

        /// <summary>
        ///     Contains the values within an enqueued order
        /// </summary>
        private readonly LinkedList<Entry> queue;

        /// <summary>
        ///     Merge behaviour for priorities
        /// </summary>
        private readonly Func<TPriority, TPriority, TPriority> mergePriorities;

        #endregion Private Members

        #region Construction

        public PrioritisedUniqueQueue(Func<TPriority, TPriority, TPriority> mergePriorities)
        {
            this.mergePriorities= mergePriorities;
            queue = new LinkedList<Entry>();
        }

        #endregion Construction

        #region Public Properties

        public bool IsEmpty
        {
            get { return queue.Count == 0; }
        }

        public int Count
        {
            get { return queue.Count; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Adds the given value to the queue at the appropriate location.
        ///     If the value is already on the queue (based on Equals):
        ///     If prefer is false it will update the priority of the existing
        ///     queue item (merging the priorities according to the merge configured 
        ///     in the constructor)
        ///     If prefer is true, the highest priority request will be queued,
        ///     possibly in preference to lower priority clones at the same level.
        /// </summary>
        /// <param name="priority">The priority of the background item</param>
        /// <param name="value">The value being queued</param>
        /// <param name="prefer">Whether any clones at the same level should be preferred to this one</param>
        public void EnQueue(TPriority priority, TValue value, bool prefer)
        {
            var enqueuePriority = priority;

            // See if it's already queued - if so, update its state & remove from its current position
            var current = queue.First;
            while (current != null)
            {
                if (current.Value.Value.Equals(value))
                {
                    // Already queued - remove the old one.
                    enqueuePriority = mergePriorities(current.Value.Priority, priority);

                    // No updated priority? just leave it where it currently is.
                    if (enqueuePriority.Equals(current.Value.Priority))
                    {
                        return;
                    }
                   
                    // Else we've changed the priority, so need to requeue it (and remove it from it's current position)
                    queue.Remove(current);
                    break;
                }

                current = current.Next;
            }

            var newValue = new Entry(enqueuePriority, value);
            
            current = queue.First;
            while (current != null)
            {
                var comparison = current.Value.Priority.CompareTo(enqueuePriority);
                if ((prefer && comparison == 0) || comparison > 0)
                {
                    queue.AddBefore(current, newValue);
                    return;
                }

                current = current.Next;
            }

            queue.AddLast(newValue);
        }

        public TValue DeQueue(Predicate<TPriority> continueLookingTest, Predicate<TPriority> canUseTest, out TPriority priority)
        {
            var first = queue.First;
            while (first != null && continueLookingTest(first.Value.Priority))
            {
                if (canUseTest(first.Value.Priority))
                {
                    queue.Remove(first);
                    priority = first.Value.Priority;
                    return first.Value.Value;
                }

                first = first.Next;
            }

            priority = default(TPriority);
            return default(TValue);
        }

        public void Clear()
        {
            queue.Clear();
        }

        #endregion Public Methods
    }
}
