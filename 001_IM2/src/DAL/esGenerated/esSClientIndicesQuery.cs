/*
 * Exposes each S_ClientIndices column as a query item bound to this query, taking the column names
 * and types from SClientIndicesMetadata.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esSClientIndicesQuery : QueryBase
	{
		protected esSClientIndicesQuery()
		{
		}
		
		protected override IMetadata Meta
		{
			get { return SClientIndicesMetadata.Meta(); }
		}
		
		#region QueryItemFromName
		
		public esQueryItem Id
		{
			get
			{
				// Each access builds a new item from the database column name, so the Id property
				// refers to column ID.
				return new esQueryItem(this, SClientIndicesMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		}
		
		public esQueryItem TableName
		{
			get
			{
				return new esQueryItem(this, SClientIndicesMetadata.ColumnNames.TableName, esSystemType.String);
			}
		}
		
		public esQueryItem IndexOptions
		{
			get
			{
				return new esQueryItem(this, SClientIndicesMetadata.ColumnNames.IndexOptions, esSystemType.String);
			}
		}
		
		public esQueryItem Created
		{
			get
			{
				return new esQueryItem(this, SClientIndicesMetadata.ColumnNames.Created, esSystemType.String);
			}
		}
		
		#endregion
	}
}
