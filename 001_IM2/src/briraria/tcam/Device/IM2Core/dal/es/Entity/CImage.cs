/*
 * Concrete CImage entity. It supplies the CImage metadata and a lazily built CImageQuery whose
 * InitQuery wiring routes loaded rows into this entity; the inherited LoadByPrimaryKey reaches
 * that query through GetDynamicQuery. Load swaps in a caller's query before loading.
 */
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using System.Data;

namespace BraneRio
{
	public class CImage : esCImage
	{
		#region Protected Methods

		/// <summary>
		/// Returns an empty list, so this entity exposes no related entities as hierarchical
		/// properties.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties() {
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

			return props;
		}

		/// <summary>
		/// This hook is empty, as are the two post-save hooks below, so nothing extra runs before
		/// or after a save.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
		}


		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}
		#endregion		
		
	
		public CImage()
		{

		}
	
		public CImage(DataRow row)
			: base(row)
		{

		}
	
		#region Protected Properties
		protected override IMetadata Meta
		{
			get
			{
				return CImageMetadata.Meta();
			}
		}
		#endregion
	
		#region Query Logic
		protected override esCImageQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CImageQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		#endregion
		
		public CImageQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CImageQuery();
					this.InitQuery(query);
				}
	
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(CImageQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
	
		private CImageQuery query;
	}
}
