/*
 * Describes the MTaskData table's columns to the EntitySpaces dynamic query builder. Each property
 * getter creates a new esQueryItem tied to this query, a column name from MTaskDataMetadata and a
 * system type. Select, Where and OrderBy expressions are built from these items. MTaskDataQuery
 * adds constructors, one of which sets a join alias so this table's columns can be told apart when
 * several tables are joined, as in the task loads that alias it TD.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio {

	public abstract class esMTaskDataQuery : QueryBase {

		protected override EntitySpaces.Interfaces.IMetadata Meta {
			get {
				return MTaskDataMetadata.Meta();
			}
		}

		public esQueryItem InternalTaskID {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.InternalTaskID, esSystemType.String);
			}
		}

		public esQueryItem InternalJobSetID {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		}

		public esQueryItem InternalJobID {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.InternalJobID, esSystemType.String);
			}
		}

		public esQueryItem DisplayedTaskID {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.DisplayedTaskID, esSystemType.String);
			}
		}

		public esQueryItem TaskDisplayOrder {
			get {
				// Typed Int32, so comparisons and ordering built from this item are numeric rather
				// than textual.
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskDisplayOrder, esSystemType.Int32);
			}
		}

		public esQueryItem TaskType {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskType, esSystemType.String);
			}
		}

		public esQueryItem TaskSubType {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskSubType, esSystemType.String);
			}
		}

		public esQueryItem OnceOnlyTask {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.OnceOnlyTask, esSystemType.String);
			}
		}

		/// <summary>
		/// DateTime-typed column; the custom task loads select only a subset of these columns and
		/// do not read this one.
		/// </summary>
		public esQueryItem TaskCreationTime {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskCreationTime, esSystemType.DateTime);
			}
		}

		public esQueryItem UserCreated {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.UserCreated, esSystemType.String);
			}
		}

		public esQueryItem TaskLastServerUpdate {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskLastServerUpdate, esSystemType.DateTime);
			}
		}

		public esQueryItem TaskPreRequisites {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskPreRequisites, esSystemType.String);
			}
		}

		public esQueryItem SignatureRequired {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.SignatureRequired, esSystemType.String);
			}
		}

		public esQueryItem PhotoRequired {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.PhotoRequired, esSystemType.String);
			}
		}

		public esQueryItem TaskAttributes {
			get {
				return new esQueryItem(this, MTaskDataMetadata.ColumnNames.TaskAttributes, esSystemType.String);
			}
		}
	}

	public partial class MTaskDataQuery : esMTaskDataQuery
	{
		public MTaskDataQuery() : base() {
		}

		/// <summary>
		/// The alias, for example TD, names this table in joined SQL; the parameterless constructor
		/// leaves it unset.
		/// </summary>
		public MTaskDataQuery(string joinAlias) : base() {
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName() {
			return "MTaskDataQuery";
		}
	}

}
