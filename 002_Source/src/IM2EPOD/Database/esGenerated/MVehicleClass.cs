/*
 * Maps one row of the vehicle class table, with four string columns, to an EntitySpaces entity and
 * parses its Behaviour column as XML. esMVehicleClass loads a row by primary key through either a
 * dynamic query or a stored procedure. It also sets columns by name and offers string views that
 * map null to empty and empty to null. After a query load it refuses to hold more than one row.
 * MVehicleClass supplies the query object, the metadata and empty key hooks, and caches both the
 * parsed Behaviour document and the behaviour names it contains.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using System.Xml;
using System.Linq;

namespace BraneRio {

	public abstract class esMVehicleClass : EntityBase {

		[NonSerialized] private esMVehicleClass.esStrings esstrings;

		/// <summary>
		/// Returns null here; LoadByPrimaryKeyDynamic calls Where on the result, so it depends on a
		/// derived class such as MVehicleClass overriding this.
		/// </summary>
		protected virtual esMVehicleClassQuery GetDynamicQuery() { 
			return null; 
		}

		public esMVehicleClass() {

		}

		public esMVehicleClass(DataRow row) : base(row) {

		}

		#region LoadByPrimaryKey
		/// <summary>
		/// Chooses the path from the connection's SqlAccessType: DynamicSQL builds a Where on
		/// VehicleClassID, and any other value runs the stored procedure named by
		/// es.spLoadByPrimaryKey.
		/// </summary>
		public virtual bool LoadByPrimaryKey(String vehicleClassID) {
			if (es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(vehicleClassID);
			else
				return LoadByPrimaryKeyStoredProcedure(vehicleClassID);
		}

		/// <summary>
		/// Same choice, but the caller forces the access type instead of reading it from the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, String vehicleClassID) {
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(vehicleClassID);
			else
				return LoadByPrimaryKeyStoredProcedure(vehicleClassID);
		}

		private bool LoadByPrimaryKeyDynamic(String vehicleClassID) {
			esMVehicleClassQuery query = this.GetDynamicQuery();
			query.Where(query.VehicleClassID == vehicleClassID);
			// Load hands the result table to OnQueryLoaded through the delegate that InitQuery
			// set.
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(String vehicleClassID) {
			esParameters parms = new esParameters();
			parms.Add("VehicleClassID", vehicleClassID);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region SetProperty - Generic Way To Set Properties By String
		override public void SetProperties(IDictionary values) {
			foreach (string propertyName in values.Keys) {
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Adds a row first when none exists. For a metadata property, only null or string values
		/// are written, through the str setters. So SetProperty("HasTrailer", "") stores null,
		/// while SetProperty("HasTrailer", 5) is silently ignored. A name that is not a metadata
		/// property but is a column of the underlying table is written raw; any other name throws.
		/// </summary>
		override public void SetProperty(string name, object value) {
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null) {
				// Compares the runtime type's full name, so only actual System.String instances or
				// null reach the switch.
				if (value == null || value.GetType().ToString() == "System.String") {
					// Use the strong type property
					switch (name) {
						case "VehicleClassID": this.str.VehicleClassID = (string)value; break;
						case "HasTrailer": this.str.HasTrailer = (string)value; break;
						case "IsTrailer": this.str.IsTrailer = (string)value; break;
						case "Behaviour": this.str.Behaviour = (string)value; break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name)) {
				this.Row[name] = value;
			}
			else {
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		public virtual String VehicleClassID {
			get {
				return base.GetSystemString(MVehicleClassMetadata.ColumnNames.VehicleClassID);
			}
			
			set {
				base.SetSystemString(MVehicleClassMetadata.ColumnNames.VehicleClassID, value);
			}
		}
		
		public virtual String HasTrailer {
			get {
				return base.GetSystemString(MVehicleClassMetadata.ColumnNames.HasTrailer);
			}
			
			set {
				base.SetSystemString(MVehicleClassMetadata.ColumnNames.HasTrailer, value);
			}
		}
		
		public virtual String IsTrailer {
			get {
				return base.GetSystemString(MVehicleClassMetadata.ColumnNames.IsTrailer);
			}
			
			set {
				base.SetSystemString(MVehicleClassMetadata.ColumnNames.IsTrailer, value);
			}
		}
		
		public virtual String Behaviour {
			get {
				return base.GetSystemString(MVehicleClassMetadata.ColumnNames.Behaviour);
			}
			
			set {
				base.SetSystemString(MVehicleClassMetadata.ColumnNames.Behaviour, value);
			}
		}

		/// <summary>
		/// Created on first use and kept for the entity's life; the field is NonSerialized, so a
		/// deserialized entity builds a new one.
		/// </summary>
		public esMVehicleClass.esStrings str {
			get {
				if (esstrings == null) {
					esstrings = new esMVehicleClass.esStrings(this);
				}
				return esstrings;
			}
		}
		
		#region String Properties
		
		/// <summary>
		/// Text view of the columns: getters return an empty string for null, and setters store
		/// null for null or an empty string, so writing "" and reading back gives "".
		/// </summary>
		public sealed class esStrings {
			private esMVehicleClass entity;
			public esStrings(esMVehicleClass entity) {
				this.entity = entity;
			}
			
			public String VehicleClassID {
				get {
					System.String data = entity.VehicleClassID;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.VehicleClassID = null;
					else
						entity.VehicleClassID = System.Convert.ToString(value);
				}
			}
			
			public String HasTrailer {
				get {
					System.String data = entity.HasTrailer;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.HasTrailer = null;
					else
						entity.HasTrailer = System.Convert.ToString(value);
				}
			}
			
			public String IsTrailer {
				get {
					System.String data = entity.IsTrailer;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.IsTrailer = null;
					else
						entity.IsTrailer = System.Convert.ToString(value);
				}
			}
			
			public String Behaviour {
				get {
					System.String data = entity.Behaviour;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.Behaviour = null;
					else
						entity.Behaviour = System.Convert.ToString(value);
				}
			}
		}
		#endregion		
		
		#region Query Logic
		/// <summary>
		/// Routes the query's result table into this entity through OnQueryLoaded and gives the
		/// query the entity's connection; it has to run on a query before that query is loaded.
		/// </summary>
		protected void InitQuery(esMVehicleClassQuery query) {
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute]
		protected bool OnQueryLoaded(DataTable table) {
            bool val = this.PopulateEntity(table);

            if (this.RowCount > 1) {
                throw new Exception("esMVehicleClass can only hold one record of data");
            }

			return val;
		}
		#endregion
		
		
	}

	public class MVehicleClass : esMVehicleClass {
        XmlDocument behaviourXml;

        /// <summary>
        /// Parsed once on first read and cached, so a later change to Behaviour is not reflected. A
        /// null or empty Behaviour yields an empty document whose DocumentElement is null, and
        /// malformed text makes LoadXml throw an XmlException.
        /// </summary>
        public XmlDocument BehaviourXml
        {
            get
            {
                if (behaviourXml == null)
                {
                    string xml = this.Behaviour;
                    behaviourXml = new XmlDocument();
                    if (!string.IsNullOrEmpty(xml))
                    {
                        behaviourXml.LoadXml(xml);
                    }
                }
                return behaviourXml;
            }
        }

        IEnumerable<string> behaviours;

        /// <summary>
        /// On the first call, collects the inner text of every descendant element named Behaviour
        /// and caches that list. Matching is exact and case-sensitive: with Behaviour set to
        /// &lt;Root&gt;&lt;Behaviour&gt;OWN&lt;/Behaviour&gt;&lt;/Root&gt;, HasBehaviour("OWN") is
        /// true and HasBehaviour("own") is false. With no document element the list is empty, so
        /// every call returns false.
        /// </summary>
        public bool HasBehaviour(string behaviour)
        {
            if (behaviours == null)
            {
                if (BehaviourXml == null || BehaviourXml.DocumentElement == null)
                {
                    behaviours = new string[0];
                }
                else
                {
                    behaviours = BehaviourXml.DocumentElement.GetElementsByTagName("Behaviour").Cast<XmlElement>().Select(xe => xe.InnerText).ToList();
                }
            }
            return behaviours.Contains(behaviour);
        }

        public static class WellKnownBehaviours
        {
            /// <summary>
            /// Behaviour name to pass to HasBehaviour.
            /// </summary>
            public const string Own = "OWN";
        }

        /// <summary>
        /// Returns an empty list, so no hierarchical properties are reported for this entity.
        /// </summary>
        protected override System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
        {
            System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> properties =
                new System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor>();
            return properties;
        }

        /// <summary>
        /// The three key hooks are empty, so no key values are copied before or after a save.
        /// </summary>
        protected override void ApplyPreSaveKeys()
        {
        }

        protected override void ApplyPostSaveKeys()
        {
        }

        protected override void ApplyPostOneSaveKeys()
        {
        }

        #region Base methods (As generated)

        public MVehicleClass() : base()
        {
        }

        public MVehicleClass(DataRow row) : base(row)
        {
        }
        		
		protected override IMetadata Meta
		{
			get { return MVehicleClassMetadata.Meta(); }
		}
		
		MVehicleClassQuery query;

		/// <summary>
		/// Shares the query field with Query, so both return the same instance until QueryReset or
		/// Load replaces it.
		/// </summary>
		protected override esMVehicleClassQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new MVehicleClassQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		public MVehicleClassQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new MVehicleClassQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}

        public void QueryReset()
        {
            query = null;
        }
		
		/// <summary>
		/// Stores the caller's query before InitQuery so that Query returns it; the load then
		/// passes through OnQueryLoaded and its one-row check.
		/// </summary>
		public bool Load(MVehicleClassQuery query)
		{
            this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}
        #endregion
    }
}
