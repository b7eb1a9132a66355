using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region esSIdentifierTypes
	/// <summary>
	/// Encapsulates the 'Identifier Types' data access.
	/// </summary>
	public abstract class esSIdentifierTypes : EntityBase
	{
		public esSIdentifierTypes()
		{
		}

		public esSIdentifierTypes(System.Data.DataRow row) : base(row)
		{
		}

		#region Load Methods
		
		#region LoadByPrimaryKey
		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// 
		/// <param name="identifierType"></param>
		/// <returns>Returns true if a row was loaded.</returns>
		/// <remarks>Loads at most one row.</remarks>
		public virtual bool LoadByPrimaryKey(System.String identifierType)
		{
			if (es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(identifierType);
			else
				return LoadByPrimaryKeyStoredProcedure(identifierType);
		}

		/// <summary>
		/// Loads a single row of via the primary key using the given access type
		/// </summary>
		/// 
		/// <param name="sqlAccessType"></param>
		/// <param name="identifierType"></param>
		/// <returns>Returns true if a row was loaded.</returns>
		/// <remarks>Loads at most one row.</remarks>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String identifierType)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(identifierType);
			else
				return LoadByPrimaryKeyStoredProcedure(identifierType);
		}
		#endregion

		#region LoadByPrimaryKeyDynamic
		/// <summary>
		/// Loads a single row of via the primary key using dynamic SQL
		/// </summary>
		/// 
		/// <param name="identifierType"></param>
		/// <returns>Returns true if a row was loaded.</returns>
		/// <remarks>Loads at most one row.</remarks>
		private bool LoadByPrimaryKeyDynamic(System.String identifierType)
		{
			esSIdentifierTypesQuery query = this.GetDynamicQuery();
			query.Where(query.IdentifierType == identifierType);
            return query.Load();
		}
		#endregion
		

		#region LoadByPrimaryKeyStoredProcedure
		/// <summary>
		/// Loads a single row of via the primary key using a stored procedure
		/// </summary>
		/// 
		/// <param name="identifierType"></param>
		/// <returns>Returns true if a row was loaded.</returns>
		/// <remarks>Loads at most one row.</remarks>
		private bool LoadByPrimaryKeyStoredProcedure(System.String identifierType)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			parms.Add("IdentifierType", identifierType);
			
			return Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#endregion

		#region SetProperties
		/// <summary>
		/// Change the state of the entities properties after it has been saved
		/// </summary>
		/// 
		/// <param name="values"></param>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		#endregion

		#region SetProperty
		/// <summary>
		/// Change the state of the entities properties after it has been saved
		/// </summary>
		/// 
		/// <param name="name"></param>
		/// 
		/// <param name="value"></param>
		public override void SetProperty(string name, object value)
		{
			if (this.Row == null) this.AddNew();
		
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				if (value == null || value.GetType().ToString() == "System.String")
				{
					switch (name)
					{
						case "IdentifierType": this.str.IdentifierType = (string)value; break;						
						case "InputMask": this.str.InputMask = (string)value; break;						
						case "Attributes": this.str.Attributes = (string)value; break;						
						default: break;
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
		
		/// <summary>
		/// Maps to SIdentifierTypes.IdentifierType
		/// </summary>
		virtual public string IdentifierType
		{
			get
			{				
				return base.GetSystemString("IdentifierType");
			}
			
			set
			{
				base.SetSystemString("IdentifierType", value);
			}
		}
		
		/// <summary>
		/// Maps to SIdentifierTypes.InputMask
		/// </summary>
		virtual public string InputMask
		{
			get
			{				
				return base.GetSystemString("InputMask");
			}
			
			set
			{
				base.SetSystemString("InputMask", value);
			}
		}
		
		/// <summary>
		/// Maps to SIdentifierTypes.Attributes
		/// </summary>
		virtual public string Attributes
		{
			get
			{				
				return base.GetSystemString("Attributes");
			}
			
			set
			{
				base.SetSystemString("Attributes", value);
			}
		}
		
		#region String Properties


		[System.NonSerialized]
		private esSIdentifierTypes.esStrings esstrings;
		
		/// <summary>
		/// Provides easy access to the data represented as strings
		/// </summary>
		public esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings= new esStrings(this);
				}
				return esstrings;
			}
		}
		
		/// <summary>
		/// Used internally
		/// </summary>
		protected virtual esSIdentifierTypesQuery GetDynamicQuery()
		{
			return null;
		}
				
		/// <summary>
		/// Used internally
		/// </summary>
		protected void InitQuery(esSIdentifierTypesQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esSIdentifierTypes can only hold one record of data");
			}
			return val;
		}
		#endregion

		public sealed class esStrings
		{				
			#region Constructs + Private
			public esStrings(esSIdentifierTypes entity)
			{
				this.entity = entity;
			}
			private esSIdentifierTypes entity;
			#endregion

			#region esProperties
			
			
			/// <summary>
			/// Maps to SIdentifierTypes.IdentifierType
			/// </summary>
			public System.String IdentifierType
			{
				get
				{
					System.String data = entity.IdentifierType;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.IdentifierType = null;
					else
						entity.IdentifierType = Convert.ToString(value);
					
				}
			}
				
			/// <summary>
			/// Maps to SIdentifierTypes.InputMask
			/// </summary>
			public System.String InputMask
			{
				get
				{
					System.String data = entity.InputMask;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InputMask = null;
					else
						entity.InputMask = Convert.ToString(value);
					
				}
			}
				
			/// <summary>
			/// Maps to SIdentifierTypes.Attributes
			/// </summary>
			public System.String Attributes
			{
				get
				{
					System.String data = entity.Attributes;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Attributes = null;
					else
						entity.Attributes = Convert.ToString(value);
					
				}
			}
			

			#endregion			
		}
	}
	#endregion
}
