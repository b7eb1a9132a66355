/*
 * Models an item that is identified by scanning or entry. It keeps two status lines, and each line
 * holds a status code, a quantity and the serialised barcodes recorded against it. The lines drive
 * the derived display text, the emptiness test and ListDisplaySeq. ListDisplaySeq then orders
 * items through CompareTo, so done items come first and pending ones last. RecordItem and
 * RemoveSerialised write scans and keep each line's LastScanTime in step, so ScannedSequence can
 * break sort ties. IdentifiableItemBoundList sorts and searches a bindable list of these items.
 */
using System.Collections.Generic;
using Evvinia.EPOD.Processes.SignatureCapture;
using System;
using System.Linq;
using Evvinia.Utils;
using Evvinia.CEApp.ProcessControl;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Evvinia.EPOD.Processes;
using System.Xml;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class IdentifiableItem: IComparable<IdentifiableItem>
    {
        public string MethodOfEntry { get; set; }

        string _internalItemID;
        string _itemId;
        string _displayedItemId;
        decimal _displayOrder;
        MatchMode _matchMode;
        MatchMode _originalMatchMode;
        string _itemType;
        string _displayedItemType;
        string _displayedLongItemType;
        string _consignor;
        string _additionalData;
        double _expectedQty;
        Permission _permitExcessQty;
        Permission _permitShortfallQty;
        Code _defaultStatus;
        bool _defaultSetup;
        DateTime _lastUpdated;
        XmlElement _questionnaire;

        /// <summary>
        /// The default constructor leaves both ItemStatusLines slots null. They must be assigned
        /// before TotalItems, IsEmpty, ListDisplaySeq, the display properties or sorting are used.
        /// </summary>
        public IdentifiableItem()
        {
            AdditionalItemComment = null;
            QtyExceededComment = null;
        }

        /// <summary>
        /// Delegates to Clone, so the new item gets its own ItemStatusLine and Comment objects. The
        /// Questionnaire element and the SerialisedItem entries are still shared with the original.
        /// </summary>
        public IdentifiableItem(IdentifiableItem original)
        {
            IdentifiableItem.Clone(original, this);
        }

         public string InternalItemID
        {
            get { return _internalItemID; }
            set { 
                _internalItemID = value;
            }
        }
        //barcode of item to scan , delimited by | and any special characters removed(can be shortened to identify unique substring)
        public string ItemID
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        //barcode in human readable format
        public string DisplayedItemID
        {
            get { return _displayedItemId; }
            set { _displayedItemId = value; }
        }

        public decimal DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }

        public MatchMode MatchMode
        {
            get { return _matchMode; }
            set { _matchMode = value; }
        }

        public MatchMode OriginalMatchMode
        {
            get { return _originalMatchMode; }
            set { _originalMatchMode = value; }
        }

        public string ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public string DisplayedItemType
        {
            get { return _displayedItemType; }
            set { _displayedItemType = value; }
        }

        public string DisplayedLongItemType
        {
            get { return _displayedLongItemType; }
            set { _displayedLongItemType = value; }
        }

        public string Consignor
        {
            get { return _consignor; }
            set { _consignor = value; }
        }

        public string AdditionalData
        {
            get { return _additionalData; }
            set { _additionalData = value; }
        }

        public double ExpectedQty
        {
            get { return _expectedQty; }
            set { _expectedQty = value; }
        }
        public Permission PermitExcessQty
        {
            get { return _permitExcessQty; }
            set { _permitExcessQty = value; }
        }

        public Permission PermitShortfallQty
        {
            get { return _permitShortfallQty; }
            set { _permitShortfallQty = value; }
        }

        public Code DefaultStatus
        {
            get { return _defaultStatus; }
            set { _defaultStatus = value; }
        }

        public bool DefaultSetup
        {
            get { return _defaultSetup; }
            set { _defaultSetup = value; }
        }

        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }

        public XmlElement Questionnaire
        {
            get { return _questionnaire; }
            set { _questionnaire = value; }
        }
        /// <summary>
        /// Fixed at two slots: ItemStatusLine1 and ItemStatusLine2 read and write index 0 and 1,
        /// and Clone copies slot by slot into the clone's own two-slot array.
        /// </summary>
        public IdentifiableItem.ItemStatusLine[] ItemStatusLines = new IdentifiableItem.ItemStatusLine[2];

        /// <summary>
        /// Each column is left-aligned to 13 plus the integer value of the width factor, with one
        /// more when the ID was shortened; the row-ending item is padded to 12 and gets a newline.
        /// Returns null when the line has no scanned items, because collection starts as null and
        /// is only appended to.
        /// </summary>
        private string ItemCollection(ItemStatusLine itemLine)
        {
            String collection = null;
            int rowCounter = 0;
            foreach (var scannedItem in itemLine.ScannedItems)
            {
                rowCounter++; // first two items share a row, the third ends it
                String itemScannedId = scannedItem.ItemID;
                int minimumChars = 13 + (int) Evvinia.Utils.Scale.Factor.Width;
                // An ID longer than 12 characters becomes "..." followed by HelperUtils.Right of
                // the ID with 11 (width factor above 1) or 10. Example: with a width factor of 1
                // and a 16-character ID, minimumChars = 13 + 1 + 1 = 15, giving the format
                // "{0,-15}".
                if (itemScannedId.Length > 12)
                {
                    minimumChars += 1;
                    if (Scale.Factor.Width > 1)
                    {
                        itemScannedId = string.Format("...{0}",HelperUtils.Right(itemScannedId,11));
                    }
                    else
                    {
                        itemScannedId = string.Format("...{0}",HelperUtils.Right(itemScannedId,10));
                    }
                }
                // A negative alignment makes string.Format pad with spaces on the right up to
                // minimumChars; longer text is not cut.
                String format = "{0," + (minimumChars * -1) + "}";
                
                // After the third item the counter returns to 0, so the fourth item starts a new
                // row at 1.
                if (rowCounter < 3)
                {
	                collection += string.Format(format,itemScannedId);
                }
				else
				{
				    rowCounter = 0;
                    collection += string.Format("{0,-12}\n", itemScannedId);
				}
            }
            return collection;
        }


        public string ItemStatus1Collection
        {
            get
            {
                 return ItemCollection(ItemStatusLine1);
            }
        }

        public string ItemStatus2Collection
        {
            get
            {
                return ItemCollection(ItemStatusLine2);
            }
        }

        bool _modifiedByUser;
        public bool ModifiedByUser
        {
            get { return _modifiedByUser; }
            set { _modifiedByUser = value; }
        }

        bool _modifiedWithoutUser;
        public bool ModifiedWithoutUser
        {
            get { return _modifiedWithoutUser; }
            set { _modifiedWithoutUser = value; }
        }

        bool _additional;
        public bool IsAdditional
        {
            get { return _additional; }
            set { _additional = value; }
        }

        bool _needsCreation;
        public bool NeedsCreation
        {
            get { return _needsCreation; }
            set { _needsCreation = value; }
        }

        public class ItemStatusLine
        {
            Code _itemCode;
            readonly List<SerialisedItem> scannedItems;

            public Code ItemCode
            {
                get { return _itemCode; }
                set
                {
                    _itemCode = value;
                    // The three flags are re-derived from the code's behaviours every time
                    // ItemCode is set, so they change only here or in the copy constructor. A code
                    // with either FAIL or PERM counts as failed.
                    IsDone = _itemCode.HasBehaviour("DONE");
                    IsPending = _itemCode.HasBehaviour("PEND");
                    IsFailed = _itemCode.HasAnyBehaviour("FAIL", "PERM");
                }
            }

            public bool IsDone { get; private set; }

            public bool IsPending { get; private set; }

            public bool IsFailed { get; private set; }

            private bool _endImage;
            public bool EndImage
            {
                get { return _endImage; }
                set { _endImage = value; }
            }

            private bool _endSigImage;
            public bool EndSigImage
            {
                get { return _endSigImage; }
                set { _endSigImage = value; }
            }


            private double _qty;
            public double ItemQty
            {
                get { return _qty; }
                set { _qty = value; }
            }

            private Status _status;
            public Status Status
            {
                get { return _status; }
                set { _status = value; }
            }

            public IEnumerable<SerialisedItem> ScannedItems
            {
                get { return scannedItems; }
            }

            private bool _itemEmpty;
            public bool ItemEmpty
            {
                get { return _itemEmpty; }
                set { _itemEmpty = value; }
            }
            /// <summary>
            /// Compares against the raw scanned barcode, not the ItemID, using ordinal string
            /// equality.
            /// </summary>
            public bool IsItemScannedBefore(string barcode)
            {
                foreach (SerialisedItem t in ScannedItems)
                {
                    if (t.BarcodeScanned == barcode){
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// The newest ScannedAt among the line's scans, or DateTime.MinValue when it has none;
            /// ScannedSequence uses it to order items.
            /// </summary>
            public DateTime LastScanTime { get; private set; }

            /// <summary>
            /// scannedItems is created before ItemCode is assigned. ItemCode goes through its
            /// setter, so IsDone, IsPending and IsFailed match the starting code.
            /// </summary>
            public ItemStatusLine(Code itemCode)
            {
                _status = new Status();
                scannedItems = new List<SerialisedItem>();
                ItemEmpty = true;
                ItemCode = itemCode;
                ItemQty = 0d;
                LastScanTime = DateTime.MinValue;
            }
            
            /// <summary>
            /// Copies the flags and _itemCode directly instead of re-deriving them through the
            /// setter. The new list holds the same SerialisedItem objects as the original, so a
            /// changed ScannedAt shows on both. When org is null, nothing is copied.
            /// </summary>
            public ItemStatusLine(ItemStatusLine org)
            {
                if (org != null)
                {
                    EndImage = org.EndImage;
                    EndSigImage = org.EndSigImage;
                    IsDone = org.IsDone;
                    IsFailed = org.IsFailed;
                    IsPending = org.IsPending;
                    _itemCode = org.ItemCode;
                    _itemEmpty = org.ItemEmpty;
                    _qty = org.ItemQty;
                    LastScanTime = org.LastScanTime;
                    scannedItems = new List<SerialisedItem>(org.ScannedItems);
                    _status = new Status(org.Status);
                }
            }

            /// <summary>
            /// Appends even when the barcode is already on the line, so duplicates can occur;
            /// IsItemScannedBefore can detect one beforehand. LastScanTime only ever moves forward
            /// here.
            /// </summary>
            internal SerialisedItem Add(string scannedBarcode, string itemId)
            {
                var item = new SerialisedItem { BarcodeScanned = scannedBarcode, ItemID = itemId};
                scannedItems.Add(item);
                if (item.ScannedAt > LastScanTime)
                    LastScanTime = item.ScannedAt;
                return item;
            }

            /// <summary>
            /// Removes every entry with that barcode, duplicates included, then recomputes
            /// LastScanTime from what remains. DefaultIfEmpty makes an emptied line fall back to
            /// DateTime.MinValue, since Max would throw on an empty sequence.
            /// </summary>
            internal void Remove(string scannedBarcode)
            {
                scannedItems.RemoveAll(si => si.BarcodeScanned == scannedBarcode);
                LastScanTime = scannedItems.Select(si => si.ScannedAt).DefaultIfEmpty(DateTime.MinValue).Max();
            }

            internal void ClearScannedItems()
            {
                scannedItems.Clear();
                LastScanTime = DateTime.MinValue;
            }

            public void Clear(Code defaultStatus)
            {
                ItemCode = defaultStatus;
                ItemQty = 0;
                scannedItems.Clear();
                _status.StatusComment = null;
                _status.ImageGroupID = null;
                _status.SignatureImageGroupID = null;
                _status.CapturedQuestionnaireID = null;
                _status.QuestionnaireShown = false;
                ItemEmpty = true;
            }

            public override string ToString()
            {
                return string.Format("{0}/{1}", ItemCode, ItemQty);
            }
        }

        public ItemStatusLine ItemStatusLine1
        {
            get { return ItemStatusLines[0]; }
            set { ItemStatusLines[0] = value; }
        }

        public ItemStatusLine ItemStatusLine2
        {
            get { return ItemStatusLines[1]; }
            set { ItemStatusLines[1] = value; }
        }

        /// <summary>
        /// Sum of both lines' quantities. ListDisplaySeq uses it for the shortfall test and
        /// FindAdditionalEmptyItem for the nothing-recorded test.
        /// </summary>
        public double TotalItems
        {
            get { return ItemStatusLines[0].ItemQty + ItemStatusLines[1].ItemQty; }
        }

        public string DisplayedQtyStatus1
        {
            get
            {
                ItemStatusLine itemStatusLine = ItemStatusLines[0];
                return FormatQtyStatus(itemStatusLine);   
            }
        }

        public string DisplayedQtyStatus2
        {
            get
            {
                ItemStatusLine itemStatusLine = ItemStatusLines[1];
                return FormatQtyStatus(itemStatusLine);   
            }
        }

        public string DisplayedStatus1
        {
            get
            {
                return ItemStatusLines[0].ItemCode.ShortText;
            }
        }

        public string DisplayedStatus2
        {
            get
            {
                return ItemStatusLines[1].ItemCode.ShortText;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return ItemStatusLine1.ItemQty == 0 && (MatchMode.CanBeScanned || (ItemStatusLine1.ItemEmpty && ItemStatusLine2.ItemEmpty));
            }
        }

        string itemGroup;
        public bool SignatureRequired { get; set; }

        /// <summary>
        /// Prefixes the stored group with the consignor and a space when a consignor is set, e.g.
        /// "C1" and "G" give "C1 G". Clone copies the raw itemGroup field, so the prefix is not
        /// applied twice.
        /// </summary>
        public string ItemGroup
        {
            get { return String.IsNullOrEmpty(Consignor) ? itemGroup : String.Format("{0} {1}", Consignor, itemGroup); }
            set { itemGroup = value; }
        }

        public string PrimaryIdentifierType { get; set; }

        public Comment QtyExceededComment { get; set; }
        public Comment AdditionalItemComment { get; set; }

        /// <summary>
        /// Gives "quantity shortText" (3 and "X" give "3 X") when the line is not pending and its
        /// quantity is not negative. A pending line or a negative quantity shows only the code's
        /// short text.
        /// </summary>
        private string FormatQtyStatus(ItemStatusLine itemStatusLine)
        {
            if (!itemStatusLine.IsPending && itemStatusLine.ItemQty >= 0)
            {
                return (itemStatusLine.ItemQty >= 0)
                           ?
                               String.Format("{0} {1}", itemStatusLine.ItemQty, itemStatusLine.ItemCode.ShortText)
                                :
                               String.Format("{0}", itemStatusLine.ItemCode.ShortText);
            }
            return itemStatusLine.ItemCode.ShortText;
        }

        private string _displayedExpQty;
        public string DisplayedExpQty
        {
            get { return _displayedExpQty; }
            set { _displayedExpQty = value; }
        }

        /// <summary>
        /// Copies into an existing item field by field. Both comments are rebuilt as new Comment
        /// objects that carry only Text, and each status line is rebuilt through the ItemStatusLine
        /// copy constructor. Questionnaire is assigned, so both items share one XmlElement. The
        /// loop needs the clone's array to have at least as many slots as the source's, which the
        /// two-slot field provides.
        /// </summary>
        public static void Clone(IdentifiableItem source, IdentifiableItem clone)
        {
            clone.InternalItemID = source.InternalItemID;
            clone.AdditionalData = source.AdditionalData;
            clone.DisplayedExpQty = source.DisplayedExpQty;
            clone.DisplayedItemID = source.DisplayedItemID;
            clone.DisplayOrder = source.DisplayOrder;
            clone.DisplayedItemType = source.DisplayedItemType;
            clone.DisplayedLongItemType = source.DisplayedLongItemType;
            clone.ExpectedQty = source.ExpectedQty;
            clone.IsAdditional = source.IsAdditional;
            clone.ModifiedByUser = source.ModifiedByUser;
            clone.ModifiedWithoutUser = source.ModifiedWithoutUser;
            clone.ItemID = source.ItemID;
            clone.ItemType = source.ItemType;
            clone.LastUpdated = source.LastUpdated;
            clone.MatchMode = source.MatchMode;
            clone.OriginalMatchMode = source.OriginalMatchMode;
            clone.PrimaryIdentifierType = source.PrimaryIdentifierType;
            clone.NeedsCreation = source.NeedsCreation;
            clone.PermitExcessQty = source.PermitExcessQty;
            clone.PermitShortfallQty = source.PermitShortfallQty;
            clone.Questionnaire = source.Questionnaire;
            clone.DefaultStatus = source.DefaultStatus;
            clone.DefaultSetup = source.DefaultSetup;
            clone.itemGroup = source.itemGroup;
            clone.Consignor = source.Consignor;
            clone.MethodOfEntry = source.MethodOfEntry;
            clone.SignatureRequired = source.SignatureRequired;

            if (source.QtyExceededComment != null)
                clone.QtyExceededComment = new Comment() {Text = source.QtyExceededComment.Text};
            else
                clone.QtyExceededComment = null;

            if (source.AdditionalItemComment != null)
                clone.AdditionalItemComment = new Comment() {Text = source.AdditionalItemComment.Text};
            else
                clone.AdditionalItemComment = null;

            for (int i = 0; i < source.ItemStatusLines.Length; i++)
            {
                clone.ItemStatusLines[i] = new ItemStatusLine(source.ItemStatusLines[i]);
            }
        }

        #region IComparable<IdentifiableItem> Members

        /// <summary>
        /// Orders by ListDisplaySeq in enum declaration order, then by DisplayOrder. Next comes
        /// ScannedSequence, earliest first, so never-scanned items (DateTime.MinValue) lead. Last
        /// is DisplayedItemID, using the culture-sensitive string CompareTo. The IComparable cast
        /// boxes the enum, which compares by underlying value.
        /// </summary>
        int IComparable<IdentifiableItem>.CompareTo(IdentifiableItem other)
        {
            int result = ((IComparable)ListDisplaySeq).CompareTo(other.ListDisplaySeq);
            if (result == 0)
            {
                result = DisplayOrder.CompareTo(other.DisplayOrder);
            }
            if (result == 0)
            {
                result = ScannedSequence.CompareTo(other.ScannedSequence);
            }
            if (result == 0)
            {
                result = DisplayedItemID.CompareTo(other.DisplayedItemID);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// The declaration order is the sort order CompareTo uses: Done first, Pending last.
        /// </summary>
        public enum ItemStatusSeq
        {
            Done, Mixed, Failed, Partial, Pending
        }
        public ItemStatusSeq ListDisplaySeq
        {
            get
            {
                if (MatchMode.SingleLineOnly)
                {
                    if (ItemStatusLine1.IsDone) return ItemStatusSeq.Done;
                    else if (ItemStatusLine1.IsFailed) return ItemStatusSeq.Failed;
                    else return ItemStatusSeq.Pending;
                }
                else
                {
                    if (ItemStatusLines[0].IsPending && ItemStatusLines[1].IsPending) return ItemStatusSeq.Pending;
                    if (TotalItems < ExpectedQty && PermitShortfallQty == Permission.NotAllowed) return ItemStatusSeq.Partial;
                    if ((ItemStatusLines[0].IsDone && ItemStatusLines[1].IsPending)
                        || (ItemStatusLines[0].IsDone && ItemStatusLines[1].IsDone)
                        || (ItemStatusLines[0].IsPending && ItemStatusLines[1].IsDone))
                        return ItemStatusSeq.Done;
                    if ((ItemStatusLines[0].IsDone && ItemStatusLines[1].IsFailed)
                        || (ItemStatusLines[0].IsFailed && ItemStatusLines[1].IsDone))
                        return ItemStatusSeq.Mixed;
                    if ((ItemStatusLines[0].IsFailed && ItemStatusLines[1].IsPending)
                        || (ItemStatusLines[0].IsFailed && ItemStatusLines[1].IsFailed)
                        || (ItemStatusLines[0].IsPending && ItemStatusLines[1].IsFailed))
                        return ItemStatusSeq.Failed;
                    return ItemStatusSeq.Pending;

                }
            }
        }

        /// <summary>
        /// The statuses that IndexOfNextNonCompletedLine treats as not yet completed.
        /// </summary>
        public static readonly IdentifiableItem.ItemStatusSeq[] IncompleteStatuses = new[] { ItemStatusSeq.Partial, ItemStatusSeq.Pending };

        /// <summary>
        /// The later of the two lines' LastScanTime values.
        /// </summary>
        public DateTime ScannedSequence
        {
            get { return (ItemStatusLine1.LastScanTime > ItemStatusLine2.LastScanTime) ? ItemStatusLine1.LastScanTime : ItemStatusLine2.LastScanTime; }
        }

        public class SerialisedItem
        {
            public string ItemID { get; set; }
            public string BarcodeScanned { get; set; }
            public DateTime ScannedAt { get; internal set; }

            /// <summary>
            /// Stamps the creation time from Clock.UtcNow; the internal setter lets the RecordItem
            /// overload replace it.
            /// </summary>
            public SerialisedItem()
            {
                ScannedAt = Clock.UtcNow;
            }
        }

        /// <summary>
        /// In single-line mode the line's earlier scans are cleared first, so it ends up holding
        /// only this one; otherwise scans accumulate. lineIndex must be 0 or 1, the two
        /// ItemStatusLines slots.
        /// </summary>
        public IdentifiableItem.SerialisedItem RecordItem(int lineIndex, string scannedBarcode, string itemId)
        {
            if (MatchMode.SingleLineOnly)
            {
                ItemStatusLines[lineIndex].ClearScannedItems();
            }
            var result = ItemStatusLines[lineIndex].Add(scannedBarcode, itemId);
            return result;
        }

        /// <summary>
        /// Records the scan, then overwrites its ScannedAt with originallyScannedAt when one is
        /// given; null keeps the Clock.UtcNow stamp.
        /// </summary>
        public void RecordItem(int lineIndex, string scannedBarcode, string itemId, DateTime? originallyScannedAt)
        {
            var serialisedItem = RecordItem(lineIndex, scannedBarcode, itemId);
            if (originallyScannedAt != null)
                serialisedItem.ScannedAt = originallyScannedAt.Value;
        }

        /// <summary>
        /// Removes every scan of that barcode from the given line.
        /// </summary>
        public void RemoveSerialised(int line, string itemEnteredOriginal)
        {
            ItemStatusLines[line].Remove(itemEnteredOriginal);
        }

        /// <summary>
        /// String constants, each equal to its own name. Several match IdentifiableItem property
        /// names, such as DisplayedQtyStatus1 and ItemStatus1Collection.
        /// </summary>
        public class IdentifiableItemMetaData
        {
            public const string ItemID = "ItemID";
            public const string Behaviour1 = "Behaviour1";
            public const string Behaviour2 = "Behaviour2";

            public const string DisplayedItemID = "DisplayedItemID";

            public const string MatchMode = "MatchMode";
            public const string ItemType = "ItemType";
            public const string DisplayedItemType = "DisplayedItemType";

            public const string ItemStatus1 = "ItemStatus1";
            public const string ItemStatus1Collection = "ItemStatus1Collection";
            public const string ItemStatus2Collection = "ItemStatus2Collection";
            public const string DisplayedStatus1 = "DisplayedStatus1";
            public const string ItemStatus2 = "ItemStatus2";
            public const string DisplayedStatus2 = "DisplayedStatus2";

            public const string ItemQty1 = "ItemQty1";
            public const string ItemQty2 = "ItemQty2";
            public const string Consignor = "Consignor";
            public const string AdditionalData = "AdditionalData";

            public const string DisplayedQtyStatus1 = "DisplayedQtyStatus1";
            public const string DisplayedQtyStatus2 = "DisplayedQtyStatus2";
            public const string DisplayedExpQty = "DisplayedExpQty";
        }

    }

    /// <summary>
    /// Sorts with IdentifiableItem's comparison and searches the underlying List. The Find methods
    /// return the first match or null, and the Index methods return -1 when nothing matches.
    /// </summary>
    public class IdentifiableItemBoundList : BindingList<IdentifiableItem>
    {
        /// <summary>
        /// BindingList's default constructor stores its items in a List&lt;T&gt;, so this cast
        /// yields that list; with a different backing IList it would be null.
        /// </summary>
        private List<IdentifiableItem> ItemsList
        {
            get {return Items as List<IdentifiableItem>;}
        }

        /// <summary>
        /// Sorting the inner list raises no BindingList events, so a Reset is raised by hand to
        /// make bound views reload.
        /// </summary>
        public void Sort()
        {
            ItemsList.Sort();
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// First item, in current list order, whose ListDisplaySeq is Partial or Pending.
        /// </summary>
        public int IndexOfNextNonCompletedLine()
        {
			return ItemsList.FindIndex(i =>IdentifiableItem.IncompleteStatuses.Contains(i.ListDisplaySeq));
        }


        public int IndexOfNextPendingLine()
        {
			return ItemsList.FindIndex(i => i.ListDisplaySeq == IdentifiableItem.ItemStatusSeq.Pending);
        }


        /// <summary>
        /// First additional item with nothing recorded on either line.
        /// </summary>
        public IdentifiableItem FindAdditionalEmptyItem()
        {
            IdentifiableItem result =
			    ItemsList.Find(i => i.IsAdditional && i.TotalItems == 0);
			
            return result;
        }

        public IdentifiableItem FindByItemID(string itemID)
        {
			IdentifiableItem result =   ItemsList.Find(i => i.ItemID == itemID);
            return result;
        }

        public IdentifiableItem FindByItemIDAndMatchMode(string itemID, MatchMode matchMode)
        {
			IdentifiableItem result = ItemsList.Find(i => i.ItemID == itemID && i.MatchMode == matchMode);
            return result;
        }

        /// <summary>
        /// Each candidate's ItemID serves as a regular-expression pattern tested against the
        /// entered itemID, only among items with the same match mode. A Regex is built per
        /// candidate, and an ItemID that is not a valid pattern makes the constructor throw
        /// ArgumentException. An unanchored pattern matches anywhere in itemID.
        /// </summary>
        public IdentifiableItem FindByPatternMatch(string itemID, MatchMode matchMode)
        {
			IdentifiableItem result = ItemsList.Find(i =>
			{
			    if (i.MatchMode != matchMode) return false;
			    var rgx = new Regex(i.ItemID);
			    return rgx.IsMatch(itemID);
			});
            return result;
        }

        /// <summary>
        /// True when any item has ModifiedByUser set.
        /// </summary>
        public bool IsListDirty
        {
            get
            {
                var result = ItemsList.Find(i => i.ModifiedByUser);
                return result != null;
            }
        }
    }
}
