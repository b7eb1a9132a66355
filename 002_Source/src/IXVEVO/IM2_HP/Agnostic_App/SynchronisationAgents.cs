/*
 * Declares the synchronisation profiles the application can run and, for each one, the agent that
 * lists which database tables it syncs. Every profile is a static SyncProfiles built from a
 * profile name, its agent type and the names of any parameters it takes. Each agent constructor
 * hands its profile to the IM2SyncAgent base and then adds one table object per table, all built
 * with that agent's Group. Each table class passes its table name to the IM2SyncTable base and
 * sets the Sync Framework SyncDirection and ResetOnFilterChange. Because an agent constructor
 * reads its profile field, ApplicationSyncProfiles is initialised before any agent is built.
 */
using System.Windows.Forms;
using Microsoft.Synchronization.Data;
using BraneRio;
using Evvinia.Synchronization.Client;
using System.Resources;
using IM2.EPOD.Resources;

namespace Evvinia.EPOD
{
    /// <summary>
    /// Define the synchronisation profiles used in the application
    /// </summary>
    public class ApplicationSyncProfiles
    {
        // Application reference data can be synced! Added in beacuse we need some basic type data before job sets are properly defined.
        public static readonly Evvinia.Synchronization.Client.SyncProfiles ApplicationReference = new Evvinia.Synchronization.Client.SyncProfiles("ApplicationReference", typeof(SyncAgent_ApplicationReference));

        // An operative only gets to see available job sets for their site, and only fetches them when they
        // will actually use them!
        public static readonly Evvinia.Synchronization.Client.SyncProfiles AvailableJobSet = new Evvinia.Synchronization.Client.SyncProfiles("AvailableJobSet", typeof(SyncAgent_AvailableJobSet), "ScheduledUserID", "DisplayedJobSetID", "OperatingSiteID");
        /// <summary>
        /// JobSet and Inventory each take the single parameter name InternalJobSetID, while
        /// AvailableJobSet takes three, so both of these profiles are filtered by the same value.
        /// The type argument ties each profile to its agent class, which passes this same field
        /// back to its base constructor.
        /// </summary>
        public static readonly Evvinia.Synchronization.Client.SyncProfiles JobSet = new Evvinia.Synchronization.Client.SyncProfiles("JobSet", typeof(SyncAgent_JobSet), "InternalJobSetID");
        public static readonly Evvinia.Synchronization.Client.SyncProfiles Inventory = new Evvinia.Synchronization.Client.SyncProfiles("Inventory", typeof(SyncAgent_Inventory), "InternalJobSetID");


        /// <summary>
        /// Initialise the sync profiles, must happen in this order to ensure proper creation.
        /// </summary>
        public static void Initialise()
        {

        }

    }

    #region Sync Agents

    //
    //  Application Reference.
    //
    class SyncAgent_ApplicationReference : Evvinia.Synchronization.Client.IM2SyncAgent
    {
        /// <summary>
        /// Agent for the reference data: the four S_ tables and the three M_Vehicle tables. Every
        /// one of them sets ResetOnFilterChange to false, unlike every table in the other agents.
        /// this.Group is read in the body, after the base constructor has received the profile, and
        /// the same value is passed to every table.
        /// </summary>
        public SyncAgent_ApplicationReference() : base(ApplicationSyncProfiles.ApplicationReference)
        {
            this.Add(new S_ItemTypeSyncTable(this.Group));
            this.Add(new S_JobClassSyncTable(this.Group));
            this.Add(new S_JobTypeSyncTable(this.Group));
            this.Add(new S_TaskTypeSyncTable(this.Group));

            // Of these, only M_Vehicle is bidirectional; vehicle class and type, like the S_
            // tables above, are download-only.
            this.Add(new M_VehicleSyncTable(this.Group));
            this.Add(new M_VehicleClassSyncTable(this.Group));
            this.Add(new M_VehicleTypeSyncTable(this.Group));

            // Set true here and in the JobSet and Inventory agents; SyncAgent_AvailableJobSet does
            // not set it.
            this.PassResetAsParameter = true;
        }
    }


