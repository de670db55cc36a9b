/*
 * Draws a filter plate as three vertical lines in ForeColor: solid lines at both edges and a
 * dashed line down the middle. Rotation comes from ABaseCtrl, so the lines run along the rotated
 * frame's height, which is the control's width when Rotation is vertical. LineWidth sets the width
 * of all three pens and triggers a repaint when it changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class FilterPlate : ABaseCtrl
    {
        private System.ComponentModel.IContainer components;
        private int _lineWidth = 1;
        public FilterPlate()
        {
            InitializeComponent();
        }

        [Category("自定义属性")]
        [Description("线粗细")]
        [DefaultValue(1)]
        public int LineWidth
        {
            get => _lineWidth;
            set
            {
                if (_lineWidth != value)
                {
                    OnLineWidthChanged(value);
                }
            }
        }

        private void OnLineWidthChanged(int value)
        {
            _lineWidth = value;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Must stay first, because it applies the Rotation transform; for vertical rotations
            // w and h come out swapped, as RotatedSize gives them.
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                int w = RotatedSize.Width;
                int h = RotatedSize.Height;

                Pen pOut = new Pen(ForeColor, _lineWidth);
                Pen pIn = new Pen(ForeColor, _lineWidth);
                pIn.DashStyle = DashStyle.Custom;
                // Dash and gap lengths are multiples of the pen width, so a LineWidth of 2 gives
                // 6-pixel dashes and 2-pixel gaps.
                pIn.DashPattern = new float[] { 3, 1 };
                // Offsetting the edge lines by half the pen width keeps each whole stroke inside
                // the control. With w 30 and LineWidth 4, the lines sit at x 2, 15 and 27.
                g.DrawLine(pOut, _lineWidth / 2, 0, _lineWidth / 2, h);
                g.DrawLine(pIn, w / 2, 0, w / 2, h);
                g.DrawLine(pOut, w - 1 - _lineWidth / 2, 0, w - 1 - _lineWidth / 2, h);
                pOut.Dispose();
                pIn.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
