/*
 * Column accessors for building EntitySpaces dynamic queries over CIndividualItem rows: each
 * getter returns a new esQueryItem bound to this query, naming one column and its type, and Meta
 * supplies the CIndividualItem metadata. The class is abstract with a protected constructor, so
 * only subclasses create instances.
 */
using System;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esCIndividualItemQuery : QueryBase
	{
        protected override IMetadata Meta
        {
			get
			{
                return CIndividualItemMetadata.Meta();
			}
		}


		public esQueryItem Id
		{
			get
			{
				// The string is the column name used in the query, so the Id property maps to
				// "ID", which differs in case from the property name.
				return new esQueryItem(this, "ID", esSystemType.Guid);
			}
		} 

		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, "InternalJobSetID", esSystemType.String);
			}
		} 

		public esQueryItem ActualItemID
		{
			get
			{
				return new esQueryItem(this, "ActualItemID", esSystemType.String);
			}
		} 

		public esQueryItem SecondaryItemID
		{
			get
			{
				return new esQueryItem(this, "SecondaryItemID", esSystemType.String);
			}
		} 

		public esQueryItem IndividualItemAttributes
		{
			get
			{
				return new esQueryItem(this, "IndividualItemAttributes", esSystemType.String);
			}
		} 

		public esQueryItem ItemStatusQuantityID
		{
			get
			{
				return new esQueryItem(this, "ItemStatusQuantityID", esSystemType.Guid);
			}
		} 

		public esQueryItem SignatureImageGroupID
		{
			get
			{
				return new esQueryItem(this, "SignatureImageGroupID", esSystemType.Guid);
			}
		} 

		public esQueryItem PhotoImageGroupID
		{
			get
			{
				return new esQueryItem(this, "PhotoImageGroupID", esSystemType.Guid);
			}
		} 

		public esQueryItem RecordedAt
		{
			get
			{
				// RecordedAt is the only DateTime column here; every other column is typed Guid or
				// String.
				return new esQueryItem(this, "RecordedAt", esSystemType.DateTime);
			}
		} 

		public esQueryItem QuestionnaireID
		{
			get
			{
				return new esQueryItem(this, "QuestionnaireID", esSystemType.Guid);
			}
		} 

		protected esCIndividualItemQuery()
		{
		}
	}
}
