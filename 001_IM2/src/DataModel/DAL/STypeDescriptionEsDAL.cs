using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'S_TypeDescription' collection
	/// </summary>
	abstract public class esSTypeDescriptionCollection : CollectionBase
	{
		public esSTypeDescriptionCollection()
		{
				
		}
		
		protected override string GetCollectionName()
		{
			return "STypeDescriptionCollection";
		}

		#region Query Logic
		protected void InitQuery(esSTypeDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
            this.PopulateCollection(table);		
		
			return (this.RowCount > 0) ? true : false;
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSTypeDescriptionQuery);
		}

		#endregion

		
		#region Array Delegates
		public virtual STypeDescription DetachEntity(STypeDescription entity)
		{
			return base.DetachEntity(entity) as STypeDescription;
		}

		public virtual STypeDescription AttachEntity(STypeDescription entity)
		{
			return base.AttachEntity(entity) as STypeDescription;
		}

		public virtual void Combine(STypeDescriptionCollection collection)
		{
			base.Combine(collection);
		}
		
		
		#endregion

		public STypeDescription this[int index]
		{
			get { return base[index] as STypeDescription; }
		}
		
		public override Type GetEntityType()
		{
			return typeof(STypeDescription);
		}		
	}
	

	/// <summary>
	/// Encapsulates the 'S_TypeDescription' table
	/// </summary>
	abstract public class esSTypeDescription : EntityBase
	{
		#region LoadByPrimaryKey

		/// <summary>
		/// Loads a single row of via the primary key
		/// 
		/// This works for tables that have a single primary
		/// key which is not an identity.
		/// </summary>
		/// <returns>Returns true on success, false on failure.</returns>
		virtual public bool LoadByPrimaryKey(int autoID)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(autoID);
			else
				return LoadByPrimaryKeyStoredProcedure(autoID);										
		}

		/// <summary>
		/// Loads a single row of via the primary key
		/// 
		/// This works for tables that have a single primary
		/// key which is not an identity.
		/// </summary>
		/// <returns>Returns true on success, false on failure.</returns>
		virtual public bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, int autoID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(autoID);
			else
				return LoadByPrimaryKeyStoredProcedure(autoID);										
		}

		/// <summary>
		/// Loads a single row of via the primary key for a SQL database
		/// </summary>
		/// <returns>Returns true on success, false on failure.</returns>
		private bool LoadByPrimaryKeyDynamic(int autoID)
		{			
			esSTypeDescriptionQuery query = this.GetDynamicQuery();		
			query.Where(query.AutoID == autoID);		
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(int autoID)
		{
			esParameters parms = new esParameters();
			parms.Add("AutoID", autoID);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion

		#region Properties
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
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
                        case "AutoID": this.str.AutoID = (string)value; break;							
						case "ParentTable": this.str.ParentTable = (string)value; break;							
						case "CodeID": this.str.CodeID = (string)value; break;							
						case "LanguageID": this.str.LanguageID = (string)value; break;							
						case "LongText": this.str.LongText = (string)value; break;							
						case "ShortText": this.str.ShortText = (string)value; break;							
		                default: break;
		            }
		        }
		        else
		        {
                    switch (name)
                    {					
						case "AutoID":
								
							if (value == null || value is System.Int32)
								this.AutoID = (System.Nullable<System.Int32>)value;
							break;						
                        default:
                            break;
		            }
		        }
		    }
		    else
		    {
		        if (this.Row.Table.Columns.Contains(name))
		        {
		            this.Row[name] = value;
		        }
		        else
		        {
		            throw new Exception("SetProperty Error: '" + name + "' not found");
		        }
		    }
		}
		
		
		/// <summary>
		/// Maps to 'S_TypeDescription'.[AutoID]
		/// </summary>
		virtual public System.Nullable<System.Int32> AutoID
		{
			get
			{
				return base.GetSystemInt32(STypeDescriptionMetadata.ColumnNames.AutoID);
			}
			
			set
			{
				base.SetSystemInt32(STypeDescriptionMetadata.ColumnNames.AutoID, value);
			}
		}
		
		/// <summary>
		/// Maps to 'S_TypeDescription'.[ParentTable]
		/// </summary>
		virtual public System.String ParentTable
		{
			get
			{
				return base.GetSystemString(STypeDescriptionMetadata.ColumnNames.ParentTable);
			}
			
			set
			{
				base.SetSystemString(STypeDescriptionMetadata.ColumnNames.ParentTable, value);
			}
		}
		
		/// <summary>
		/// Maps to 'S_TypeDescription'.[CodeID]
		/// </summary>
		virtual public System.String CodeID
		{
			get
			{
				return base.GetSystemString(STypeDescriptionMetadata.ColumnNames.CodeID);
			}
			
			set
			{
				base.SetSystemString(STypeDescriptionMetadata.ColumnNames.CodeID, value);
			}
		}
		
		/// <summary>
		/// Maps to 'S_TypeDescription'.[LanguageID]
		/// </summary>
		virtual public System.String LanguageID
		{
			get
			{
				return base.GetSystemString(STypeDescriptionMetadata.ColumnNames.LanguageID);
			}
			
			set
			{
				base.SetSystemString(STypeDescriptionMetadata.ColumnNames.LanguageID, value);
			}
		}
		
		/// <summary>
		/// Maps to 'S_TypeDescription'.[LongText]
		/// </summary>
		virtual public System.String LongText
		{
			get
			{
				return base.GetSystemString(STypeDescriptionMetadata.ColumnNames.LongText);
			}
			
			set
			{
				base.SetSystemString(STypeDescriptionMetadata.ColumnNames.LongText, value);
			}
		}
		
		/// <summary>
		/// Maps to 'S_TypeDescription'.[ShortText]
		/// </summary>
		virtual public System.String ShortText
		{
			get
			{
				return base.GetSystemString(STypeDescriptionMetadata.ColumnNames.ShortText);
			}
			
			set
			{
				base.SetSystemString(STypeDescriptionMetadata.ColumnNames.ShortText, value);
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
		
		[NonSerialized]
		private esStrings esstrings = null;	
		
		public sealed class esStrings
		{
			public esStrings(esSTypeDescription entity)
			{
				this.entity = entity;
			}
			
			public System.String AutoID
			{
				get
				{
					System.Nullable<System.Int32> data = entity.AutoID;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.AutoID = null;
					else
            		{
						entity.AutoID = System.Convert.ToInt32(value);
            		}
				}
			}
			
			public System.String ParentTable
			{
				get
				{
					System.String data = entity.ParentTable;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ParentTable = null;
					else
            		{
						entity.ParentTable = System.Convert.ToString(value);
            		}
				}
			}
			
			public System.String CodeID
			{
				get
				{
					System.String data = entity.CodeID;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.CodeID = null;
					else
            		{
						entity.CodeID = System.Convert.ToString(value);
            		}
				}
			}
			
			public System.String LanguageID
			{
				get
				{
					System.String data = entity.LanguageID;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.LanguageID = null;
					else
            		{
						entity.LanguageID = System.Convert.ToString(value);
            		}
				}
			}
			
			public System.String LongText
			{
				get
				{
					System.String data = entity.LongText;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.LongText = null;
					else
            		{
						entity.LongText = System.Convert.ToString(value);
            		}
				}
			}
			
			public System.String ShortText
			{
				get
				{
					System.String data = entity.ShortText;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ShortText = null;
					else
            		{
						entity.ShortText = System.Convert.ToString(value);
            		}
				}
			}
			
			private esSTypeDescription entity;
		}
		#endregion
		
		#region Query Logic
		protected void InitQuery(esSTypeDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
			
			if(this.RowCount > 1)
			{
				throw new Exception("esSTypeDescription can only hold one record of data");
			}
			
			return val;
			
		}
		#endregion
		
		virtual protected esSTypeDescriptionQuery GetDynamicQuery()
		{
			return null;
		}
		

		public esSTypeDescription() : base() 
		{		
		}
		
		public esSTypeDescription(DataRow row) : base(row) 
		{		
		}
	}
	

	/// <summary>
	/// Represents the 'S_TypeDescription' table
	/// </summary>
	public class STypeDescription : esSTypeDescription
	{
		#region Custom Properties
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			return props;
		}

		#endregion
		
		#region Custom Attribute Properties
		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}
		
		#endregion

		#region Constructors

		public STypeDescription() 
		{		
		}

		public STypeDescription(DataRow row) : base(row) 
		{		
		}
		#endregion

		#region Meta
		override protected IMetadata Meta
		{
			get
			{
				return STypeDescriptionMetadata.Meta();
			}
		}
		#endregion

		#region Query Logic				
		
		protected override esSTypeDescriptionQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new STypeDescriptionQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		/// <summary>
		/// This property provides access to the <c>esDynamicQuery</c>
		/// instance ready for population.<br/><br/>
		/// Consider that this instance is preconfigured to be populated if required then 
		/// it is is accessed via this read-only property. This property will always return
		/// the same instance, use the <c>QueryReset()</c> method to flush the 
		/// state of the instance to perform a new query that is not the result of the current 
		/// state of the instance.
		/// </summary>
		/// <example>
		///	<code>
		/// RatesCollection obj = new RatesCollection();
		/// 
		/// // Your Code..
		/// 
		/// obj.Query.Load();
		/// </code>
		/// </example>
		public STypeDescriptionQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new STypeDescriptionQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Resets the <c>STypeDescriptionQuery</c> instance available by 
		/// accessing the <c>Query</c> property.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Loads this instance from the database based on the sent
		/// <c>STypeDescriptionQuery</c> instance. Useful when you need to customize what
		/// gets loaded on this instance.
		/// </summary>
		public bool Load(STypeDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		

		private STypeDescriptionQuery query;
		#endregion		
	}
}
