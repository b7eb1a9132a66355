/*
 * Saves the answers of a completed questionnaire. Run takes the embedding process from the
 * observer and builds the answer XML and the photo groups. It gives the process a new ID, which
 * also stamps its When time. Then, in one database transaction, it saves the photos and the
 * questionnaire row and records each event the questionnaire asks to fire. If the observer
 * collects events, it receives the recorded ones. With no completed questionnaire the step only
 * logs a warning, and either way it ends with Next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EntitySpaces.Interfaces;
using log4net;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.ProcessControl;
using BraneRio;
using Evvinia.CEApp.Processes.Events;

namespace Evvinia.CEApp.Processes
{
    public class SaveStandardQuestionnaireProcess : SimpleProcessControlLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SaveStandardQuestionnaireProcess));

        public static void SaveQuestionnaireAnswers(Guid id, DateTime time, string questionnaireID, string questionnaireVersion, string capturedAnswers,
          Dictionary<Guid, List<CapturedImage>> capturedPhotos, Context context)
        {
            // ImageCapture settings: SendPhotosImmediately defaults to false, and the image format
            // falls back to PNG when ImageFormat is absent.
            ConfigurationLoader config = new ConfigurationLoader("ImageCapture");
            bool sendPhotosImmediately = config.BoolConfigValue("SendPhotosImmediately", false);
            string format = config["ImageFormat"] ?? "PNG";

            // Each key is a group ID whose photos are saved together. The group class depends on
            // the setting: CImageGroup when sending immediately, CImageGroupNonUrgent otherwise. A
            // null dictionary throws here.
            foreach (var imgRef in capturedPhotos)
            {
                IImageGroup groupWrapper = sendPhotosImmediately ?
                        (IImageGroup)new CImageGroup(imgRef.Key) :
                            (IImageGroup)new CImageGroupNonUrgent(imgRef.Key);
                groupWrapper.SaveImages(imgRef.Value, sendPhotosImmediately, ImageGroupType.Photo, format, "", "");
            }

            // The row reads the "UserID" and "OperatingSiteID" entries from the context, and also
            // stores the whole context as XML.
            var quest = new CQuestionnaire
            {
                Id = id,
                QuestionnaireID = questionnaireID,
                QuestionnaireVersion = questionnaireVersion,
                CapturedDeviceTime = time,
                CapturedAnswers = capturedAnswers,
                PrimaryUser = context["UserID"],
                OperatingSiteID = context["OperatingSiteID"],
                Context = context.ToXmlString()
            };
            quest.Save();
        }

        private IEnumerable<RecordedEvent> SaveQuestionnaireEvents(IQuestionnaireEmbedder questionnaireEmbedder)
        {
            // ToList makes Record run for every event now, inside the caller's transaction. Select
            // alone is lazy, so without ToList the events would be recorded only when the sequence
            // is enumerated, and again on each enumeration.
            return
              questionnaireEmbedder.CompletedQuestionnaire.EventsToFire.Select(
                eventRequest => eventRequest.Record(questionnaireEmbedder)).ToList();
        }

        public override void Run()
        {
            // A direct cast, so an observer that is not an IQuestionnaireEmbedder throws before
            // anything is logged or saved.
            var instance = (IQuestionnaireEmbedder)Observer;

            if (instance.CompletedQuestionnaire == null)
            {
                Log.Warn("No questionnaire to save");
            }
            else
            {
                XmlDocument doc = instance.CompletedQuestionnaire.RetrieveAnswerDocument(true, instance);
                Dictionary<Guid, List<CapturedImage>> capturedImages = instance.CompletedQuestionnaire.RetrievePhotos();

                // The ID is assigned before the save. This stamps instance.When, which becomes
                // CapturedDeviceTime, and lets the event records made below read the ID from the
                // instance.
                Guid newId = Guid.NewGuid();
                instance.SavedQuestionnaireID = newId;

                // Database saves in transaction
                using (esTransactionScope scope = new esTransactionScope())
                {
                    // Photos, the questionnaire row and the event records are all written before
                    // Complete. If any of them throws, Complete is skipped and the transaction is
                    // not completed.
                    SaveQuestionnaireAnswers(newId, instance.When,
                      instance.CompletedQuestionnaire.Type, instance.CompletedQuestionnaire.Version,
                      doc.OuterXml, capturedImages, instance.GetContext());

                    var recordedEvents = SaveQuestionnaireEvents(instance);
                    scope.Complete();

                    // Events reach the collector only after Complete has been called, so a failed
                    // save adds none.
                    var collector = Observer as IEventCollector;
                    if (collector != null)
                    {
                        collector.RecordedEvents.AddRange(recordedEvents);
                    }
                }
            }

            // Next is set even when there was nothing to save.
            WorkflowResult = ProcessResults.Next;
        }
    }
}
