/*
 * Draws a coiled column between two bottom terminals and acts as an IPipeBody joining two PipeNode
 * endpoints. The constructor creates both nodes at Level 100 and registers the column with each of
 * them through SetBody. When a node reports a change, OnNodeChanged passes that node's Gas to the
 * other node and on to the nodes connected to it. It then recolors the column from the node with
 * the lowest Level and repaints only if that color changed. Diameter, TerminalD and CircleNum
 * affect only the drawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class Column : Control , IPipeBody
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Width of the colored tube line. The black line under it is drawn 2 pixels wider.
        /// </summary>
        int _diameter = 2;
        /// <summary>
        /// Side length of the square terminals at the two bottom corners. It also sets the height
        /// of the horizontal tube line.
        /// </summary>
        int _terminalD = 10;
        /// <summary>
        /// Number of loops drawn between the terminals.
        /// </summary>
        int _circleNum = 5;
        Color _color;
        List<PipeNode> _points = new List<PipeNode>();

        public Column()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Until a node reports a change, the column is painted in its own BackColor.
            _color = BackColor;
            _points.Add(new PipeNode());
            _points.Add(new PipeNode());
            // Every node starts at Level 100, so before any change neither node outranks the
            // other.
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i].Level = 100;
                _points[i].SetBody(this);
            }
        }

        [Category("自定义属性")]
        [Description("色谱柱直径")]
        [DefaultValue(2)]
        public int Diameter
        {
            get => _diameter;
            set
            {
                if (_diameter != value)
                {
                    OnDiameterChanged(value);
                }
            }
        }

        private void OnDiameterChanged(int value)
        {
            _diameter = value;
            Redraw();
        }

        [Category("自定义属性")]
        [Description("色谱柱端子直径")]
        [DefaultValue(10)]
        public int TerminalD
        {
            get => _terminalD;
            set
            {
                if (_terminalD != value)
                {
                    OnTerminalDChanged(value);
                }
            }
        }

        private void OnTerminalDChanged(int value)
        {
            _terminalD = value;
            Redraw();
        }

        [Category("自定义属性")]
        [Description("色谱柱圈数")]
        [DefaultValue(5)]
        public int CircleNum
        {
            get => _circleNum;
            set
            {
                if (_circleNum != value)
                {
                    OnCircleNumChanged(value);
                }
            }
        }

        private void OnCircleNumChanged(int value)
        {
            _circleNum = value;
            Redraw();
        }

        [Category("自定义属性")]
        [Description("管道气路点")]
        public List<PipeNode> Points
        {
            get => _points;
        }
        /// <summary>
        /// Shared by the property setters. It only invalidates, so the actual drawing happens in
        /// the next OnPaint.
        /// </summary>
        private void Redraw()
        {
            Invalidate();
        }

        private void OnParentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 作为IPipeBody的函数，当结点的气体种类或压力有变化时调用。
        /// 比对自体所有结点和结点参数，将压力最大那个气体散播给比自己压力小的气路
        /// </summary>
        /// <param name="p"></param>
        public void OnNodeChanged(PipeNode p)
        {
            // Only the first two nodes take part. A node takes p's Gas when it is not p, its Level
            // is at least p's, and its Dir is not IN. For example, with both nodes at Level 100, a
            // change on node 0 sets node 1's Gas, while a node 1 at Level 90 would be skipped.
            for (int i = 0; i < _points.Count && i < 2; i++)
            {
                if (_points[i] != p && _points[i].Level >= p.Level && _points[i].Dir != PIPE_DIR.IN)
                {
                    // The node does not spread the gas itself here. The loop below spreads it
                    // explicitly so that the node and p can be excluded.
                    _points[i].SetGasWithoutSpread(p.Gas);
                    for (int j = 0; j < _points[i].ConnectedP.Count; j++)
                    {
                        // Skipping the node itself and p keeps the gas from being sent back to
                        // where it came from.
                        if (_points[i].ConnectedP[j] != _points[i] && _points[i].ConnectedP[j] != p)
                        {
                            _points[i].ConnectedP[j].SpreadGas(_points[i]);
                        }
                    }
                }
            }

            // Comparing with the previous color means an unchanged result costs no repaint.
            Color tmp = _color;
            _color = GetColor();
            if (_color != tmp)
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            try
            {
                Graphics g = pe.Graphics;
                Pen p = new Pen(Color.Black, 1);
                SolidBrush brush = new SolidBrush(_color);
                Pen pBlack = new Pen(Color.Black, _diameter + 2);
                Pen pColored = new Pen(_color, _diameter);

                // 画柱左端
                g.FillRectangle(brush, 0, Height - _terminalD, _terminalD - 1, _terminalD - 1);
                // The outline goes over the fill. Both use _terminalD - 1, so each square fits
                // inside its bottom corner.
                g.DrawRectangle(p, 0, Height - _terminalD, _terminalD - 1, _terminalD - 1);

                // 画柱右端
                g.FillRectangle(brush, Width - _terminalD, Height - _terminalD, _terminalD - 1, _terminalD - 1);
                g.DrawRectangle(p, Width - _terminalD, Height - _terminalD, _terminalD - 1, _terminalD - 1);

                // 画直线黑色
                g.DrawLine(pBlack, _terminalD - 1, Height - _terminalD / 2 - 1, Width - _terminalD, Height - _terminalD / 2 - 1);

                // 画直线着色 
                g.DrawLine(pColored, 2, Height - _terminalD / 2 - 1, Width - 2, Height - _terminalD / 2 - 1);

                // Each loop is shifted right by circleD. ovalWidth is what remains of the width
                // after both terminals and all the shifts, and leftBias centers the group. With
                // Width 200, TerminalD 10, Diameter 2 and CircleNum 5: circleD is 8, ovalWidth is
                // 200 - 20 - 40 = 140, and leftBias is 168 / 2 - 70 = 14. The loops then span x 14
                // to 186, leaving 14 pixels on each side.
                int circleSpaceing = 6;
                int circleD = _diameter + circleSpaceing;
                int ovalWidth = Width - _terminalD * 2 - circleD * _circleNum;
                int leftBias = (Width - circleD * (_circleNum - 1)) / 2 - ovalWidth / 2;
                for (int i = 0; i < _circleNum; i++)
                {
                    // 画椭圆黑色
                    g.DrawEllipse(pBlack, leftBias + i * circleD, _diameter / 2 + 1, ovalWidth, Height - _diameter / 2 - 3 - _terminalD / 2);

                    // 画椭圆着色
                    g.DrawEllipse(pColored, leftBias + i * circleD, _diameter / 2 + 1, ovalWidth, Height - _diameter / 2 - 3 - _terminalD / 2);

                    // 画下横接黑色
                    g.DrawLine(pBlack, leftBias + i * circleD + ovalWidth / 2, Height - _terminalD / 2 - 1, Width - _terminalD, Height - _terminalD / 2 - 1);

                    // 画下横接着色
                    g.DrawLine(pColored, leftBias + i * circleD + ovalWidth / 2, Height - _terminalD / 2 - 1, Width - 2, Height - _terminalD / 2 - 1);
                }
                p.Dispose();
                brush.Dispose();
                pBlack.Dispose();
                pColored.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the Gas of the node with the lowest Level. Ties go to the earlier node because
        /// the comparison is strict. With Levels 100 and 80 it returns node 1's Gas, and with no
        /// nodes it returns BackColor.
        /// </summary>
        private Color GetColor()
        {
            Color tmp = this.BackColor;
            int minLv = -1;

            for (int i = 0; i < _points.Count; i++)
            {
                if (i == 0)
                {
                    minLv = _points[0].Level;
                    tmp = _points[0].Gas;
                }
                if (minLv > _points[i].Level)
                {
                    minLv = _points[i].Level;
                    tmp = _points[i].Gas;
                }
            }
            return tmp;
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
            this.SuspendLayout();
            // 
            // Column
            // 
            this.ParentChanged += new System.EventHandler(this.OnParentChanged);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
