using System;
using System.Collections.Generic;
using System.Xml;

namespace Evvinia.CEApp.Menu
{
    public class XmlMenuLoader : IMenuLoader
    {
        #region IMenuLoader Members

        public void LoadMenuItems(XmlReader configSettings, MenuItemBoundList menuItems)
        {
            ///** Synchrounously fill the Menu items, and create a dictionary of the submenus **/
            var submenus = new Dictionary<string, int>();

            var subtreeReader = configSettings.ReadSubtree();

            while (subtreeReader.Read())
            {
                XmlNodeType nType = subtreeReader.NodeType;
                if (nType == XmlNodeType.Element && subtreeReader.Name == "MenuItem")
                {
                    MenuItem mItem = LoadOneMenuItem(subtreeReader);

                    menuItems.Add(mItem);

                    if (!string.IsNullOrEmpty(mItem.SubMenu))
                    {
                        submenus.Add(mItem.SubMenu, menuItems.IndexOf(mItem));
                    }
                }
            }

            /** read forwards until the end of the document while a submenu with an associated loader still exist **/
            while (configSettings.Read() && submenus.Count > 0)
            {
                if (configSettings.NodeType == XmlNodeType.Element && configSettings.Name == "Menu" &&
                    submenus.ContainsKey(configSettings["Name"]))
                {
                    // if we have a loader, the menu is dynamic
                    if (!string.IsNullOrEmpty(configSettings["Loader"]))
                    {
                        // the menu to be filled has to be the coming menu in the submenus
                        // otherwise positional error has occured
                        if (menuItems[submenus[configSettings["Name"]]].SubMenu != configSettings["Name"])
                        {
                            throw new Exception("The subMenus check is not in the correct sequence");
                        }

                        menuItems[submenus[configSettings["Name"]]].SubMenuDynamic = true;
                    }

                    submenus.Remove(configSettings["Name"]);
                }
            }

        }

        public MenuItem LoadOneMenuItem(XmlReader reader)
        {
            string type = reader["Name"];
            MenuItem mItem = FactoryX.Create<MenuItem>(type);

            #region Read Generic Attributes
            mItem.SubMenu = reader["SubMenu"];
            mItem.PasswordScheme = reader["PasswordScheme"] ?? "None";
            mItem.ProcessController = reader["Process"];
            mItem.Sentry = reader["Sentry"];
            #endregion

            var configuringMenuItem = mItem as IMenuConfigReader;

            if (configuringMenuItem != null)
            {
                configuringMenuItem.ReadConfig(reader);
            }

            return mItem;
        }

        #endregion
    }
}
