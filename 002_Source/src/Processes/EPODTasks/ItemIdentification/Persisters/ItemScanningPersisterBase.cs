/*
 * Persists the results of an item-scanning process. Save runs StartSave, then SaveIdentifiableItem
 * for each item in the observer's DataCollection, then EndSave, all inside one EntitySpaces
 * transaction, and reports progress as it goes. Captured photos and signatures are stored only
 * after that transaction completes. Subclasses supply the per-item and closing steps, may override
 * StartSave, and can call SaveQuestionnaire and GetItemStatusQuantityAttribute while saving an
 * item. Images and questionnaires are looked up by GUID in the observer's in-memory tables, and
 * database checks skip questionnaires and end-image groups that already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.Utils;
using System.Xml;
using BraneRio;
using Evvinia.CEApp.Forms.ImageCapture;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public abstract class ItemScanningPersisterBase : IItemScanningPersister
    {
        /// <summary>
        /// Loaded once per instance from the ImageCapture configuration group; RecordImages reads
        /// the urgency flag and photo format from it.
        /// </summary>
        readonly ConfigurationLoader imageCaptureConfiguration;
        IItemScanningProcessObserver observer;
        ITaskProcessObserver taskController;
        protected IItemScanningProcessObserver Observer
        {
            get { return observer; }
            private set { observer = value; }
        }
        protected ITaskProcessObserver TaskController
        {
            get { return taskController; }
            private set { taskController = value; }
        }

        /// <summary>
        /// taskController may be null, which is what the single-argument overload passes; this
        /// class never reads TaskController itself, it only exposes it to subclasses.
        /// </summary>
        protected ItemScanningPersisterBase(IItemScanningProcessObserver observer, ITaskProcessObserver taskController)
        {
            Observer = observer;
            TaskController = taskController;
            imageCaptureConfiguration = new ConfigurationLoader(ConfigurationLoader.GroupName.ImageCapture);
        }

        protected ItemScanningPersisterBase(IItemScanningProcessObserver observer)
            : this(observer, null)
        {
        }

        /// <summary>
        /// The progress range is 1 plus the summed TotalItems: one step for StartSave, then each
        /// item's TotalItems. Example: two items with totals 3 and 2 give a range of 6, reported as
        /// 1, 4, then 6. Totals are cast to int, so fractional parts are dropped.
        /// </summary>
        public void Save(IProgressReporter progressReporter)
        {
            progressReporter.BeginProgress(1 + (int)Observer.DataCollection.Sum(i => i.TotalItems));
            int progress = 0;
            // If any step throws before Complete, the scope is disposed without being completed
            // and RecordImages is never reached, so no images are written for a failed save.
            using (var tx = new EntitySpaces.Interfaces.esTransactionScope())
            {
                StartSave();
                progressReporter.SetProgress(++progress);
                foreach (IdentifiableItem identifiableItem in Observer.DataCollection)
                {
                    SaveIdentifiableItem(identifiableItem);
                    progress += (int)identifiableItem.TotalItems;
                    progressReporter.SetProgress(progress);
                }
                EndSave();
                tx.Complete();
            }
            // Runs outside the transaction, so image writes are not part of the item data commit.
            RecordImages();
            progressReporter.EndProgress();
        }

        /// <summary>
        /// First step inside the transaction; does nothing unless overridden.
        /// </summary>
        protected virtual void StartSave()
        {
        }

        /// <summary>
        /// Walks every non-null, non-pending status line of every item. A photo group is saved only
        /// when its ID is found in ImageTable. A signature group is saved only when found in
        /// SignatureImageTable, always as PNG and with the signature's site ID and entered name.
        /// Missing tables or entries are skipped without error.
        /// </summary>
        private void RecordImages()
        {
            // Defaults are non-urgent and PNG when the configuration has no value.
            bool urgent = imageCaptureConfiguration.BoolConfigValue("SendPhotosImmediately", false);
            string photoFormat = imageCaptureConfiguration["ImageFormat"] ?? "PNG";

            var itemStatusLines = from identifiableItem in Observer.DataCollection
                                  from itemStatusLine in identifiableItem.ItemStatusLines
                                  where itemStatusLine != null && !itemStatusLine.IsPending
                                  select itemStatusLine;

            foreach (var itemStatusLine in itemStatusLines)
            {
                if (itemStatusLine.Status.ImageGroupID != null && Observer.ImageTable != null)
                {
                    var imageTableId = itemStatusLine.Status.ImageGroupID.Value;
                    List<CapturedImage> capturedImages;
                    if (Observer.ImageTable.TryGetValue(imageTableId, out capturedImages))
                        SaveImageGroup(imageTableId, urgent, itemStatusLine.EndImage, capturedImages, photoFormat,
                                       ImageGroupType.None, string.Empty, string.Empty);
                }
                if (itemStatusLine.Status.SignatureImageGroupID != null && Observer.SignatureImageTable != null)
                {
                    var signatureId = itemStatusLine.Status.SignatureImageGroupID.Value;
                    CapturedSignatureImage signature;
                    if (Observer.SignatureImageTable.TryGetValue(signatureId, out signature))
                        SaveImageGroup(signatureId, urgent, itemStatusLine.EndSigImage, signature.Images,
                                       "PNG", ImageGroupType.Signature, signature.SiteID, signature.EnteredName);
                }
            }
        }

        /// <summary>
        /// A group marked as an end image is skipped when a CImageGroup row with its ID already
        /// exists, so a repeated save does not write it again. Any other group is always written.
        /// The urgency flag chooses between CImageGroup and CImageGroupNonUrgent, and it is also
        /// passed on to SaveImages.
        /// </summary>
        private void SaveImageGroup(Guid imageGroupID, bool urgent, bool isEndImage, IEnumerable<CapturedImage> images, string photoFormat, ImageGroupType imageGroupType, string siteID, string associatedText)
        {
            bool retrying = isEndImage && ImageGroupAlreadyPersisted(imageGroupID);
            if (!retrying)
            {
                IImageGroup imageGroup = urgent
                                             ? (IImageGroup)new CImageGroup(imageGroupID)
                                             : new CImageGroupNonUrgent(imageGroupID);
                imageGroup.SaveImages(images, urgent, imageGroupType, photoFormat, siteID, associatedText);
            }
        }
        /// <summary>
        /// Saves the questionnaire captured for one status line, identified by its
        /// CapturedQuestionnaireID. The save is skipped when a CQuestionnaire with that ID is
        /// already stored or when the observer's table has no entry for it. Answers are passed as
        /// their outer XML. index must be a valid ItemStatusLines index.
        /// </summary>
        protected void SaveQuestionnaire(IdentifiableItem item, int index)
        {
            if (item.ItemStatusLines[index].Status.CapturedQuestionnaireID != null &&
                Observer.QuestionnaireTable != null)
            {
                Guid questionnaireGuid = item.ItemStatusLines[index].Status.CapturedQuestionnaireID.Value;
                CapturedQuestionnaire capturedQuestionnaire;
                if (!CQuestionnaireHasData(questionnaireGuid)
                    && Observer.QuestionnaireTable.TryGetValue(questionnaireGuid, out capturedQuestionnaire))
                {
                    SaveStandardQuestionnaireProcess.SaveQuestionnaireAnswers(
                        questionnaireGuid,
                        capturedQuestionnaire.CapturedTime,
                        capturedQuestionnaire.CapturedType,
                        capturedQuestionnaire.CapturedVersion,
                        capturedQuestionnaire.CapturedAnswers.OuterXml,
                        capturedQuestionnaire.CapturedPhotos,
                        Observer.ItemScanningContext);
                }
            }
        }

        /// <summary>
        /// Selects only the Id column, filtered on the given ID, and reports whether any row came
        /// back.
        /// </summary>
        bool CQuestionnaireHasData(Guid id)
        {
            using (var cQuestionnaireCollection = new CQuestionnaireCollection())
            {
                var query = new CQuestionnaireQuery();
                query.Select(query.Id);
                query.Where(query.Id == id);
                cQuestionnaireCollection.Load(query);
                return cQuestionnaireCollection.HasData;
            }
        }

        /// <summary>
        /// Same existence check as CQuestionnaireHasData, against image groups.
        /// </summary>
        private bool ImageGroupAlreadyPersisted(Guid id)
        {
            using (var imageGroupCollection = new CImageGroupCollection())
            {
                var query = new CImageGroupQuery();
                query.Select(query.Id);
                query.Where(query.Id == id);
                imageGroupCollection.Load(query);
                return imageGroupCollection.HasData;
            }
        }

        /// <summary>
        /// Builds an XML document of optional notes for one status line. It adds a non-empty
        /// StatusComment, an AdditionalItemComment only for additional items, and any
        /// QtyExceededComment. When the line has a signature group, it adds a Signee node with a
        /// SignatureTimeUTC attribute in round-trip ("O") format. Returns null when the converted
        /// string is empty.
        /// </summary>
        protected string GetItemStatusQuantityAttribute(IdentifiableItem item, int lineIndex)
        {
            XmlDocument doc = new XmlDocument();
            if (item.ItemStatusLines[lineIndex].Status.StatusComment != null)
            {
                string statusComment = item.ItemStatusLines[lineIndex].Status.StatusComment.Text;
                if (!string.IsNullOrEmpty(statusComment))
                {
                    Evvinia.Utils.Xml.UpdateXMLNode(doc, "StatusComment", statusComment);
                }
            }
            if (item.IsAdditional && item.AdditionalItemComment != null && item.AdditionalItemComment.Text.Length > 0)
            {
                Evvinia.Utils.Xml.UpdateXMLNode(doc, "AdditionalItemComment", item.AdditionalItemComment.Text);
            }
            if (item.QtyExceededComment != null && item.QtyExceededComment.Text.Length > 0)
            {
                Evvinia.Utils.Xml.UpdateXMLNode(doc, "QtyExceededComment", item.QtyExceededComment.Text);
            }
            if (item.ItemStatusLines[lineIndex].Status.SignatureImageGroupID != null)
            {
                DateTime signatureTime;
                string signee;
                GetSigneeInfo(item.ItemStatusLines[lineIndex].Status.SignatureImageGroupID.Value,
                              out signatureTime, out signee);
                Evvinia.Utils.Xml.UpdateXMLNode(doc, "Signee", signee, new Pair<string, string>("SignatureTimeUTC", signatureTime.ToString("O")));
            }
            string result = Evvinia.Utils.Xml.ConvertToString(doc);
            return result.Length > 0 ? result : null;
        }

        /// <summary>
        /// Prefers a signature still held in memory, taking its entered name and the current UTC
        /// time. Otherwise it reads the stored image's TextTag and CreateDate for the group, using
        /// the current time when CreateDate is null. When no image is found, it returns an empty
        /// signee with the current time.
        /// </summary>
        private void GetSigneeInfo(Guid signatureGroupId, out DateTime signatureTime, out string signee)
        {
            CapturedSignatureImage capturedSignatureImage;
            if (Observer.SignatureImageTable != null && Observer.SignatureImageTable.TryGetValue(signatureGroupId, out capturedSignatureImage))
            {
                signee = capturedSignatureImage.EnteredName;
                signatureTime = Clock.UtcNow;
                return;
            }
            CImageQuery query = new CImageQuery("iq");
            query.Select(query.TextTag, query.CreateDate)
                .Where(query.ImageGroupID == signatureGroupId);
            CImage image = new CImage();
            if (image.Load(query))
            {
                signee = image.TextTag;
                signatureTime = image.CreateDate ?? Clock.UtcNow;
            }
            else
            {
                signee = string.Empty;
                signatureTime = Clock.UtcNow;
            }
        }


        /// <summary>
        /// Called once per item inside the transaction, in DataCollection order.
        /// </summary>
        protected abstract void SaveIdentifiableItem(IdentifiableItem identifiableItem);
        /// <summary>
        /// Called after all items, still inside the transaction and before it is completed.
        /// </summary>
        protected abstract void EndSave();
    }
}
