/*
 * Builds an XML-serializable tree of label print data for one captured item: the item node holds
 * its status quantities, and each status node holds its individual items. Construction does all
 * the loading. The item constructor queries the status quantity rows for the captured item's ID.
 * Each status constructor then queries the individual item rows for its own row ID, so building
 * one item runs one status query plus one query per status row. TotalQuantity is the sum of the
 * non-null status quantities.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using BraneRio;
using Evvinia.Utils;
using System.Xml.Serialization;

namespace Evvinia.CEApp.Processes
{
    public class StandardLabelItemData
    {
        /// <summary>
        /// Stays null unless LoadStatusData loads at least one row.
        /// </summary>
        [XmlArray("ItemStatusQuantities")]
        [XmlArrayItem("ISQData", typeof(StandardLabelStatusData))]
        public List<StandardLabelStatusData> StatusData { get; set; }

        /// <summary>
        /// Stays 0 when the source has no ID value or when no status rows load.
        /// </summary>
        [XmlAttribute]
        public int TotalQuantity { get; set; }

        [XmlAttribute]
        public string ItemID { get; set; }

        public RawString ItemAttributes { get; set; }

        [XmlAttribute]
        public decimal? ExpectedQuantity { get; set; }

        public RawString CapturedItemAttributes { get; set; }

        [XmlAttribute]
        public string TypeID { get; set; }

        [XmlAttribute]
        public string TypeText { get; set; }

        [XmlAttribute]
        public string UOM { get; set; }

        [XmlAttribute]
        public string UOMText { get; set; }

        public StandardLabelItemData(MItemData data)
        {
            ItemID = data.ItemID;
            ItemAttributes = data.ItemAttributes;
            ExpectedQuantity = data.ExpectedQuantity;
            // These values are read by column name, so they are present only when the source query
            // selected those columns.
            CapturedItemAttributes = data.GetValue<string>("CapturedItemAttributes");
            TypeID = data.GetValue<string>("ItemTypeID");
            TypeText = data.GetValue<string>("TypeLongText");
            UOM = data.GetValue<string>("UOM");
            UOMText = data.GetValue<string>("UOMLongText");
            // A null ID skips status loading, which leaves StatusData null and TotalQuantity at 0.
            var capturedItemID = data.GetValue<Guid?>("ID");
            if (capturedItemID != null)
            {
                TotalQuantity = LoadStatusData(capturedItemID.Value);
            }
        }
        
        /// <summary>
        /// Loads the status rows of one captured item, with their descriptions, wraps each row in a
        /// StandardLabelStatusData and returns the sum of their quantities. For example, quantities
        /// 3, null and 2 give 5.
        /// </summary>
        int LoadStatusData(Guid capturedItemID)
        {
            var totalQuantity = 0;
            var query = new CItemStatusQuantityQuery("cisqq");
            var tdq = new STypeDescriptionQuery("tdq");
            // The inner join with the filters below keeps only status rows that have a description
            // with parent table "CDE" in the default language. Rows without such a description are
            // dropped.
            query.InnerJoin(tdq).On(tdq.CodeID == query.ItemStatus);
            // Id must be selected because each StandardLabelStatusData uses it to load its
            // individual items.
            query.Select(
                query.ItemStatus, query.StatusQuantity,
                query.EnteredLineID, query.ItemStatusQuantityAttributes, query.Id);
            // LongText and ShortText are read back by name in the StandardLabelStatusData
            // constructor.
            query.Select(tdq.LongText, tdq.ShortText);
            query.Where(query.CapturedItemID == capturedItemID, tdq.ParentTable == "CDE", tdq.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

            var resultSet = new CItemStatusQuantityCollection();
            if (resultSet.Load(query))
            {
                StatusData = new List<StandardLabelStatusData>();
                foreach (CItemStatusQuantity r in resultSet)
                {
                    var sd = new StandardLabelStatusData(r);
                    if (sd.StatusQuantity != null)
                        totalQuantity += (int)sd.StatusQuantity;

                    StatusData.Add(sd);
                }
            }
            return totalQuantity;
        }
    }

    public class StandardLabelStatusData
    {
        [XmlAttribute]
        public string ItemStatus { get; set; }

        [XmlAttribute]
        public int? StatusQuantity { get; set; }

        [XmlAttribute]
        public int? EnteredLineID { get; set; }

        public RawString ItemStatusQuantityAttributes { get; set; }

        [XmlAttribute]
        public string StatusLongText { get; set; }

        [XmlAttribute]
        public string StatusShortText { get; set; }

        [XmlArray("IndividualItems")]
        [XmlArrayItem("Data", typeof(StandardLabelIndividualData))]
        public List<StandardLabelIndividualData> IndividualData;

        /// <summary>
        /// Copies one status row and then loads its individual items at once. data.Id must have a
        /// value, or .Value throws.
        /// </summary>
        public StandardLabelStatusData(CItemStatusQuantity data)
        {
            ItemStatus = data.ItemStatus;
            StatusQuantity = data.StatusQuantity;
            EnteredLineID = data.EnteredLineID;
            ItemStatusQuantityAttributes = data.ItemStatusQuantityAttributes;
            StatusLongText = data.GetValue<string>("LongText");
            StatusShortText = data.GetValue<string>("ShortText");
            LoadIndividualData(data.Id.Value);
        }

        /// <summary>
        /// Loads the individual item rows that link to one status row. The list is created only
        /// when the load returns rows.
        /// </summary>
        void LoadIndividualData(Guid capturedStatusID)
        {
            var query = new CIndividualItemQuery();
            query.Select(query.ActualItemID, query.SecondaryItemID, query.IndividualItemAttributes);
            query.Where(query.ItemStatusQuantityID == capturedStatusID);

            var resultSet = new CIndividualItemCollection();
            if (resultSet.Load(query))
            {
                IndividualData = new List<StandardLabelIndividualData>();
                foreach (CIndividualItem r in resultSet)
                {
                    IndividualData.Add(new StandardLabelIndividualData(r));
                }
            }
        }
    }

    public class StandardLabelIndividualData
    {
        [XmlAttribute]
        public string ActualItemID { get; set; }

        [XmlAttribute]
        public string SecondaryItemID { get; set; }

        public RawString IndividualItemAttributes { get; set; }

        /// <summary>
        /// Copies the three selected columns of one individual item row.
        /// </summary>
        public StandardLabelIndividualData(CIndividualItem data)
        {
            ActualItemID = data.ActualItemID;
            SecondaryItemID = data.SecondaryItemID;
            IndividualItemAttributes = data.IndividualItemAttributes;
        }
    }
}
