namespace Evvinia.CEApp.Menu
{
    using System.Collections.Generic;

    using Evvinia.Resources;

    public class MenuItem
    {
        public delegate void ItemChangedDelegate(int menuNumber);

        private ItemChangedDelegate theDelegate;
        private ITranslator translator;

        /// <summary>
        /// The name of this MenuItem
        /// </summary>
        public string Name { get { return GetType().Name; } }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        /// <summary>
        /// The <see cref="ImageResourceCache"/> to use as the icon.
        /// </summary>
        public ImageResourceCache Icon { get; set; }

        public int Padlock { get { return PasswordScheme == "None" ? -1 : 0; } }

        public int MenuNumber { get; set; }

        public int NumberCue { get; set; }

        public event ItemChangedDelegate Changed
        {
            add { theDelegate += value; }
            remove { theDelegate -= value; }
        }

        public virtual void Activate()
        {  
        }

        public virtual void DeActivate()
        { 
        }

        public virtual void Refresh()
        { 
        }

        private void OnChanged()
        {
            if (theDelegate != null)
            {
                theDelegate(MenuNumber);
            }
        }

        public void Update()
        {
            OnChanged();
        }

        /// <summary>
        /// Password scheme.
        /// </summary>
        public string PasswordScheme { get; set; }

        /// <summary>
        /// The process id to start when this item is selected
        /// </summary>
        public string ProcessController { get; set; }

        /// <summary>
        /// Extra parameters to be passed to the process being run.
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// The Sentry settings of this menu item.
        /// </summary>
        public string Sentry { get; set; }

        /// <summary>
        /// The submenu that will become the active menu when this Menu Item is selected
        /// </summary>
        public string SubMenu { get; set; }

        /// <summary>
        /// If true, should read the contents of a menu file to determine what this menu
        /// has as it's subitems
        /// </summary>
        public bool SubMenuDynamic { get; set; }



        protected ITranslator Translator
        {
            get
            {
                if (translator == null)
                    translator = TranslatorFactory.ForName(Name);

                return translator;
            }
        }
    }
}
