/*
 * Works out whether a "set status for all items" menu entry is offered for a task, which status it
 * applies, how many items it needs and what its caption is. Each setting is taken from the task
 * itself when it is set there, and otherwise from its task type.
 */
using System;
using System.Linq;
using log4net;
using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class SetStatusForAllItemsOptions
    {
        public Code StatusCode;
        public bool MenuItemVisible;
        public int MinimumItemsRequired;
        public string MenuItemText;

        private static readonly ILog Log = LogManager.GetLogger(typeof(SetStatusForAllItemsOptions));

        public SetStatusForAllItemsOptions(string taskClassName, MTaskData taskData)
        {
            STaskType taskTypeData = taskData.TaskTypeEntity;
            // For example, a task value of "" and a task type value of "X" gives "X". If both are
            // empty, the result is null and the menu stays hidden.
            string statusCode = PreferredOption(taskData.SetStatusAllStatusCode, taskTypeData.SetStatusAllStatusCode);

            if (!string.IsNullOrEmpty(statusCode))
            {
                StatusCode = CodesLoader.Code(statusCode, ApplicableFunctions.ItemStatus);
                if (StatusCode == null)
                {
                    Log.ErrorFormat("Specified item status code '{0}' not found", statusCode);
                }

                string minimumItemsRequired = PreferredOption(taskData.SetStatusAllMinimumItemsRequired,
                                                              taskTypeData.SetStatusAllMinimumItemsRequired);

                // -1 marks an unparseable value. It is left in place when the parse fails, which
                // keeps MenuItemVisible false below.
                MinimumItemsRequired = -1;
                if (!string.IsNullOrEmpty(minimumItemsRequired))
                {
                    try
                    {
                        MinimumItemsRequired = int.Parse(minimumItemsRequired);
                    } 
                    catch (FormatException)
                    {
                        Log.ErrorFormat("Specified SetStatusAllMinimumItemsRequired '{0}' cannot be converted to an int",
                                        minimumItemsRequired);
                    }
                }
                else
                {
                    // No configured minimum means no minimum at all.
                    MinimumItemsRequired = 0;
                }

                var translator = TranslatorFactory.ForName("ItemHandling");
                // The caption is looked up under the task type first, then under the task class
                // name, and finally falls back to the key text itself.
                MenuItemText = translator.TextWithParent(taskData.TaskType, "menuSetStatusAll");
                if (MenuItemText == "")
                {
                    MenuItemText = translator.TextWithParent(taskClassName, "menuSetStatusAll");
                    if (MenuItemText == "")
                    {
                        MenuItemText = "menuSetStatusAll";
                    }
                }

                // Shown only when the status code resolved and the minimum is a non-negative
                // number.
                MenuItemVisible = StatusCode != null && MinimumItemsRequired >= 0;
            }
            else
            {
                MenuItemVisible = false;
                StatusCode = null;
                MinimumItemsRequired = 0;
                MenuItemText = null;
            }
        }

        /// <summary>
        /// Produces options with the menu hidden and no status code or caption.
        /// </summary>
        public SetStatusForAllItemsOptions() 
        {
            StatusCode = null;
            MenuItemVisible = false;
            MinimumItemsRequired = 0;
            MenuItemText = null;
        }

        private string PreferredOption(params string[] options)
        {
            return options.FirstOrDefault(o => !string.IsNullOrEmpty(o));
        }
    }
}
