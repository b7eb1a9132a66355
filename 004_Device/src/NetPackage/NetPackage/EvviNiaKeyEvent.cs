/*
 * Declares the callback signature that receives the sender and the key event arguments.
 */
using System.Windows.Forms;

namespace Evvinia
{
    public delegate void EvviNiaKeyEvent(object sender, KeyEventArgs ke);
}
