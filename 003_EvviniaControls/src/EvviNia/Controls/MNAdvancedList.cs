/*
 * Extends the advanced list to remember which row was active before the current one and to raise
 * OnMNRowSelected after each row entry. A click records the active row just before the base click
 * handling; for the Up, Down and Enter keys, nextPrevious holds the row reached by the last entry
 * or key, so PreviousActiveRow stays one step behind.
 */
using System;
using System.Windows.Forms;

namespace Evvinia.Controls
{
    using Renvaren.Controls.AdvancedList;

    public class MNAdvancedList : AdvancedList
    {
        public delegate void MNRowSelected(object o, EventArgs e);

        public event MNRowSelected OnMNRowSelected;

        public int PreviousActiveRow { get; private set; }

        private int nextPrevious;

        protected override void OnClick(EventArgs e)
        {
            PreviousActiveRow = ActiveRowIndex;
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter)
            {
                PreviousActiveRow = nextPrevious;
                nextPrevious = ActiveRowIndex;
            }
            base.OnKeyUp(e);
        }

        protected override void OnRowEntered(RowEnteredEventArgs e)
        {
            base.OnRowEntered(e);
            nextPrevious = ActiveRowIndex;
            if (OnMNRowSelected != null)
            {
                OnMNRowSelected(this, new EventArgs());
            }
        }
    }
}
