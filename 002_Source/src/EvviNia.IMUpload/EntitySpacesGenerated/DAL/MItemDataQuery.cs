/*
 * Provides typed query columns for the M_ItemData table. The abstract class ties itself to the
 * shared MItemDataMetadata instance through its Meta override. Each public property returns a new
 * esQueryItem bound to this query, naming a column from MItemDataMetadata.ColumnNames with its
 * system type, and the concrete MItemDataQuery adds the query name and join alias.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Abstract, so queries are created through the derived MItemDataQuery.
	/// </summary>
	public abstract class esMItemDataQuery : QueryBase
	{
		#region Static Quick Access Methods
		
		#endregion
		
		#region Constructors
		
		
		#endregion
		
		
		
		
		
	#region Public Properties
		
		/// <summary>
		/// Points the query base at the shared metadata instance, so column lists and provider maps
		/// come from the same object used everywhere else.
		/// </summary>
		protected override IMetadata Meta
        {
            get { return MItemDataMetadata.Meta(); }
        }		
		
		
		/// <summary>
		/// Each getter creates a fresh item on every read, so two reads give two distinct objects
		/// that refer to this query and the same column.
		/// </summary>
		public esQueryItem InternalItemID
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.InternalItemID, esSystemType.String); }
		} 
		
		public esQueryItem InternalTaskID
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.InternalTaskID, esSystemType.String); }
		} 
		
		public esQueryItem InternalJobSetID
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String); }
		} 
		
		public esQueryItem ItemID
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ItemID, esSystemType.String); }
		} 
		
		public esQueryItem ItemIDMatchMode
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ItemIDMatchMode, esSystemType.String); }
		} 
		
		public esQueryItem PrimaryIdentifierType
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.PrimaryIdentifierType, esSystemType.String); }
		} 
		
		/// <summary>
		/// DateTime, matching the datetime column in the metadata and the type maps.
		/// </summary>
		public esQueryItem ItemCreationTime
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ItemCreationTime, esSystemType.DateTime); }
		} 
		
		public esQueryItem UserCreated
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.UserCreated, esSystemType.String); }
		} 
		
		public esQueryItem DisplayedItemID
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.DisplayedItemID, esSystemType.String); }
		} 
		
		public esQueryItem SecondaryItemID
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.SecondaryItemID, esSystemType.String); }
		} 
		
		public esQueryItem ItemType
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ItemType, esSystemType.String); }
		} 
		
		public esQueryItem SignatureRequired
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.SignatureRequired, esSystemType.String); }
		} 
		
		public esQueryItem PhotoRequired
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.PhotoRequired, esSystemType.String); }
		} 
		
		public esQueryItem ItemAttributes
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ItemAttributes, esSystemType.String); }
		} 
		
		/// <summary>
		/// Decimal, matching the numeric column of precision 12 and scale 3; apart from
		/// ItemCreationTime, every other column here is a string.
		/// </summary>
		public esQueryItem ExpectedQuantity
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ExpectedQuantity, esSystemType.Decimal); }
		} 
		
		public esQueryItem ItemLevelDataCapture
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.ItemLevelDataCapture, esSystemType.String); }
		} 
		
		public esQueryItem SecondaryIdentifierType
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.SecondaryIdentifierType, esSystemType.String); }
		} 
		
		/// <summary>
		/// Deleted is compared as a string, matching its one-character nvarchar column.
		/// </summary>
		public esQueryItem Deleted
		{
			get {  return new esQueryItem(this, MItemDataMetadata.ColumnNames.Deleted, esSystemType.String); }
		} 
		
	#endregion
		
	}
}
