/*
 * Queues actions for later draining, with a lock guarding only the queue itself so a running
 * action can enqueue more without deadlock.
 */
using System;
using System.Collections.Generic;

namespace Evvinia
{
    public class ActionQueue
    {
        private Queue<Action> queue;
        private int skipQueue;
        private object lockObject = new object();

        public ActionQueue()
        {
            this.queue = new Queue<Action>();
        }

        private int Count
        {
            get
            {
                lock (lockObject)
                {
                    return queue.Count;
                }
            }
        }

        public void Enqueue(Action action)
        {
            lock (lockObject)
            {
                queue.Enqueue(action);
            }
        }

        public void ProcessActions()
        {
            // Count is re-read after every action, so actions enqueued while draining also run
            // before this returns.
            for (var count = Count; count > 0; count = Count)
            {
                var action = Dequeue();
                action();
            }
        }

        /// <summary>
        /// Runs actions until the queue is empty or timeout ms have passed since start. When an
        /// overrun took longer than interval, skipQueue is set to 2 and drops to 1 on exit, so the
        /// next call runs nothing and resets it. For example, with timeout 50 and interval 100, an
        /// action taking 120 ms skips one call, while one taking 80 ms does not. Returns true only
        /// when no actions remain.
        /// </summary>
        public bool ProcessActions(int timeout, int interval)
        {
            var count = Count;

            var start = Environment.TickCount;
            var until = start + timeout;

            while (count > 0 && skipQueue == 0)
            {
                var action = Dequeue();
                action();

                count = Count;

                var current = Environment.TickCount;
                if (until < current)
                {
                    if (current - start <= interval)
                    {
                        break;
                    }
                    else
                    {
                        skipQueue = 2;
                        break;
                    }
                }
            }

            skipQueue = Math.Max(0, skipQueue - 1);

            return count == 0;
        }

        private Action Dequeue()
        {
            Action action;

            lock (lockObject)
            {
                action = queue.Dequeue();
            }

            return action;
        }
    }
}
