/*
 * Adds an in-place sort to a binding list of phone numbers, using PhoneNumber's own comparison. It
 * then raises a Reset change so bound lists reload.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Evvinia.CEApp.Forms
{
    public class PhoneNumberBoundList : BindingList<PhoneNumber>
    {
        public void Sort()
        {
            var list = (List<PhoneNumber>)Items;
            list.Sort();
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
