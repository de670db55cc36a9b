/*
 * Proportional ball valve: on top of SwitchB's body and ball it draws a triangular frame, a
 * half-disc actuator that rises when Checked, and a small circle labelled PI in the top-right
 * corner. The ball is drawn again after the frame and actuator so it covers their lower ends. All
 * shapes scale with the rotated frame size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 比例球阀
    /// </summary>
    public class SwitchBP : SwitchB
    {
        private IContainer components = null;

        public SwitchBP()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                //绘制画笔
                Pen pen = new Pen(Color.Black, 1);

                SolidBrush sb2 = new SolidBrush(Color.White);
                SolidBrush sb = new SolidBrush(GetColor());

                int _width = RotatedSize.Width;
                int _height = RotatedSize.Height;
                int _height2 = _height / 4;
                
                // The triangle runs from the top centre (width/2, height/8) to near the right edge
                // at the same height, then down to the ball centre (width/2, height*3/4).
                Point[] teeth = new Point[]{
                    new Point(_width / 2, _height / 8),
                    new Point(_width - _height / 8, _height / 8),
                    new Point(_width / 2, _height*3/4)};
                
                g.DrawPolygon(pen, teeth);

                int _heightOff = 0;
                // Checked lifts the half-disc by a tenth of the frame height. For an 80×40 frame
                // its flat base moves from y=20 to y=16.
                if (this.Checked == true)
                    _heightOff = _height / 10;

                //开关过关的位置（弧线）
                GraphicsPath path = new GraphicsPath();
                // This is the top half of a circle of radius height/4 centred on the base line.
                // The closing line turns it into a fillable half-disc whose white fill hides the
                // triangle's vertical edge behind it.
                path.AddArc(_width / 2 - _height2, _height / 2 - _height2 - _heightOff, _height2 * 2, _height2 * 2, 180, 180);
                path.AddLine(_width / 2 + _height2, _height / 2 - _heightOff, _width / 2 - _height2, _height / 2 - _heightOff);
                g.FillPath(sb2, path);
                g.DrawArc(pen, _width / 2 - _height2, _height / 2 - _height2 - _heightOff, _height2 * 2, _height2 * 2, 180, 180);
                g.DrawLine(pen, _width / 2 - _height2, _height / 2 - _heightOff, _width / 2 + _height2, _height / 2 - _heightOff);

                g.FillEllipse(sb2, _width - _width / 4 - 1, 1, _width / 4, _width / 4);
                g.DrawEllipse(pen, _width - _width / 4 - 1, 1, _width / 4, _width / 4);
                //球阀
                Rectangle rect = new Rectangle(_width / 2 - this.Diameter / 2, _height * 3 / 4 - this.Diameter / 2, Diameter, Diameter);
                g.FillEllipse(sb, rect);
                g.DrawEllipse(pen, rect);

                //绘制PI符号
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                Rectangle rect2 = new Rectangle(_width - _width / 4 - 1, 0, _width / 4, _width / 4);
                // The font size is width/8 points, so below a width of 8 it is 0. The Font
                // constructor then throws ArgumentException, and the catch leaves the label
                // undrawn.
                Font font = new Font("微软雅黑", _width / 8, FontStyle.Regular);
                g.DrawString("PI", font, Brushes.Black, rect2, format);
                font.Dispose();
                format.Dispose();
                pen.Dispose();
                sb2.Dispose();
                sb.Dispose();
                path.Dispose();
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
