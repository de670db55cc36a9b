/*
 * Shows a round pump symbol whose background image switches between two resource images as Status
 * changes. Setting Status to a new value swaps the image and repaints, while setting the same
 * value does nothing. A resize makes the control square by setting its height to its width, then
 * clips the control to the inscribed ellipse. Painting adds a black outline and optional centred
 * Text over the zoomed image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CybeRix.Controls.Properties;

namespace CybeRix.Controls
{
    /// <summary>
    /// 水泵
    /// </summary>
    public class Pump: Control
    {
        private bool _status = false;
        private IContainer components = null;
        /// <summary>
        /// The two state images are owned by this control, and Dispose releases both when disposing
        /// is true.
        /// </summary>
        private Image State0 = Resources.Pump_0;
        private Image State1 = Resources.Pump_1;
        public Pump()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.BackgroundImage = State0;
        }

        /// <summary>
        /// 泵开关状态
        /// </summary>
        [Category("自定义属性"), Description("泵开关状态"), DefaultValue(false)]
        public bool Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status != value)
                {
                    OnStatusChanged(value);
                }
            }
        }

        private void OnStatusChanged(bool value)
        {
            _status = value;
            if (_status)
            {
                BackgroundImage = State1;
            }
            else
            {
                BackgroundImage = State0;
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            //宽高比1：1
            if (Size.Height != Size.Width)
                Size = new Size(this.Size.Width, this.Size.Width);
            // Clipping to an ellipse hides the corners, so painting and clicks reach only the
            // circle. For a 50×50 control the region is the circle inscribed in the square from
            // 0,0 to 50,50.
            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(0, 0, this.Width, this.Height);
            // The replaced region is disposed only after the new one is in place.
            Region old = this.Region;
            this.Region = new Region(gp);
            old?.Dispose();
            gp.Dispose();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                Pen pen = new Pen(Color.Black, 1);
                // The ellipse is inset by one pixel so the 1-pixel outline falls inside the
                // elliptic clip region instead of being cut at its edge.
                g.DrawEllipse(pen, 1, 1, Width - 2, Height - 2);
                if (!String.IsNullOrEmpty(Text))
                {
                    SizeF size = g.MeasureString(Text, Font);
                    Brush brush = new SolidBrush(ForeColor);
                    // Subtracting 7/16 of the text size rather than half puts the text slightly
                    // right of and below true centre. On a 64×64 control with text measuring
                    // 32×16, the text starts at x 32−14=18 and y 32−7=25.
                    g.DrawString(Text, Font, brush, Width/2 - size.Width*7/16, Height/2 - size.Height*7/16);
                    brush.Dispose();
                }
                pen.Dispose();
            }
            catch
            { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                State0.Dispose();
                State1.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
