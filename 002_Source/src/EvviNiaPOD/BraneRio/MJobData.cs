using System;
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class MJobData : esMJobData
	{
		private MJobDataQuery query = null;

		#region Base class overrides

		public override void Save()
		{
			throw (new NotSupportedException("Save is not supported by MJobData"));
		}

		public override void Save(esSqlAccessType sqlAccessType)
		{
			throw (new NotSupportedException("Save is not supported by MJobData"));
		}
		
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			return props;
		}

		/// <summary>
		/// This method is called when the parent object is saved, before the
		/// parent object is saved to the database. 
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
		}
		
		/// <summary>
		/// This method is called when the parent object is saved, after the
		/// parent object is saved to the database. 
		/// </summary>
		protected override void ApplyPostSaveKeys()
		{	
		}

		/// <summary>
		/// This method is called when the parent object is soft saved, after the
		/// parent object is soft saved to the database. 
		/// </summary>
		protected override void ApplyPostOneSaveKeys()
		{
		}

		#endregion				
		         
	
		#region Contructors
		
		
		public MJobData() {}
		
		public MJobData(DataRow row) : base(row) {}
		
		#endregion

		#region Protected Properties
		
		protected override IMetadata Meta
		{
			get { return BraneRio.MJobDataMetadata.Meta(); }
		}
		
		protected override esMJobDataQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MJobDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		#endregion				
		
		#region Public Properties
		
		public MJobDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MJobDataQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
						
		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(MJobDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion						
		
	}
}
