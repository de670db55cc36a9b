/*
 * Draws a pressure-reducing valve half-diamond: a triangle whose apex points right, filled with
 * InnerColor and outlined in black. OnResize rebuilds the control's Region to that triangle, so
 * the rest of the rectangle is neither painted nor clickable. OnPaint traces the same shape to
 * fill and outline it. Changing InnerColor to a different value only repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 减压阀
    /// </summary>
    public class Reducing : Control
    {
        private IContainer components = null;
        private Color _innerColor = SystemColors.ControlDark;
        public Reducing()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 管道内部颜色
        /// </summary>
        [Category("自定义属性"), Description("管道内部颜色"), DefaultValue(typeof(Color), "ControlDark")]
        public Color InnerColor
        {
            get
            {
                return _innerColor;
            }
            set
            {
                // An equal colour is ignored, so no repaint is queued.
                if (_innerColor != value)
                {
                    OnInnerColorChanged(value);
                }
            }
        }

        private void OnInnerColorChanged(Color value)
        {
            _innerColor = value;
            this.Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            //绘制减压阀半菱形
            try
            {
                int width = this.Width;
                int height = this.Height;

                GraphicsPath gp = new GraphicsPath();
                // The vertices are (0,0), (width, height/2) and (0, height). With integer
                // division, a 30×21 control gets its apex at (30,10).
                gp.AddLine(0, 0, width, height / 2);
                gp.AddLine(width, height / 2, 0, height);
                gp.AddLine(0, height, 0, 0);
                // Closed explicitly: Mono clips an open figure's region to nothing.
                gp.CloseFigure();
                // The old region is disposed only once the new one has been assigned.
                Region old = this.Region;
                this.Region = new Region(gp);
                old?.Dispose();
                gp.Dispose();
            }
            catch
            { }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                // Its own size: under Mono the paint clip of a shaped control is offset, so the
                // visible clip bounds come out empty.
                int width = this.Width;
                int height = this.Height;
                
                //绘制画笔
                Pen pen = new Pen(Color.Black, 1);
                SolidBrush sb = new SolidBrush(_innerColor);

                GraphicsPath gp = new GraphicsPath();
                // This is the same triangle as the region, but with the right and bottom edges
                // pulled in one pixel so the 1-pixel outline stays inside the clip. A 30×20
                // control traces (0,0), (29,10), (0,19).
                gp.AddLine(0, 0, width - 1, height / 2);
                gp.AddLine(width - 1, height / 2, 0, height - 1);
                gp.AddLine(0, height - 1, 0, 0);

                // The fill comes before the outline so the black edge sits on top of it.
                g.FillPath(sb, gp);
                g.DrawPath(pen, gp);
                pen.Dispose();
                sb.Dispose();
                gp.Dispose();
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
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
