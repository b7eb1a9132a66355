using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.EventHandlers;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia
{
    public abstract class ApplicationEntryPoints
    {
        /// <summary>
        /// value against which to check for key which contains a Localised description for this scope
        /// </summary>
        public const string ScopeTextKey = "ScopeDescription";
        public const string ScopeSystem = "Global";
        public const string ScopeContext = "Scope";

        public abstract IWorkFlow MenuController();


        public virtual void AddClassFactoryConventions() { }
        public virtual void AddEventMonitors() { }
        public virtual void AddDataQueueSources() { }
        public virtual void AddBackgroundProcesses() { }
        public virtual void AddResourceManagers() { }
        public virtual IEnumerable<TimerHandler> GetBackgroundProcesses() {yield break;}

        /// <summary> As part of 'enter site', synchronise server and terminal.
        /// 
        /// Empty base implementation to allow process to have no synchronisation.
        /// </summary>
        public virtual void InitialiseSynchronisation() { }

        /// <summary> Allows derived app to initialise SynchronisationControl.
        /// 
        /// Empty base implementation to allow process to have no synchronisation.
        /// </summary>
        public virtual void InitialiseSynchronisationControl() {}

        public virtual void InitialiseMaintenanceTasks() { }
        public virtual void InitialiseApplicationReferenceData(bool applicationReferenceDataAvailable, bool referenceDataAvailable) { }
        public virtual void InitialiseStrategies(bool referenceDataAvailable) { }
        public virtual void ReloadStrategies(bool referenceDataAvailable) { }

        /// <summary>
        /// Anything additional which needs to be addred to the default contexts above
        /// </summary>
        public virtual void AdditionalContext() { }

        /// <summary>
        /// Entity caching to be loaded and derefence.
        /// </summary>
        public virtual void AddEntityCaches(EntityCacheManager cacheManager)
        {
        }

        /// <summary>
        /// Allows the application entry point control of the reference handlers, i.e. to control the order that the 
        /// controllers are applied to reference data.
        /// </summary>
        /// 
        /// <remarks>
        /// Note: All application plugins are guaranteed to have the reference data before any process is run, so no
        /// changes to controllers should be necessary after this.
        /// </remarks>
        public virtual void AddReferenceDataHandlers(ReferenceDataHandlerManager referenceDataHandlerManager)
        {
        }

        public virtual void ShowPhoneDialler(Form parent, bool emergencyButtonPressed)
        {
        }

        public virtual IEnumerable<string> GPSBlocks() {yield break;}

        /// <summary>
        /// Control the processing of strings which describe events.
        /// </summary>
        public virtual IFormatProvider GetEventFormatProvider()
        {
            return new CEApp.FormatProviders.EventFormatProvider();
        }


        public virtual LayoutBaseForm.SoftKey MainMenuSoftKey(EventHandler function)
        {
            return LayoutBaseForm.SoftKey.NullKey;
        }

        public virtual global::Evvinia.CEApp.Menu.MenuItemSelected MainMenuSoftKeyInfo()
        {
            return null;
        }

        public bool UniversalProcessRunning { get; set; }
        public virtual void StartUniversalProcess(EventArgs e){} 

        public bool UniversalScopeEnabled { get; set; }
        public virtual void StartScopeProcess(EventArgs e){}

        public Context UniversalScope { get; set; }

        public virtual void InitialiseUniversalScope()
        {
            UniversalScope = Context.Empty;
        }

        /// <summary>
        /// Start-up work flow controller.
        /// </summary>
        public virtual IWorkFlow StartupController()
        {
            return MenuController();
        }

        /// <summary>
        /// Returns the IEnumerable of event handlers that allow the default behaviour when a sync event is processed to be
        /// overridden. Whenever a sync event is handled, the event handlers here will be called passing the SynchronisationForm
        /// and the event that triggered the processing in the sequence in which they are returned here.
        /// 
        /// Defaults to no handers
        /// </summary>
        public virtual IEnumerable<EventHandlerDefinition<SynchronisationForm>> SyncFormEventHandlers
        {
            get { return Enumerable.Empty<EventHandlerDefinition<SynchronisationForm>>(); }
        }

        public virtual void OnFactoryReset()
        {
        }

        public virtual void OnOperatingSiteSelected()
        {
        }
    }
}
