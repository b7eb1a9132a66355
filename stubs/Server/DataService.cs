// IM2 server stand-in: the data service (contract IDataService, namespace http://dataservice.example/) that the client's
// DataService proxy calls at Data/Data.svc: Record (the data queue), AddEvent, GetInternalJobSetID, SetJobInProgress,
// ClearJobInProgress, CreateCapturedJobSetRecord, CheckForPendingUpdateModeChange, GetMSDConfig. Answers come from the
// server tables (Server_* for what only the server keeps).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Mono.Data.Sqlite;

namespace IM2.Server
{
	public class DataService
	{
		public static readonly XNamespace Ns = "http://dataservice.example/";
		readonly ServerDatabase db;

		public DataService(ServerDatabase db)
		{
			this.db = db;
		}

		public SoapService Service()
		{
			SoapService s = new SoapService { Name = "Data", PathPattern = new Regex(@"/Data/Data\.svc$", RegexOptions.IgnoreCase) };
			s.Operations["Record"] = Record;
			s.Operations["AddEvent"] = AddEvent;
			s.Operations["GetInternalJobSetID"] = GetInternalJobSetID;
			s.Operations["SetJobInProgress"] = SetJobInProgress;
			s.Operations["ClearJobInProgress"] = ClearJobInProgress;
			s.Operations["CreateCapturedJobSetRecord"] = CreateCapturedJobSetRecord;
			s.Operations["CheckForPendingUpdateModeChange"] = CheckForPendingUpdateModeChange;
			s.Operations["GetMSDConfig"] = GetMSDConfig;
			return s;
		}

		static XElement Result(string operation, object value)
		{
			XElement result = value == null ? SoapHost.Nil(Ns + (operation + "Result")) : new XElement(Ns + (operation + "Result"), value);
			return new XElement(Ns + (operation + "Response"), result);
		}

		static string Bool(bool b)
		{
			return b ? "true" : "false";
		}

		/// <summary>
		/// The data queue's batch (D items: T header, P payload): every item is stored; acknowledgements (A) mark the
		/// server command they answer; the answer holds the server time for a clock request (C) and the commands queued
		/// for the device in Server_Command, each as its header with payload "correlation id,arguments", offered again in
		/// every answer until the device acknowledges it (the urgent data call reads no answer).
		/// </summary>
		XElement Record(SoapRequest request)
		{
			string serialNo = SoapHost.Text(request.Operation, "s");
			List<KeyValuePair<string, string>> items = SoapHost.Children(SoapHost.Child(request.Operation, "d"), "D")
				.Select(d => new KeyValuePair<string, string>(SoapHost.Text(d, "T") ?? string.Empty, SoapHost.Text(d, "P") ?? string.Empty)).ToList();
			DateTime now = DateTime.UtcNow;
			List<XElement> answer = db.InTransaction((conn, tx) =>
			{
				List<XElement> replies = new List<XElement>();
				bool clock = false;
				foreach (KeyValuePair<string, string> item in items)
				{
					ServerDatabase.Execute(conn, tx, "INSERT INTO Server_DataRecord (SerialNo, Header, Payload, ReceivedAt) VALUES (@p0, @p1, @p2, @p3)",
						serialNo, item.Key, item.Value, now);
					if (item.Key == "C")
						clock = true;
					else if (item.Key == "A")
						ServerDatabase.Execute(conn, tx, "UPDATE Server_Command SET AckedAt = @p0 WHERE CAST(ID AS TEXT) = @p1 AND SerialNo = @p2 AND AckedAt IS NULL",
							now, item.Value.Split(',')[0].Trim(), serialNo);
				}
				if (clock)
					replies.Add(D("C", now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)));
				foreach (Dictionary<string, object> c in ServerDatabase.Query(conn, tx,
					"SELECT ID, Header, Payload FROM Server_Command WHERE SerialNo = @p0 AND AckedAt IS NULL ORDER BY ID", serialNo))
				{
					string payload = Convert.ToString(c["ID"], CultureInfo.InvariantCulture);
					if (!string.IsNullOrEmpty(c["Payload"] as string))
						payload += "," + c["Payload"];
					replies.Add(D((string)c["Header"], payload));
					ServerDatabase.Execute(conn, tx, "UPDATE Server_Command SET SentAt = @p0 WHERE ID = @p1 AND SentAt IS NULL", now, c["ID"]);
				}
				return replies;
			});
			return new XElement(Ns + "RecordResponse", new XElement(Ns + "RecordResult", answer));
		}

