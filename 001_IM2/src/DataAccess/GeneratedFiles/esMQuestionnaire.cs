/*
 * Maps one row of M_Questionnaire, keyed by QuestionnaireID together with QuestionnaireVersion,
 * onto an entity whose seven columns are all strings, plus a string view in esStrings. A load
 * either runs the query returned by an override of GetDynamicQuery, whose result reaches
 * OnQueryLoaded once InitQuery has hooked it up, or calls the load-by-primary-key stored
 * procedure. SetProperty accepts null or string values for known columns and passes them through
 * the string view, which stores empty text as null. The entity refuses to hold more than one row.
 */
using System;
using System.Data;
using System.Collections;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'M_Questionnaire' table
	/// </summary>
	[Serializable]
	public abstract class esMQuestionnaire : EntityBase
	{
		/// <summary>
		/// Excluded from serialization; the str getter recreates it when it finds it null.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		#region Dynamic Query Getter

		/// <summary>
		/// Returns null here, yet LoadByPrimaryKeyDynamic dereferences the result immediately, so
		/// the dynamic path needs a derived class that overrides this.
		/// </summary>
		protected virtual esMQuestionnaireQuery GetDynamicQuery()
		{
			return null;
		}

		#endregion
		public esMQuestionnaire() { }
		public esMQuestionnaire(DataRow row) : base(row) { }
		#region LoadByPrimaryKey

		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <param name="questionnaireID">PK: QuestionnaireID.</param>
		/// <param name="questionnaireVersion">PK: QuestionnaireVersion.</param>
		/// <returns>Returns true upon success, false otherwise.</returns>
		public virtual bool LoadByPrimaryKey(System.String questionnaireID, System.String questionnaireVersion)
		{
			// Reads the access type from the entity's connection; StoredProcedure, like every
			// value other than DynamicSQL, goes to the stored procedure.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(questionnaireID, questionnaireVersion);
			else
				return LoadByPrimaryKeyStoredProcedure(questionnaireID, questionnaireVersion);
		}

		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <remarks>
		/// Loads a single row of via the primary key using a specified query type.
		/// </remarks>
		/// <param name="sqlAccessType">SqlAccessType.StoredProcedure or SqlAccessType.DynamicSQL</param>
		/// <param name="questionnaireID">PK: QuestionnaireID.</param>
		/// <param name="questionnaireVersion">PK: QuestionnaireVersion.</param>
		/// <returns>Returns true upon success, false otherwise.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String questionnaireID, System.String questionnaireVersion)
		{
			// The explicit access type applies to this call only and does not change the
			// connection setting.
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(questionnaireID, questionnaireVersion);
			else
				return LoadByPrimaryKeyStoredProcedure(questionnaireID, questionnaireVersion);
		}

		private bool LoadByPrimaryKeyDynamic(System.String questionnaireID, System.String questionnaireVersion)
		{
			esMQuestionnaireQuery query = this.GetDynamicQuery();
			// A row matches only when ID and version both match, so separate versions of one
			// questionnaire stay distinct rows.
			query.Where(query.QuestionnaireID == questionnaireID, query.QuestionnaireVersion == questionnaireVersion);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.String questionnaireID, System.String questionnaireVersion)
		{
			// Builds named parameters for the two key parts; the procedure name comes from the
			// entity's es settings.
			esParameters parms = new esParameters();
			parms.Add("QuestionnaireID", questionnaireID);
			parms.Add("QuestionnaireVersion", questionnaireVersion);
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		#region Set and Get Properties
		public override void SetProperties(IDictionary values)
		{
			// Entries are applied one by one in dictionary order; an unknown key throws and stops
			// the loop with earlier entries already written.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Creates a row on the first write, so a fresh, unloaded entity can be filled through
			// this method.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
				// Only null and string values are applied to known columns. Every column is a
				// string and there is no other branch, so a value of another type, such as an int
				// for MenuClass, is ignored without error.
				if (value == null || value is string)
				{
					switch (name)
					{
						// Each case goes through the string view, so SetProperty("MenuIcon", "")
						// clears MenuIcon to null rather than storing empty text.
						case "QuestionnaireID": this.str.QuestionnaireID = (string)value; break;
						case "QuestionnaireVersion": this.str.QuestionnaireVersion = (string)value; break;
						case "Questions": this.str.Questions = (string)value; break;
						case "MenuClass": this.str.MenuClass = (string)value; break;
						case "MenuIcon": this.str.MenuIcon = (string)value; break;
						case "MenuIconSource": this.str.MenuIconSource = (string)value; break;
						case "MenuSubTitleType": this.str.MenuSubTitleType = (string)value; break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Writes straight into a DataTable column that has no metadata entry, with no
				// conversion.
				this.Row[name] = value;
			}
			else
			{
				// Any name unknown to both the metadata and the table is rejected with an
				// exception that includes the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}		
		/// <summary>
		/// Maps to M_Questionnaire.QuestionnaireID
		/// </summary>
		virtual public System.String QuestionnaireID
		{
			get
			{
				// Each typed property reads and writes through the base string accessors, keyed by
				// the column-name constant from the metadata class.
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.QuestionnaireID);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.QuestionnaireID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_Questionnaire.QuestionnaireVersion
		/// </summary>
		virtual public System.String QuestionnaireVersion
		{
			get
			{
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.QuestionnaireVersion);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.QuestionnaireVersion, value);
			}
		}
		
		/// <summary>
		/// Maps to M_Questionnaire.Questions
		/// </summary>
		virtual public System.String Questions
		{
			get
			{
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.Questions);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.Questions, value);
			}
		}
		
		/// <summary>
		/// Maps to M_Questionnaire.MenuClass
		/// </summary>
		virtual public System.String MenuClass
		{
			get
			{
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.MenuClass);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.MenuClass, value);
			}
		}
		
		/// <summary>
		/// Maps to M_Questionnaire.MenuIcon
		/// </summary>
		virtual public System.String MenuIcon
		{
			get
			{
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.MenuIcon);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.MenuIcon, value);
			}
		}
		
		/// <summary>
		/// Maps to M_Questionnaire.MenuIconSource
		/// </summary>
		virtual public System.String MenuIconSource
		{
			get
			{
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.MenuIconSource);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.MenuIconSource, value);
			}
		}
		
		/// <summary>
		/// Maps to M_Questionnaire.MenuSubTitleType
		/// </summary>
		virtual public System.String MenuSubTitleType
		{
			get
			{
				return base.GetSystemString(MQuestionnaireMetadata.ColumnNames.MenuSubTitleType);
			}
			
			set
			{
				base.SetSystemString(MQuestionnaireMetadata.ColumnNames.MenuSubTitleType, value);
			}
		}
		#endregion
		
		#region String Properties
		
		public esStrings str
		{
			get
			{
				// Built once on first access; later reads return the same wrapper.
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				return esstrings;
			}
		}
		#endregion
		protected void InitQuery(esMQuestionnaireQuery query)
		{
			// Points the query's load callback at this entity and gives it the entity's
			// connection, so the loaded result fills this entity.
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		/// <summary>
		/// The debugger treats this callback as non-user code and steps over it.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool retVal = base.PopulateEntity(table);
			
			// Checked after populating: a query returning two rows fills the entity and then
			// throws, so callers must narrow the query to a single ID and version.
			if(this.RowCount > 1)
			{
				throw new Exception("esMQuestionnaire can only hold one record of data");
			}
			
			return retVal;
		}

		#region esStrings
		
		/// <summary>
		/// Exposes the entity's properties as strings.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Holds only the wrapped entity; all values live in the entity's row.
			/// </summary>
			private esMQuestionnaire entity;
			public esStrings(esMQuestionnaire entity)
			{ 
				this.entity = entity; 
			}
			
			public System.String QuestionnaireID
			{
				get
				{
					System.String data = entity.QuestionnaireID;
					// A missing ID reads as empty text, never null.
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					// Null or empty input clears the column; Convert.ToString hands any other
					// string back unchanged.
					if(value == null || value.Length == 0) 
						entity.QuestionnaireID = null;
					else
						entity.QuestionnaireID = System.Convert.ToString(value);
				}
			}
			public System.String QuestionnaireVersion
			{
				get
				{
					System.String data = entity.QuestionnaireVersion;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.QuestionnaireVersion = null;
					else
						entity.QuestionnaireVersion = System.Convert.ToString(value);
				}
			}
			public System.String Questions
			{
				get
				{
					System.String data = entity.Questions;
					// Through the string view, a null Questions column and an empty one both read
					// as "", so callers cannot tell unset from empty here.
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.Questions = null;
					else
						entity.Questions = System.Convert.ToString(value);
				}
			}
			public System.String MenuClass
			{
				get
				{
					System.String data = entity.MenuClass;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.MenuClass = null;
					else
						entity.MenuClass = System.Convert.ToString(value);
				}
			}
			public System.String MenuIcon
			{
				get
				{
					System.String data = entity.MenuIcon;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.MenuIcon = null;
					else
						entity.MenuIcon = System.Convert.ToString(value);
				}
			}
			public System.String MenuIconSource
			{
				get
				{
					System.String data = entity.MenuIconSource;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.MenuIconSource = null;
					else
						entity.MenuIconSource = System.Convert.ToString(value);
				}
			}
			public System.String MenuSubTitleType
			{
				get
				{
					System.String data = entity.MenuSubTitleType;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.MenuSubTitleType = null;
					else
						entity.MenuSubTitleType = System.Convert.ToString(value);
				}
			}
		}
		#endregion
	}
}
