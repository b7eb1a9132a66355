#region Using directives


using BraneRio;

using Evvinia.CEApp;
using Evvinia.CEApp.Data;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Visuals;

using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.Processes.RunActivities;

#endregion Using directives
