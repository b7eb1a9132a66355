/*
 * Generated query base for CQuestionnaire that exposes one column reference per property, each
 * carrying its metadata column name and system type. Every property getter builds a new
 * esQueryItem bound to this query. These items are used in conditions, in the same way that
 * query.Where(query.ScheduleName == scheduleName) is used in the scheduler's primary-key load. Id
 * is a Guid, CapturedDeviceTime is a DateTime, and every other column is a string.
 */
using System;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    abstract public class esCQuestionnaireQuery : QueryBase
    {			
		/// <summary>
		/// Column names and the table mapping come from CQuestionnaireMetadata, which also supplies
		/// the names used by the properties below.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return CQuestionnaireMetadata.Meta(); }
		}

		public esQueryItem Id
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.Id, esSystemType.Guid); }			
        }
        
		public esQueryItem QuestionnaireID
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.QuestionnaireID, esSystemType.String); }			
        }
        
		public esQueryItem QuestionnaireVersion
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.QuestionnaireVersion, esSystemType.String); }			
        }
        
		public esQueryItem CapturedDeviceTime
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.CapturedDeviceTime, esSystemType.DateTime); }			
        }
        
		public esQueryItem CapturedAnswers
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.CapturedAnswers, esSystemType.String); }			
        }
        
		public esQueryItem PrimaryUser
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.PrimaryUser, esSystemType.String); }			
        }
        
		public esQueryItem OperatingSiteID
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.OperatingSiteID, esSystemType.String); }			
        }
        
		public esQueryItem Context
        {
            get { return new esQueryItem(this, CQuestionnaireMetadata.ColumnNames.Context, esSystemType.String); }			
        }
        
	}
}
