using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace Evvinia
{
	/// <summary>
	/// Where a queued item runs: on the user interface thread, or on the background processing thread.
	/// </summary>
	public enum ThreadType
	{
		UI,
		Processing
	}

	/// <summary>
	/// A piece of work for the ThreadQueue.
	/// </summary>
	public interface IThreadItem
	{
		string Name { get; }
		ThreadType ThreadType { get; }
		void Invoke();
	}

	/// <summary>
	/// Queues an action with no argument.
	/// </summary>
	public class ThreadItem : IThreadItem
	{
		private readonly Action action;

		public ThreadItem(Action action, string name, ThreadType threadType)
		{
			this.action = action;
			Name = name;
			ThreadType = threadType;
		}

		public string Name { get; private set; }

		public ThreadType ThreadType { get; private set; }

		public void Invoke()
		{
			action();
		}
	}

	/// <summary>
	/// Queues an action with the argument it is to be run with.
	/// </summary>
	public class ThreadItem<T> : IThreadItem
	{
		private readonly T argument;
		private readonly Action<T> action;

		public ThreadItem(T argument, Action<T> action, string name)
			: this(argument, action, name, ThreadType.Processing)
		{
		}

		public ThreadItem(T argument, Action<T> action, string name, ThreadType threadType)
		{
			this.argument = argument;
			this.action = action;
			Name = name;
			ThreadType = threadType;
		}

		public string Name { get; private set; }

		public ThreadType ThreadType { get; private set; }

		public void Invoke()
		{
			action(argument);
		}
	}

	/// <summary>
	/// Runs queued items in turn: processing items on one background thread, user interface items on the
	/// thread of the application's first open form (or on the background thread while no form is open).
	/// An exception from an item is logged and reported through ThreadException.
	/// </summary>
	public static class ThreadQueue
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(ThreadQueue));
		private static readonly Queue<IThreadItem> items = new Queue<IThreadItem>();
		private static Thread worker;

		public static event Action<string, Exception> ThreadException;

		public static void Queue(IThreadItem item)
		{
			lock (items)
			{
				items.Enqueue(item);
				if (worker == null)
				{
					worker = new Thread(Work) { IsBackground = true, Name = "ThreadQueue" };
					worker.Start();
				}
				Monitor.Pulse(items);
			}
		}

		private static void Work()
		{
			while (true)
			{
				IThreadItem item;
				lock (items)
				{
					while (items.Count == 0)
						Monitor.Wait(items);
					item = items.Dequeue();
				}

				if (item.ThreadType == ThreadType.UI)
				{
					Form ui = UIForm();
					if (ui != null)
					{
						try
						{
							ui.BeginInvoke((MethodInvoker)(() => Run(item)));
							continue;
						}
						catch (InvalidOperationException)
						{
							// the form has gone: run it here
						}
					}
				}
				Run(item);
			}
		}

		private static Form UIForm()
		{
			try
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.IsHandleCreated && !form.IsDisposed)
						return form;
				}
			}
			catch (InvalidOperationException)
			{
				// the collection changed while read
			}
			return null;
		}

		private static void Run(IThreadItem item)
		{
			try
			{
				item.Invoke();
			}
			catch (Exception ex)
			{
				Log.Error("Queued item " + item.Name + " failed", ex);
				var handler = ThreadException;
				if (handler != null)
					handler(item.Name, ex);
			}
		}
	}
}