    //
    //  Job Set
    //
    class SyncAgent_JobSet : Evvinia.Synchronization.Client.IM2SyncAgent
    {
        /// <summary>
        /// Adds fourteen tables: job set, job, task and item data in M_, C_ and U_ forms, plus item
        /// status quantities and individual items.
        /// </summary>
        public SyncAgent_JobSet() : base(ApplicationSyncProfiles.JobSet)
        {
            // M_JobSetData, M_JobData and M_TaskData are download-only, but M_ItemData is
            // bidirectional.
            this.Add(new M_JobSetDataSyncTable(this.Group));

            this.Add(new M_JobDataSyncTable(this.Group));
            this.Add(new M_TaskDataSyncTable(this.Group));
            this.Add(new M_ItemDataSyncTable(this.Group));

            // Every C_ and U_ table added here is bidirectional, so changes made on the device to
            // these tables are uploaded as well as downloaded.
            this.Add(new C_JobDataSyncTable(this.Group));
            this.Add(new U_JobDataSyncTable(this.Group));
            this.Add(new C_TaskDataSyncTable(this.Group));
            this.Add(new U_TaskDataSyncTable(this.Group));
            this.Add(new C_ItemDataSyncTable(this.Group));
            this.Add(new U_ItemDataSyncTable(this.Group));
            this.Add(new C_JobSetDataSyncTable(this.Group));
            this.Add(new U_JobSetDataSyncTable(this.Group));

            // These two have no M_ or U_ counterpart in this agent; both are bidirectional.
            this.Add(new C_ItemStatusQuantitySyncTable(this.Group));
            this.Add(new C_IndividualItemSyncTable(this.Group));

            this.PassResetAsParameter = true;
        }
    }

    class SyncAgent_AvailableJobSet : Evvinia.Synchronization.Client.IM2SyncAgent
    {
        /// <summary>
        /// Holds one download-only table and, unlike the other three agents, leaves
        /// PassResetAsParameter unchanged.
        /// </summary>
        public SyncAgent_AvailableJobSet()
            : base(ApplicationSyncProfiles.AvailableJobSet)
        {
            this.Add(new V_AvailableJobSetSyncTable(this.Group));
        }
    }

    class SyncAgent_Inventory : Evvinia.Synchronization.Client.IM2SyncAgent
    {
        public SyncAgent_Inventory()
            : base(ApplicationSyncProfiles.Inventory)
        {
            // All three inventory tables are bidirectional and reset on filter change, the same
            // settings as the job set C_ tables.
            this.Add(new C_InventoryDataSyncTable(this.Group));
            this.Add(new C_InventoryItemDataSyncTable(this.Group));

            this.Add(new C_InventoryItemStatusQuantitySyncTable(this.Group));


            this.PassResetAsParameter = true;
        }
    }


    #endregion Sync Agents


    #region SyncTables



