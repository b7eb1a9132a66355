/*
 * Extends the generated item entity with typed views of its columns. It reads the match mode as a
 * MatchMode, and it pulls values out of the ItemAttributes text through an AttributeHandler keyed
 * by the Attribute enum. The handler is built lazily and dropped whenever ItemAttributes is set,
 * so later reads parse the new text. Loading goes through one lazily created MItemDataQuery whose
 * load callback fills this entity.
 */
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace BraneRio
{
	public class MItemData : esMItemData
	{
		#region Properties
		private AttributeHandler<Attribute> attributeHandler;

		private AttributeHandler<Attribute> Attributes
		{
			// Parsed from ItemAttributes on first use and reused until the ItemAttributes setter
			// clears it.
			get { return attributeHandler ?? (attributeHandler = new AttributeHandler<Attribute>(ItemAttributes)); }
		}

		/// <summary>
		/// How the item is identified when scanned
		/// </summary>
		public new MatchMode ItemIDMatchMode
		{
			get
			{
				string mode = base.ItemIDMatchMode;
				// Empty or missing text gives null rather than a MatchMode; otherwise MatchMode's
				// own conversion from string applies.
				return string.IsNullOrEmpty(mode) ? null : (MatchMode)mode;
			}
			// null is stored as a null column value; otherwise MatchMode's conversion to string
			// gives the stored text.
			set { base.ItemIDMatchMode = value == null ? null : (string)value; }
		}

		/// <summary>
		/// The identifier actually captured for the item (read from the captured individual item when loaded with it)
		/// </summary>
		public string ActualItemID
		{
			get { return GetValue<string>(MItemDataMetadata.ColumnNames.ActualItemID); }
		}

		public override string ItemAttributes
		{
			get { return base.ItemAttributes; }
			set
			{
				base.ItemAttributes = value;
				attributeHandler = null;
			}
		}

		public string ConsignorName
		{
			get { return Attributes.Value(Attribute.ConsignorName); }
		}

		public string AdditionalItemInformation
		{
			get { return Attributes.Value(Attribute.AdditionalItemInformation); }
		}

		/// <summary>
		/// The expected quantity, with the fraction that the attribute DecimalExpectedQuantity carries when there is one
		/// </summary>
		public decimal DecimalExpectedQuantity
		{
			get
			{
				decimal value;
				string text = Attributes.Value(Attribute.DecimalExpectedQuantity);
				// Example: attribute text "2.5" gives 2.5m. If the text is missing or fails to
				// parse under the invariant culture, ExpectedQuantity is used instead, or 0 when
				// that is null too.
				if (!string.IsNullOrEmpty(text) && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
				{
					return value;
				}
				return ExpectedQuantity ?? 0;
			}
		}

		public string PermitExcessQuantity
		{
			get { return Attributes.Value(Attribute.PermitExcessQuantity); }
		}

		public string PermitShortfallQuantity
		{
			get { return Attributes.Value(Attribute.PermitShortfallQuantity); }
		}

		public XmlElement ItemQuestionnaire
		{
			get { return Attributes.Element(Attribute.Questionnaire); }
		}

		public string DefaultStatus
		{
			get { return Attributes.Value(Attribute.DefaultStatus); }
		}

		/// <summary>
		/// The elements of the item's attribute data
		/// </summary>
		public enum Attribute
		{
			ConsignorName,
			AdditionalItemInformation,
			DecimalExpectedQuantity,
			PermitExcessQuantity,
			PermitShortfallQuantity,
			Questionnaire,
			DefaultStatus
		}
		#endregion

		#region Class Property Declarations
		
		/// <summary>
		/// Returns an empty list, so this entity exposes no hierarchical child properties.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			
			return props;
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
		#endregion
		
		#region Constructor logic
		public MItemData()
		: base()		
		{
		}

		public MItemData(DataRow row)
			: base(row)		
		{
			
		}
		#endregion
		
		#region Crystal Helper Functions
		protected override IMetadata Meta
		{
			get
			{
				// This metadata drives column lookups such as FindByPropertyName in SetProperty.
				return MItemDataMetadata.Meta();
			}
		}
		#endregion

		#region Query Logic
		protected override esMItemDataQuery GetDynamicQuery()
		{
			// Created the same way as Query, so the base class's key load and callers of Query
			// share one query object.
			if (this.query == null)
			{
				this.query = new MItemDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		public MItemDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MItemDataQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			// The next use of Query or GetDynamicQuery builds and wires a fresh query.
			this.query = null;
		}
		
		public bool Load(MItemDataQuery query)
		{
			// Replaces the held query with the caller's and wires it to this entity, so the load
			// result is written into this object.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		private MItemDataQuery query;
		#endregion
	}
}
