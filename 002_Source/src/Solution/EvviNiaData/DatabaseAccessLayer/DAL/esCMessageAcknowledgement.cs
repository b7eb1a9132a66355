using System;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
        /// <summary>
	/// Encapsulates the 'CMessageAcknowledgement' table
	/// </summary>

	[Serializable]
	public abstract class esCMessageAcknowledgementCollection : CollectionBase
	{
		public esCMessageAcknowledgementCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "CMessageAcknowledgementCollection";
		}		
		
		/// <summary>
		/// Initializes the collection by associating it with a dynamic query.
		/// </summary>
		/// <param name="query">The 'query' to load the collection from.</param>		
		protected void InitQuery(esCMessageAcknowledgementQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = this.Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			return (this.RowCount > 0) ? true : false;
		}
		
		protected override void HookupQuery(esDynamicQuery query)	
		{
			this.InitQuery(query as esCMessageAcknowledgementQuery);
		}
		
		#region Detach/Attach Entity Methods
		
		/// <summary>
		/// Detaches the 'CMessageAcknowledgement' object
		/// </summary>
		/// <returns>Returns the same entity only detached</returns>
		public virtual CMessageAcknowledgement DetachEntity(CMessageAcknowledgement entity)
		{
			return base.DetachEntity(entity) as CMessageAcknowledgement;
		}
		
		/// <summary>
		/// Attaches the 'entity' object to this collection.
		/// </summary>
		public virtual CMessageAcknowledgement AttachEntity(CMessageAcknowledgement entity)
		{
			return base.AttachEntity(entity) as CMessageAcknowledgement;
		}
		
		#endregion

		#region Combine Methods
	
		/// <summary>
		/// Combines data from the provided collection into this collection.
		/// </summary>
		public virtual void Combine(CMessageAcknowledgementCollection collection)
		{
			base.Combine(collection);
		}
		
		#endregion
	
		/// <summary>
		/// Gets the associated, instantiated 'CMessageAcknowledgement' object
		/// </summary>
		public CMessageAcknowledgement this[int index]
		{
			get
			{
				return base[index] as CMessageAcknowledgement;
			}
		}
		
		public override System.Type GetEntityType()
		{
			return typeof(CMessageAcknowledgement);
		}
		
	}

        /// <summary>
	/// Encapsulates the 'CMessageAcknowledgement' table
	/// </summary>
	[Serializable]
	public abstract class esCMessageAcknowledgement : EntityBase
	{
		[NonSerialized]
		private esCMessageAcknowledgement.esStrings esstrings;
		protected virtual esCMessageAcknowledgementQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esCMessageAcknowledgement()
		{}
		
		/// <summary>
		/// Initializes this Entity with the given row.
		/// </summary>
		/// <param name="row">The 'row' to initialize the object from.</param>		
		public esCMessageAcknowledgement(DataRow row) : base(row) { }
		#region LoadBy Methods
        
        /// <summary>
		/// Loads a single row by its primary key, using the connection's SQL access type.
		/// </summary>
		/// <param name="acknowledgementID"></param>
		/// <returns>Returns bool indicating if the load was successful.</returns>
		public virtual bool LoadByPrimaryKey(System.Guid acknowledgementID)
		{
			if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(acknowledgementID);
			else
				return LoadByPrimaryKeyStoredProcedure(acknowledgementID);
		}

		/// <summary>
		/// Loads a single row by its primary key, using the given SQL access type.
		/// </summary>
		/// <param name="acknowledgementID"></param>
		/// <returns>Returns bool indicating if the load was successful.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid acknowledgementID)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(acknowledgementID);
			else
				return LoadByPrimaryKeyStoredProcedure(acknowledgementID);
		}
			
		/// <summary>
		/// Loads a single row by its primary key via a dynamic query.
		/// </summary>
		/// <param name="acknowledgementID"></param>
		/// <returns>Returns bool indicating if the load was successful.</returns>
		private bool LoadByPrimaryKeyDynamic(System.Guid acknowledgementID)
		{
			esCMessageAcknowledgementQuery query = this.GetDynamicQuery();
			query.Where(query.AcknowledgementID == acknowledgementID);
			return query.Load();
		}
		
		/// <summary>
		/// Loads a single row of via the stored procedure spLoadByPrimaryKey.
		/// </summary>
		/// <param name="acknowledgementID"></param>
		/// <returns>Returns bool indicating if the load was successful.</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid acknowledgementID)
		{
			esParameters parms = new esParameters();
			parms.Add("AcknowledgementID",acknowledgementID);		
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region IExportable Members

		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}

		public override void SetProperty(string name, object value)
		{
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			
			if (col != null)
			{
				if (value == null || value is string)
				{
					switch (name)
					{
						case "AcknowledgementID": this.str.AcknowledgementID = (string)value; break;
						case "MessageID": this.str.MessageID = (string)value; break;
						case "UserID": this.str.UserID = (string)value; break;
						case "AcknowledgementDate": this.str.AcknowledgementDate = (string)value; break;
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;
					}
				}
				else
				{
					switch (name)
					{
						case "AcknowledgementID": this.AcknowledgementID = (System.Nullable<System.Guid>)value; break;
						case "AcknowledgementDate": this.AcknowledgementDate = (System.Nullable<System.DateTime>)value; break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		#region Properties
		#region AcknowledgementID
		
		/// <summary>
		/// Maps to CMessageAcknowledgement.AcknowledgementID
		/// </summary>
		virtual public System.Nullable<System.Guid> AcknowledgementID
		{
			get
			{
				return base.GetSystemGuid("AcknowledgementID");
			}
			
			set
			{
				base.SetSystemGuid("AcknowledgementID", value);
			}
		}
		#endregion
		
		#region MessageID
		
		/// <summary>
		/// Maps to CMessageAcknowledgement.MessageID
		/// </summary>
		virtual public System.String MessageID
		{
			get
			{
				return base.GetSystemString("MessageID");
			}
			
			set
			{
				base.SetSystemString("MessageID", value);
			}
		}
		#endregion
		
		#region UserID
		
		/// <summary>
		/// Maps to CMessageAcknowledgement.UserID
		/// </summary>
		virtual public System.String UserID
		{
			get
			{
				return base.GetSystemString("UserID");
			}
			
			set
			{
				base.SetSystemString("UserID", value);
			}
		}
		#endregion
		
		#region AcknowledgementDate
		
		/// <summary>
		/// Maps to CMessageAcknowledgement.AcknowledgementDate
		/// </summary>
		virtual public System.Nullable<System.DateTime> AcknowledgementDate
		{
			get
			{
				return base.GetSystemDateTime("AcknowledgementDate");
			}
			
			set
			{
				base.SetSystemDateTime("AcknowledgementDate", value);
			}
		}
		#endregion
		
		#region OperatingSiteID
		
		/// <summary>
		/// Maps to CMessageAcknowledgement.OperatingSiteID
		/// </summary>
		virtual public System.String OperatingSiteID
		{
			get
			{
				return base.GetSystemString("OperatingSiteID");
			}
			
			set
			{
				base.SetSystemString("OperatingSiteID", value);
			}
		}
		#endregion
		
		#region String Properties
		
		public esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				
				return esstrings;
			}
		}
		
		public sealed class esStrings
		{
			public esStrings(esCMessageAcknowledgement entity)
			{
				this.entity = entity;
			}
			public System.String AcknowledgementID
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AcknowledgementID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.AcknowledgementID = null;
					else 
						entity.AcknowledgementID = new System.Guid(value);
				}
			}		
			
			public System.String MessageID
			{
				get
				{
					System.String data = entity.MessageID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.MessageID = null;
					else 
						entity.MessageID = System.Convert.ToString(value);
				}
			}		
			
			public System.String UserID
			{
				get
				{
					System.String data = entity.UserID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.UserID = null;
					else 
						entity.UserID = System.Convert.ToString(value);
				}
			}		
			
			public System.String AcknowledgementDate
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.AcknowledgementDate;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.AcknowledgementDate = null;
					else 
						entity.AcknowledgementDate = System.Convert.ToDateTime(value);
				}
			}		
			
			public System.String OperatingSiteID
			{
				get
				{
					System.String data = entity.OperatingSiteID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.OperatingSiteID = null;
					else 
						entity.OperatingSiteID = System.Convert.ToString(value);
				}
			}		
			
			private esCMessageAcknowledgement entity;
		}
		#endregion
		#endregion
		
		#region Query Logic
		
		protected void InitQuery(esCMessageAcknowledgementQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = this.Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);

			if (this.RowCount > 1) throw new Exception("esCMessageAcknowledgement can only hold one record of data");

			return val;
		}
		#endregion
		

	}
}
