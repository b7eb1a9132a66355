/*
 * Maps each key to one callback, and InvokeHandler runs the callback registered for the trigger
 * key and does nothing when none is registered.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evvinia
{
    public class EvviNiaKeyHandler : Dictionary<Keys, EvviNiaKeyEvent>
    {
        public void InvokeHandler(object sender, Keys trigger, KeyEventArgs ke)
        {
            EvviNiaKeyEvent handler;
            if (this.TryGetValue(trigger, out handler))
            {
                handler(sender, ke); 
            }
        }
    }
}
