/*
 * Defines the task type query columns over STaskTypeMetadata. Every column, including the
 * one-character flag columns, is exposed as a string-typed query item bound to this query, so
 * filters compare against string values.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esSTaskTypeQuery : QueryBase
	{
		/// <summary>
		/// Column definitions come from the shared metadata instance.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return STaskTypeMetadata.Meta();
			}
		}	
		
		public esQueryItem TaskTypeID
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.TaskTypeID, esSystemType.String);
			}
		} 
		
		public esQueryItem TaskTypeCategory
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.TaskTypeCategory, esSystemType.String);
			}
		} 
		
		public esQueryItem ClassName
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.ClassName, esSystemType.String);
			}
		} 
		
		/// <summary>
		/// Stored as a one-character nchar column, so filters compare it against a one-character
		/// string.
		/// </summary>
		public esQueryItem ImpliesJobStarted
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.ImpliesJobStarted, esSystemType.String);
			}
		} 
		
		public esQueryItem AutoStartTaskOnArrival
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.AutoStartTaskOnArrival, esSystemType.String);
			}
		} 
		
		public esQueryItem TaskTypeAttributes
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.TaskTypeAttributes, esSystemType.String);
			}
		} 
		
		public esQueryItem TaskLabelAttributes
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.TaskLabelAttributes, esSystemType.String);
			}
		} 
		
		/// <summary>
		/// In the metadata, Direction is an nvarchar of at most 10 characters.
		/// </summary>
		public esQueryItem Direction
		{
			get
			{
				return new esQueryItem(this, STaskTypeMetadata.ColumnNames.Direction, esSystemType.String);
			}
		} 
		
		protected esSTaskTypeQuery()
		{
		}
	}
}
