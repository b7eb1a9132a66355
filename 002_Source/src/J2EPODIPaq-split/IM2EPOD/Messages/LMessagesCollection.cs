/*
 * Loads and counts rows of the L_Messages table through EntitySpaces, optionally limited to one
 * operating site, job set and user. The filtering constructor records the three IDs, and
 * ApplyFilter adds them to every query the collection builds itself: the cached one behind Query
 * and GetDynamicQuery, and the fresh ones behind the two totals. A query given to Load replaces
 * the cached one as it is, without ApplyFilter. QueryReset drops the cached query so the next
 * access rebuilds it with the filter.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'L_Messages' table 
	/// </summary>
	public class LMessagesCollection : esLMessagesCollection, IEnumerable<LMessages>
	{
		private readonly bool filtered;
		private readonly string operatingSiteID;
		private readonly string internalJobSetID;
		private readonly string userID;

		public LMessagesCollection()
		{
		}

		/// <summary>
		/// The messages that are not deleted and are meant for this operating site, job set and user
		/// (an empty site, job set or user on a message means it is meant for all).
		/// </summary>
		public LMessagesCollection(string operatingSiteID, string internalJobSetID, string userID)
		{
			this.filtered = true;
			// Null is turned into "" so each IN list below holds two values; with all three null,
			// only messages whose site, job set and user are all empty match.
			this.operatingSiteID = operatingSiteID ?? "";
			this.internalJobSetID = internalJobSetID ?? "";
			this.userID = userID ?? "";
		}

		public static implicit operator List<LMessages>(LMessagesCollection coll)
		{
			List<LMessages> list = new List<LMessages>();

			foreach (LMessages emp in (IEnumerable<LMessages>)coll)
			{
				list.Add(emp);
			}

			return list;
		}

		#region Messages for the site, job set and user

		private LMessagesQuery ApplyFilter(LMessagesQuery q)
		{
			if (filtered)
			{
				// Each IN pairs the given ID with "". Example: for site S1 and user U1, a message
				// with site "" and user U1 matches, one with user U2 does not, and any row with
				// Deleted = "Y" is left out.
				q.Where(q.OperatingSiteID.In(operatingSiteID, ""),
					q.InternalJobSetID.In(internalJobSetID, ""),
					q.UserID.In(userID, ""),
					q.Deleted != "Y");
			}
			return q;
		}

		public int TotalMessages
		{
			get
			{
				LMessagesQuery q = ApplyFilter(new LMessagesQuery());
				// Each get builds a new query and runs a count on the database, so the value is
				// never cached.
				q.es.CountAll = true;
				return (int)q.ExecuteScalar();
			}
		}

		public int TotalUnreadMessages
		{
			get
			{
				LMessagesQuery q = ApplyFilter(new LMessagesQuery());
				q.Where(q.Or(q.MessageRead.IsNull(), q.MessageRead == false));
				q.es.CountAll = true;
				return (int)q.ExecuteScalar();
			}
		}

		#endregion

		#region Query Logic

		protected override IMetadata Meta
		{
			get
			{
				return LMessagesMetadata.Meta();
			}
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = ApplyFilter(new LMessagesQuery());
				this.InitQuery(query);
			}
			
			return this.query;
		}

		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new LMessages(row);
		}

		protected override esEntity CreateEntity()
		{
			return new LMessages();
		}

		public LMessagesQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = ApplyFilter(new LMessagesQuery());
					this.InitQuery(this.query);
				}
			
				return this.query;
			}
		}

		public void QueryReset() 
		{
			this.query = null;
		}

		public bool Load(LMessagesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		private LMessagesQuery query;
	
		#endregion
		
		public LMessages AddNew()
		{
			LMessages entity = base.AddNewEntity() as LMessages;
			
			return entity;
		}

		public LMessages FindByPrimaryKey(System.String messageID)
		{
			return base.FindByPrimaryKey(messageID) as LMessages;
		}

		#region IEnumerable<LMessages> Members

		IEnumerator<LMessages> IEnumerable<LMessages>.GetEnumerator()
		{
			foreach (object entity in (IEnumerable)this)
			{
				yield return entity as LMessages;
			}
		}

		#endregion
	}
}
