/*
 * Holds a copy of a menu item's settings and turns the stored type names into running objects. The
 * MenuItem constructor copies the item's fields and records the item's runtime type name.
 * CreateProcess passes the ProcessController name to FactoryX to build the workflow, and hands
 * over Parameters only if the result implements IParameterisedProcess. CreateSentryProcess builds
 * the guarding sentry controller from the Sentry name in the same way. Both methods depend on the
 * names having been set, either by the MenuItem constructor or through the properties after the
 * empty constructor.
 */
using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.Resources;
using log4net;

namespace Evvinia.CEApp.Menu
{
    public class MenuItemSelected
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MenuItemSelected));


        public int NumberCue
        {
            get
            {
                return numberCue;
            }
            set
            {
                numberCue = value;
            }
        }

        public int MenuNumber
        {
            get
            {
                return menuNumber;
            }
            set
            {
                menuNumber = value;
            }
        }

        public ImageResourceCache Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
            }
        }

        public string MenuItemName
        {
            get
            {
                return menuItemName;
            }
            set
            {
                menuItemName = value;
            }
        }

        public string PasswordScheme
        {
            get
            {
                return passwordScheme;
            }
            set
            {
                passwordScheme = value;
            }
        }

        public string ProcessController
        {
            get
            {
                return processController;
            }
            set
            {
                processController = value;
            }
        }


        public Dictionary<string, string> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
        
        public string Sentry
        {
            get { return sentry; }
            set { sentry = value; }
        }

        public string SubMenu
        {
            get { return subMenu; }
            set { subMenu = value; }
        }

        public bool SubMenuDynamic
        {
            get { return subMenuDynamic; }
            set { subMenuDynamic = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string SubTitle
        {
            get { return subTitle; }
            set { subTitle = value; }
        }

        
        public MenuItemSelected()
        {

        }

        public MenuItemSelected(MenuItem menuItem)
        {
            // MenuItemName holds the menu item's runtime type name, not its display Title.
            MenuItemName = menuItem.GetType().Name;
            Title = menuItem.Title;
            SubTitle = menuItem.SubTitle;
            Icon = menuItem.Icon;
            Parameters = menuItem.Parameters;
            NumberCue = menuItem.NumberCue;
            MenuNumber = menuItem.MenuNumber;
            PasswordScheme = menuItem.PasswordScheme;
            ProcessController = menuItem.ProcessController;
            Sentry = menuItem.Sentry;
            SubMenu = menuItem.SubMenu;
            SubMenuDynamic = menuItem.SubMenuDynamic;
        }

        public IWorkFlow CreateProcess()
        {
            Log.InfoFormat("Starting process: " + processController);
            IWorkFlow process = FactoryX.Create<IWorkFlow>(processController);
            // A process that does not implement IParameterisedProcess receives no parameters. A
            // null Parameters value is passed on unchanged.
            if (process is IParameterisedProcess)
                (process as IParameterisedProcess).SetParameters(Parameters);
            return process;
        }

		/// <summary>
		/// Builds the sentry controller from the type name held in Sentry through FactoryX. Unlike
		/// CreateProcess, it logs nothing and passes no parameters.
		/// </summary>
		public ISentryProcessController CreateSentryProcess()
		{
			ISentryProcessController result = FactoryX.Create<ISentryProcessController>(Sentry);
			return result;
		}

        private int numberCue;

        private int menuNumber;

        private ImageResourceCache icon;

        private string menuItemName;

        private string passwordScheme;

        private string processController;

        /// <summary>
        /// Having no access modifier, this field is private like the others.
        /// </summary>
        Dictionary<string, string> parameters;

        private string sentry;

        private string subMenu;

        private bool subMenuDynamic;

        private string title;

        private string subTitle;        
    }
}
