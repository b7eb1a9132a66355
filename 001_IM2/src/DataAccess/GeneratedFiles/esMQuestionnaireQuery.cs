/*
 * Lists the M_Questionnaire columns as query items for building filters and selections. Each
 * getter creates a new esQueryItem on every access, tied to this query and a column-name constant
 * and typed String, and Meta points to the MQuestionnaireMetadata singleton. The protected
 * constructor means the query is created only through a derived class.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMQuestionnaireQuery : QueryBase
	{

		override protected EntitySpaces.Interfaces.IMetadata Meta { get { return MQuestionnaireMetadata.Meta(); } }

		public esQueryItem QuestionnaireID
		{
			get
			{
				// Each read returns a fresh item, so two reads give separate objects that both
				// refer to this query.
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.QuestionnaireID, esSystemType.String);
			}
		} 
		
		public esQueryItem QuestionnaireVersion
		{
			get
			{
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.QuestionnaireVersion, esSystemType.String);
			}
		} 
		
		public esQueryItem Questions
		{
			get
			{
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.Questions, esSystemType.String);
			}
		} 
		
		public esQueryItem MenuClass
		{
			get
			{
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.MenuClass, esSystemType.String);
			}
		} 
		
		public esQueryItem MenuIcon
		{
			get
			{
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.MenuIcon, esSystemType.String);
			}
		} 
		
		public esQueryItem MenuIconSource
		{
			get
			{
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.MenuIconSource, esSystemType.String);
			}
		} 
		
		public esQueryItem MenuSubTitleType
		{
			get
			{
				return new esQueryItem(this, MQuestionnaireMetadata.ColumnNames.MenuSubTitleType, esSystemType.String);
			}
		} 
		
		protected esMQuestionnaireQuery() 
		{
		}
	}
}
