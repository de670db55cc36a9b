/*
 * Ball valve: SwitchBase's paint leaves its rotation transform on the Graphics and draws the
 * two-triangle body, and this class adds a ball where the triangles meet. The ball is filled with
 * GetColor, so it shows InnerColor only when Checked and is white otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 球阀
    /// </summary>
    public class SwitchB : SwitchBase, IPipeBody
    {
        private IContainer components = null;

        public SwitchB()
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            try
            {
                Graphics g = pe.Graphics;
                //绘制画笔
                Pen pen = new Pen(Color.Black, 1);
                SolidBrush sb = new SolidBrush(GetColor());

                //球阀
                int _width = RotatedSize.Width;
                int _height = RotatedSize.Height;
                // The ball is a circle of Diameter centred at (width/2, height*3/4), the
                // triangles' shared vertex. With Diameter 20 in a 60×40 frame the rectangle is
                // (20,20,20,20).
                Rectangle rect = new Rectangle(_width / 2 - this.Diameter / 2, _height * 3 / 4 - this.Diameter / 2, Diameter, Diameter);
                g.FillEllipse(sb, rect);
                g.DrawEllipse(pen, rect);
                pen.Dispose();
                sb.Dispose();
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
