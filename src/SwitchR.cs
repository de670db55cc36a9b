/*
 * Throttle valve: it derives from SwitchBase rather than SwitchB, so no ball is drawn. It draws a
 * vertical stem from the body's meeting point to the top edge, with a zigzag in the middle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 节流阀
    /// </summary>
    public class SwitchR : SwitchBase
    {
        private IContainer components = null;

        public SwitchR()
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
                int _width = RotatedSize.Width;
                int _height = RotatedSize.Height;
                //调节器
                g.DrawLine(pen, _width / 2, _height * 3 / 4, _width / 2, _height / 2);
                // The zigzag goes (w/2, h/2) to (w/2−w/8, h/2−h/16) to (w/2+w/8, h/2−h/8) to
                // (w/2−w/8, h/2−3h/16) to (w/2, h/4). For an 80×64 frame those points are (40,32),
                // (30,28), (50,24), (30,20), (40,16).
                g.DrawLine(pen, _width / 2 - _width / 8, _height / 2 - _height / 16, _width / 2, _height / 2);
                g.DrawLine(pen, _width / 2 - _width / 8, _height / 2 - _height / 16, _width / 2 + _width / 8, _height / 2 - _height / 8);
                g.DrawLine(pen, _width / 2 - _width / 8, _height / 2 - _height * 3 / 16, _width / 2 + _width / 8, _height / 2 - _height / 8);
                g.DrawLine(pen, _width / 2 - _width / 8, _height / 2 - _height * 3 / 16, _width / 2, _height / 2 - _height / 4);
                g.DrawLine(pen, _width / 2, 0, _width / 2, _height / 2 - _height / 4);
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
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
