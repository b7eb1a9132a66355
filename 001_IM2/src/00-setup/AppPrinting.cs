using System.ComponentModel;
using static Evvinia.Controls.SelectionList;
using Evvinia.Controls;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.AdvancedComboBox;
using System.Windows.Forms;
using System.Drawing.Text;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Static option lists for printer setup, each a BindingList of Item that the static
    /// constructor fills once with a single entry of id 1: Bluetooth as the connection and one
    /// printer model as the type. The setters are private, but callers can still change what the
    /// lists contain.
    /// </summary>
    public static class AppPrinting
    {
        public static System.ComponentModel.BindingList<Item> Connections { get; private set; }
        public static System.ComponentModel.BindingList<Item> PrinterTypes { get; private set; }

        static AppPrinting()
        {

            BindingList<Item> bt = new BindingList<Item>();
            bt.Add(new Item(1, "Bluetooth", "Bluetooth"));
            Connections = bt;

            BindingList<Item> pt = new BindingList<Item>();
            pt.Add(new Item(1, "Zebra QLn220", "Zebra QLn220"));
            PrinterTypes = pt;
        }

    }
}
