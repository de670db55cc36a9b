/*
 * Paints a pump symbol on an ABaseCtrl surface: a circle filled with the inherited InnerColor and
 * outlined in black. Two lines run from the top and bottom of the circle and meet at its right
 * edge. All sizes come from the inherited RotatedSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 水泵
    /// </summary>
    public class PumpP : ABaseCtrl
    {
        private IContainer components = null;

        public PumpP()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                int width = RotatedSize.Width;
                int height = RotatedSize.Height;

                //绘制画笔
                Pen pen = new Pen(Color.Black, 1);
                SolidBrush sb = new SolidBrush(InnerColor);
                //镂空外圈
                g.FillEllipse(sb, 1, 1, width - 2, height - 2);
                g.DrawEllipse(pen, 1, 1, width - 2, height - 2);
                // The two lines form a chevron pointing right. For a 40×40 size they run from
                // (20,1) to (39,20) and from (20,39) to (39,20).
                g.DrawLine(pen, width / 2, 1, width - 1, height / 2);
                g.DrawLine(pen, width / 2, height - 1, width - 1, height / 2);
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
