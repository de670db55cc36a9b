/*
 * Draws a vessel outline filled with InnerColor, with a circle inside. The shape is a rectangle
 * over the top three quarters of the control that narrows to a point at the bottom center.
 * InnerColor repaints only when it changes, and every other size is taken from Width and Height at
 * paint time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class DrainSeparator : Control
    {
        private System.ComponentModel.IContainer components;
        private Color _innerColor = SystemColors.ControlDark;

        public DrainSeparator()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        [Category("自定义属性")]
        [Description("管道内部颜色")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public Color InnerColor
        {
            get => _innerColor;
            set
            {
                if (_innerColor != value)
                {
                    OnInnerColorChanged(value);
                }
            }
        }

        private void OnInnerColorChanged(Color value)
        {
            _innerColor = value;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                // The whole control's size, whatever part of it is repainted.
                int w = Width;
                int h = Height;

                Pen p = new Pen(Color.Black, 1);
                SolidBrush brush = new SolidBrush(_innerColor);

                // The five lines form one closed outline. It starts at the left side 3/4 of the
                // way down, runs up, across the top, down the right side and into the bottom
                // point. For a 60×80 control the sides end at y 60 and the point is at (30, 79).
                GraphicsPath path = new GraphicsPath();
                // 创建路径
                path.AddLine(0, h * 3 / 4, 0, 0);
                path.AddLine(0, 0, w - 1, 0);
                path.AddLine(w - 1, 0, w - 1, h * 3 / 4);
                path.AddLine(w - 1, h * 3 / 4, w / 2, h - 1);
                path.AddLine(w / 2, h - 1, 0, h * 3 / 4);
                //使用路径填充颜色
                g.FillPath(brush, path);
                // The black outline is drawn over the fill so it stays visible. The circle drawn
                // next has diameter w/3 and is centered at (w/2, 2h/3); for a 60×80 control that
                // is a 20-pixel circle centered at (30, 53).
                g.DrawPath(p, path);

                // 画中间圆
                g.DrawEllipse(p, w / 2 - w / 6, h * 2/ 3 - w / 6, w /3, w /3);
                p.Dispose();
                brush.Dispose();
                path.Dispose();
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
