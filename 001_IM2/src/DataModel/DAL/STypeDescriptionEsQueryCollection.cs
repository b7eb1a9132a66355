using System.Data;
using BraneRio;

using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
		
namespace BraneRio
{
	public class STypeDescriptionCollection : esSTypeDescriptionCollection, IEnumerable<STypeDescription>
	{
        
		public static implicit operator List<STypeDescription>(STypeDescriptionCollection coll)
		{
			List<STypeDescription> list = new List<STypeDescription>();
			
			foreach (STypeDescription emp in (IEnumerable<STypeDescription>)coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		override protected IMetadata Meta
		{
			get
			{
				return STypeDescriptionMetadata.Meta();
			}
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new STypeDescriptionQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		#region Overrides

		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new STypeDescription(row);
		}
		
		override protected esEntity CreateEntity()
		{
			return new STypeDescription();
		}
		#endregion

		#region Query Logic

		/// <summary>
		/// This property provides access to the <c>esDynamicQuery</c>
		/// instance ready for population.<br/><br/>
		/// Consider that this instance is preconfigured to be populated if required then 
		/// it is is accessed via this read-only property. This property will always return
		/// the same instance, use the <c>QueryReset()</c> method to flush the 
		/// state of the instance to perform a new query that is not the result of the current 
		/// state of the instance.
		/// </summary>
		/// <example>
		///	<code>
		/// RatesCollection obj = new RatesCollection();
		/// 
		/// // Your Code..
		/// 
		/// obj.Query.Load();
		/// </code>
		/// </example>
		public STypeDescriptionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new STypeDescriptionQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Resets the <c>STypeDescriptionQuery</c> instance available by 
		/// accessing the <c>Query</c> property.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Loads this instance from the database based on the sent
		/// <c>STypeDescriptionQuery</c> instance. Useful when you need to customize what
		/// gets loaded on this instance.
		/// </summary>
		public bool Load(STypeDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		

		private STypeDescriptionQuery query;
		#endregion

		#region IEnumerable<STypeDescription> Members

		IEnumerator<STypeDescription> IEnumerable<STypeDescription>.GetEnumerator()
		{
			foreach (object entity in (IEnumerable)this)
			{
				yield return entity as STypeDescription;
			}
		}

		#endregion

		public new STypeDescription AddNew()
		{
			STypeDescription entity = base.AddNewEntity() as STypeDescription;
			return entity;
		}

		public new STypeDescription FindByPrimaryKey(int autoID)
		{
			return base.FindByPrimaryKey(autoID) as STypeDescription;
		}
        

	}
}
