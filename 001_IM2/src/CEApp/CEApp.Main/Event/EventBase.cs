/*
 * Holds a named event definition's recording flags and a tag-keyed list of callbacks, and fans
 * each event record out to those callbacks. Handlers are added and removed under a lock on the
 * instance. RunCallbacks takes the same lock while it queues one ThreadItem per registered
 * callback, so the list cannot change mid-dispatch. Callbacks are not invoked here; each one goes
 * to ThreadQueue together with its tag and thread type.
 */
using System;
using System.Collections.Generic;

using Evvinia;

namespace Evvinia.CEApp
{
	public class EventBase
	{
        /// <summary>
        /// Pairs a callback with the tag used to find and remove it and with the thread type it is
        /// queued on; all three are fixed at construction.
        /// </summary>
        private class CBWrapper
        {
            /// <summary>
            /// Without an explicit thread type the callback is queued on the Processing thread
            /// type.
            /// </summary>
            public CBWrapper(Action<BraneRio.CEvents> cb, string tag)
            {
                this.Callback = cb;
                this.Tag = tag;
                this.ThreadType = Evvinia.ThreadType.Processing;
            }

            public CBWrapper(Action<BraneRio.CEvents> cb, string tag, Evvinia.ThreadType threadType)
            {
                this.Callback = cb;
                this.Tag = tag;
                this.ThreadType = threadType;
            }

            public Action<BraneRio.CEvents> Callback
            {
                get;
                private set;
            }

            public string Tag
            {
                get;
                private set;
            }

            public ThreadType ThreadType
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Kept in insertion order, which is the order RunCallbacks queues them; tags stay unique
        /// within the list because AddHandler skips duplicates.
        /// </summary>
        private List<CBWrapper> callbacks;

        public EventBase(string name, bool recorded, bool tagGPS, string pointType)
        {
            this.Name = name;
            this.Recorded = recorded;
            this.TagGPS = tagGPS;
            this.PointType = pointType;

            this.callbacks = new List<CBWrapper>();
        }

        public string Name
        {
            get;
            private set;
        }

        public bool Recorded
        {
            get;
            private set;
        }

        public bool TagGPS
        {
            get;
            private set;
        }

        public string PointType
        {
            get;
            private set;
        }

        public void AddHandler(Action<BraneRio.CEvents> callback, string tag)
        {
            AddHandler(callback, tag, ThreadType.Processing);
        }

        /// <summary>
        /// Wraps the callback in a filter so it fires only when the record's EventText equals
        /// eventTextFilter by ordinal comparison. For example, a filter of "Login" passes a record
        /// with text "Login" but not one with "login". The wrapper is registered under tag on the
        /// Processing thread type.
        /// </summary>
        public void AddHandler(string eventTextFilter, Action<BraneRio.CEvents> callback, string tag)
        {
            this.AddHandler(delegate(BraneRio.CEvents e) 
            { 
                if (e.EventText == eventTextFilter) 
                    callback(e); 
            },
            tag,
            ThreadType.Processing);
        }

        public void AddHandler(Action<BraneRio.CEvents> callback, string tag, ThreadType threadType)
        {
            lock (this)
            {
                // A tag that is already present makes this call a no-op: the existing callback is
                // kept, not replaced, so re-registering under the same tag needs RemoveHandler
                // first.
                CBWrapper existing = this.callbacks.Find(delegate(CBWrapper t) { return t.Tag == tag; });

                if (existing == null)
                    this.callbacks.Add(new CBWrapper(callback, tag, threadType));
            }
        }

        public void RemoveHandler(string tag)
        {
            lock (this)
            {
                // An unknown tag leaves the list unchanged.
                CBWrapper existing = this.callbacks.Find(delegate(CBWrapper t) { return t.Tag == tag; });

                if (existing != null)
                    this.callbacks.Remove(existing);
            }
        }

        public void RunCallbacks(BraneRio.CEvents cevent)
        {
            lock (this)
            {
                foreach (CBWrapper wrapper in this.callbacks)
                {
                    // The same cevent instance is handed to every queued item.
                    ThreadQueue.Queue(
                        new ThreadItem<BraneRio.CEvents>(
                            cevent, 
                            wrapper.Callback,
                            wrapper.Tag,
                            wrapper.ThreadType));
                }
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
	}
}
