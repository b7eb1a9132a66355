namespace BraneRio
{
	using Evvinia.CEApp;
	using System;
	using System.Data;
	using System.Collections;
	using System.Collections.Generic;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using Evvinia.CEApp.Forms.ImageCapture;

	public class CImageGroup : esCImageGroup, IImageGroup
	{
		private CImageGroupQuery query;

		public CImageGroup(Guid imageGroupID)
		{
			this.Id = imageGroupID;
		}

		public void SaveImages(IEnumerable<CapturedImage> images, bool syncImmediately, ImageGroupType groupType, string format, string siteID, string associatedText)
		{
			if (this.Id == null)
				this.Id = System.Guid.NewGuid();
			this.SyncNow = syncImmediately ? "Y" : "N";
			this.Type = groupType == ImageGroupType.Primary ? "P" : "S";
			this.CreateDate = Clock.UtcNow;
			using (esTransactionScope esTransactionScope = new esTransactionScope())
			{
				this.Save();
				foreach (CapturedImage image in images)
				{
					var MSARecord = new CImage();
					MSARecord.Format = format;
					if (image != null)
					{
						MSARecord.Image = image.ImageBuffer;
						MSARecord.ImageAttributes = image.GetImageAttributes();
					}
					MSARecord.Id = new Guid?(Guid.NewGuid());
					MSARecord.ImageGPS = AppGlobals.RecordGPS();
					MSARecord.ImageGroupID = this.Id;
					MSARecord.SiteID = siteID;
					MSARecord.TextTag = associatedText;
					MSARecord.CreateDate = Clock.UtcNow;
					MSARecord.Save();
				}
				esTransactionScope.Complete();
			}
		}

		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			var collection = new List<esPropertyDescriptor>();
			return collection;
		}

		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}
		/// <summary>
		/// Initializes a new instance of the CImageGroup class.
		/// </summary>
		public CImageGroup()
		{
		}

		/// <summary>
		/// Initializes a new instance of the CImageGroup class.
		/// </summary>
		public CImageGroup(DataRow row)
			: base(row)
		{
		}

		protected override IMetadata Meta
		{
			get { return CImageGroupMetadata.Meta(); }
		}

		protected override esCImageGroupQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CImageGroupQuery();
				InitQuery(this.query);
			}
			return this.query;
		}

		/// <summary>
		/// Gets a reference to the memeber variable that only has
		/// non Session specific data. (Query, Filter, Sort, etc.)
		/// </summary>
		/// <returns>An active CImageGroupQuery object.</returns>
		/// <remarks>Advanced, If you don't know, don't use it.</remarks>
		public CImageGroupQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CImageGroupQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Resets all the non Session specific data. Use this when you want
		/// to use an EntityQuery repeatedly, for instance:
		/// foreach(int id in idList) entityCollection.Query.QueryReset().Where(m.Id == id).Load()
		/// </summary>
		/// <remarks>Advanced, If you don't know, don't use it.</remarks>
		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(CImageGroupQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return Query.Load();
		}
	}
}