		static XElement D(string t, string p)
		{
			return new XElement(Ns + "D", new XElement(Ns + "T", t), new XElement(Ns + "P", p));
		}

		/// <summary>An urgent event: stored in C_Events (with its position in C_GPS); the answer is the event's ID.</summary>
		XElement AddEvent(SoapRequest request)
		{
			XElement e = SoapHost.Child(request.Operation, "eventData");
			XElement g = SoapHost.Child(request.Operation, "gpsData");
			if (e == null || string.IsNullOrEmpty(SoapHost.Text(e, "EventType")))
				throw new SoapFaultException("AddEvent needs eventData with an EventType");
			Guid id = Guid.NewGuid();
			db.InTransaction((conn, tx) =>
			{
				Guid? gpsId = null;
				XElement location = SoapHost.Child(g, "Location");
				if (location != null)
				{
					gpsId = Guid.NewGuid();
					XElement precision = SoapHost.Child(g, "Precision"), additional = SoapHost.Child(g, "Additional");
					ServerDatabase.Execute(conn, tx,
						"INSERT INTO C_GPS (Id, SerialNo, DeviceTime, Latitude, Longitude, Speed, GPSTime, Heading, AboveSeaLevel, Pdop, Vdop, Hdop, " +
						"OperatingSiteID, UserID, VehicleID, FixType, FixQuality, InternalJobSetID) VALUES " +
						"(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17)",
						gpsId, SoapHost.Text(e, "SerialNo") ?? string.Empty, SoapHost.Date(g, "DeviceTime") ?? DateTime.UtcNow,
						Number(location, "SignedLatitude"), Number(location, "SignedLongitude"), Number(additional, "Velocity"),
						SoapHost.Date(location, "GPSDateTime"), Number(additional, "Heading"), Number(additional, "AboveSeaLevel"),
						Number(precision, "Positional"), Number(precision, "Vertical"), Number(precision, "Horizontal"),
						SoapHost.Text(e, "OperatingSiteID"), SoapHost.Text(e, "PrimaryUserID"), SoapHost.Text(g, "VehicleID"),
						First(SoapHost.Text(g, "FixType")), First(SoapHost.Text(g, "FixQuality")), SoapHost.Text(e, "InternalJobSetID"));
				}
				string questionnaire = SoapHost.Text(e, "QuestionnaireID");
				Guid questionnaireId;
				ServerDatabase.Execute(conn, tx,
					"INSERT INTO C_Events (ID, SerialNo, EventType, EventTime, EventGPS, EventPointType, RelatedStartEvent, PrimaryUserID, InternalJobSetID, " +
					"InternalJobID, InternalTaskID, InternalItemID, EventText, Additional1, Additional2, RecordedAt, QuestionnaireID, OperatingSiteID, Context) VALUES " +
					"(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18)",
					id, SoapHost.Text(e, "SerialNo") ?? string.Empty, SoapHost.Text(e, "EventType"), SoapHost.Date(e, "EventTime") ?? DateTime.UtcNow, gpsId,
					First(SoapHost.Text(e, "EventPointType")) ?? "I", SoapHost.Guid(e, "RelatedStartEvent"), SoapHost.Text(e, "PrimaryUserID"),
					SoapHost.Text(e, "InternalJobSetID"), SoapHost.Text(e, "InternalJobID"), SoapHost.Text(e, "InternalTaskID"), SoapHost.Text(e, "InternalItemID"),
					SoapHost.Text(e, "EventText"), SoapHost.Text(e, "Additional1"), SoapHost.Text(e, "Additional2"), DateTime.UtcNow,
					Guid.TryParse(questionnaire, out questionnaireId) ? (object)questionnaireId : null,
					SoapHost.Text(e, "OperatingSiteID"), SoapHost.Text(e, "Context"));
				return 0;
			});
			return Result("AddEvent", id.ToString("D"));
		}

		static object Number(XElement parent, string name)
		{
			string s = SoapHost.Text(parent, name);
			return string.IsNullOrEmpty(s) ? null : (object)double.Parse(s, CultureInfo.InvariantCulture);
		}

		static string First(string s)
		{
			return string.IsNullOrEmpty(s) ? null : s.Substring(0, 1);
		}

