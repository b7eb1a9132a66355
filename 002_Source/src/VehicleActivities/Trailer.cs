/*
 * Wraps a trailer's vehicle record together with its vehicle type and class records. Get loads the
 * vehicle by ID and returns null when none exists; the private constructor then loads the type and
 * the class. Read-only properties expose identity, type, class and whether checks are required.
 * The check status, last check time, defect sheet number and questionnaire ID are settable and are
 * written to the vehicle record.
 */
using System;
using static Evvinia.CEApp.ConfigurationLoader;
using BraneRio;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class Trailer
    {
        private MVehicle dbTrailer;
        private MVehicleClass dbTrailerClass;
        private MVehicleType dbTrailerType;

        private Trailer(MVehicle trailer)
        {
            dbTrailer = trailer;

            dbTrailerType = new MVehicleType();
            // The type must be loaded first, because the class key is read from the loaded type.
            dbTrailerType.LoadByPrimaryKey(trailer.VehicleTypeID);
            dbTrailerClass = new MVehicleClass();
            dbTrailerClass.LoadByPrimaryKey(dbTrailerType.VehicleClassID);
        }

        /// <summary>
        /// Returns null when no vehicle record has this ID; otherwise it builds the wrapper and
        /// loads its type and class.
        /// </summary>
        public static Trailer Get(string TrailerID)
        {
            MVehicle Trailer = new MVehicle();
            if (!Trailer.LoadByPrimaryKey(TrailerID))
            {
                return null;
            }

            return new Trailer(Trailer);
        }

        public string TrailerID
        {
            get
            {
                return dbTrailer.VehicleID;
            }
        }

        public string TrailerName
        {
            get
            {
                return dbTrailer.VehicleName;
            }
        }

        public string TrailerActive
        {
            get
            {
                return dbTrailer.Active;
            }
        }

        public string TrailerClass
        {
            get
            {
                return dbTrailerClass.VehicleClassID;
            }
        }

        public string TrailerType
        {
            get
            {
                return dbTrailerType.VehicleTypeID;
            }
        }

        public string LastTrailerCheckStatus
        {
            get
            {
                return dbTrailer.LastVehicleCheckStatus;
            }
            set
            {
                dbTrailer.LastVehicleCheckStatus = value;
            }
        }

        public DateTime? LastTrailerCheck
        {
            get
            {
                return dbTrailer.LastVehicleCheck;
            }
            set
            {
                dbTrailer.LastVehicleCheck = value;
            }
        }

        public string LastDefectSheetNumber
        {
            get
            {
                return dbTrailer.LastDefectSheetNumber;
            }

            set
            {
                dbTrailer.LastDefectSheetNumber = value;
            }
        }

        /// <summary>
        /// Maps to the vehicle record's current captured questionnaire ID.
        /// </summary>
        public Guid? CapturedQuestionaireID
        {
            get
            {
                return dbTrailer.CurrentCapturedQuestionnaireID;
            }
            set
            {
                dbTrailer.CurrentCapturedQuestionnaireID = value;
            }
        }

        public string VehicleChecksRequired
        {
            get
            {
                return dbTrailerType.RequiresVehicleChecks;
            }
        }

        /// <summary>
        /// Persists only the vehicle record; the type and class records are never saved here.
        /// </summary>
        public void Save()
        {
            dbTrailer.Save();
        }
    }
}
