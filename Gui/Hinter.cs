using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Bradanor.SA.Core;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Represents the hint control.
	/// </summary>
    public class Hinter : GradientPanel
    {
        #region variables

        private int m_nCollapsedHeight;

        private int m_nExpandedHeight;

        private bool m_bExpanded;

        private bool m_bAnimation;

        private int m_nActiveInterval;

        private System.Windows.Forms.Timer animationTimer;

        private System.Windows.Forms.Timer showCloseTimer;

        private bool m_bToExpand = false;

        private Color m_foreColor = Color.White;
        #endregion variables

		/// <summary>
		/// Initializes a new <see cref="Bradanor.SA.Gui.Hinter">Hinter</see> instance.
		/// </summary>
        public Hinter()
        {
			// The constructor records this instance as the global Hinter.Instance, so the most
			// recently constructed hinter is the one the static ActivateHint reaches.
			Hinter.Instance = this;

			base.ResizeRedraw = true;

            ExpandedHeight = 32;
            CollapsedHeight = 10;
            Expanded = true;
            Animation = false;
            m_nActiveInterval = 5000;

            SetStyle(
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer |
                ControlStyles.UserPaint, true);
            UpdateStyles();

            animationTimer = new System.Windows.Forms.Timer();
            animationTimer.Tick += new System.EventHandler(animationTimer_Tick);
            animationTimer.Interval = 10;

            showCloseTimer = new System.Windows.Forms.Timer();
            showCloseTimer.Tick += new System.EventHandler(showCloseTimer_Tick);
            showCloseTimer.Interval = 10;

        }

		/// <summary>
		/// Gets or sets the animation state (on/off) of the hinter control.
		/// </summary>
		/// <remarks>
		/// True means switched on and false switched off.
		/// </remarks>
        [DefaultValue(false)]
        public bool Animation
        {
            get
            {
                return m_bAnimation;
            }
            set
            {
                m_bAnimation = value;
            }
        }
		/// <summary>
		/// Overrides the ForeColor property.
		/// </summary>
		/// <remarks>
		/// The requested color is applied to the base, and a visible color is stored for the expand animation.
		/// </remarks>
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				if (base.ForeColor != value)
				{
					// The base colour takes the requested value; a visible colour is also held in
					// m_foreColor and shown again when the expand animation finishes.
					base.ForeColor = value;
					if (value != Color.Transparent)
						m_foreColor = value;
					OnStateChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the collapsed state of the hinter control.
		/// </summary>
        [DefaultValue(10)]
        public int CollapsedHeight
        {
            get
            {
                return m_nCollapsedHeight;
            }
            set
            {
				if (m_nCollapsedHeight != value)
				{
					m_nCollapsedHeight = value;
					OnStateChanged();
					Invalidate();
				}

            }
        }
		/// <summary>
		/// Gets or sets the height of the expanded state of the hinter control.
		/// </summary>
        [DefaultValue(32)]
        public int ExpandedHeight
        {
            get
            {
                return m_nExpandedHeight;
            }
            set
            {
				if (m_nExpandedHeight != value)
				{
					m_nExpandedHeight = value;
					OnStateChanged();
					Invalidate();
				}

            }
        }
		/// <summary>
		/// Gets or sets the expand state of the hinter control.
		/// </summary>
		/// <remarks>
		/// True if the control is expanded, false if collapsed.
		/// </remarks>
        [DefaultValue(true)]
        public bool Expanded
        {
            get
            {
                return m_bExpanded;
            }
            set
            {
                if (m_bExpanded != value)
                {
                    m_bExpanded = value;

                    if (Animation)
                        animationTimer.Start();
                    else
                        OnStateChanged();
                }

            }
        }

        /// <summary>
        /// Resizes the control according to its expansion state.
        /// </summary>
        protected void OnStateChanged()
        {
            // Only the height follows the state; the width is left as it is.
            if (Expanded)
            {
                Size = new System.Drawing.Size(Width, ExpandedHeight);
            }
            else
            {
                Size = new System.Drawing.Size(Width, CollapsedHeight);
            }

        }
		/// <summary>
		/// Overrides OnSizeChanged.
		/// </summary>
		/// <remarks>
		/// We need to invalidate and redraw all other controls in hinter location (e.g. WorkArea) when the control was resized.
		/// </remarks>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (!DesignMode)
            {
                if (WorkArea.Instance == null)
                {
                    // This samples the control one pixel below the bottom edge, so whatever the
                    // hinter uncovered when it shrank gets repainted.
                    Point pt = new Point(this.Left + (this.Width >> 1), this.Bottom + 1);
                    Control ctl = DrawHelper.ControlFromPoint(pt);
                    if (ctl != null)
                    {
                        if (ctl is WorkArea)
                        {
                            // Only a 12-pixel strip just below the hinter, in that control's
                            // client coordinates, is invalidated.
                            Rectangle r = ctl.RectangleToClient(
                                new Rectangle(Left, Bottom, Width, 12));

                            ctl.Invalidate(r);
                        }
                        else
                            ctl.Invalidate(true);
                    }

                }
                else
                {
                    Control ctl = null, ctlLast = null;
                    Point pt = new Point(Left, Bottom + 1);
                    // This walks every x across the hinter's width along the row below it. A
                    // control is invalidated when it differs from the previous one, so a control
                    // that shows up in two separate runs is invalidated twice.
                    for (int x = Left; x < Right; x++)
                    {
                        pt.X = x;
                        ctl = DrawHelper.ControlFromPoint(pt);
                        if (ctl != null && !ctl.Equals(ctlLast))
                        {
                            Rectangle r = ctl.RectangleToClient(
                                new Rectangle(Left, Bottom, Width, 12));
                            ctl.Invalidate(r, true);
                            ctlLast = ctl;
                        }
                    }

                }

            }


            base.OnSizeChanged(e);
        }

		/// <summary>
		/// The only one possible (global) hinter control instance.
		/// </summary>
        static public Hinter Instance = null;

		/// <summary>
		/// A common method for activation of a hint regardless of the current instance state.
		/// </summary>
		/// <param name="hint">A hint text.</param>
		/// <param name="interval">A collapse/expand interval in msec.</param>
		/// <param name="activeInterval">A hide interval in msec.</param>
		public static void ActivateHint(string hint, int interval, int activeInterval)
		{
			if (Instance != null)
				Instance.ShowHint(hint, interval, activeInterval);
		}
		/// <summary>
		/// The internal method for activating a hinter's state.
		/// </summary>
		/// <param name="hint">A hint text.</param>
		/// <param name="interval">A collapse/expand interval in msec.</param>
		/// <param name="activeInterval">A hide interval in msec.</param>
		/// <remarks>
		/// The current instance of the control is used.
		/// </remarks>
		public void ShowHint(string hint, int interval, int activeInterval)
		{
			// An empty hint leaves the caption and timers untouched.
			if (hint == String.Empty)
				return;

			Caption = hint;
			m_bToExpand = true;
			if (Expanded)
			{
				// When already expanded, the showCloseTimer is started with the display period.
				m_nActiveInterval = (activeInterval == 0) ? 4000 : activeInterval;
				this.showCloseTimer.Interval = m_nActiveInterval;
				this.showCloseTimer.Start();
			}
			else
			{
				if (showCloseTimer.Enabled)
					showCloseTimer.Stop();

				// An activeInterval of 0 means 4000 ms. The first tick then uses the
				// collapse/expand interval, which starts the expansion.
				m_nActiveInterval = (activeInterval == 0) ? 4000 : activeInterval;
				this.showCloseTimer.Interval = interval;
				this.showCloseTimer.Start();
			}
		}
		/// <summary>
		/// Deactivates the current instance of hinter control.
		/// </summary>
		/// <param name="interval">A hide interval in msec.</param>
		public void HideHint(int interval)
		{
			m_bToExpand = false;
			if (showCloseTimer.Enabled)
				showCloseTimer.Stop();

			this.showCloseTimer.Interval = interval;
			this.showCloseTimer.Start();
		}
		/// <summary>
		/// Defines a hider/shower control state by timer's timeout.
		/// </summary>
		/// <param name="sender">The timer.</param>
		/// <param name="e">Event arguments.</param>
        protected void showCloseTimer_Tick(object sender, EventArgs e)
        {
            // The phase is told only by the timer interval. A tick at m_nActiveInterval means the
            // display period is over, so interval and activeInterval must differ, or the expand
            // step would be taken as the end of display.
            if (this.showCloseTimer.Interval == m_nActiveInterval)
            {
                // An interval of 1 ms collapses the hint almost at once.
                HideHint(1);

                return ;
            }

			showCloseTimer.Stop();
            Expanded = m_bToExpand;
            if (m_bToExpand && !Animation)
            {
                this.showCloseTimer.Interval = m_nActiveInterval;
                this.showCloseTimer.Start();
            }
        }

		/// <summary>
		/// Defines an animation handling control state by timer's timeout.
		/// </summary>
		/// <param name="sender">The timer.</param>
		/// <param name="e">Event arguments.</param>
        protected void animationTimer_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Form form = FindForm();

            if (!Created || form == null)
            {
                animationTimer.Stop();

                return ;
            }

	        // While the form is minimized, the timer keeps ticking but the height stays frozen
	        // until the window is restored.
	        if (form.WindowState == FormWindowState.Minimized)
		        return ;
			// The height moves 5 px per 10 ms tick, so going from 10 to 32 takes five ticks.
			if (!Expanded && Height > CollapsedHeight)
                Height -= 5;
            else if (Expanded && Height < ExpandedHeight)
                Height += 5;
            else
            {
                base.ForeColor = Expanded ? this.m_foreColor : Color.Transparent;
                animationTimer.Stop();
                // After an animated expand that ShowHint asked for, the display period starts, and
                // when it ends the hint collapses again.
                if (m_bToExpand)
                {
                    this.showCloseTimer.Interval = m_nActiveInterval;
                    this.showCloseTimer.Start();
                }

                return ;
            }

       }

    }
}
