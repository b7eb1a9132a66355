/*
 * Automatic-update menu entry that starts with an empty subtitle and queues a loader to fill it
 * in. On a UI-type thread, the loader checks for a software update and sets the subtitle to either
 * "No update scheduled" or the target version, then asks the menu to update.
 */
using Evvinia.CEApp.Menu;
using Evvinia.HHT;
using System;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    using Evvinia.Resources;
    using Evvinia;

    class AutomaticUpdateMenuItem : Menu.MenuItem
    {
        public AutomaticUpdateMenuItem()
        {
            base.Icon = MenuIcons.Upgrade;
            base.Title = Translator.TextWithDefault("Title", "Automatic Update");
            base.SubTitle = string.Empty;

            // The loader keeps this item and its translator, so it can write the subtitle later.
            ThreadQueue.Queue(new AutoUpdateSubTitleLoader(this, Translator));
        }
    }

    /// <summary>
    /// We need to check for updates ahead of time because the subtitle
    /// shows either no update scheduled or the version to update to.
    /// </summary>
    internal class AutoUpdateSubTitleLoader : IThreadItem
    {
        private readonly AutomaticUpdateMenuItem callingMenu;
        private readonly ITranslator menuTranslator;

        public AutoUpdateSubTitleLoader(AutomaticUpdateMenuItem menu, ITranslator trans)
        {
            this.callingMenu = menu;
            menuTranslator = trans;
        }

        #region IThreadItem Members

        public string Name { get { return "AutoUpdateSubTitleLoader"; } }
        /// <summary>
        /// Marks the work as a UI-thread item, so the subtitle and Update calls run where the item
        /// is drawn.
        /// </summary>
        public ThreadType ThreadType { get { return ThreadType.UI; } }

        public void Invoke()
        {
            // An empty or null result means no update is pending.
            string update = AppGlobals.CheckSoftwareUpdate(true);
            
            // Chooses the pattern branch: 0 picks the Z ("no update") text and 1 picks the S text,
            // with the version passed as {1}.
            int i = string.IsNullOrEmpty(update) ? 0 : 1;

            try
            {
                callingMenu.SubTitle = menuTranslator.TextWithDefault("UpgradeVersion", "|Z:No update scheduled|S:Update to version {1}", i, update);
                callingMenu.Update();
            }
            catch (ObjectDisposedException) { }
        }

        #endregion
    }
}
