/*
 * Abstract query base for S_JobClass. It takes its metadata from the SJobClassMetadata singleton
 * and exposes one string-typed query item per column for building filters, such as
 * Where(query.JobClassID == id).
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace BraneRio
{
	abstract public class esSJobClassQuery : QueryBase
	{
		#region Constructor

		protected esSJobClassQuery() : base()
		{
		}

		#endregion
		
		override protected IMetadata Meta
		{
			get
			{
				return SJobClassMetadata.Meta();
			}
		}

		#region esQueryItems
		
		/// <summary>
		/// Each access creates a new esQueryItem bound to this query and to the column name.
		/// </summary>
		public esQueryItem JobClassID
		{
			get
			{
				return new esQueryItem(this, SJobClassMetadata.ColumnNames.JobClassID, esSystemType.String);
			}
		} 
		
		public esQueryItem TaskPrerequisiteRules
		{
			get
			{
				return new esQueryItem(this, SJobClassMetadata.ColumnNames.TaskPrerequisiteRules, esSystemType.String);
			}
		} 
		
		public esQueryItem TaskFailureRules
		{
			get
			{
				return new esQueryItem(this, SJobClassMetadata.ColumnNames.TaskFailureRules, esSystemType.String);
			}
		} 
		
		public esQueryItem ClassAttributes
		{
			get
			{
				return new esQueryItem(this, SJobClassMetadata.ColumnNames.ClassAttributes, esSystemType.String);
			}
		} 
		
		public esQueryItem JobArrivedRules
		{
			get
			{
				return new esQueryItem(this, SJobClassMetadata.ColumnNames.JobArrivedRules, esSystemType.String);
			}
		} 

		#endregion
		
	}
}
