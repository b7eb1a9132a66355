/*
 * Extends the generated scheduled-process entity with scheduling: it derives NextRunTime from
 * LastRun and the schedule columns, and it runs the named process. Until Initialise or RunTask is
 * called, NextRunTime keeps DateTime's default value. RunTask creates the process by name through
 * FactoryX, queues its Run method on ThreadQueue with the run time, records that time as LastRun,
 * and recomputes NextRunTime. The remaining members tie a lazily created query to the entity for
 * the generated loading code.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Evvinia;
using Evvinia.CEApp.AppWide;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SScheduledProcesses : esSScheduledProcesses
	{
        /// <summary>
        /// Cached query shared by GetDynamicQuery, Query and Load; QueryReset clears it.
        /// </summary>
        SScheduledProcessesQuery query;

        public DateTime NextRunTime { get; private set; }

        public void Initialise()
        {
            // With no LastRun, the schedule is computed from 1 January 2000. For example, a daily
            // job at hour 6 gets a NextRunTime of 2000-01-02 06:00.
            CalculateNextRunTime(this.LastRun.HasValue ? this.LastRun.Value : new DateTime(2000, 01, 01));
        }

        /// <summary>
        /// ScheduleType, ScheduleOrdinal and ScheduleHour must all be set, because a null value in
        /// any of them throws when it is read. Only the date part of lastRun is used, so its time
        /// of day never affects the result.
        /// </summary>
        private void CalculateNextRunTime(DateTime lastRun)
        {
            switch (this.ScheduleType.ToLower())
            {
                case "daily":
                    switch (this.ScheduleOrdinal.Value)
                    {
                    // Ordinal 5 means weekdays only. Friday and Saturday jump to the following
                    // Monday, and Sunday through Thursday move ahead one day.
                    case 5:
                        //weekdays
                        switch (lastRun.Date.DayOfWeek)
                        {
                            case DayOfWeek.Friday:
                                this.NextRunTime = lastRun.Date.AddDays(3).AddHours(this.ScheduleHour.Value);
                                break;
                            case DayOfWeek.Saturday:
                                this.NextRunTime = lastRun.Date.AddDays(2).AddHours(this.ScheduleHour.Value);
                                break;
                            default:
                                this.NextRunTime = lastRun.Date.AddDays(1).AddHours(this.ScheduleHour.Value);
                                break;
                        }
                        break;
                    default: 
                        //every day
                        this.NextRunTime = lastRun.Date.AddDays(1).AddHours(this.ScheduleHour.Value);
                        break;
                    }
                    break;
                case "monthly":
                    // The next run falls on the first day of the month after lastRun plus
                    // ScheduleOrdinal days, so ordinal 0 gives the 1st and ordinal 14 the 15th.
                    // For example, a last run on 20 March with ordinal 14 and hour 2 gives 15
                    // April at 02:00. An ordinal larger than the month's length spills into the
                    // month after.
                    this.NextRunTime = new DateTime(lastRun.Date.Year, lastRun.Date.Month, 1)
                        .AddMonths(1)
                        .AddDays(this.ScheduleOrdinal.Value)
                        .AddHours(this.ScheduleHour.Value);
                    break;
                default:
                    //weekly
                    var day = Math.Max(Math.Min(this.ScheduleOrdinal.Value, 6), 0);
                    lastRun = lastRun.Date.AddDays(1); 
                    while ((int) lastRun.DayOfWeek != day)
                    {
                        lastRun = lastRun.Date.AddDays(1);
                    }
                    this.NextRunTime = lastRun.AddHours(this.ScheduleHour.Value);
                    break;
            }
        }

        public void RunTask(DateTime timeRun)
        {
            // The instance is resolved from the ScheduleProcess name. When no instance is created,
            // nothing is queued, but LastRun and NextRunTime still advance below, so that run is
            // passed over until the next slot.
            var instance = FactoryX.Create<IScheduledProcess>(this.ScheduleProcess);
            if (instance != null)
            {
                ThreadQueue.Queue(new ThreadItem<DateTime>(timeRun, instance.Run, this.ScheduleProcess));
            }
            SetLastRunTime(timeRun);
        }

        private void SetLastRunTime( DateTime lastRun)
        {
            // Both steps together keep NextRunTime consistent with the LastRun value held on the
            // entity.
            this.LastRun = lastRun;
            CalculateNextRunTime(lastRun);
        }	

        #region Standard Built In EntitySpaces Stuff


        override protected System.Collections.Generic.List<esPropertyDescriptor> GetHierarchicalProperties() 
        {
            var props = new System.Collections.Generic.List<esPropertyDescriptor>();						


            return props;
        }


        override protected void ApplyPreSaveKeys() 
        {
        
        
    
        }
    
        override protected void ApplyPostSaveKeys() 
        {
        
        
        
        }

        override protected void ApplyPostOneSaveKeys()
        {



        }

        public SScheduledProcesses()
        {
        }
		
        public SScheduledProcesses(DataRow row) : base(row)
        {
        }
		
		override protected IMetadata Meta
		{
			get { return SScheduledProcessesMetadata.Meta(); }
		}		
        /// <summary>
        /// Builds and hooks the query on first use, so LoadByPrimaryKeyDynamic always receives a
        /// query bound to this entity's connection.
        /// </summary>
        override protected esSScheduledProcessesQuery GetDynamicQuery()
        {		
			if (this.query == null)
			{
				this.query = new SScheduledProcessesQuery();
				this.InitQuery(this.query);
			}

			return this.query;
        }
		
        public SScheduledProcessesQuery Query
        {
            get
            {
				if (this.query == null)
				{
					this.query = new SScheduledProcessesQuery();
					this.InitQuery(this.query);
				}
			
                return this.query;
            }
        }
		
        /// <summary>
        /// Dropping the cache makes the next access build a new query with no conditions from
        /// earlier use.
        /// </summary>
        public void QueryReset()
        {
            this.query = null;
        }
        
        /// <summary>
        /// Adopts the caller's query as the cached one and hooks it to this entity before loading,
        /// so later accesses to Query return the same object.
        /// </summary>
        public bool Load(SScheduledProcessesQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }
        
        #endregion
   		
		
	}
}
