/*
 * Typed collection of task-type entities. LoadTaskTypeQueue fills it from a per-job summary query.
 * That query joins task types to their task descriptions, to the job's tasks and to those tasks'
 * items. It groups by direction, display order, task description and item type, and sums expected
 * quantities in each group. Rows return through the collection's load path and become STaskType
 * entities via CreateEntityForCollection. Each entity carries the aliased columns TaskQty,
 * TaskDescription and ItemDescription alongside Direction.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

using Evvinia.CEApp;

namespace BraneRio
{
	public class STaskTypeCollection : esSTaskTypeCollection, IEnumerable<STaskType>
	{
        private STaskTypeQuery query;

        public void LoadTaskTypeQueue(IJobInfo jobInfo, string languageID)
        {
            STaskTypeQuery t = new STaskTypeQuery("TT");
            MItemDataQuery i = new MItemDataQuery("ID");
            STypeDescriptionQuery id = new STypeDescriptionQuery("ITD");
            MTaskDataQuery td = new MTaskDataQuery("TD");
            MJobDataQuery j = new MJobDataQuery("JD");
            STypeDescriptionQuery tt = new STypeDescriptionQuery("TTD");
            
            // Coalesce("0") counts items whose ExpectedQuantity is null as zero. For example, two
            // items of the same type under one task, with quantities 3 and null, give TaskQty 3.
            // ItemDescription falls back to the raw item-type code when no description exists in
            // the requested language.
            t.Select(
                t.Direction,
                i.ExpectedQuantity.Coalesce("0").Sum().As("TaskQty"),
                td.TaskDisplayOrder,
                tt.ShortText.As("TaskDescription"),
                i.ItemType,
                id.ShortText.Coalesce(i.ItemType).As("ItemDescription")                
                );

            t.InnerJoin(tt)
             .On(t.TaskTypeID == tt.CodeID);
            t.InnerJoin(td)
             .On(t.TaskTypeID == td.TaskType);
            t.InnerJoin(j)
                .On(td.InternalJobID == j.InternalJobID);
            // This is a left join, but the IsNotNull filter on ItemType in the Where drops rows
            // where no item matched, so tasks without items do not appear.
            t.LeftJoin(i)
                .On(td.InternalTaskID == i.InternalTaskID);
            // The description lookup is limited to the "TYP" parent table and the requested
            // language. The left join keeps items that have no description row.
            t.LeftJoin(id)
                .On(id.CodeID == i.ItemType & id.ParentTable.Equal("TYP") & id.LanguageID.Equal(languageID));

            t.Where(
                j.InternalJobID.Equal(jobInfo.InternalJobID),
                tt.ParentTable.Equal("TSK"),
                tt.LanguageID.Equal(languageID),
                i.ItemType.IsNotNull()
                );

            // Repeats the coalesced description expression so that the grouping matches the
            // selected column exactly.
            t.GroupBy(t.Direction, td.TaskDisplayOrder, tt.ShortText, i.ItemType, id.ShortText.Coalesce(i.ItemType));

            // Load makes t this collection's query and binds it through InitQuery before executing
            // it.
            Load(t);
        }

        #region Temp STaskTypeCollection

        public STaskTypeCollection() : base() { }

        /// <summary>
        /// Copies the entity references into a new List. Later changes to that list do not alter
        /// the collection.
        /// </summary>
        public static implicit operator List<STaskType>(STaskTypeCollection coll)
        {
            List<STaskType> list = new List<STaskType>();
            foreach (STaskType emp in coll)
            {
                list.Add(emp);
            }
            return list;
        }
        #endregion
        
        #region Protected Members
        protected override IMetadata Meta
		{
			get
			{
				return STaskTypeMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Lazily builds and caches the default query that the base collection uses when no
		/// explicit query has been supplied.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new STaskTypeQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new STaskType(row);
		}		
		
		protected override esEntity CreateEntity()
		{
			return new STaskType();
		}
		#endregion
			
		#region Public Members
		
		public STaskTypeQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new STaskTypeQuery();
					InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Adopts the caller's query, binds it to this collection, and returns whether any rows
		/// were loaded.
		/// </summary>
		public bool Load(STaskTypeQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public STaskType AddNew()
		{
			STaskType entity = base.AddNewEntity() as STaskType;
			
			return entity;
		}

		public STaskType FindByPrimaryKey(string taskTypeID)
		{
			return base.FindByPrimaryKey(taskTypeID) as STaskType;
		}
		
		
		#region IEnumerable<STaskType> Members
		
		/// <summary>
		/// Each item is cast with as, so an element that is not an STaskType comes out as null
		/// instead of throwing.
		/// </summary>
		IEnumerator<STaskType> IEnumerable<STaskType>.GetEnumerator()
		{
			foreach (object item in this as IEnumerable)
				yield return item as STaskType;
		}
		
		#endregion

		#endregion
	}
}
