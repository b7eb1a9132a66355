/*
 * Represents one CQuestionnaire record as an EntitySpaces entity. Its typed properties cover the
 * ID, QuestionnaireID, QuestionnaireVersion, CapturedDeviceTime, CapturedAnswers, PrimaryUser,
 * OperatingSiteID and Context columns of its current row. LoadByPrimaryKey picks dynamic SQL or
 * the stored procedure from es.spLoadByPrimaryKey. The dynamic path uses the query from an
 * overriding GetDynamicQuery, which InitQuery links back to OnQueryLoaded so results fill this
 * entity, with more than one row rejected. SetProperty writes by name: text and nulls go through
 * esStrings, a Guid or DateTime goes to Id or CapturedDeviceTime, and names without metadata go to
 * raw DataTable columns. The nested esStrings class renders values as strings and parses them
 * back.
 */
namespace BraneRio
{
	using System;
	using System.Collections;
	using System.Data;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public abstract class esCQuestionnaire : EntityBase
	{
		/// <summary>
		/// Backing field for str, built on first access. It is NonSerialized, so a deserialized
		/// entity rebuilds it when str is next read.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Returns null here, while LoadByPrimaryKeyDynamic calls Where on the result directly, so
		/// loading through dynamic SQL requires an override that returns a query.
		/// </summary>
		protected virtual esCQuestionnaireQuery GetDynamicQuery()
		{
			return null;
		}

		public esCQuestionnaire()
		{

		}

		public esCQuestionnaire(DataRow row)
			: base(row)
		{

		}

		/// <summary>
		/// Uses the connection's SqlAccessType: DynamicSQL takes the query path, and every other
		/// type takes the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(id);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(id);
			}
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(id);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(id);
			}
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCQuestionnaireQuery query = this.GetDynamicQuery();
			// Matches the Id column against the key and returns the bool from Load.
			query.Where(query.Id == id);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			parms.Add("ID", id);
			// The key goes in a parameter named "ID" to the procedure named by
			// es.spLoadByPrimaryKey.
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties


		/// <summary>
		/// Applies the entries in the dictionary's enumeration order; an unknown name throws and
		/// leaves the earlier entries applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Calls AddNew when there is no row yet, so the writes below always have a row to
			// change.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Strings and nulls are parsed by esStrings. For example,
				// SetProperty("CapturedDeviceTime", "") stores null, and SetProperty("Id", "abc")
				// throws FormatException from the Guid constructor.
				if (value == null || value.GetType().ToString() == "System.String")
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;
						case "QuestionnaireID": this.str.QuestionnaireID = (string)value; break;
						case "QuestionnaireVersion": this.str.QuestionnaireVersion = (string)value; break;
						case "CapturedDeviceTime": this.str.CapturedDeviceTime = (string)value; break;
						case "CapturedAnswers": this.str.CapturedAnswers = (string)value; break;
						case "PrimaryUser": this.str.PrimaryUser = (string)value; break;
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;
						case "Context": this.str.Context = (string)value; break;
					}
				}
				else
				{
					// Only Id with a Guid and CapturedDeviceTime with a DateTime accept non-string
					// values. SetProperty("QuestionnaireVersion", 3), for example, matches no case
					// here and changes nothing.
					switch (name)
					{
						case "Id": if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
						case "CapturedDeviceTime": if (value == null || value.GetType().ToString() == "System.DateTime")
								this.CapturedDeviceTime = (System.DateTime?)value;
							break;
					}
				}
			}
			else
			{
				// Without metadata for the name, the value is written as given to a DataTable
				// column of that name if the table has one.
				if (this.Row.Table.Columns.Contains(name))
				{
					this.Row[name] = value;
				}
				else
				{
					// Throws a plain Exception naming the property when neither metadata nor a
					// table column matches.
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.ID
		/// </summary>
		virtual public System.Guid? Id
		{
			get
			{
				// Reads the column "ID", whose name differs from the property name Id.
				return base.GetSystemGuid("ID");
			}

			set
			{
				base.SetSystemGuid("ID", value);
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.QuestionnaireID
		/// </summary>
		virtual public System.String QuestionnaireID
		{
			get
			{
				return base.GetSystemString("QuestionnaireID");
			}

			set
			{
				base.SetSystemString("QuestionnaireID", value);
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.QuestionnaireVersion
		/// </summary>
		virtual public System.String QuestionnaireVersion
		{
			get
			{
				return base.GetSystemString("QuestionnaireVersion");
			}

			set
			{
				base.SetSystemString("QuestionnaireVersion", value);
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.CapturedDeviceTime
		/// </summary>
		virtual public System.DateTime? CapturedDeviceTime
		{
			get
			{
				return base.GetSystemDateTime("CapturedDeviceTime");
			}

			set
			{
				base.SetSystemDateTime("CapturedDeviceTime", value);
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.CapturedAnswers
		/// </summary>
		virtual public System.String CapturedAnswers
		{
			get
			{
				return base.GetSystemString("CapturedAnswers");
			}

			set
			{
				base.SetSystemString("CapturedAnswers", value);
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.PrimaryUser
		/// </summary>
		virtual public System.String PrimaryUser
		{
			get
			{
				return base.GetSystemString("PrimaryUser");
			}

			set
			{
				base.SetSystemString("PrimaryUser", value);
			}
		}

		/// <summary>
		/// Maps to CQuestionnaire.OperatingSiteID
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

		/// <summary>
		/// Maps to CQuestionnaire.Context
		/// </summary>
		virtual public System.String Context
		{
			get
			{
				return base.GetSystemString("Context");
			}

			set
			{
				base.SetSystemString("Context", value);
			}
		}
		#endregion

		#region String Properties

		/// <summary>
		/// Used to get/set string values of a esCQuestionnaire entity. This property provides 
		/// an alternate means of getting/setting values when strong type
		/// values or .NET types cannot be used. All values are represented
		/// as strings and follow the formatting conventions for SQL Server.
		/// When setting a value, a string can be used. If the string is
		/// in a format incompatible with the native type of the value, then
		/// you must set the value directly instead of using this property.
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

		#endregion

		/// <summary>
		/// Points the query's load callback at OnQueryLoaded and shares this entity's connection
		/// with the query, so a Load on that query fills this instance.
		/// </summary>
		protected void InitQuery(esCQuestionnaireQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			query.es2.Connection = ((IEntity)this).Connection;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// PopulateEntity runs before the row check, so a multi-row result is already loaded
			// into the entity when the exception is thrown.
			bool val = this.PopulateEntity(table);
			if (this.RowCount > 1)
			{
				throw new Exception("esCQuestionnaire can only hold one record of data");
			}

			return val;
		}

		/// <summary>
		/// Gives a text view over the parent entity. Getters return an empty string for null, and
		/// setters store null for null or empty text; otherwise they convert to the property's
		/// type.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCQuestionnaire entity)
			{
				this.entity = entity;
			}

			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = new System.Guid(value);
				}
			}

			public System.String QuestionnaireID
			{
				get
				{
					System.String data = entity.QuestionnaireID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.QuestionnaireID = null;
					else
						entity.QuestionnaireID = Convert.ToString(value);
				}
			}

			public System.String QuestionnaireVersion
			{
				get
				{
					System.String data = entity.QuestionnaireVersion;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.QuestionnaireVersion = null;
					else
						entity.QuestionnaireVersion = Convert.ToString(value);
				}
			}

			public System.String CapturedDeviceTime
			{
				get
				{
					System.DateTime? data = entity.CapturedDeviceTime;
					// Convert.ToString formats the DateTime with the current culture's default
					// pattern, which drops fractional seconds, so reading this text and setting it
					// back loses the sub-second part.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					// Convert.ToDateTime parses with the current culture and throws
					// FormatException on unreadable text.
					if (value == null || value.Length == 0)
						entity.CapturedDeviceTime = null;
					else
						entity.CapturedDeviceTime = Convert.ToDateTime(value);
				}
			}

			public System.String CapturedAnswers
			{
				get
				{
					System.String data = entity.CapturedAnswers;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					// Empty text turns into null, so this view cannot store an empty answer
					// string; it stores null instead.
					if (value == null || value.Length == 0)
						entity.CapturedAnswers = null;
					else
						entity.CapturedAnswers = Convert.ToString(value);
				}
			}

			public System.String PrimaryUser
			{
				get
				{
					System.String data = entity.PrimaryUser;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.PrimaryUser = null;
					else
						entity.PrimaryUser = Convert.ToString(value);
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
					if (value == null || value.Length == 0)
						entity.OperatingSiteID = null;
					else
						entity.OperatingSiteID = Convert.ToString(value);
				}
			}

			public System.String Context
			{
				get
				{
					System.String data = entity.Context;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.Context = null;
					else
						entity.Context = Convert.ToString(value);
				}
			}

			/// <summary>
			/// Assigned only by the constructor; every property reads and writes through this
			/// entity.
			/// </summary>
			private esCQuestionnaire entity;
		}
	}
}
