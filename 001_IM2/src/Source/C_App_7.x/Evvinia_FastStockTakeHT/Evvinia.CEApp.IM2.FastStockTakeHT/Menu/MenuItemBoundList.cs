/*
 * Binding list of menu items. Update raises an ItemChanged notification for one index, so bound
 * views refresh that entry after it has been changed in place.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace Evvinia.CEApp.Menu
{
    public class MenuItemBoundList : BindingList<MenuItem>
    {
        public void Update(int index)
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }
    }
}
