/*
 * Spring ball valve: over SwitchB's body and ball it draws a stem up from the top of the ball and
 * a bar to the right ending in a small circle. A white box crossed by a diagonal line stands for
 * the spring. Nothing drawn here depends on Checked; only the inherited ball colour changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 弹簧球阀
    /// </summary>
    public class SwitchBV : SwitchB
    {
        private IContainer components = null;

        public SwitchBV()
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
                // This is a quarter of the frame height, and the spring box is 13/10 of it tall:
                // 13 pixels for a 40-high frame.
                int _height2 = _height / 4;
                //绘制瓶子
                //绘制瓶子竖线部分
                g.DrawLine(pen, _width / 2, _height / 8, _width / 2, _height*3/4 - Diameter/2);
                //绘制瓶子横线部分
                g.DrawLine(pen, _width / 2, _height / 8, _width *3/ 4, _height / 8);
                //绘制弹簧部分
                //绘制弹簧竖线部分
                int _height4 = _height / 15;
                // The box is filled white after the stem is drawn, hiding the part of the stem
                // inside it. For an 80×40 frame the box is (32,8,16,13).
                g.FillRectangle(sb2, _width / 2 - _width / 10, _height / 2 - _height2 - _height4, _width / 5, _height2 * 13 / 10);
                g.DrawRectangle(pen, _width / 2 - _width / 10, _height / 2 - _height2 - _height4, _width / 5, _height2 * 13 / 10);

                //绘制拉簧状态
                g.DrawLine(pen, _width / 2 - _width / 10, _height / 2 - _height2 / 4 - _height4, _width / 2 + _width / 10, _height / 2 - _height2 * 3 / 4 - _height4);

                //绘制扣弹簧部分
                //上部扣子
                g.FillEllipse(sb2, _width*3/4 - _width / 16, _height / 8 - _width/16 , _width / 8, _width / 8);
                // The small circle has diameter width/8 and is centred on the bar's right end at
                // (width*3/4, height/8).
                g.DrawEllipse(pen, _width * 3 / 4 - _width / 16, _height / 8 - _width/16, _width / 8, _width / 8);
                pen.Dispose();
                sb2.Dispose();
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
