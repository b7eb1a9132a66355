using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using EntitySpaces;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'S_IdentifierSubTypes' table
	/// </summary>

	abstract public class esSIdentifierSubTypes : EntityBase
	{
		// virtual proc to get a query object, so we can create the
		// right typed query object for the Collection level
		virtual protected esSIdentifierSubTypesQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esSIdentifierSubTypes()
		{
		}
	
		/// <param name="row"></param>
		public esSIdentifierSubTypes(DataRow row) : base(row)
		{
		}
		
		#region LoadByPrimaryKey
		  
		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <param name="identifierType"></param>
		/// <param name="identifierSubType"></param>
		/// <returns>Returns true upon success, false upon failure.</returns>
		public virtual bool LoadByPrimaryKey(string identifierType, string identifierSubType)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(identifierType, identifierSubType);
			else
				return this.LoadByPrimaryKeyStoredProcedure(identifierType, identifierSubType);
		}
	
		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <param name="sqlAccessType"></param>
		/// <param name="identifierType"></param>
		/// <param name="identifierSubType"></param>
		/// <returns>Returns true upon success, false upon failure.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, string identifierType, string identifierSubType)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(identifierType, identifierSubType);
			else
				return this.LoadByPrimaryKeyStoredProcedure(identifierType, identifierSubType);
		}
		
		
		#endregion
		
		#region LoadByPrimaryKeyDynamic

        /// <summary>
        /// Loads a single row of via the primary key
        /// </summary>
        /// <param name="identifierType"></param>
        /// <param name="identifierSubType"></param>
		/// <returns>Returns true upon success, false upon failure.</returns>
        private bool LoadByPrimaryKeyDynamic(string identifierType, string identifierSubType)
        {
			esSIdentifierSubTypesQuery query = this.GetDynamicQuery();
			query.Where(query.IdentifierType == identifierType, query.IdentifierSubType == identifierSubType );
			return query.Load();
        }

		#endregion
		
		#region LoadByPrimaryKeyStoredProcedure

        /// <summary>
        /// Loads a single row of via the primary key
        /// </summary>
        /// <param name="identifierType"></param>
        /// <param name="identifierSubType"></param>
		/// <returns>Returns true upon success, false upon failure.</returns>
        private bool LoadByPrimaryKeyStoredProcedure(string identifierType, string identifierSubType)
        {
            esParameters parms = new esParameters();
			parms.Add("IdentifierType",identifierType);
			parms.Add("IdentifierSubType",identifierSubType);

			return base.Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
        }
		
		#endregion

		#region SetProperties

        /// <summary>
        /// Setups this entity's propertie(s) only when EntitySpaces 
		/// tries to make an entity or collection out of this object.
		/// <para/>
		/// This method needs to be here so you won't have to touch the 
		/// abstract base esSIdentifierSubTypes class.
        /// </summary>
		override public void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Sets the property of this entity.
		/// </summary>
		override public void SetProperty(string name, object value)
		{
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
                #region IdentifierType
                if (name == SIdentifierSubTypesMetadata.PropertyNames.IdentifierType)
				{
					if (value == null || value is System.String)
					{
						this.str.IdentifierType = (string)value;
					}
					return;
            	}
				#endregion

                #region IdentifierSubType
                if (name == SIdentifierSubTypesMetadata.PropertyNames.IdentifierSubType)
				{
					if (value == null || value is System.String)
					{
						this.str.IdentifierSubType = (string)value;
					}
					return;
            	}
				#endregion

                #region Regex
                if (name == SIdentifierSubTypesMetadata.PropertyNames.Regex)
				{
					if (value == null || value is System.String)
					{
						this.str.Regex = (string)value;
					}
					return;
            	}
				#endregion

                #region Symbologies
                if (name == SIdentifierSubTypesMetadata.PropertyNames.Symbologies)
				{
					if (value == null || value is System.String)
					{
						this.str.Symbologies = (string)value;
					}
					return;
            	}
				#endregion

                #region Substitutions
                if (name == SIdentifierSubTypesMetadata.PropertyNames.Substitutions)
				{
					if (value == null || value is System.String)
					{
						this.str.Substitutions = (string)value;
					}
					return;
            	}
				#endregion

                #region CheckDigitAlgo
                if (name == SIdentifierSubTypesMetadata.PropertyNames.CheckDigitAlgo)
				{
					if (value == null || value is System.String)
					{
						this.str.CheckDigitAlgo = (string)value;
					}
					return;
            	}
				#endregion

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
		/// Maps to a mSyncInfo.dbo.S_IdentifierSubTypes.IdentifierType
		/// </summary>
		virtual public System.String IdentifierType
		{
			get
			{
				return base.GetSystemString(SIdentifierSubTypesMetadata.ColumnNames.IdentifierType);
			}
			
			set
			{
				base.SetSystemString(SIdentifierSubTypesMetadata.ColumnNames.IdentifierType, value);
			}
		}
		
		/// <summary>
		/// Maps to a mSyncInfo.dbo.S_IdentifierSubTypes.IdentifierSubType
		/// </summary>
		virtual public System.String IdentifierSubType
		{
			get
			{
				return base.GetSystemString(SIdentifierSubTypesMetadata.ColumnNames.IdentifierSubType);
			}
			
			set
			{
				base.SetSystemString(SIdentifierSubTypesMetadata.ColumnNames.IdentifierSubType, value);
			}
		}
		
		/// <summary>
		/// Maps to a mSyncInfo.dbo.S_IdentifierSubTypes.Regex
		/// </summary>
		virtual public System.String Regex
		{
			get
			{
				return base.GetSystemString(SIdentifierSubTypesMetadata.ColumnNames.Regex);
			}
			
			set
			{
				base.SetSystemString(SIdentifierSubTypesMetadata.ColumnNames.Regex, value);
			}
		}
		
		/// <summary>
		/// Maps to a mSyncInfo.dbo.S_IdentifierSubTypes.Symbologies
		/// </summary>
		virtual public System.String Symbologies
		{
			get
			{
				return base.GetSystemString(SIdentifierSubTypesMetadata.ColumnNames.Symbologies);
			}
			
			set
			{
				base.SetSystemString(SIdentifierSubTypesMetadata.ColumnNames.Symbologies, value);
			}
		}
		
		/// <summary>
		/// Maps to a mSyncInfo.dbo.S_IdentifierSubTypes.Substitutions
		/// </summary>
		virtual public System.String Substitutions
		{
			get
			{
				return base.GetSystemString(SIdentifierSubTypesMetadata.ColumnNames.Substitutions);
			}
			
			set
			{
				base.SetSystemString(SIdentifierSubTypesMetadata.ColumnNames.Substitutions, value);
			}
		}
		
		/// <summary>
		/// Maps to a mSyncInfo.dbo.S_IdentifierSubTypes.CheckDigitAlgo
		/// </summary>
		virtual public System.String CheckDigitAlgo
		{
			get
			{
				return base.GetSystemString(SIdentifierSubTypesMetadata.ColumnNames.CheckDigitAlgo);
			}
			
			set
			{
				base.SetSystemString(SIdentifierSubTypesMetadata.ColumnNames.CheckDigitAlgo, value);
			}
		}
		
		/// <summary>
		/// Provides strongly named access to all Properties in the class via strings as "string-like" objects.
		/// Even the numbers can be accessed as strings. Nulls are handled by this interface and actually support
		/// null as a valid value.
		/// </summary>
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
		
		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		protected void InitQuery(esSIdentifierSubTypesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		
		[DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);

			if (this.RowCount > 1)
			{
				throw new Exception("esSIdentifierSubTypes can only hold one record of data");
			}
			
			return val;
		}
		
		public sealed class esStrings
		{
			public esStrings(esSIdentifierSubTypes entity)
			{
				this.entity = entity;
			}
			
			
			public System.String IdentifierType
			{
				get
				{
					System.String data = entity.IdentifierType;
					return data == null ? System.String.Empty : (System.String)data;
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.IdentifierType = null;
					else
						entity.IdentifierType = Convert.ToString(value);
				}
			}
			
			public System.String IdentifierSubType
			{
				get
				{
					System.String data = entity.IdentifierSubType;
					return data == null ? System.String.Empty : (System.String)data;
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.IdentifierSubType = null;
					else
						entity.IdentifierSubType = Convert.ToString(value);
				}
			}
			
			public System.String Regex
			{
				get
				{
					System.String data = entity.Regex;
					return data == null ? System.String.Empty : (System.String)data;
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Regex = null;
					else
						entity.Regex = Convert.ToString(value);
				}
			}
			
			public System.String Symbologies
			{
				get
				{
					System.String data = entity.Symbologies;
					return data == null ? System.String.Empty : (System.String)data;
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Symbologies = null;
					else
						entity.Symbologies = Convert.ToString(value);
				}
			}
			
			public System.String Substitutions
			{
				get
				{
					System.String data = entity.Substitutions;
					return data == null ? System.String.Empty : (System.String)data;
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Substitutions = null;
					else
						entity.Substitutions = Convert.ToString(value);
				}
			}
			
			public System.String CheckDigitAlgo
			{
				get
				{
					System.String data = entity.CheckDigitAlgo;
					return data == null ? System.String.Empty : (System.String)data;
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.CheckDigitAlgo = null;
					else
						entity.CheckDigitAlgo = Convert.ToString(value);
				}
			}
			

			private esSIdentifierSubTypes entity;
		}
	}
	
}
