/*
 * Abstract typed query that exposes each S_IdentifierSubTypes column as a string query item. It
 * takes the column names from the metadata class's ColumnNames constants.
 */
using System;

using EntitySpaces;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Typed dynamic query for the 'S_IdentifierSubTypes' table
	/// </summary>
	abstract public class esSIdentifierSubTypesQuery : QueryBase
	{
		protected esSIdentifierSubTypesQuery()
		{
		}

		/// <summary>
		/// Returns the same singleton that the entity and collection use, so all three share one
		/// column set.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return SIdentifierSubTypesMetadata.Meta();
			}
		}

		/// <summary>
		/// Every getter returns a new esQueryItem bound to this query, the metadata column name and
		/// esSystemType.String; nothing is cached between calls.
		/// </summary>
		public esQueryItem IdentifierType
		{
			get
			{
				return new esQueryItem(this, SIdentifierSubTypesMetadata.ColumnNames.IdentifierType, esSystemType.String);
			}
		}

		public esQueryItem IdentifierSubType
		{
			get
			{
				return new esQueryItem(this, SIdentifierSubTypesMetadata.ColumnNames.IdentifierSubType, esSystemType.String);
			}
		}

		public esQueryItem Regex
		{
			get
			{
				return new esQueryItem(this, SIdentifierSubTypesMetadata.ColumnNames.Regex, esSystemType.String);
			}
		}

		public esQueryItem Symbologies
		{
			get
			{
				return new esQueryItem(this, SIdentifierSubTypesMetadata.ColumnNames.Symbologies, esSystemType.String);
			}
		}

		public esQueryItem Substitutions
		{
			get
			{
				return new esQueryItem(this, SIdentifierSubTypesMetadata.ColumnNames.Substitutions, esSystemType.String);
			}
		}

		public esQueryItem CheckDigitAlgo
		{
			get
			{
				return new esQueryItem(this, SIdentifierSubTypesMetadata.ColumnNames.CheckDigitAlgo, esSystemType.String);
			}
		}
	}
}
