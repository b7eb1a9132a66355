/*
 * Registers, by task type name, the predicate that runs each kind of task for a job controller.
 * Populate uses Dictionary.Add, so any name already in the dictionary throws ArgumentException,
 * and each name must be absent beforehand.
 */
using System;
using log4net;
using System.Collections.Generic;


using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Processes
{
    public class TaskProvider : ITaskProvider
    {
        #region ITask Members

        public void Populate(Dictionary<string, Predicate<JobProcessControllerBase>> executeTasks)
        {
          
            executeTasks.Add("ConfirmLocationTask", TaskSelected.ConfirmLocationTask);
            executeTasks.Add("ScanVehicleTask", TaskSelected.ScanVehicleTask);
            
            executeTasks.Add("JobStartTask", TaskSelected.JobStartTask);
            executeTasks.Add("SignatureCaptureTask", TaskSelected.SignatureCaptureTask);
            // Registered names need not match handler names; for example, STDItemDeliveryTaskA
            // runs TaskSelected.DeliveryTask.
            executeTasks.Add("STDItemDeliveryTaskA", TaskSelected.DeliveryTask);
            executeTasks.Add("STDItemCollectionTaskA", TaskSelected.CollectionTask);
            executeTasks.Add("STDPrintTask", TaskSelected.PrintTask);
            executeTasks.Add("QuestionnaireTask", TaskSelected.QuestionnaireTask);
            executeTasks.Add("LoadCheckTask", TaskSelected.LoadCheck);
            executeTasks.Add("UnloadTask", TaskSelected.Unload);
            executeTasks.Add("UnloadUndeliveredTask", TaskSelected.UnloadUndelivered);
            executeTasks.Add("UpdateStatusTask", TaskSelected.UpdateStatus);
            
            executeTasks.Add("MenuItemShortcutTask", TaskSelected.MenuItemShortcut);
        }

        #endregion
    }
}
