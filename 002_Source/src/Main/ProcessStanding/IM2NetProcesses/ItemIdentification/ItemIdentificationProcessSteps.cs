/*
 * Provides workflow steps for item scanning; each is a SimpleProcessControlLogic whose Run reads
 * and sets state on the Observer. The two questionnaire steps run a
 * StandardQuestionnaireEmbedderProcess and report its outcome through the state machine's
 * DeferredResult: 0 when it succeeds, otherwise 1. Their own WorkflowResult is always Successful.
 * IH_RestartScanning resets the state machine. IH_SetupSignatureCapture fills the signature
 * screen's texts, mandatory flags and summary, from either the current scan context or the first
 * pending end signature entry.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD.Processes.SignatureCapture;
using System;
using Evvinia.EPOD.Processes;
using System.Collections.Generic;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class IH_SetupQuestionnaire : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // DeferredResult starts at 1 and becomes 0 only after a successful questionnaire, so
            // an observer that is not an embedder, or has an empty Type, leaves it at 1.
            IItemScanningProcessObserver scanObserver = Observer as IItemScanningProcessObserver;
            scanObserver.StateMachine.DeferredResult = 1;
            IQuestionnaireEmbedder embedder = Observer as IQuestionnaireEmbedder;
            if (embedder != null)
            {
                string setupType = embedder.Type;
                if (!string.IsNullOrEmpty(setupType))
                {
                    StandardQuestionnaireEmbedderProcess setup = new StandardQuestionnaireEmbedderProcess();
                    setup.SetupQuestionnaireProcess(embedder);
                    setup.ProcessFlow();

                    // CompletedQuestionnaire is taken even when the process did not succeed,
                    // unlike in the end-questionnaire step.
                    embedder.CompletedQuestionnaire = setup.CompletedQuestionnaire;
                    if (setup.WorkFlowResult == ProcessResults.Successful)
                    {
                        scanObserver.StateMachine.DeferredResult = 0;
                    }
                }
            }
            WorkflowResult = (WorkflowResults)ProcessResults.Successful;
        }
    }

    public class IH_SetupEndQuestionnaire : SimpleProcessControlLogic
    {
        public override void Run()
        {
            IItemScanningProcessObserver scanObserver = Observer as IItemScanningProcessObserver;
            scanObserver.StateMachine.DeferredResult = 1;
            // Takes the first end questionnaire still marked DataPending; the completed
            // questionnaire is stored on it only on success.
            EndQuestionnaireDataCapture endQuestionnaireDataCapture = scanObserver.EndQuestionnaireList.Find(eqdc => eqdc.DataPending);
            IQuestionnaireEmbedder embedder = Observer as IQuestionnaireEmbedder;
            if (embedder != null)
            {
                StandardQuestionnaireEmbedderProcess setup = new StandardQuestionnaireEmbedderProcess();
                setup.SetupQuestionnaireProcess(endQuestionnaireDataCapture);
                setup.ProcessFlow();

                if (setup.WorkFlowResult == ProcessResults.Successful)
                {
                    endQuestionnaireDataCapture.CompletedQuestionnaire = setup.CompletedQuestionnaire;
                    scanObserver.StateMachine.DeferredResult = 0;
                }
            }
            WorkflowResult = (WorkflowResults)ProcessResults.Successful;
        }
    }

    class IH_RestartScanning : SimpleProcessControlLogic
    {
        public override void Run()
        {
            IItemScanningProcessObserver observer = (IItemScanningProcessObserver)Observer;
            // Resets the scanning observer's state machine; this step always reports success with
            // code 0.
            observer.StateMachine.Reset();
            WorkflowResult = new WorkflowResults(ProcessResults.Successful, 0);
        }
    }

    public abstract class ItemScanningProcessBase : SimpleProcessControlLogic
    {
        protected IItemScanningSignatureProcessObserver ItemSignatureObserver
        {
            get { return (IItemScanningSignatureProcessObserver)Observer; }
        }

        protected IItemScanningProcessObserver ItemScanningObserver
        {
            // Reached through the signature observer, so both properties need Observer to
            // implement IItemScanningSignatureProcessObserver; any other observer makes the cast
            // throw InvalidCastException.
            get { return ((IItemScanningSignatureProcessObserver)Observer).ItemScanningProcessObserver; }
        }
    }

    public class IH_SetupSignatureCapture : ItemScanningProcessBase
    {
        public override void Run()
        {
            // EndCapture selects the end-of-process texts here. It also decides below whether the
            // mandatory flags and summary come from the pending end signature entry or from the
            // current scan context.
            ItemSignatureObserver.SignatureScreenTitle = ItemSignatureObserver.EndCapture ? Translator.Text("SignatureScreenTitle_EndCapture") : Translator.Text("SignatureScreenTitle_NormalCapture");
            ItemSignatureObserver.NameScreenTitle = ItemSignatureObserver.EndCapture ? Translator.Text("NameScreenTitle_EndCapture") : Translator.Text("NameScreenTitle_NormalCapture");
            ItemSignatureObserver.SignatureInstruction = Translator.Text("SignatureInstruction");
            ItemSignatureObserver.PostSignatureInstruction = Translator.Text("PostSignatureInstruction");
            ItemSignatureObserver.MandatorySignatureError = Translator.Text("MandatorySignatureError");
            ItemSignatureObserver.MandatoryNameError = Translator.Text("MandatoryNameError");
            ItemSignatureObserver.SiteID = "";
            if (ItemSignatureObserver.EndCapture)
            {
                SetupEndCapture();
            }
            else
            {
                SetupNormalCapture();
            }
            WorkflowResult = new WorkflowResults(ProcessResults.Successful, 0);
        }


        private void SetupNormalCapture()
        {
            ItemSignatureObserver.MandatorySignature = ItemScanningObserver.StateMachine.StateContext.SignatureMandatory;
            ItemSignatureObserver.MandatoryName = ItemScanningObserver.StateMachine.StateContext.SignatureNameEntry;
            // Falls back to ItemID only when DisplayedItemID is null, not when it is empty.
            string itemId = (ItemScanningObserver.StateMachine.StateContext.ItemRecord.DisplayedItemID ?? ItemScanningObserver.StateMachine.StateContext.ItemRecord.ItemID);
            // A serialised item always counts as one; otherwise QtyEntered is cast to int, which
            // drops any fractional part.
            var qty = ItemScanningObserver.StateMachine.StateContext.ItemMatchMode == MatchMode.Serialised ? 1 : (int)ItemScanningObserver.StateMachine.StateContext.QtyEntered;
            // Three summary lines: the displayed item type, the long type with the ID, and the
            // quantity with the long text of the code being applied.
            ItemSignatureObserver.ActivitySummary = new List<string>
            {
                ItemScanningObserver.StateMachine.StateContext.ItemRecord.DisplayedItemType,
		        string.Format("{0}: {1}", ItemScanningObserver.StateMachine.StateContext.ItemRecord.DisplayedLongItemType,itemId),
		        string.Format("{0} {1}",qty, ItemScanningObserver.StateMachine.StateContext.CodeBeingApplied.LongText)
            };
        }

        private void SetupEndCapture()
        {
            // First end signature entry still marked DataPending. Its Optional flag picks the
            // mandatory or optional instruction and sets MandatorySignature to the opposite;
            // NameMandatory sets MandatoryName.
            var res = ItemScanningObserver.EndSignatureList.Find(esdc => esdc.DataPending);
            ItemSignatureObserver.ActivitySummary = new List<string>
            {
                !res.Optional ? Translator.Text("SignatureMandatoryInstruction") : Translator.Text("SignatureOptionalInstruction"),
                res.StringCodes
            };
            ItemSignatureObserver.MandatorySignature = !res.Optional;
            ItemSignatureObserver.MandatoryName = res.NameMandatory;
        }
    }
}
