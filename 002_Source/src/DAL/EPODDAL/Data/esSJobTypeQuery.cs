/*
 * Defines the job type query columns. Each is a string-typed query item bound to this query and
 * named by SJobTypeMetadata, for use in filters such as query.JobTypeID == id.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	abstract public class esSJobTypeQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			get
			{
				return SJobTypeMetadata.Meta();
			}
		}	
		
		/// <summary>
		/// Returns a new item on every access, tied to this query instance.
		/// </summary>
		public esQueryItem JobTypeID
		{
			get
			{
				return new esQueryItem(this, SJobTypeMetadata.ColumnNames.JobTypeID, esSystemType.String);
			}
		} 
		
		public esQueryItem JobTypeCategory
		{
			get
			{
				return new esQueryItem(this, SJobTypeMetadata.ColumnNames.JobTypeCategory, esSystemType.String);
			}
		} 
		
		public esQueryItem ClassName
		{
			get
			{
				return new esQueryItem(this, SJobTypeMetadata.ColumnNames.ClassName, esSystemType.String);
			}
		} 
		
		public esQueryItem JobTypeAttributes
		{
			get
			{
				return new esQueryItem(this, SJobTypeMetadata.ColumnNames.JobTypeAttributes, esSystemType.String);
			}
		} 
		
		protected esSJobTypeQuery()
		{
		}
	}
}
