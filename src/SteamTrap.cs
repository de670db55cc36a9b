/*
 * Paints a steam-trap symbol on an ABaseCtrl surface using the inherited RotatedSize and
 * InnerColor. It draws a white circle, fills half of it with InnerColor, and then draws a black
 * outline.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    /// <summary>
    /// 疏水阀
    /// </summary>
    public class SteamTrap : ABaseCtrl
    {
        private IContainer components = null;

        public SteamTrap()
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
                //中心用白色填充
                SolidBrush sb2 = new SolidBrush(Color.White);
                g.FillEllipse(sb2, 1, 1, width - 2, height - 2);
                
                GraphicsPath gp = new GraphicsPath();
                // GDI+ angles run clockwise from the positive x axis, so this arc goes from the
                // upper right (315°) through the bottom to the lower left (135°). FillPath closes
                // the arc with its diagonal chord, so the lower-right half is filled.
                gp.AddArc(1, 1, width - 2, height - 2, 315, 180);
                g.FillPath(sb, gp);
                //镂空外圈
                g.DrawEllipse(pen, 1, 1, width - 2, height - 2);
                pen.Dispose();
                sb.Dispose();
                sb2.Dispose();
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
