/*
 * Spring ball valve variant: like SwitchBV it draws a stem from the ball up to a bar ending in a
 * small circle. Here the spring is a white half-disc that, as in SwitchBP, rises by a tenth of the
 * height when Checked. The half-disc is filled after the stem so it hides the stem's middle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 弹簧球阀2
    /// </summary>
    public class SwitchBV2 : SwitchB
    {
        private IContainer components = null;

        public SwitchBV2()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                int _width = RotatedSize.Width;
                int _height = RotatedSize.Height;
                //绘制画笔
                Pen pen = new Pen(Color.Black, 1);

                SolidBrush sb2 = new SolidBrush(Color.White);
                int _height2 = _height / 4;
                //绘制瓶子
                //绘制瓶子竖线部分
                g.DrawLine(pen, _width / 2, _height / 8, _width / 2, _height * 3 / 4 - Diameter / 2);
                //绘制瓶子横线部分
                g.DrawLine(pen, _width / 2, _height / 8, _width * 3 / 4, _height / 8);
                //绘制弹簧部分
                //绘制弹簧竖线部分
                GraphicsPath path = new GraphicsPath();

                // Checked lifts the dome. For an 80×40 frame _heightOff is 4, so the arc's
                // bounding box starts at y=6 instead of 10 and the flat base sits at 16 instead of
                // 20.
                int _heightOff = 0;
                if (this.Checked == true)
                    _heightOff = _height / 10;
                //绘制弹簧弧线状态
                path.AddArc(_width / 2 -_height2 , _height / 2 - _height2 - _heightOff, _height2 * 2, _height2 * 2, 180, 180);
                // This line closes the arc back along its chord so FillPath covers a solid
                // half-disc.
                path.AddLine(_width / 2 + _height2, _height/2 - _heightOff, _width / 2 - _height2, _height/2 - _heightOff);
                g.FillPath(sb2, path);
                // The outline is drawn separately with DrawArc and DrawLine, using the same
                // coordinates as the filled path.
                g.DrawArc(pen, _width / 2 - _height2, _height / 2 - _height2 - _heightOff, _height2 * 2, _height2 * 2, 180, 180);
                g.DrawLine(pen, _width / 2 - _height2, _height/2 - _heightOff, _width / 2 + _height2, _height/2 - _heightOff);
                //绘制扣弹簧部分
                //扣子
                g.FillEllipse(sb2, _width * 3 / 4 - _width / 16, _height / 8 - _width / 16, _width / 8, _width / 8);
                // The circle has diameter width/8 and is centred on the bar's right end at
                // (width*3/4, height/8).
                g.DrawEllipse(pen, _width * 3 / 4 - _width / 16, _height / 8 - _width / 16, _width / 8, _width / 8);
                pen.Dispose();
                sb2.Dispose();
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
