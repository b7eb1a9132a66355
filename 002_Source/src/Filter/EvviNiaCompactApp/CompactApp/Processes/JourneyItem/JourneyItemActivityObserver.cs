#region Using directives


using BraneRio;

using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;

using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.Processes.RunActivities;

#endregion Using directives
