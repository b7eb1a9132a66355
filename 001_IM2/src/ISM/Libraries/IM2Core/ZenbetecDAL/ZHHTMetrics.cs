using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using BraneRio;
using log4net;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;
using static Evvinia.CEApp.Processes.UserActivity;
using static Evvinia.CEApp.Program;
using Evvinia.Synchronization.Client;
using System.Data.SqlServerCe;

namespace BraneRio
	{
	public class ZHHTMetrics : esZHHTMetrics
		{
        #region Metric Collections and Batching
        public enum MetricGroups
            {
            AppUsage,
            Database,
            Storage,
            Sync,
            Table,
            Memory
            }

        public static void SaveOne(MetricGroups metricGroup, string metricSubGroup, string key, int value)
            {
            SaveBatch(metricGroup, metricSubGroup, new[] { new KeyValuePair<string, int>(key, value) });
            }

        public static void SaveBatch(MetricGroups metricGroup, string metricSubGroup, IEnumerable<KeyValuePair<string, int>> batchValues)
            {
            string operatingSiteId = BaseConfig.ActiveSettings.OperatingSite;
            string userId = Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser == null
                                ? null
                                : Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser.UserID;
            DateTime batchTime = DateTime.UtcNow;
            //If/Else handles an Environment.Exit loop when metrics are saved after the universal scope has been closed
            if (AppEntryPoint.UniversalScopeEnabled)
                SaveBatch(metricGroup.ToString(), metricSubGroup, batchValues, operatingSiteId, userId, AppEntryPoint.UniversalScope, batchTime);
            else
                SaveBatch(metricGroup.ToString(), metricSubGroup, batchValues, operatingSiteId, userId, null, batchTime);
            }

        public static void SaveBatch(string metricGroup, string metricSubGroup, IEnumerable<KeyValuePair<string, int>> batchValues, string operatingSiteID,
            string userID, Context metricContext, DateTime batchTime)
            {
            if (SyncSchema.TableExists("Z_HHTMetrics"))
                {
                try
                    {
                    foreach (var metricPair in batchValues)
                        {
                        ZHHTMetrics newMetric = new ZHHTMetrics
                                                    {
                                                    Id = Guid.NewGuid(),
                                                    SerialNo = Hardware.Instance.Device.ESN,
                                                    OperatingSiteID = operatingSiteID,
                                                    UserID = userID,
                                                    MetricDate = batchTime,
                                                    MetricGroup = metricGroup,
                                                    MetricSubGroup = metricSubGroup,
                                                    MetricKey = metricPair.Key,
                                                    MetricValue = metricPair.Value,
                                                    Context = metricContext == null ? null : metricContext.ToXmlString(false)
                                                    };
                        newMetric.Save();
                        }
                    }
                catch (SqlCeException sce)
                    {
                    ILog logger = LogManager.GetLogger(typeof(ZHHTMetrics));
                    logger.Error("Error saving " + metricGroup + " - " + metricSubGroup + " metrics batch", sce);
                    }
                }
            }
        #endregion

		#region Custom hierarchical data event handling code
		/// <summary>
		/// Called by GetHierarchicalProperties method. Allows adding additional properties
		/// to Source.SaveOptions PropertyGrid for loading what is saved for esSourceSaveOption.
		/// </summary>
		/// <returns>generic list of esPropertyDescriptor</returns>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
			{
			List<esPropertyDescriptor> list = new List<esPropertyDescriptor>();
			return list;
			}
		
		/// <summary>
		/// Called by ApplyPreSaveKeys method.
		/// Allows custom code to read property values to save collection by.
		/// Called before Source.Save(IDictionary keys).
		/// </summary>
		protected override void ApplyPreSaveKeys() 
			{
			}
		
		/// <summary>
		/// Called by ApplyPostSaveKeys method.
		/// Allows custom code to read property values to save collection by.
		/// Called after Source.Save(IDictionary keys).
		/// </summary>
		protected override void ApplyPostSaveKeys() 
			{
			}
		
		/// <summary>
		/// Called by ApplyPostOneSaveKeys method after LoadByPrimaryKey override.
		/// Allows custom code to read property values to save Source by.
		/// Called after LoadByPrimaryKey(IDictionary keys).
		/// </summary>
		protected override void ApplyPostOneSaveKeys() 
			{
			}
		#endregion

#region Object Constructors

		public ZHHTMetrics() : base()
			{
			}
		
		public ZHHTMetrics(DataRow row) : base(row)
			{
			}

#endregion

		protected override IMetadata Meta
			{
			get { return BraneRio.ZHHTMetricsMetadata.Meta(); }
			}

		#region Dynamic Query Related
		
		private ZHHTMetricsQuery query;
		
		/// <summary>
		/// Creates a new dynamic query instance
		/// </summary>
		/// <returns>The new query object</returns>
		protected override esZHHTMetricsQuery GetDynamicQuery()
			{
			if (this.query == null)
				{
				this.query = new ZHHTMetricsQuery();
				this.InitQuery(query);
				}
			return this.query;
			}

		///<summary>
		/// Associated ZHHTMetricsQuery instance with the entity.
		///</summary>
		public ZHHTMetricsQuery Query
			{
			get
				{
				if (this.query == null)
					{
					this.query = new ZHHTMetricsQuery();
					this.InitQuery(query);
					}
				return this.query;
				}
			}

		/// <summary>
		/// Resets Query to an unused state. If you have called Load(ZHHTMetricsQuery Object).
		/// You must call this method before you can use the Query object again.
		/// </summary>
		public void QueryReset()
			{
			this.query = null;
			}

		
		/// <summary>
		/// Loads the entity records using the passed query.
		/// </summary>
		/// <returns> true if records found</returns>
		public bool Load(ZHHTMetricsQuery query)
			{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
			}

		#endregion
		}
	}
