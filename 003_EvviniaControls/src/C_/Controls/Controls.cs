using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Controls.AdvancedList;
using Evvinia.Controls;
using Evvinia.ControlInterfaces;
using System.ComponentModel;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    public class BreadcrumbControl : DoubleBufferedUserControl
    {
        
        /// <summary>
        /// Triggered when a particullar trail has been clicked on
        /// </summary>
        public event EventHandler<TrailClickEventArgs> TrailClicked;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constants used in drawing
        /// </summary>
        private const float OvershootX = 5.0f;
        private const float DefaultScrollSpeedLimit = 10.0f;
        private const int DefaultTextY = 5;
        private const int DefaultSelectedTextY = 0;
        private const int DefaultTextPadding = 1;

        #region Properties

        int textY;

        /// <summary>
        /// The Y position of the breadcrumb text
        /// </summary>
        public int TextY
        {
            get { return textY;}
            set { textY = value;}
        }

        
        int selectedTextY;

        /// <summary>
        /// The Y position of the selected trail
        /// </summary>
        public int SelectedTextY
        {
            get{return selectedTextY;}
            set{selectedTextY = value;}
        }

        
        int textPadding;

        /// <summary>
        /// The padding of the trail text
        /// </summary>
        public int TextPadding
        {
            get{return textPadding;}
            set{textPadding = value;}
        }

        
        /// <summary>
        /// A flag whether to allow the mouse to scroll the breadcrumb control
        /// </summary>
        bool allowMouseScrolling;

        public bool AllowMouseScrolling
        {
            get
            {
                return allowMouseScrolling;
            }
            set
            {
                allowMouseScrolling = value;
            }
        }

        float scrollSpeedLimit;

        /// <summary>
        /// The scroll speed limit when auto scrolling
        /// </summary>
        public float ScrollSpeedLimit
        {
            get
            {
                return scrollSpeedLimit;
            }

            set
            {
                scrollSpeedLimit = value;
            }
        }


        /// <summary>
        /// The foreground colour of the selected trail
        /// </summary>
        Color selectedForeColourColor;

        public Color SelectedForeColour
        {
            get
            {
                return selectedForeColourColor;
            }

            set
            {
                selectedForeColourColor = value;
            }
        }

        /// <summary>
        /// The background color of the selected trail
        /// </summary>
        Color selectedBackColourColor;

        public Color SelectedBackColour
        {
            get
            {
                return selectedBackColourColor;
            }

            set
            {
                selectedBackColourColor = value;
            }
        }

        /// <summary>
        /// The link color of the breadcrumbs for non selected trails
        /// </summary>
        Color linkColour;

        public Color LinkColor
        {
            get
            {
                return linkColour;
            }

            set
            {
                linkColour = value;
            }
        }

        

        
        /// <summary>
        /// Allows you to turn off highlights for completely static breadcrumbs
        /// </summary>
        bool enableHighlight;

        public bool EnableHighlight
        {
            get
            {
                return enableHighlight;
            }

            set
            {
                enableHighlight = value;
            }
        }   

        /// <summary>
        /// The number of trails
        /// </summary>
        public int TrailCount
        {
            get { return Trails.Count; }
        }
        
        #endregion

        #region Variables

        /// <summary>
        /// List of trails
        /// </summary>
        List<ITrail> trails;

        /// <summary>
        /// The widths of all the different trails
        /// </summary>
        List<SizeF> xPos;
        float xPosTotalWidth;

        float previousDrawnStartPosition;

        /// <summary>
        /// THe state of the mouse
        /// </summary>
        bool mouseIsDown;

        /// <summary>
        /// The currently selected trail
        /// </summary>
        int selectedIndex;

        #endregion

        #region Internal Properties

        /// <summary>
        /// Internal getter/setter for the Trails list
        /// </summary>
        private List<ITrail> Trails
        {
            get { return trails; }
            set { trails = value; }
        }

        private List<SizeF> XPos
        {
            get { return xPos; }
            set { xPos = value; }
        }

        private float XPosTotalWidth
        {
            get { return xPosTotalWidth; }
            set { xPosTotalWidth = value; }
        }

        private float PreviousDrawnStartPosition
        {
            get
            {
                return previousDrawnStartPosition;
            }

            set
            {
                previousDrawnStartPosition = value;
            }
        }

        private bool MouseIsDown
        {
            get { return mouseIsDown; }
            set { mouseIsDown = value; }
        }

        private int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BreadcrumbControl()
        {
            InitializeComponent();

            TextY = DefaultTextY;
            SelectedTextY = DefaultSelectedTextY;
            TextPadding = DefaultTextPadding;


            Trails = new List<ITrail>();
            XPos = new List<SizeF>();
            XPosTotalWidth = -1;

            AllowMouseScrolling = true;
            ScrollSpeedLimit = DefaultScrollSpeedLimit;
            SelectedIndex = -1;
            PreviousDrawnStartPosition = float.NaN;

            EnableHighlight = true;

            LinkColor = Color.Navy;
            SelectedForeColour = Color.White;
            SelectedBackColour = Color.Red;
            this.BackColor = Color.White;
        }

        public void StaticUserMode(bool enableHighlight)
        {
            TextY = 0;
            SelectedTextY = 0;
            this.EnableHighlight = enableHighlight;
        }

        /// <summary>
        /// Adds a new trail to the trail list
        /// </summary>
        /// <param name="trail">The trail to add</param>
        public void Add(ITrail trail)
        {
            Trails.Add(trail);
        }

        /// <summary>
        /// Inserts a trail at a particular position in the list
        /// </summary>
        /// <param name="trail">The trail to insert</param>
        /// <param name="index">The index of the trail to insert</param>
        public void Insert(ITrail trail, int index)
        {
            Trails.Insert(index, trail);
        }

        /// <summary>
        /// Removes a trail from the list
        /// </summary>
        /// <param name="index">The index of the trail to remove</param>
        public void Remove(int index)
        {
            Trails.RemoveAt(index);
        }

        /// <summary>
        /// Helper function for adding trails quickly
        /// </summary>
        /// <param name="trail"></param>
        /// <returns></returns>
        public BreadcrumbControl Add(string trail)
        {
            Add(new SimpleTrail(trail));
            return this;
        }

        /// <summary>
        /// Destroys the trail list
        /// </summary>
        public void Clear()
        {
            this.Trails.Clear();
            this.XPos.Clear();

            this.Invalidate();
        }

        public void TrySelectTrail(int x)
        {
            int index;
            FindTrailAtPosition(x, out index);
            if (index >= 0)
            {
                SelectTrail(index);
            }
        }

        /// <summary>
        /// OnPaint override for the breadcrumb control
        /// </summary>
        /// <param name="e">The Event arguments</param>
        protected override void DoPaint(PaintEventArgs e)
        {
            using (SolidBrush backgroundBrush = new SolidBrush(this.BackColor))
            {
                // Fill in the background
                e.Graphics.FillRectangle(backgroundBrush, 0, 0, this.Width, this.Height);

                // Proceed only if there are trails to draw e.t.c.
                if (Trails.Count > 0)
                {
                    // Over here we need to calculate the width of all the trails and
                    // store the results in a list. This is to allow for centering of the
                    // current trail
                    XPos.Clear();
                    XPosTotalWidth = 0;

                    int textY = Evvinia.Utils.Scale.Height(TextY);
                    float selectedTextY = Evvinia.Utils.Scale.HeightF(SelectedTextY);

                    int scaledPadding = Evvinia.Utils.Scale.Width(TextPadding);
                    
                    foreach (ITrail curTrail in Trails)
                    {
                        SizeF curPos = e.Graphics.MeasureString(curTrail.Display, this.Font);
                        XPos.Add(curPos);

                        XPosTotalWidth += curPos.Width;
                    }

                    using (SolidBrush foreBrush = new SolidBrush(Enabled ? this.ForeColor : SystemColors.GrayText))
                    {
                        using (SolidBrush linkBrush = new SolidBrush(LinkColor))
                        {
                            using (SolidBrush selectedForeBrush = new SolidBrush(SelectedForeColour))
                            {
                                using (SolidBrush selectedBackBrush = new SolidBrush(SelectedBackColour))
                                {
                                    // Draw backing paint
                                    float trailDrawPositionX = FindStartDrawOffsetX(true);

                                    PreviousDrawnStartPosition = trailDrawPositionX;

                                    // draw items on top
                                    for (int i = 0; i < Trails.Count; i++)
                                    {
                                        SolidBrush curForeBrush = ((i == SelectedIndex && EnableHighlight) ? selectedForeBrush : foreBrush);
                                        SolidBrush curBackBrush = ((i == SelectedIndex && EnableHighlight) ? selectedBackBrush : null);

                                        float curTextY = (i == SelectedIndex && Trails.Count > 1 ? selectedTextY : textY);

                                        if (i > 0)
                                        {
                                            Point[] arrow = new Point[] { 
                                            new Point((int)trailDrawPositionX + Evvinia.Utils.Scale.Width(3), Evvinia.Utils.Scale.Height(3) + textY + scaledPadding),
                                            new Point((int)trailDrawPositionX + Evvinia.Utils.Scale.Width(3), Evvinia.Utils.Scale.Height(12) + textY + scaledPadding), 
                                            new Point((int)trailDrawPositionX + Evvinia.Utils.Scale.Width(8), Evvinia.Utils.Scale.Height(8) + textY + scaledPadding/2) };
                                            e.Graphics.FillPolygon(linkBrush, arrow);

                                            trailDrawPositionX += Evvinia.Utils.Scale.Height(11);
                                        }

                                        if (curBackBrush != null)
                                        {
                                            e.Graphics.FillRectangle(curBackBrush, new Rectangle((int)trailDrawPositionX - scaledPadding, (int)curTextY, (int)(XPos[i].Width + scaledPadding * 2), (int)(XPos[i].Height + scaledPadding * 2)));
                                        }

                                        e.Graphics.DrawString(Trails[i].Display, this.Font, curForeBrush, trailDrawPositionX, curTextY + scaledPadding);
                                        
                                        trailDrawPositionX += XPos[i].Width;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        private ITrail FindTrailAtPosition(int x, out int index)
        {
            float startX = FindStartDrawOffsetX(true);
            float posX = 0;
            for (int i = 0; i < XPos.Count && i < Trails.Count; i++)
            {
                posX += XPos[i].Width + Evvinia.Utils.Scale.Width(11);

                if (posX + startX >= 0)
                {
            
                    if (x <= (posX + startX))
                    {
                        index = i;
                        try
                        {
                            return Trails[i];
                        }
                        catch (ArgumentOutOfRangeException ex)
                        {
                            throw new Exception(string.Format("Error setting trail to {0} of {1}", index, Trails.Count), ex);
                        }
                    }
                }
            }
            index = -1;
            return null;
        }

        /// <summary>
        /// Calculates where to start when looking at the start/end points of the strings, taking into account the current selectedindex
        /// </summary>
        /// <returns></returns>
        private float FindStartDrawOffsetX(bool smoothing)
        {
            // Calculate your total width of the trail information, including the actual offsetted front of the
            // arrow type thing.
            float totalWidth = XPosTotalWidth + Evvinia.Utils.Scale.Height(11) * (Trails.Count - 1);
            float startX = 3;

            // Only if the total width is greater than the width of the breadcrumb
            // does the start position need to be worked out.
            if (totalWidth > this.Size.Width)
            {
                float posX = 0; // need it for the foor loop.
                int count = XPos.Count;

                if (SelectedIndex > -1 && SelectedIndex < count - 1)
                {
                    if (SelectedIndex == 0)
                    {
                        startX = 3;
                    }
                    else
                    {
                        for (int i = 0; i <= SelectedIndex; i++)
                        {
                            posX += XPos[i].Width + Evvinia.Utils.Scale.Width(11);

                            if (i == SelectedIndex)
                            {
                                float startPos = (0 - posX);
                                startPos += XPos[i].Width; //  we actually want the posX from the end of the item
                                startPos += (Evvinia.Utils.Scale.Width(11) * (count - i));

                                startPos += OvershootX;

                                startX = startPos;
                            }
                        }
                    }
                }
                else
                {
                    // We want to push in the right part of the control so it's therein
                    startX = base.Size.Width - totalWidth;

                    // disable smooting for this
                    smoothing = false;
                }
            }

            if (smoothing)
            {
                startX = ApplySmoothingToScroll(startX);
            }

            startX = System.Math.Max(startX, base.Size.Width - totalWidth);
            startX = System.Math.Min(startX, 3);
            
            return startX;
        }

        private float ApplySmoothingToScroll(float pos)
        {
            if (PreviousDrawnStartPosition != float.NaN)
            {
                bool isLess = pos < PreviousDrawnStartPosition;

                float difference = (isLess ? (PreviousDrawnStartPosition - pos) : (pos - PreviousDrawnStartPosition));
                float allowedSpeed = Evvinia.Utils.Scale.WidthF(ScrollSpeedLimit);
                if (difference > allowedSpeed)
                {
                    if (isLess)
                    {
                        pos = PreviousDrawnStartPosition - allowedSpeed;
                    }
                    else
                    {
                        pos = PreviousDrawnStartPosition + allowedSpeed;
                    }
                }
            }

            return pos;
        }

        /// <summary>
        /// Sets the currently selected trail to a particular item
        /// </summary>
        /// <param name="selectedIndex">The trail to select</param>
        private void SelectTrail(int selectedIndex)
        {
            SelectedIndex = selectedIndex;
            this.Invalidate();
        }

        /// <summary>
        /// Event responder for when the mouse is released from the breadcrumb control
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The event args</param>
        private void BreadcrumbControl_MouseUp(object sender, MouseEventArgs e)
        {
            MouseIsDown = false;

            if (Enabled)
            {
                int index = SelectedIndex;

                // If a trail is selected
                if (index > -1)
                {
                    ITrail curTrail = Trails[index];

                    EventHandler<TrailClickEventArgs> curTrailClicked = TrailClicked;

                    SelectTrail(-1);

                    // Only trigger if there is somewhere to go to.
                    if (curTrailClicked != null)
                    {
                        curTrailClicked(sender, new TrailClickEventArgs(curTrail, index));
                    }
                }
            }
        }

        /// <summary>
        /// Event responder when mouse is pressed down on the breadcrumb control
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The mouse event args</param>
        private void BreadcrumbControl_MouseDown(object sender, MouseEventArgs e)
        {
            MouseIsDown = true;

            // Select trail if control is enabled.
            if (Enabled)
            {
                TrySelectTrail(e.X);
            }
        }

        /// <summary>
        /// Event responder when the mouse is moved over the breadcrumb control
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The event args</param>
        private void BreadcrumbControl_MouseMove(object sender, MouseEventArgs e)
        {
            // If the control is enabled and allows the user to scroll the
            // control then try and look for the trail the user is selecting
            if (Enabled && MouseIsDown && AllowMouseScrolling)
            {
                TrySelectTrail(e.X);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows designer part
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BreadcrumbControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "BreadcrumbControl";
            this.Size = new System.Drawing.Size(230, 20);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BreadcrumbControl_MouseUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BreadcrumbControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BreadcrumbControl_MouseMove);
            this.ResumeLayout(false);
        }

        #region Nested Type: TrailClickArgs

        /// <summary>
        /// Trail Click Event Args; All the information you need about a trail that's been clicked
        /// </summary>
        public class TrailClickEventArgs : EventArgs
        {
            int index;
            public int Index
            {
                get { return index; }
                private set { index = value; }
            }

            ITrail trail;
            public ITrail Trail
            {
                get { return trail; }
                private set { trail = value; }
            }

            public TrailClickEventArgs(ITrail trail, int index)
            {
                Trail = trail;
                Index = index;
            }
        }

        #endregion

        #region Nested Type: TrailClick

        /// <summary>
        /// The logic for clicking a trail
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The event args for this click</param>
        public delegate void TrailClick(object sender, TrailClickEventArgs e);

        #endregion
    }
}