		/// <summary>
		/// The job set of the operating site whose customer or displayed ID is the one entered (any, when none is entered),
		/// scheduled for the user (or for no one), chosen by date as the match type says; an empty answer when none fits.
		/// </summary>
		XElement GetInternalJobSetID(SoapRequest request)
		{
			XElement op = request.Operation;
			string site = SoapHost.Text(op, "operatingSiteId"), user = SoapHost.Text(op, "userId"), runId = SoapHost.Text(op, "customerJobSetId");
			DateTime? date = SoapHost.Date(op, "preferredDate");
			string match = SoapHost.Text(op, "dateMatchType") ?? "None";
			string found = db.InTransaction((conn, tx) =>
			{
				List<object> args = new List<object> { site };
				string sql = "SELECT InternalJobSetID, JobSetDate, JobSetDuration FROM M_JobSetData WHERE OperatingSiteID = @p0";
				if (!string.IsNullOrEmpty(user))
				{
					args.Add(user);
					sql += " AND (ScheduledUser = @p1 OR ScheduledUser IS NULL OR ScheduledUser = '')";
				}
				if (!string.IsNullOrEmpty(runId))
				{
					args.Add(runId);
					sql += string.Format(" AND (CustomerJobSetID = @p{0} OR DisplayedJobSetID = @p{0} OR InternalJobSetID = @p{0})", args.Count - 1);
				}
				List<Dictionary<string, object>> sets = ServerDatabase.Query(conn, tx, sql, args.ToArray());
				IEnumerable<Dictionary<string, object>> candidates = sets.Where(s => s["JobSetDate"] != null);
				Func<Dictionary<string, object>, DateTime> start = s => ((DateTime)ServerDatabase.FromStored(s["JobSetDate"], typeof(DateTime))).Date;
				Func<Dictionary<string, object>, DateTime> end = s => start(s).AddDays(Math.Max(1, Convert.ToInt32(s["JobSetDuration"] ?? 1L)));
				DateTime d = (date ?? DateTime.MinValue).Date;
				switch (match)
				{
					case "OnDate":
						candidates = candidates.Where(s => start(s) == d);
						break;
					case "WithinCurrentDuration":
					case "WithinSpecifiedDuration":
					case "DateWithinJobSetDuration":
						candidates = candidates.Where(s => start(s) <= d && d < end(s));
						break;
					case "EarliestAfterDate":
						candidates = candidates.Where(s => start(s) >= d).OrderBy(start);
						break;
					case "ClosestToDate":
						candidates = candidates.OrderBy(s => Math.Abs((start(s) - d).TotalDays));
						break;
					default:
						candidates = sets.OrderBy(s => s["JobSetDate"] == null ? DateTime.MaxValue : start(s));
						break;
				}
				Dictionary<string, object> chosen = candidates.FirstOrDefault();
				return chosen == null ? string.Empty : (string)chosen["InternalJobSetID"];
			});
			return Result("GetInternalJobSetID", found);
		}

		/// <summary>
		/// Marks a job as in progress on a device: Fail for a job the server does not know, InProgressOnOtherDevice when
		/// another device holds it, NeedsSync when the job (or its tasks or items) changed on the server, by anyone but
		/// this client, after the client's last download; otherwise Success.
		/// </summary>
		XElement SetJobInProgress(SoapRequest request)
		{
			XElement op = request.Operation;
			string job = SoapHost.Text(op, "internalJobId"), serialNo = SoapHost.Text(op, "clientSerialNo");
			DateTime lastSync = SoapHost.Date(op, "lastSyncAnchorTime") ?? DateTime.MinValue;
			Guid? clientId = SoapHost.Guid(op, "syncClientId");
			string client = clientId.HasValue ? clientId.Value.ToString("D") : string.Empty;
			string result = db.InTransaction((conn, tx) =>
			{
				if (ServerDatabase.Scalar(conn, tx, "SELECT 1 FROM M_JobData WHERE InternalJobID = @p0", job) == null)
					return "Fail";
				object holder = ServerDatabase.Scalar(conn, tx, "SELECT SerialNo FROM Server_JobInProgress WHERE InternalJobID = @p0", job);
				if (holder != null && !string.Equals((string)holder, serialNo, StringComparison.OrdinalIgnoreCase))
					return "InProgressOnOtherDevice";
				object changed = ServerDatabase.Scalar(conn, tx,
					"SELECT MAX(c) FROM (" +
					"SELECT __changed AS c FROM M_JobData WHERE InternalJobID = @p0 AND (__client IS NULL OR __client <> @p1) UNION ALL " +
					"SELECT __changed FROM M_TaskData WHERE InternalJobID = @p0 AND (__client IS NULL OR __client <> @p1) UNION ALL " +
					"SELECT i.__changed FROM M_ItemData i JOIN M_TaskData t ON t.InternalTaskID = i.InternalTaskID WHERE t.InternalJobID = @p0 AND (i.__client IS NULL OR i.__client <> @p1))",
					job, client);
				if (changed != null && (DateTime)ServerDatabase.FromStored(changed, typeof(DateTime)) > lastSync)
					return "NeedsSync";
				ServerDatabase.Execute(conn, tx, "INSERT OR REPLACE INTO Server_JobInProgress (InternalJobID, SerialNo, ClientId, Since) VALUES (@p0, @p1, @p2, @p3)",
					job, serialNo, client, DateTime.UtcNow);
				return "Success";
			});
			return Result("SetJobInProgress", result);
		}

