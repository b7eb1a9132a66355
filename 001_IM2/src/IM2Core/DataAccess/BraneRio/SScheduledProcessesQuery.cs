/*
 * Defines the column handles used to build filters and selections over S_ScheduledProcesses, using
 * the same metadata as the entity collection. Each property getter returns a new esQueryItem
 * naming one column and its EntitySpaces type, so the string, Int32 and DateTime columns compare
 * with values of the matching kind.
 */
namespace BraneRio
{
	using System;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public abstract class esSScheduledProcessesQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			get { return SScheduledProcessesMetadata.Meta(); }
		}


		#region Parameters


		public esQueryItem ScheduleName
		{
			get { return new esQueryItem(this, "ScheduleName", esSystemType.String); }
		} 
			
		public esQueryItem ScheduleProcess
		{
			get { return new esQueryItem(this, "ScheduleProcess", esSystemType.String); }
		} 
			
		public esQueryItem ScheduleType
		{
			get { return new esQueryItem(this, "ScheduleType", esSystemType.String); }
		} 
			
		public esQueryItem ScheduleOrdinal
		{
			get { return new esQueryItem(this, "ScheduleOrdinal", esSystemType.Int32); }
		} 
			
		public esQueryItem ScheduleHour
		{
			get { return new esQueryItem(this, "ScheduleHour", esSystemType.Int32); }
		} 
			
		public esQueryItem ProcessAttributes
		{
			get { return new esQueryItem(this, "ProcessAttributes", esSystemType.String); }
		} 
			
		public esQueryItem LastRun
		{
			get { return new esQueryItem(this, "LastRun", esSystemType.DateTime); }
		} 
			
		
		#endregion
		
	
		
	}
}
