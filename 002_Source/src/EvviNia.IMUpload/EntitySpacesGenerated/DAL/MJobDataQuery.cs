/*
 * Provides typed query columns for the job data table. The abstract class points its Meta override
 * at the shared MJobDataMetadata instance. Each public property returns a new esQueryItem bound to
 * this query, naming a column from MJobDataMetadata.ColumnNames with the system type it is
 * compared as. Most columns are strings; JobSequence is decimal and five time columns are
 * DateTime.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Abstract, so instances come from a derived class.
	/// </summary>
	public abstract class esMJobDataQuery : QueryBase
	{
		#region Static Quick Access Methods
		
		#endregion
		
		#region Constructors
		
		
		#endregion
		
		
		
		
		
	#region Public Properties
		
		/// <summary>
		/// Ties column and provider lookups to the single instance that MJobDataMetadata.Meta
		/// returns.
		/// </summary>
		protected override IMetadata Meta
        {
            get { return MJobDataMetadata.Meta(); }
        }		
		
		
		/// <summary>
		/// Like every accessor here, this getter builds a new item on each read, so nothing is
		/// cached on the query.
		/// </summary>
		public esQueryItem InternalJobID
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.InternalJobID, esSystemType.String); }
		} 
		
		/// <summary>
		/// The item query has an accessor with the same name, InternalJobSetID.
		/// </summary>
		public esQueryItem InternalJobSetID
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String); }
		} 
		
		public esQueryItem DisplayedJobID
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.DisplayedJobID, esSystemType.String); }
		} 
		
		/// <summary>
		/// JobSequence is the only decimal column here, so comparisons against it take numeric
		/// values.
		/// </summary>
		public esQueryItem JobSequence
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobSequence, esSystemType.Decimal); }
		} 
		
		public esQueryItem JobType
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobType, esSystemType.String); }
		} 
		
		public esQueryItem CompanyID
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.CompanyID, esSystemType.String); }
		} 
		
		/// <summary>
		/// JobActive is passed as a string, so it is compared as text rather than as a boolean.
		/// </summary>
		public esQueryItem JobActive
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobActive, esSystemType.String); }
		} 
		
		/// <summary>
		/// JobWindowStart, JobWindowEnd, JobScheduledETA, JobCreationTime and JobLastServerUpdate
		/// are the DateTime columns; every other accessor except JobSequence is a string.
		/// </summary>
		public esQueryItem JobWindowStart
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobWindowStart, esSystemType.DateTime); }
		} 
		
		public esQueryItem JobWindowEnd
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobWindowEnd, esSystemType.DateTime); }
		} 
		
		public esQueryItem JobScheduledETA
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobScheduledETA, esSystemType.DateTime); }
		} 
		
		public esQueryItem JobAcceptRequired
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobAcceptRequired, esSystemType.String); }
		} 
		
		public esQueryItem JobCreationTime
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobCreationTime, esSystemType.DateTime); }
		} 
		
		public esQueryItem JobLastServerUpdate
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobLastServerUpdate, esSystemType.DateTime); }
		} 
		
		/// <summary>
		/// The eleven accessors from Addressee through Postcode are consecutive string columns.
		/// </summary>
		public esQueryItem Addressee
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Addressee, esSystemType.String); }
		} 
		
		public esQueryItem Organisation
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Organisation, esSystemType.String); }
		} 
		
		public esQueryItem FlatNo
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.FlatNo, esSystemType.String); }
		} 
		
		public esQueryItem BuildingNameNo
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.BuildingNameNo, esSystemType.String); }
		} 
		
		public esQueryItem StreetAddress
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.StreetAddress, esSystemType.String); }
		} 
		
		public esQueryItem District
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.District, esSystemType.String); }
		} 
		
		public esQueryItem Town
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Town, esSystemType.String); }
		} 
		
		public esQueryItem County
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.County, esSystemType.String); }
		} 
		
		public esQueryItem Region
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Region, esSystemType.String); }
		} 
		
		public esQueryItem Country
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Country, esSystemType.String); }
		} 
		
		public esQueryItem Postcode
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Postcode, esSystemType.String); }
		} 
		
		/// <summary>
		/// SiteID through SiteSignatories are string columns as well.
		/// </summary>
		public esQueryItem SiteID
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.SiteID, esSystemType.String); }
		} 
		
		public esQueryItem FilterGroupValue
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.FilterGroupValue, esSystemType.String); }
		} 
		
		public esQueryItem SiteAttributes
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.SiteAttributes, esSystemType.String); }
		} 
		
		public esQueryItem SiteType
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.SiteType, esSystemType.String); }
		} 
		
		public esQueryItem SiteSignatories
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.SiteSignatories, esSystemType.String); }
		} 
		
		/// <summary>
		/// The item query also has SignatureRequired and PhotoRequired accessors, and they are
		/// strings there too.
		/// </summary>
		public esQueryItem SignatureRequired
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.SignatureRequired, esSystemType.String); }
		} 
		
		public esQueryItem PhotoRequired
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.PhotoRequired, esSystemType.String); }
		} 
		
		public esQueryItem Mergeable
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Mergeable, esSystemType.String); }
		} 
		
		public esQueryItem JobAttributes
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.JobAttributes, esSystemType.String); }
		} 
		
		public esQueryItem Account
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.Account, esSystemType.String); }
		} 
		
		/// <summary>
		/// This is the last accessor. A new job column needs its own property here, with a type
		/// that matches MJobDataMetadata.
		/// </summary>
		public esQueryItem SubAccount
		{
			get {  return new esQueryItem(this, MJobDataMetadata.ColumnNames.SubAccount, esSystemType.String); }
		} 
		
	#endregion
		
	}
}
