/*
 * Builds a label-ready snapshot of one job that can be written out as XML. The constructor runs a
 * joined query for the job, its job set, its user assignment, the primary user and the vehicle,
 * and copies the first returned row into properties. It then packs the non-blank address parts
 * into nine lines, loads the job's tasks, and converts a half-size copy of the configured customer
 * logo. Each task loads its own signature image and its items, and sums the items' quantities into
 * TotalItems. All database and image work runs inside the constructors, so the data layer and
 * Program.BaseConfig must be ready before an instance is created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using BraneRio;
using System.Xml.Serialization;
using Evvinia.Utils;
using Evvinia.Bluetooth.Printing.Labels;
using System.IO;
using EntitySpaces.DynamicQuery;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Serialized as the root "label" element; properties marked XmlAttribute become attributes of
    /// that element.
    /// </summary>
    [XmlRoot("label")]
    public class StandardLabelData : ILabel
    {
        /// <summary>
        /// Stays null unless LoadTaskData's query load returns true; each entry also carries that
        /// task's items.
        /// </summary>
        [XmlArray("Tasks")]
        [XmlArrayItem("TaskData", typeof(StandardLabelTaskData))]
        public List<StandardLabelTaskData> TaskData { get; set; }

        [XmlAttribute]
        public string CustomerJobSetID { get; set; }
        [XmlAttribute]
        public DateTime? JobSetDate { get; set; }
        [XmlAttribute]
        public string DisplayedJobSetID { get; set; }

        /// <summary>
        /// This property has no XmlAttribute marker, so XmlSerializer writes it as a child element
        /// instead of an attribute.
        /// </summary>
        public RawString JobSetAttributes { get; set; }
        
        [XmlAttribute]
        public string DisplayedJobID { get; set; }

        [XmlAttribute]
        public decimal? JobSequence { get; set; }

        [XmlAttribute]
        public string CompanyID { get; set; }
        [XmlAttribute]
        public string Addressee { get; set; }
        [XmlAttribute]
        public string Organisation { get; set; }
        [XmlAttribute]
        public string FlatNo { get; set; }
        [XmlAttribute]
        public string BuildingNameNo { get; set; }
        [XmlAttribute]
        public string StreetAddress { get; set; }
        [XmlAttribute]
        public string District { get; set; }
        [XmlAttribute]
        public string Town { get; set; }
        [XmlAttribute]
        public string County { get; set; }
        [XmlAttribute]
        public string Region { get; set; }
        [XmlAttribute]
        public string Country { get; set; }
        [XmlAttribute]
        public string Postcode { get; set; }

        /// <summary>
        /// AddressLine1 to AddressLine9 are set by the constructor from the non-blank address
        /// parts, moved up with no gaps.
        /// </summary>
        [XmlAttribute]
        public string AddressLine1 { get; set; }
        [XmlAttribute]
        public string AddressLine2 { get; set; }
        [XmlAttribute]
        public string AddressLine3 { get; set; }
        [XmlAttribute]
        public string AddressLine4 { get; set; }
        [XmlAttribute]
        public string AddressLine5 { get; set; }
        [XmlAttribute]
        public string AddressLine6 { get; set; }
        [XmlAttribute]
        public string AddressLine7 { get; set; }
        [XmlAttribute]
        public string AddressLine8 { get; set; }
        [XmlAttribute]
        public string AddressLine9 { get; set; }
        
        [XmlAttribute]
        public string SiteID { get; set; }

        public RawString SiteAttributes { get; set; }

        public RawString JobAttributes { get; set; }

        [XmlAttribute]
        public DateTime? JobWindowStart { get; set; }
        [XmlAttribute]
        public DateTime? JobWindowEnd { get; set; }

        public RawString ResultSummary { get; set; }

        [XmlAttribute]
        public string UserName { get; set; }

        [XmlAttribute]
        public string VehicleName { get; set; }

        /// <summary>
        /// Populates every property for the given job id, loads its task and item rows, and
        /// prepares the logo.
        /// </summary>
        public StandardLabelData(string internalJobID)
        {
            MJobDataQuery jobQuery = new MJobDataQuery("mjdq");
            UJobDataQuery userJobQuery = new UJobDataQuery("ujdq");
            // The inner join means a job with no user job row returns no data at all.
            jobQuery.InnerJoin(userJobQuery).On(jobQuery.InternalJobID == userJobQuery.InternalJobID);

            CJobDataQuery actualJobQuery = new CJobDataQuery("cjdq");
            // Left join, so a job with no current captured record still returns a row, with the
            // captured columns null.
            jobQuery.LeftJoin(actualJobQuery).On(userJobQuery.CurrentCapturedRecordID == actualJobQuery.Id);

            MJobSetDataQuery jobSetQuery = new MJobSetDataQuery("mjsdq");
            jobQuery.InnerJoin(jobSetQuery).On(jobSetQuery.InternalJobSetID == jobQuery.InternalJobSetID);
            
            CJobSetDataQuery ujobSetQuery = new CJobSetDataQuery("cjsdq");
            jobQuery.InnerJoin(ujobSetQuery).On(ujobSetQuery.InternalJobSetID == jobQuery.InternalJobSetID);

            MUserQuery userQuery = new MUserQuery("muq");
            // Inner join on the job set's primary user; if that user is missing, the query returns
            // no row.
            jobQuery.InnerJoin(userQuery).On(ujobSetQuery.PrimaryUser == userQuery.UserID);

            MVehicleQuery vehicleQuery = new MVehicleQuery("mvq");
            // Left join, so a job set with no matching vehicle still returns a row and VehicleName
            // is null.
            jobQuery.LeftJoin(vehicleQuery).On(ujobSetQuery.VehicleID == vehicleQuery.VehicleID);

            jobQuery.Where(jobQuery.InternalJobID == internalJobID);
            // If several rows match the job, ordering by assignment date descending puts the most
            // recent assignment first, and only that first row is used below.
            jobQuery.OrderBy(ujobSetQuery.UserAssignmentDate, esOrderByDirection.Descending);

            jobQuery.Select(jobSetQuery.CustomerJobSetID
                , jobSetQuery.JobSetDate
                , jobSetQuery.DisplayedJobSetID
                , jobSetQuery.JobSetAttributes);

            jobQuery.Select(jobQuery.DisplayedJobID
                , jobQuery.JobSequence
                , jobQuery.CompanyID
                , jobQuery.Addressee
                , jobQuery.Organisation);

            jobQuery.Select(jobQuery.FlatNo
                , jobQuery.BuildingNameNo
                , jobQuery.StreetAddress
                , jobQuery.District
                , jobQuery.Town
                , jobQuery.County);

            jobQuery.Select(jobQuery.Region
                , jobQuery.Country
                , jobQuery.Postcode
                , jobQuery.SiteID
                , jobQuery.SiteAttributes
                , jobQuery.JobAttributes);

            jobQuery.Select(jobQuery.JobWindowStart
                , jobQuery.JobWindowEnd);

            // The SQL literal '' replaces a null result summary, so the RawString conversion below
            // receives an empty string rather than null.
            jobQuery.Select(userJobQuery.ResultSummary.Coalesce("''"));

            jobQuery.Select(userQuery.UserName
                , vehicleQuery.VehicleName);

            MJobDataCollection jobData = new MJobDataCollection();
            jobData.Load(jobQuery);

            // Starting from a new object keeps data non-null if the query returns no rows; the
            // loop then takes only the first row.
            MJobData data = new MJobData();
            foreach (MJobData job in jobData)
            {
                data = job;
                break;
            }

            // Columns that come from joined tables are read by column name through GetValue,
            // because MJobData has no typed property for them.
            this.CustomerJobSetID = data.GetValue<string>("CustomerJobSetID");
            // Stored times are passed through PrintProcessBase.ToLocalTime before being placed on
            // the label; the job window times below get the same treatment.
            this.JobSetDate = PrintProcessBase.ToLocalTime(data.GetValue<DateTime?>("JobSetDate"));
            this.DisplayedJobSetID = data.GetValue<string>("DisplayedJobSetID");
            this.DisplayedJobID = data.DisplayedJobID;
            this.JobSequence = data.JobSequence;
            this.CompanyID = data.CompanyID;
            this.Addressee = data.Addressee;
            this.Organisation = data.Organisation;
            this.FlatNo = data.FlatNo;
            this.BuildingNameNo = data.BuildingNameNo;
            this.StreetAddress = data.StreetAddress;
            this.District = data.District;
            this.Town = data.Town;
            this.County = data.County;
            this.Region = data.Region;
            this.Country = data.Country;
            this.Postcode = data.Postcode;

            // The order here sets the printed line order: Region comes before Postcode, and
            // Country comes last.
            List<string> addressFields = new List<string> { FlatNo, BuildingNameNo, StreetAddress, District, Town, County, Region, Postcode, Country };
            // Removes parts that are null, empty or only whitespace, so that the remaining parts
            // move up without gaps.
            addressFields.RemoveAll((string addr) => { return addr == null || addr.Trim() == string.Empty; });
            addressFields.AddRange(new string[9 - addressFields.Count]);

            this.AddressLine1 = addressFields[0];
            this.AddressLine2 = addressFields[1];
            this.AddressLine3 = addressFields[2];
            this.AddressLine4 = addressFields[3];
            this.AddressLine5 = addressFields[4];
            this.AddressLine6 = addressFields[5];
            this.AddressLine7 = addressFields[6];
            this.AddressLine8 = addressFields[7];
            this.AddressLine9 = addressFields[8];

            this.SiteID = data.SiteID;
            this.SiteAttributes = (RawString)data.SiteAttributes;
            this.JobAttributes = (RawString)data.JobAttributes;
            this.JobWindowStart = PrintProcessBase.ToLocalTime(data.JobWindowStart);
            this.JobWindowEnd = PrintProcessBase.ToLocalTime(data.JobWindowEnd);
            this.ResultSummary = (RawString)data.GetValue<string>("ResultSummary");
            this.UserName = data.GetValue<string>("UserName");
            this.VehicleName = data.GetValue<string>("VehicleName");

            // Task rows are loaded only after the job row, using the same job id.
            this.LoadTaskData(internalJobID);

            // The logo is drawn at half size in 16-bit RGB565. Integer division drops an odd
            // pixel, so a 401x121 logo becomes 200x60.
            Bitmap image = Program.BaseConfig.CustomerLogo;
            using (Bitmap resized = new Bitmap(image.Width / 2, image.Height / 2, PixelFormat.Format16bppRgb565))
            {
                using (Graphics g = Graphics.FromImage(resized))
                {
                    // Copies the whole source rectangle into the smaller destination rectangle,
                    // which scales the image down.
                    g.DrawImage(image, new Rectangle(0, 0, resized.Width, resized.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                    int width, height;
                    // The converted data and its reported byte width and dot height are stored
                    // together; a label template needs all three to place the graphic.
                    this.SystemLogo = PrintProcessBase.ConvertImageToZebra(resized, out width, out height);
                    this.SystemLogoByteWidth = width;
                    this.SystemLogoDotHeight = height;
                }
            }
        }

        /// <summary>
        /// Holds the converted logo string set by the constructor; null until the constructor
        /// finishes.
        /// </summary>
        public string SystemLogo { get; set; }

        public int SystemLogoByteWidth { get; set; }

        public int SystemLogoDotHeight { get; set; }

        /// <summary>
        /// Builds one StandardLabelTaskData per returned task row for the job, including the
        /// captured values and any signature image.
        /// </summary>
        private void LoadTaskData(string internalJobID)
        {
            MTaskDataQuery taskQuery = new MTaskDataQuery("mtdq");
            UTaskDataQuery userTaskQuery = new UTaskDataQuery("utdq");
            taskQuery.InnerJoin(userTaskQuery).On(taskQuery.InternalTaskID == userTaskQuery.InternalTaskID);

            CTaskDataQuery actualTaskQuery = new CTaskDataQuery("ctdq");
            taskQuery.LeftJoin(actualTaskQuery).On(userTaskQuery.CurrentCapturedRecordID == actualTaskQuery.Id);

            CImageGroupQuery cImageGroupQuery = new CImageGroupQuery("cimq");
            // The Type "S" test sits in the join condition rather than in Where. A task without
            // such an image group still returns a row, with the image columns null.
            taskQuery.LeftJoin(cImageGroupQuery).On(actualTaskQuery.SignatureImageGroupID == cImageGroupQuery.Id)
                    .And(cImageGroupQuery.Type == "S");

            CImageQuery cImageQuery = new CImageQuery("ciq");
            // One row is returned per image in the group, so a task whose signature group holds
            // several images appears once for each image.
            taskQuery.LeftJoin(cImageQuery).On(cImageGroupQuery.Id == cImageQuery.ImageGroupID);

            taskQuery.Select(taskQuery.InternalTaskID
                , taskQuery.TaskType
                , taskQuery.TaskSubType
                , taskQuery.TaskAttributes);

            taskQuery.Select(actualTaskQuery.TaskActualStart
                , actualTaskQuery.TaskActualEnd);

            // As in the job query, the captured attributes and result summary are coalesced to ''
            // so the RawString conversions receive empty strings, not nulls.
            taskQuery.Select(actualTaskQuery.TaskAttributes.As("CapturedTaskAttributes").Coalesce("''")
                , actualTaskQuery.ResultSummary.Coalesce("''"));

            taskQuery.Select(cImageQuery.Format, cImageQuery.Image);

            taskQuery.Where(taskQuery.InternalJobID == internalJobID);

            using (MTaskDataCollection taskData = new MTaskDataCollection())
            {
                // TaskData is assigned only when Load returns true; otherwise it keeps its
                // previous value, which is null on a new instance.
                if (taskData.Load(taskQuery))
                {
                    this.TaskData = new List<StandardLabelTaskData>();
                    foreach (MTaskData data in taskData)
                        this.TaskData.Add(new StandardLabelTaskData(data));
                }
            }
        }
    }

    /// <summary>
    /// One task on the label, with its captured times and attributes, an optional signature
    /// graphic, and its items.
    /// </summary>
    public class StandardLabelTaskData
    {
        [XmlArray("Items")]
        [XmlArrayItem("ItemData", typeof(StandardLabelItemData))]
        public List<StandardLabelItemData> ItemData { get; set; }
        [XmlAttribute]
        public int TotalItems { get; set; }
        [XmlAttribute]
        public string TaskType { get; set; }
        [XmlAttribute]
        public string TaskSubType { get; set; }

        public RawString TaskAttributes { get; set; }
        
        [XmlAttribute]
        public DateTime? TaskActualStart { get; set; }
        [XmlAttribute]
        public DateTime? TaskActualEnd { get; set; }
        
        public RawString CapturedTaskAttributes { get; set; }
        public RawString ResultSummary { get; set; }

        /// <summary>
        /// Null when the task row carried no image format, meaning no signature image was joined.
        /// </summary>
        public string Signature { get; set; }
        
        public int? SignatureByteWidth { get; set; }

        public int? SignatureDotHeight { get; set; }

        /// <summary>
        /// Copies the task row's values, converts the signature if present, and then loads the
        /// items for the task's InternalTaskID.
        /// </summary>
        public StandardLabelTaskData(MTaskData data)
        {
            this.TaskType = data.TaskType;
            this.TaskSubType = data.TaskSubType;
            this.TaskAttributes = (RawString)data.TaskAttributes;
            this.TaskActualStart = PrintProcessBase.ToLocalTime(data.GetValue<DateTime?>("TaskActualStart"));
            this.TaskActualEnd = PrintProcessBase.ToLocalTime(data.GetValue<DateTime?>("TaskActualEnd"));
            this.CapturedTaskAttributes = (RawString)data.GetValue<string>("CapturedTaskAttributes");
            this.ResultSummary = (RawString)data.GetValue<string>("ResultSummary");

            string format = data.GetValue<string>("Format");
            // A null Format is taken to mean the left joins found no signature image, so the
            // Signature fields stay null.
            if (format != null)
            {
                int rawWidth, rawHeight;
                byte[] imageData = data.GetValue<byte[]>("Image");
                // With a scale of 1, the redrawn bitmap keeps the original size and only changes
                // to 16-bit RGB565 before conversion.
                const int scale = 1;
                // Decodes the stored image bytes into a bitmap through a memory stream, and
                // disposes both after conversion.
                using (MemoryStream ms = new MemoryStream(imageData))
                using (Bitmap original = new Bitmap(ms))
                {
                    using (Bitmap sized = new Bitmap(original.Width * scale, original.Height * scale, PixelFormat.Format16bppRgb565))
                    {
                        using (Graphics g = Graphics.FromImage(sized))
                        {
                            g.DrawImage(original, new Rectangle(0, 0, sized.Width, sized.Height), new Rectangle(0, 0, original.Width, original.Height), GraphicsUnit.Pixel);
                            this.Signature = PrintProcessBase.ConvertImageToZebra(sized, out rawWidth, out rawHeight);
                            this.SignatureByteWidth = rawWidth;
                            this.SignatureDotHeight = rawHeight;
                        }
                    }
                }
            }

            this.TotalItems = this.LoadItemData(data.InternalTaskID);
        }

        /// <summary>
        /// Fills ItemData for the task and returns the total of their TotalQuantity values; it
        /// returns 0 when Load returns false, leaving ItemData unset.
        /// </summary>
        private int LoadItemData(string internalTaskID)
        {
            int totalItems = 0;

            MItemDataQuery itemQuery = new MItemDataQuery("midq");
            UItemDataQuery userItemQuery = new UItemDataQuery("uidq");
            itemQuery.InnerJoin(userItemQuery).On(itemQuery.InternalItemID == userItemQuery.InternalItemID);

            CItemDataQuery actualItemQuery = new CItemDataQuery("cidq");
            itemQuery.LeftJoin(actualItemQuery).On(userItemQuery.CurrentCapturedRecordID == actualItemQuery.Id);

            SItemTypeQuery itemTypeQuery = new SItemTypeQuery("sitq");
            itemQuery.InnerJoin(itemTypeQuery).On(itemQuery.ItemType == itemTypeQuery.ItemTypeID);

            STypeDescriptionQuery desTypeQuery = new STypeDescriptionQuery("tdqtype");
            // The type description table is joined twice under different aliases, once for the
            // item type text and once for the unit of measure text.
            itemQuery.InnerJoin(desTypeQuery).On(desTypeQuery.CodeID == itemTypeQuery.ItemTypeID);

            STypeDescriptionQuery desUomQuery = new STypeDescriptionQuery("tdquom");
            // Because both description joins are inner joins, an item without both descriptions in
            // the default language is left out of the label entirely.
            itemQuery.InnerJoin(desUomQuery).On(desUomQuery.CodeID == itemTypeQuery.Uom);

            itemQuery.Select(itemQuery.ItemID
                , itemQuery.ItemAttributes
                , itemQuery.ExpectedQuantity);

            itemQuery.Select(actualItemQuery.ItemAttributes.As("CapturedItemAttributes").Coalesce("''")
                , actualItemQuery.Id);

            itemQuery.Select(itemTypeQuery.ItemTypeID
                , itemTypeQuery.Uom);

            itemQuery.Select(desTypeQuery.LongText.As("TypeLongText")
                , desUomQuery.LongText.As("UOMLongText"));

            // Each description join is narrowed by its ParentTable code and the configured default
            // language, along with the task filter.
            itemQuery.Where(itemQuery.InternalTaskID == internalTaskID
                ,desTypeQuery.ParentTable == "TYP"
                ,desTypeQuery.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode
                , desUomQuery.ParentTable == "UOM"
                , desUomQuery.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
            
            using (MItemDataCollection itemData = new MItemDataCollection())
            {
                if (itemData.Load(itemQuery))
                {
                    this.ItemData = new List<StandardLabelItemData>();
                    StandardLabelItemData data;
                    foreach (MItemData item in itemData)
                    {
                        data = new StandardLabelItemData(item);
                        // Running sum of item quantities: for example, items with quantities 3 and
                        // 2 give TotalItems 5.
                        totalItems += data.TotalQuantity;
                        this.ItemData.Add(data);
                    }
                }
            }

            return totalItems;
        }
    }
}
