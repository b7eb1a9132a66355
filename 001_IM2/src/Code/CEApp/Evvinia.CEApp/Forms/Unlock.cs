/*
 * Draws the lock screen's slide bar and turns drags of its knob into events. A press on the knob
 * starts a drag, and each move keeps the knob under the pointer inside the bar. On release the
 * knob goes home, and where it was let go decides whether an unlock or a power-down event is
 * raised. ChangeState sets the home position and the text layout: the left end while Locked, the
 * centre while PoweredDown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evvinia.CEApp.Forms.ScreenLock
{
    /// <summary>
    /// Transitions the lock screen starts by itself (its result index).
    /// </summary>
    public enum ScreenLockInitiatedTransitions
    {
        /// <summary>
        /// Shares the reboot result's value, 2.
        /// </summary>
        Restart = (int)MenuScreens.ScreenLock.ScreenLockResults.ScreenLockReboot
    }

    /// <summary>
    /// The slide bar of the lock screen: sliding the knob to the right end unlocks (or asks for the password when
    /// PasswordProtected); when power down is offered, sliding it to the left end powers down.
    /// </summary>
    public class Unlock : Control
    {
        public enum ControlState
        {
            Locked,
            PoweredDown
        }

        private ControlState state = ControlState.Locked;
        private bool dragging;
        /// <summary>
        /// The press point minus the knob's left edge, so the knob keeps its grip while it is
        /// dragged.
        /// </summary>
        private int dragOffset;
        private int knobLeft = -1;

        /// <summary>
        /// False while the bar must not react (during power down).
        /// </summary>
        public bool enableSlider = true;

        public event EventHandler PasswordEntryShown;
        public event EventHandler Unlocked;
        public event EventHandler PowerDown;

        public bool PasswordProtected { get; set; }

        private string unlockText = string.Empty;
        public string UnlockText
        {
            get { return unlockText; }
            set { unlockText = value ?? string.Empty; Invalidate(); }
        }

        private string powerOffText = string.Empty;
        public string PowerOffText
        {
            get { return powerOffText; }
            set { powerOffText = value ?? string.Empty; Invalidate(); }
        }

        public void ChangeState(ControlState newState)
        {
            state = newState;
            knobLeft = HomeLeft;
            Invalidate();
        }

        private int KnobWidth
        {
            // A quarter of the width, capped at twice the height and never below 1. Example: a bar
            // 240 wide and 40 high gives a knob of 60, a PoweredDown home of (240 - 60) / 2 = 90
            // and a RightEnd of 180.
            get { return Math.Max(1, Math.Min(Width / 4, Height * 2)); }
        }

        private int HomeLeft
        {
            get { return state == ControlState.PoweredDown ? (Width - KnobWidth) / 2 : 0; }
        }

        private int RightEnd
        {
            get { return Width - KnobWidth; }
        }

        private Rectangle KnobBounds
        {
            get
            {
                if (knobLeft < 0)
                    knobLeft = HomeLeft;
                return new Rectangle(knobLeft, 0, KnobWidth, Height);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The home position and the knob size both depend on the size, so the knob goes home
            // after every resize.
            knobLeft = HomeLeft;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // enableSlider is checked only here, so clearing it does not end a drag that is
            // already under way.
            if (enableSlider && KnobBounds.Contains(e.X, e.Y))
            {
                dragging = true;
                dragOffset = e.X - knobLeft;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                // Example: a press at x = 100 on a knob at 90 gives an offset of 10, and moving to
                // 150 puts the knob at 140, clamped to 0..RightEnd.
                knobLeft = Math.Max(0, Math.Min(RightEnd, e.X - dragOffset));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging)
                return;
            dragging = false;
            bool atRight = knobLeft >= RightEnd;
            bool atLeft = knobLeft <= 0;
            knobLeft = HomeLeft;
            Invalidate();

            // Only the left end powers down, and only while PoweredDown: while Locked the knob
            // rests at 0, so a mere tap would otherwise count.
            if (atRight)
                OnUnlock();
            else if (atLeft && state == ControlState.PoweredDown && PowerDown != null)
                PowerDown(this, EventArgs.Empty);
        }

        private void OnUnlock()
        {
            // With a password only PasswordEntryShown is raised; an event with no handler is
            // skipped.
            if (PasswordProtected)
            {
                if (PasswordEntryShown != null)
                    PasswordEntryShown(this, EventArgs.Empty);
            }
            else if (Unlocked != null)
            {
                Unlocked(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (var back = new SolidBrush(BackColor))
                g.FillRectangle(back, ClientRectangle);

            var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using (var text = new SolidBrush(ForeColor))
            {
                // The power-off text sits on the left half and the unlock text on the right,
                // matching the two drag directions.
                if (state == ControlState.PoweredDown)
                {
                    int half = Width / 2;
                    g.DrawString(powerOffText, Font, text, new RectangleF(0, 0, half, Height), format);
                    g.DrawString(unlockText, Font, text, new RectangleF(half, 0, Width - half, Height), format);
                }
                else
                {
                    g.DrawString(unlockText, Font, text, new RectangleF(KnobWidth, 0, Width - KnobWidth, Height), format);
                }
            }

            using (var knob = new SolidBrush(ForeColor))
                g.FillRectangle(knob, KnobBounds);
        }
    }
}
