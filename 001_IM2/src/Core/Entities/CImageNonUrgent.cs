using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	public class CImageNonUrgent : esCImageNonUrgent
	{
		#region CImageNonUrgent_GSerie_Created

        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
            			
            		
		    return props;
        }
		#endregion	
		#region CImageNonUrgent_Pre_Save_Created
		protected override void ApplyPreSaveKeys()
        {     
        }
        #endregion   
		#region CImageNonUrgent_Post_1_Save_Created     
        protected override void ApplyPostSaveKeys()
        {
        }
        #endregion
		#region CImageNonUrgent_Post_2_Save_Created   
		protected override void ApplyPostOneSaveKeys()
		{     
		}
		#endregion

		#region Constructors
		public CImageNonUrgent()
		{
			
		}

		public CImageNonUrgent(DataRow row)
			: base(row)
		{
			
		}
		#endregion
		
		override protected IMetadata Meta
		{
			get
			{
				return CImageNonUrgentMetadata.Meta();
			}
		}
		
		override protected esCImageNonUrgentQuery GetDynamicQuery()
		{
			if (null == query)
			{
				query = new CImageNonUrgentQuery();
				this.InitQuery(query);
			}
			return query;
		}

		public CImageNonUrgentQuery Query
		{
			get
			{
				if (null == query)
				{
					query = new CImageNonUrgentQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}

		/// <summary>
		/// This method will force the Query Object to get a new instance
		/// before a Load() method fires. This should be used in very specific cases only.
		/// This method is useful when you need to share a single DynamicQuery amongst 
		/// multiple Queries.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
			
		public bool Load(CImageNonUrgentQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}
		
#warning EntitySpacesRegion(Properties Access)

		#region Cached DynamicQuery and Query Object
		
		[NonSerialized]
		private CImageNonUrgentQuery query;
			
		#endregion
						
	}
}
