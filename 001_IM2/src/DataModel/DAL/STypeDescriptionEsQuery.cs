/*
 * Typed query base for the S_TypeDescription table: it points QueryBase at the
 * STypeDescriptionMetadata singleton and exposes one query item per column.
 */
using System;
using System.Data.Common;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using BraneRio;

		
namespace BraneRio
{
	abstract public class esSTypeDescriptionQuery : QueryBase
	{
		/// <summary>
		/// Column and provider metadata for every query come from the shared singleton, not from a
		/// per-query copy.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return STypeDescriptionMetadata.Meta();
			}
		}	
		
        #region Convenience Properties

		/// <summary>
		/// Each getter builds a new esQueryItem bound to this query, using the metadata column name
		/// and the matching esSystemType, so items from different query instances stay separate.
		/// </summary>
		public esQueryItem AutoID
		{
			get
			{
				return new esQueryItem(this, STypeDescriptionMetadata.ColumnNames.AutoID, esSystemType.Int32);
			}
		}
		
		public esQueryItem ParentTable
		{
			get
			{
				return new esQueryItem(this, STypeDescriptionMetadata.ColumnNames.ParentTable, esSystemType.String);
			}
		}
		
		public esQueryItem CodeID
		{
			get
			{
				return new esQueryItem(this, STypeDescriptionMetadata.ColumnNames.CodeID, esSystemType.String);
			}
		}
		
		public esQueryItem LanguageID
		{
			get
			{
				return new esQueryItem(this, STypeDescriptionMetadata.ColumnNames.LanguageID, esSystemType.String);
			}
		}
		
		public esQueryItem LongText
		{
			get
			{
				return new esQueryItem(this, STypeDescriptionMetadata.ColumnNames.LongText, esSystemType.String);
			}
		}
		
		public esQueryItem ShortText
		{
			get
			{
				return new esQueryItem(this, STypeDescriptionMetadata.ColumnNames.ShortText, esSystemType.String);
			}
		}
		
		#endregion
		
	}
}
