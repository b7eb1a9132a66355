/*
 * Collects outgoing items in two in-memory lists and sends them in batches from a background
 * thread, then passes the service's replies to handlers chosen by header. Initialise registers the
 * application's sources, each wrapped in a host whose timer pulls data into the main queue. It
 * then sets the logged-on or logged-off timer frequencies and starts the thread that waits on
 * transmitEvent. That event is set by the transmit timer, the power-connected delay and direct
 * triggers. Items added before the thread exists are dropped. Logon and logoff events switch every
 * timer between the two frequency sets and queue a clock request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using Evvinia.WindowsCE.RadioManager;
using Evvinia.CEApp.Communications.DataQueueHandlers;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.HHT;
using Evvinia.Utils;
using BraneRio;
using CEvents = IM2.MAIN.Events;

namespace Evvinia.CEApp.Communications
{
	/// <summary>
	/// Pairs one data source with its own capture timer, which pushes the source's items into
	/// DataQueue.AddData.
	/// </summary>
	public class DataQueueSourceHost
	{
		private Timer timer;
		public IDataQueueSource Source { get; private set; }

		public DataQueueSourceHost(IDataQueueSource source)
		{
			Source = source;
		}

		/// <summary>
		/// A value of -1 in either frequency stops the timer. Otherwise it fires every
		/// timerFrequency minutes, first after one period, so for example 5 gives callbacks at 5,
		/// 10, 15 minutes.
		/// </summary>
		public void UpdateTimer(bool loggedOn, int transmitFrequency)
		{
			var timerFrequency = Source.GetFrequency(loggedOn);

			if (timer == null)
			{
				timer = new Timer(Callback, null, Timeout.Infinite, Timeout.Infinite);
			}
			if (timerFrequency != -1 && transmitFrequency != -1)
			{
				var period = new TimeSpan(0, timerFrequency, 0);
				timer.Change(period, period);
			}
			else
			{
				timer.Change(-1, -1);
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread; AddData takes the queue lock itself.
		/// </summary>
		private void Callback(object ignore)
		{
			foreach (var item in Source.GetData())
				DataQueue.AddData(item);
		}
	}

	public static class DataQueue
	{
		/// <summary>
		/// When the queue exceeds this, Transmit drops the oldest entries.
		/// </summary>
		private const int MaxDataQueue = 400;
		/// <summary>
		/// Caps how many required items go into one transmission; the rest wait for the next one.
		/// </summary>
		private const int MaxRequiredBatch=50;

		private static bool shutdown=false;

		private static List<D> queuedData;
		private static List<D> requiredData;
		private static Dictionary<string, DataQueueSourceHost> dataQueueSources;
		private static Dictionary<string, IDataQueueHandler> dataQueueHandlers;

		private static readonly ILog Log = LogManager.GetLogger(typeof(DataQueue));

		private static Timer transmitTimer, powerTimer;

		private static string serialNo;

		/*
		 * The thread waits on this event (or signal), in order to achieve transmitting data the thread is
		 * signalled here, that it is time to transmit data. 
		 * 
		 * (N.B. AutoResetEvent and ManualResetEvent both STARTS in the 'not signalled' state.)
		 */
		private static AutoResetEvent transmitEvent;

		static DataQueue()
		{
			transmitEvent = new AutoResetEvent(false);

			dataQueueSources = new Dictionary<string, DataQueueSourceHost>();
			dataQueueHandlers = new Dictionary<string, IDataQueueHandler>();

			// Handlers are keyed by Header, so two handlers with the same header would throw
			// ArgumentException here.
			AddDataQueueHandler(new ClockSetHandler());
			AddDataQueueHandler(new DirectoryListingHandler());
			AddDataQueueHandler(new FileRequestHandler());
			AddDataQueueHandler(new QueryHandler());
			AddDataQueueHandler(new SyncHandler());
			AddDataQueueHandler(new TableSizeHandler());
			AddDataQueueHandler(new PhoneNumberCollectionHandler());
			AddDataQueueHandler(new LogLevelHandler());

			queuedData = new List<D>();
			requiredData = new List<D>();
		}


		static Thread thread;
		private static IDataService dataService;

		/// <summary>
		/// Nothing beyond subscribing to events and storing the service happens when the service is
		/// not initialised; the thread is then never started, so AddData and AddRequiredData ignore
		/// all items.
		/// </summary>
		public static void Initialise(IDataService dataService, bool needDateAsSoonAsPossible)
		{
			IM2.MAIN.Events.Span.Logon.Start.AddHandler(OnLogon, "DataQueue.Logon");
			IM2.MAIN.Events.Span.Logon.End.AddHandler(OnLogoff, "DataQueue.Logoff");
			IM2.MAIN.Events.Sync.Completed.AddHandler(OnSync, "DataQueue.Sync");
			IM2.MAIN.Events.Instant.PowerConnected.AddHandler(OnPowerConnected, "DataQueue.PowerConnected");

			DataQueue.dataService = dataService;

			if (DataQueue.dataService.IsInitialised)
			{
				serialNo = HHT.Hardware.Instance.Device.ESN;

				Program.AppEntryPoint.AddDataQueueSources();

				if (needDateAsSoonAsPossible)
				{
					// Sends a clock request synchronously on the calling thread, before the worker
					// thread exists.
					ProcessItems(new D { T = "C", P = "?" });
				}

				if (UserAPI.PrimaryUser != null)
				{
					LoggedOnTimers();
				}
				else
				{
					LoggedOffTimers();
				}

				// A background thread, so it does not keep the process alive at exit.
				thread = new Thread(Transmit) { IsBackground = true, Name = "DataQueue", Priority = ThreadPriority.BelowNormal };
				thread.Start();

				RequestClockSync();

                // Sets the event once so the thread sends the queued clock request without waiting
                // for a timer.
                TriggerTransmission(null);
			}
		}

		public static void AddDataQueueSource(IDataQueueSource source)
		{
			// Source names must be unique; Dictionary.Add throws on a duplicate.
			dataQueueSources.Add(source.Name, new DataQueueSourceHost(source));
		}

		public static void AddDataQueueHandler(IDataQueueHandler handler)
		{
			dataQueueHandlers.Add(handler.Header, handler);
		}

		public static void AddData(ICommunicable item)
		{
			// Items are dropped until Initialise has started the worker thread.
			if (thread == null) return;

			// Only DataType and Payload are copied into the T and P fields.
			var data = new D { T = item.DataType, P = item.Payload };

			lock (queuedData)
			{
				queuedData.Add(data);
			}
		}

		public static void AddRequiredData(ICommunicable item)
		{
			if (thread == null) return;

			var data = new D { T = item.DataType, P = item.Payload };

			// NOTE: this queue is expected to remain small - and will be transmitted with the main queue,
			// NOTE: and preferentially in order.
			lock (requiredData)
			{
				requiredData.Add(data);
			}
		}

		private static void OnLogon(BraneRio.CEvents cevent)
		{
			LoggedOnTimers();
			RequestClockSync();
		}

		private static void OnLogoff(BraneRio.CEvents cevent)
		{
			LoggedOffTimers();
			RequestClockSync();
		}

		private static void OnSync(BraneRio.CEvents cevent)
		{
            Log.DebugFormat("OnSync {0}", cevent.EventText);
			if (cevent.EventText == "Reference")
				RequestClockSync();
		}

		private static void OnPowerConnected(BraneRio.CEvents cevent)
		{
			Log.Debug("DataQueue.OnPowerConnected");
			// Example: the default of 15 starts a one-shot timer that triggers a transmission 15
			// seconds after power is connected.
			var interval = Program.BaseConfig.DataQueue_PowerConnectedDelay;
			if (interval >= 0)
			{
				powerTimer = new Timer(OnPowerDelayTimer, null, interval * 1000, Timeout.Infinite);
			}
		}

		private static void OnPowerDelayTimer(object state)
		{
			TriggerTransmission(null);

			// Reads the field once so that the null check and Dispose act on the same timer.
			var timer = powerTimer;
			if (timer != null)
			{
				timer.Dispose();
			}
		}

		private static void UpdateTimer(ref Timer timer, int timerFrequency, int transmitFrequency, TimerCallback callback)
		{
			if (timer == null)
			{
				timer = new Timer(callback, null, Timeout.Infinite, Timeout.Infinite);
			}

			if (timerFrequency != -1 && transmitFrequency != -1)
			{
				var period = new TimeSpan(0, timerFrequency, 0);
				timer.Change(period, period);
			}
			else
			{
				timer.Change(-1, -1);
			}
		}

		private static void CleanUpTimer(ref Timer timer)
		{
			if (timer != null)
			{
				timer.Change(-1, -1);
				timer.Dispose();
				timer = null;
			}
		}

		private static void LoggedOnTimers()
		{
			var transmitFrequency = Program.BaseConfig.DataQueue_Transmit;
			foreach (var item in dataQueueSources)
			{
				item.Value.UpdateTimer(true, transmitFrequency);
			}

			// The transmit frequency is passed as both arguments, so -1 stops the transmit timer.
			UpdateTimer(ref transmitTimer, transmitFrequency, transmitFrequency, TriggerTransmission);
		}

		private static void LoggedOffTimers()
		{
			var transmitFrequency = Program.BaseConfig.DataQueue_TransmitLoggedOff;
			foreach (var item in dataQueueSources)
			{
				item.Value.UpdateTimer(false, transmitFrequency);
			}

			UpdateTimer(ref transmitTimer, transmitFrequency, transmitFrequency, TriggerTransmission);
		}

		public static void AddAcknowledgement(string messageID)
		{
			// Acknowledgements use the required queue, so each send includes at most
			// MaxRequiredBatch of them.
			AddRequiredData(new SimpleMessage { DataType = "A", Payload = messageID });
		}

		private static void RequestClockSync()
		{
			AddRequiredData(new SimpleMessage { DataType = "C", Payload = "?" });
		}

		private static void TriggerTransmission(object ignore)
		{
			transmitEvent.Set();
		}

		private static void Transmit()
		{
			// WaitOne blocks until one of the triggers sets the event, which then resets itself
			// after releasing this thread.
			while (transmitEvent.WaitOne()) 
			{
				var dataCount = 0;
				lock (queuedData)
				{
					dataCount=queuedData.Count;
					// Example: 450 queued items removes the first 50, keeping the newest 400.
					if (dataCount > MaxDataQueue)
					{
						queuedData.RemoveRange(0, dataCount - MaxDataQueue);
						dataCount = queuedData.Count;
					}
				}

				var requiredCount = 0;
				lock (requiredData)
				{
					// Might grow in the meanwhile - will pick those up next time around; 
					requiredCount = requiredData.Count;
					if (requiredCount > MaxRequiredBatch)
						requiredCount = MaxRequiredBatch;
				}

				var processed = false;
				if (dataCount + requiredCount > 0)
				{
					// Main-queue items come first in the batch, followed by at most
					// MaxRequiredBatch required items.
					var allData = new D[dataCount+requiredCount];
					queuedData.CopyTo(0, allData, 0, dataCount);
					requiredData.CopyTo(0, allData, dataCount, requiredCount);

					processed=ProcessItems(allData);
				}

				// Items are removed only after a successful send. RemoveRange(0, count) removes
				// just the prefix that was sent, so items added during the send stay queued.
				if (processed)
				{
					lock (queuedData)
					{
						queuedData.RemoveRange(0, dataCount);
					}
					lock (requiredData)
					{
						requiredData.RemoveRange(0, requiredCount);
					}
				}

				lock (transmitTimer)
				{
					if (shutdown)
						break;
				}
			}
		}

		/// <summary>
		/// Returns true only when the service was available, the batch was non-empty and Record
		/// returned. Exceptions are logged rather than rethrown so the worker loop keeps running.
		/// </summary>
		private static bool ProcessItems(params D[] items)
		{
			var result=false;
			try
			{
				if (dataService.IsAvailable && items.Length>0)
				{
					RadioManager.IndicateNetworkTraffic(RadioManager.NetworkTraffic.MulitpleSent);

					D[] returnedData = dataService.Record(serialNo, items);
					result = true;
					HandleReturnedData(returnedData);
				}
			}
			catch (DataServiceConnectionException exception)
			{
				Log.DebugFormat("Problem during DataService request {0}", exception);
			}
			catch (Exception exception) // NOTE: don't let worker thread die 'silently'
			{
				Log.WarnFormat("Exception during data request {0}\r\n{1}", exception, exception.AllStackTraces());
			}
			finally
			{
				// Runs on every path, so the network-traffic indicator is always reset after a
				// request.
				RadioManager.IndicateNetworkTraffic(RadioManager.NetworkTraffic.None);
			}
		
			return result;
		}

		/// <summary>
		/// Calls Begin on every handler, then Handle for each reply whose T matches a header, then
		/// Commit on every handler. Replies with unknown headers are skipped, and a failure in one
		/// Handle call does not stop the rest.
		/// </summary>
		private static void HandleReturnedData(D[] d)
		{
			foreach (var item in dataQueueHandlers)
			{
				item.Value.Begin();
			}

			foreach (D command in d)
			{
				try
				{
					if (dataQueueHandlers.ContainsKey(command.T))
						dataQueueHandlers[command.T].Handle(command.P);
				}
				catch { }   // No error support as it is not deterministic
			}

			foreach (var item in dataQueueHandlers)
			{
				item.Value.Commit();
			}
		}
    }

}