    /// <summary>
    /// Every table class below has this shape. The string passed to the base is the table name,
    /// which matches the class name without its SyncTable suffix, and the constructor then sets
    /// direction and reset behaviour. A new table needs such a class and an Add call in the agent
    /// whose profile should carry it.
    /// </summary>
    class M_VehicleSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_VehicleSyncTable(SyncGroup group)
            : base(group, "M_Vehicle")
        {
            SyncDirection = SyncDirection.Bidirectional;
            // False for all seven reference tables; every other table in the file sets true.
            ResetOnFilterChange = false;
        }
    }


    class M_VehicleClassSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_VehicleClassSyncTable(SyncGroup group)
            : base(group, "M_VehicleClass")
        {
            // DownloadOnly, from Sync Framework, means changes flow from the server to the device
            // only, so edits made to this table on the device are not uploaded.
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }



    class M_VehicleTypeSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_VehicleTypeSyncTable(SyncGroup group)
            : base(group, "M_VehicleType")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }


    class S_ItemTypeSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public S_ItemTypeSyncTable(SyncGroup group)
            : base(group, "S_ItemType")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }


    class S_JobClassSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public S_JobClassSyncTable(SyncGroup group)
            : base(group, "S_JobClass")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }



    class S_JobTypeSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public S_JobTypeSyncTable(SyncGroup group)
            : base(group, "S_JobType")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }


    class S_TaskTypeSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public S_TaskTypeSyncTable(SyncGroup group)
            : base(group, "S_TaskType")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }





    /// <summary>
    /// The only table in SyncAgent_AvailableJobSet and the only V_ table; it is download-only but,
    /// unlike the reference tables, resets on filter change.
    /// </summary>
    class V_AvailableJobSetSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public V_AvailableJobSetSyncTable(SyncGroup group)
            : base(group, "V_AvailableJobSet")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = true;
        }
    }


    class C_IndividualItemSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_IndividualItemSyncTable(SyncGroup group)
            : base(group, "C_IndividualItem")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }


    class C_ItemDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_ItemDataSyncTable(SyncGroup group)
            : base(group, "C_ItemData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }



    class C_ItemStatusQuantitySyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_ItemStatusQuantitySyncTable(SyncGroup group)
            : base(group, "C_ItemStatusQuantity")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }


    class C_JobDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_JobDataSyncTable(SyncGroup group)
            : base(group, "C_JobData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }




    class C_JobSetDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_JobSetDataSyncTable(SyncGroup group)
            : base(group, "C_JobSetData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }



   



    class C_TaskDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_TaskDataSyncTable(SyncGroup group)
            : base(group, "C_TaskData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }




    /// <summary>
    /// The one M_ table in the job set agent that is bidirectional.
    /// </summary>
    class M_ItemDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_ItemDataSyncTable(SyncGroup group)
            : base(group, "M_ItemData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }



    class M_JobDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_JobDataSyncTable(SyncGroup group)
            : base(group, "M_JobData")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = true;
        }
    }




    class M_JobSetDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_JobSetDataSyncTable(SyncGroup group)
            : base(group, "M_JobSetData")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = true;
        }
    }



    class M_TaskDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public M_TaskDataSyncTable(SyncGroup group)
            : base(group, "M_TaskData")
        {
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = true;
        }
    }




    class U_ItemDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public U_ItemDataSyncTable(SyncGroup group)
            : base(group, "U_ItemData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }



    class U_JobDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public U_JobDataSyncTable(SyncGroup group)
            : base(group, "U_JobData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }




    class U_JobSetDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public U_JobSetDataSyncTable(SyncGroup group)
            : base(group, "U_JobSetData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }



    class U_TaskDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public U_TaskDataSyncTable(SyncGroup group)
            : base(group, "U_TaskData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }



    
    /// <summary>
    /// Inventory
    /// </summary>
    class C_InventoryDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        /// <summary>
        /// Registered first in SyncAgent_Inventory, ahead of C_InventoryItemData and
        /// C_InventoryItemStatusQuantity.
        /// </summary>
        public C_InventoryDataSyncTable(SyncGroup group)
            : base(group, "C_InventoryData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }

    class C_InventoryItemDataSyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_InventoryItemDataSyncTable(SyncGroup group)
            : base(group, "C_InventoryItemData")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }

    /// <summary>
    /// Same settings as C_ItemStatusQuantity, but added by the Inventory agent rather than the job
    /// set agent.
    /// </summary>
    class C_InventoryItemStatusQuantitySyncTable : Evvinia.Synchronization.Client.IM2SyncTable
    {
        public C_InventoryItemStatusQuantitySyncTable(SyncGroup group)
            : base(group, "C_InventoryItemStatusQuantity")
        {
            SyncDirection = SyncDirection.Bidirectional;
            ResetOnFilterChange = true;
        }
    }


    #endregion SyncTables

}