		/// <summary>Releases a job the device holds; false when that device did not hold it.</summary>
		XElement ClearJobInProgress(SoapRequest request)
		{
			string job = SoapHost.Text(request.Operation, "internalJobId"), serialNo = SoapHost.Text(request.Operation, "clientSerialNo");
			int n = db.InTransaction((conn, tx) =>
				ServerDatabase.Execute(conn, tx, "DELETE FROM Server_JobInProgress WHERE InternalJobID = @p0 AND SerialNo = @p1", job, serialNo));
			return Result("ClearJobInProgress", Bool(n > 0));
		}

		/// <summary>Records that a device took a job set (its captured record); false for a job set the server does not know.</summary>
		XElement CreateCapturedJobSetRecord(SoapRequest request)
		{
			XElement op = request.Operation;
			string jobSet = SoapHost.Text(op, "internalJobSetId");
			Guid? captured = SoapHost.Guid(op, "capturedJobSetId");
			bool ok = db.InTransaction((conn, tx) =>
			{
				if (captured == null || ServerDatabase.Scalar(conn, tx, "SELECT 1 FROM M_JobSetData WHERE InternalJobSetID = @p0", jobSet) == null)
					return false;
				ServerDatabase.Execute(conn, tx,
					"INSERT OR REPLACE INTO Server_CapturedJobSet (CapturedJobSetID, InternalJobSetID, PrimaryUserID, Status, SerialNo, RecordedAt) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
					captured, jobSet, SoapHost.Text(op, "primaryUserId"), SoapHost.Text(op, "status"), SoapHost.Text(op, "serialNo"), DateTime.UtcNow);
				return true;
			});
			return Result("CreateCapturedJobSetRecord", Bool(ok));
		}

		/// <summary>
		/// The update mode the device is to use: a pending change queued for it in Server_UpdateMode, otherwise its current
		/// mode. A device that reports the pending mode as its own has taken the change, which is then done.
		/// </summary>
		XElement CheckForPendingUpdateModeChange(SoapRequest request)
		{
			string serialNo = SoapHost.Text(request.Operation, "serialNo");
			string current = SoapHost.Text(request.Operation, "currentMode") ?? "Automatic";
			string mode = db.InTransaction((conn, tx) =>
			{
				string pending = ServerDatabase.Scalar(conn, tx, "SELECT PendingMode FROM Server_UpdateMode WHERE SerialNo = @p0", serialNo) as string;
				if (pending == null)
					return current;
				if (pending == current)
					ServerDatabase.Execute(conn, tx, "DELETE FROM Server_UpdateMode WHERE SerialNo = @p0", serialNo);
				return pending;
			});
			return Result("CheckForPendingUpdateModeChange", mode);
		}

		/// <summary>The MSD configuration of a software version for a device type (Server_MSDConfig); empty when there is none.</summary>
		XElement GetMSDConfig(SoapRequest request)
		{
			string type = SoapHost.Text(request.Operation, "hhtType"), version = SoapHost.Text(request.Operation, "versionNumber");
			string config = db.InTransaction((conn, tx) =>
				ServerDatabase.Scalar(conn, tx,
					"SELECT Config FROM Server_MSDConfig WHERE SoftwareVersion = @p1 AND (HHTType = @p0 OR HHTType = '*') ORDER BY HHTType = '*'", type, version) as string);
			return Result("GetMSDConfig", config ?? string.Empty);
		}
	}
}
