/*
 * Copies an MMessages source into this local message entity in one of two ways: a full copy for a
 * fresh record, or a partial refresh of one that already exists. The full copy sets the key, turns
 * null job set, site and user IDs into empty strings, and starts MessageRead at false.
 */
using BraneRio;

namespace BraneRio
{
    public partial class LMessages : esLMessages
    {
        #region Partial Methods

        public void CopyFromMMessage(MMessages source)
        {
            this.MessageID = source.MessageID;
            this.Sender = source.Sender;
            this.MessageDate = source.MessageDate; 
            this.MessageTitle = source.MessageTitle;
            this.MessageText =source.MessageText;
            // Null IDs from the source are stored as empty strings, so these three columns never
            // receive null from this copy.
            this.InternalJobSetID = source.InternalJobSetID ?? "";
            this.OperatingSiteID = source.OperatingSiteID ?? "";
            this.UserID = source.UserID ?? "";
            this.CreationDate = source.CreationDate;
            this.Deleted = source.Deleted;
            // The read flag is not taken from the source; every copied message starts unread.
            this.MessageRead = false;
            this.ReceiptRequired =source.ReceiptRequired;
        }

        public void UpdateFromMMessage(MMessages source)
        {
            // The key, the three IDs and MessageRead are left untouched, so refreshing never
            // resets whether the local copy was read.
            this.Sender = source.Sender;
            this.MessageDate = source.MessageDate;
            this.MessageTitle = source.MessageTitle;
            this.MessageText = source.MessageText;
            this.CreationDate = source.CreationDate;
            this.Deleted = source.Deleted;
            this.ReceiptRequired = source.ReceiptRequired;
        }

        #endregion Partial Methods
    }
}
