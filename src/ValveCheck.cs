/*
 * Paints a fixed line symbol in black, sized to the base class's RotatedSize. It draws a small
 * filled dot at the top-left, a line from the bottom up the left side to the dot, a diagonal to
 * the bottom-right corner and a line up the right edge.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class ValveCheck: ABaseCtrl
    {
        public ValveCheck()
        {
            InitializeComponent();
        }

        #region 事件

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Any exception while painting is discarded.
            try
            {
                Graphics g = pe.Graphics;
                // The whole control's size in the rotated frame, whatever part of it is repainted.
                int mx = RotatedSize.Width;
                int my = RotatedSize.Height;

                Pen p = new Pen(Color.Black, 1);
                SolidBrush brush = new SolidBrush(Color.Black);
                g.FillEllipse(brush, 1, 1, 7, 7);
                g.DrawLine(p, 4, my, 4, 4);
                // Ends are pulled in by one pixel so the lines fall on the last visible row and
                // column.
                g.DrawLine(p, 4, 4, mx - 1, my - 1);
                g.DrawLine(p, mx - 1, my - 1, mx - 1, 1);
                p.Dispose();
                brush.Dispose();
            }
            catch { }
        }

        #endregion 事件

        #region 自动生成代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so this disposes that container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
        #endregion

        #endregion 自动生成代码
    }
}
