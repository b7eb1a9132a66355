/*
 * Supplies the journey and vehicle state checks that prerequisite expressions can name, keyed by
 * state name and shared across instances. The dictionary is built on the first read of
 * SpecificStateFunctions and reused after that. Its messages are translated and its sentry is
 * created once, when the dictionary is built.
 */
using System.Collections.Generic;
using Evvinia.CEApp.MenuScreens.Sentries;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using BraneRio;
using System;

namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases
{
    internal abstract class EPODPrerequisitesBase<TPrerequisiteData> : PrerequisitesBase<TPrerequisiteData> where TPrerequisiteData : PrerequisiteDataBase
    {
        /// <summary>
        /// Static in a generic class, so each closed TPrerequisiteData type keeps its own cache,
        /// which stays null until first read.
        /// </summary>
        private static IDictionary<string, Func<TPrerequisiteData, bool?>> cachedEPODStateFunctions;

        public EPODPrerequisitesBase(string preRequisites) : base(preRequisites)
        {
        }

        protected override IDictionary<string, Func<TPrerequisiteData, bool?>> SpecificStateFunctions
        {
            get
            {
                if (cachedEPODStateFunctions == null)
                {
                    // These translated texts are captured by the lambdas below, so they keep the
                    // wording from the first build.
                    var onJourneyMessage = this.Translator.Translate("StateStartOfJourney", "the Start of Journey");
                    var offJourneyMessage = this.Translator.Translate("StateEndOfJourney", "the current (or previous) Journey");
                    var hasVehicleMessage = this.Translator.Translate("StateHasVehicle", "Vehicle Selection");
                    // One sentry instance serves every later VehicleChosen check.
                    var vehicleCheckedSentry = new AreVehicleChecksRequired();
                     
                    // VehicleCheck passes whenever vehicles are not used; otherwise it passes only
                    // if a current vehicle is set.
                    cachedEPODStateFunctions = new Dictionary<string, Func<TPrerequisiteData, bool?>>
                    {
                        { "OnJourney",          pd => pd.Assert(JobSetStrategy.OnJourney, onJourneyMessage) },
                        { "OffJourney",         pd => pd.Assert(!JobSetStrategy.OnJourney, offJourneyMessage) },
                        { "VehicleChosen",      pd => pd.Assert(vehicleCheckedSentry) },
                        {
                            "VehicleCheck",
                            pd => pd.Assert(VehicleAPI.VehiclesUsed ? (VehicleAPI.CurrentVehicle != null) : true, hasVehicleMessage)
                        }
                    }; 
                }
                return cachedEPODStateFunctions;
            }
        }
    }
}
