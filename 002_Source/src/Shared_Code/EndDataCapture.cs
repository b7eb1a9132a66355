/*
 * Plain holder types for the extra data (photos, a comment, a questionnaire or a signature) that
 * an end status can ask for, plus a helper that joins code texts into one line. Each holder
 * carries its own Optional setting, the items and codes it applies to, and DataObtained and
 * DataPending flags, and exposes StringCodes by joining its Codes through AllCodes. The
 * questionnaire capture does not hold its own data sources or context; it forwards both to the
 * parent embedder given to its constructor. Setting that capture's saved questionnaire ID also
 * stamps the time it was set.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp;
namespace Evvinia.CEApp.Processes.ItemIdentification
{
    
    /// <summary>
    /// Pairs an item identifier with a line number; both are set only in the constructor, so an
    /// instance does not change after it is created.
    /// </summary>
    public class EndItemDetails
    {
        public string ItemId { get; private set; }
        public int Line { get; private set; }
        public EndItemDetails(string itemId, int line)
        {
            this.ItemId = itemId;
            this.Line = line;
        }
    }

    

    public static class AllCodes
    {
        /// <summary>
        /// Joins each code's ShortText, putting ", " after every entry except the last, which is
        /// found when count equals codes.Count. For codes A, B, C it returns "A, B, C", and for one
        /// code A it returns "A". Because stringCode starts as null, an empty list returns null
        /// rather than an empty string, while += on null concatenates as if null were empty.
        /// </summary>
        public static string LinearStringCodes(List<Evvinia.CEApp.Code> codes)
        {
            string stringCode = null;
            int count = 1;
            foreach (Evvinia.CEApp.Code code in codes)
            {
                if (count == codes.Count)
                {
                    stringCode += String.Format("{0}",code.ShortText);
                }
                else
                {
                    stringCode += String.Format("{0}, ", code.ShortText);
                }
                // With one code the first pass already matched codes.Count, so no increment is
                // needed; for longer lists count rises once per code, so the match falls on the
                // final entry.
                if (codes.Count > 1)
                {
                    count++;
                }
            }
            return stringCode;
        }
    }

    /// <summary>
    /// Holder Class For List of Images grabbed by End Status options.
    /// Can Check for Mandatory and Optional.
    /// </summary>
    public class EndPhotoDataCapture : IEndDataCapture, IImageCaptureParams
    {
        public Nullable<Guid> ID { get; set; }
        public bool Optional { get; set; }
        public List<EndItemDetails> Items { get; set; }
        public List<Evvinia.CEApp.Code> Codes { get; set; }
        /// <summary>
        /// Recomputed on every read from the current Codes list, so Codes must be set before this
        /// is read, since the join iterates it.
        /// </summary>
        public string StringCodes { get { return AllCodes.LinearStringCodes(this.Codes); } }
        public List<CapturedImage> Images { get; set; }
        public int MinRequiredImages { get; set; }
        public string MandatoryWarnText { get; set; }
        public string Instructions { get; set; }
        public string EndInstructions { get; set; }
        public bool EndCapture { get; set; }
        
        /// <summary>
        /// The comment steps choose which capture to work on by taking the first one in a list
        /// whose DataPending is true.
        /// </summary>
        public bool DataObtained { get; set; }
        public bool DataPending { get; set; }
    }

    /// <summary>
    /// Holder Class For a comment grabbed by End Status options.
    /// Can Check for Mandatory and Optional.
    /// </summary>
    public class EndCommentDataCapture : IEndDataCapture
    {
        public Nullable<Guid> ID { get; set; }
        public bool Optional { get; set; }
        public List<EndItemDetails> Items { get; set; }
        public List<Evvinia.CEApp.Code> Codes { get; set; }
        public string StringCodes { get { return AllCodes.LinearStringCodes(this.Codes); } }
        public Comment EndComment { get; set; }
        
        public bool DataObtained { get; set; }
        public bool DataPending { get; set; }
    }

    /// <summary>
    /// this code links a end questionnaire data capture to the questionniare embed control
    ///</summary>
    public class EndQuestionnaireDataCapture : IEndDataCapture, IQuestionnaireEmbedder, IQuestionnaireData, IQuestionnaireSummary, IContext
    {
        public EndQuestionnaireDataCapture(IQuestionnaireEmbedder parent)
        {
            this.ParentEmbedder = parent;
        }

        /// <summary>
        /// An alias whose reads and writes go straight to SavedQuestionnaireID, so setting ID also
        /// updates When.
        /// </summary>
        [Obsolete("Prefer SavedQuestionnaireID")]
        public Nullable<Guid> ID { get { return this.SavedQuestionnaireID; } set { this.SavedQuestionnaireID=value; } }

        Nullable<Guid> savedQuestionnaireID;
        public Nullable<Guid> SavedQuestionnaireID
        {
            get { return this.savedQuestionnaireID; }
            // Every assignment, including null, records the current UTC time in When before it
            // stores the value.
            set { this.When = DateTime.UtcNow; this.savedQuestionnaireID = value; }
        }

        public DateTime When { get; private set; }

        public string Type { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Fixed for this capture: ShowMissingMessage always returns true, and
        /// SkipIfNoQuestionnaire always returns false.
        /// </summary>
        public bool ShowMissingMessage { get { return true; } }

        public bool SkipIfNoQuestionnaire { get { return false; } }

        public bool Optional { get; set; }

        public List<EndItemDetails> Items { get; set; }

        public List<Code> Codes { get; set; }

        public string StringCodes { get { return AllCodes.LinearStringCodes(this.Codes); } }

        public Forms.Questionnaire.Questionnaire CompletedQuestionnaire { get; set; }

        public IQuestionnaireEmbedder ParentEmbedder { get; private set; }

        /// <summary>
        /// DataSources and GetContext cast the parent embedder to IQuestionnaireData and IContext.
        /// The parent must implement both, or the cast throws InvalidCastException.
        /// </summary>
        public IEnumerable<DataSources.IDataInterchange> DataSources
        {
            get
            {
                return ((IQuestionnaireData)this.ParentEmbedder).DataSources;
            }
        }

        public Context GetContext()
        {
            return ((IContext)this.ParentEmbedder).GetContext();
        }

        public bool DataObtained { get; set; }
    
        public bool DataPending { get; set; }
    }

    /// <summary>
    /// Holder Class For Signature grabbed by End Status options. Contains the name that has captured the signature, as well as its associated mandatory/optional status.
    /// Can Check for Mandatory and Optional.
    /// </summary>
    public class EndSignatureDataCapture : IEndDataCapture 
    {
        public Nullable<Guid> ID { get; set; }
        public string StringCodes { get { return AllCodes.LinearStringCodes(this.Codes); } }
        public SigNameEntry NameMandatory { get; set; }
        public bool Optional { get; set; }
        public List<EndItemDetails> Items { get; set; }
        public List<Evvinia.CEApp.Code> Codes { get; set; }
        public string EnteredName { get; set; }
        public List<CapturedImage> Images { get; set; }
        public bool Disputed { get; set; }
        public Evvinia.CEApp.Processes.Status DisputedStatus { get; set; }
        
        public bool DataObtained { get; set; }
        public bool DataPending { get; set; }
    }
}
