/*
 * Draws a selector valve whose ports sit on a circle. The one port picked by Selected is linked to
 * a single outlet node and drawn as a pipe to the centre and on to the outlet. Selected counts
 * from StartNum: Selected minus StartNum, floored at 0, is the index of the linked port. Each
 * click steps it from StartNum to StartNum+PortNum-1 and wraps. StartP, StartAngle and OutP only
 * move ports, labels and the outlet on screen. Changing Selected, StartNum or PortNum relinks the
 * ports and spreads gas either from the outlet or from the selected port, depending on the
 * outlet's Dir.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class ValveMultiChoise : Control, IPipeBody
    {
        /// <summary>
        /// Counted from _startNum and not range-checked. Values below it act as port 0, and values
        /// at or past StartNum+PortNum leave every port unlinked.
        /// </summary>
        private int _selected = 0;
        /// <summary>
        /// _startP rotates which port is shown at position 0, _outP picks the gap the outlet is
        /// drawn in, and _startAngle turns the whole layout in radians.
        /// </summary>
        private int _startP = 0;
        private int _outP = 0;
        private int _startNum = 0;
        private double _startAngle = 0;
        private bool _showIndex;
        private Bitmap ValveState0 = Properties.Resources.Valve_0;
        private Bitmap ValveState1 = Properties.Resources.Valve_1;
        private int _portNum = 4;
        /// <summary>
        /// _portR is the radius of every dot and _pipeR half the pipe width, both in pixels.
        /// </summary>
        private int _portR = 7;
        private int _pipeR = 3;
        private List<PipeNode> _points = new List<PipeNode>();
        /// <summary>
        /// At most one port is linked to this outlet at a time.
        /// </summary>
        private PipeNode _outPoint = new PipeNode();

        public ValveMultiChoise()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            BackgroundImage = ValveState0;
            BackgroundImageLayout = ImageLayout.Stretch;

            for (int i = 0; i < _portNum; ++i)
            {
                _points.Add(new PipeNode());
            }

            for(int i=0;i<_points.Count;++i)
            {
                _points[i].Level = 100;
                _points[i].SetBody(this);
            }
            // The outlet gets the same Level and body binding as the ports, so the first
            // RefreshLink can link port 0 to it.
            _outPoint.Level = 100;
            _outPoint.SetBody(this);

            RefreshLink();
        }

        #region 属性
        [Description("阀的状态"), Category("自定义属性"), DefaultValue(0)]
        public int Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    OnSelectedChanged(value);
                }
            }
        }

        private void OnSelectedChanged(int value)
        {
            // Relinks and re-spreads gas for the new selection before repainting.
            _selected = value;
            RefreshPoint();
            Invalidate();
        }

        [Description("阀的通路个数"), Category("自定义属性"), DefaultValue(4)]
        public int PortNum
        {
            get { return _portNum; }
            set
            {
                if (_portNum != value)
                {
                    OnPortNumChanged(value);
                }
            }
        }

        private void OnPortNumChanged(int value)
        {
            _portNum = value;
            if(_points.Count<_portNum)
            {
                while (_points.Count < _portNum)
                {
                    PipeNode pi = new PipeNode();
                    pi.Level = 100;
                    pi.SetBody(this);
                    _points.Add(pi);
                }
            }
            else if(_points.Count>_portNum)
            {
                while (_points.Count > _portNum)
                {
                    // A removed port is unlinked from everything, the outlet included, before it
                    // leaves the list.
                    _points[_points.Count - 1].UnLinkAll();
                    _points.RemoveAt(_points.Count - 1);
                }
            }
            RefreshPoint();
            Invalidate();
        }

        [Description("阀节点半径"), Category("自定义属性"), DefaultValue(7)]
        public int PortR
        {
            get { return _portR; }
            set
            {
                if (_portR != value)
                {
                    OnPortRChanged(value);
                }
            }
        }

        private void OnPortRChanged(int value)
        {
            _portR = value;
            Invalidate();
        }

        [Description("管道半径"), Category("自定义属性"), DefaultValue(3)]
        public int PipeR
        {
            get { return _pipeR; }
            set
            {
                if (_pipeR != value)
                {
                    OnPipeRChanged(value);
                }
            }
        }

        private void OnPipeRChanged(int value)
        {
            _pipeR = value;
            Invalidate();
        }

        [Description("起点位置"), Category("自定义属性"), DefaultValue(0)]
        public int StartP
        {
            get { return _startP; }
            set
            {
                if (_startP != value)
                {
                    OnStartPChanged(value);
                }
            }
        }

        /// <summary>
        /// StartP, OutP and StartAngle only repaint. StartNum also relinks, since Selected counts
        /// from it.
        /// </summary>
        private void OnStartPChanged(int value)
        {
            _startP = value;
            Invalidate();
        }

        [Description("出口位置"), Category("自定义属性"), DefaultValue(0)]
        public int OutP
        {
            get { return _outP; }
            set
            {
                if (_outP != value)
                {
                    OnOutPChanged(value);
                }
            }
        }

        private void OnOutPChanged(int value)
        {
            _outP = value;
            Invalidate();
        }

        [Description("起点数值"), Category("自定义属性"), DefaultValue(0)]
        public int StartNum
        {
            get { return _startNum; }
            set
            {
                if (_startNum != value)
                {
                    OnStartNumChanged(value);
                }
            }
        }

        private void OnStartNumChanged(int value)
        {
            // With Selected 3, raising StartNum from 0 to 2 moves the link from port 3 to port 1.
            _startNum = value;
            RefreshPoint();
            Invalidate();
        }

        [Description("起点角度"), Category("自定义属性"), DefaultValue(0)]
        public double StartAngle
        {
            get { return _startAngle; }
            set
            {
                if (_startAngle != value)
                {
                    OnStartAngleChanged(value);
                }
            }
        }

        private void OnStartAngleChanged(double value)
        {
            _startAngle = value;
            Invalidate();
        }

        [Description("阀的气路点"), Category("自定义属性")]
        public List<PipeNode> Points
        {
            // Returns the live list rather than a copy, so edits to it do not change PortNum.
            get { return _points; }
        }

        [Description("阀的气路出口节点"), Category("自定义属性")]
        public PipeNode OutPoint
        {
            get { return _outPoint; }
        }

        [Description("是否显示编号"), Category("自定义属性"), DefaultValue(false)]
        public bool ShowIndex
        {
            get { return _showIndex; }
            set
            {
                if (_showIndex != value)
                {
                    OnShowIndexChanged(value);
                }
            }
        }

        private void OnShowIndexChanged(bool value)
        {
            _showIndex = value;
            Invalidate();
        }
        #endregion 属性

        #region 事件
        void OnParentChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < _portNum && i < _points.Count; ++i)
            {
                _points[i].SetBody(this);
            }
            // The outlet is rebound along with the ports before linking and gas spreading rerun.
            _outPoint.SetBody(this);

            RefreshPoint();
        }

        public void OnNodeChanged(PipeNode p)
        {
            // Node callback; it only repaints and does not inspect the node.
            this.Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Enabled)
            {
                // Steps Selected up by one and wraps to StartNum past the last port. A value below
                // StartNum also restarts there. With StartNum 1 and four ports, 4 wraps to 1; with
                // StartNum 3, a Selected of 0 jumps to 3.
                int sel = _selected+1;
                if (sel >= (_portNum+_startNum))
                {
                    sel = _startNum;
                }
                else if (sel < _startNum)
                {
                    sel = _startNum;
                }
                Selected = sel;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Height is forced to Width, and the control is clipped to the ellipse filling its
            // bounds, as in the paired valve.
            if (Size.Height != Size.Width)
            {
                Size = new Size(Size.Width, Size.Width);
            }

            GraphicsPath p = new GraphicsPath();
            p.AddEllipse(0, 0, this.Width, this.Height);
            Region old = Region;
            Region = new Region(p);
            old?.Dispose();
            p.Dispose();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Any exception while painting is discarded, leaving whatever had been drawn so far.
            try
            {
                Graphics g = pe.Graphics;

                Pen p = new Pen(Color.Black, 1);
                SolidBrush brush;
                Pen selectPen, backPen;

                // Diameter shared by the port dots, the centre dot and the outlet dot.
                int portD = _portR*2;

                // The same clamped index RefreshLink uses, so the drawn pipe matches the linked
                // port.
                int selectV = _selected-_startNum;
                if(selectV<0)
                {
                    selectV = 0;
                }

                    // The pipe and the centre and outlet dots take the selected port's Gas colour,
                    // or White when the index is past the list.
                    if (selectV < _points.Count)
                    {
                        selectPen = new Pen(_points[selectV].Gas, _pipeR*2);

                    brush = new SolidBrush(_points[selectV].Gas);
                    }
                    else
                    {
                    selectPen = new Pen(Color.White, _pipeR*2);

                    brush = new SolidBrush(Color.White);
                    }
                // Two pixels wider than the coloured pen, so drawing it first leaves a one-pixel
                // black edge on each side: with PipeR 3, an 8-pixel black line lies under a
                // 6-pixel coloured one.
                backPen = new Pen(Color.Black,_pipeR*2+2);

                g.DrawEllipse(p, 1, 1, this.Width - 2, this.Height - 2);

                for (int i = 0; i < _portNum; ++i)
                {
                    SolidBrush pi;
                    // Position i shows port (i + StartP) % PortNum, the one its number names.
                    int port = (i + _startP) % _portNum;

                    if (port < _points.Count)
                    {
                        pi = new SolidBrush(_points[port].Gas);
                    }
                    else
                    {
                        pi = new SolidBrush(Color.White);
                    }

                    int x,y;

                    // StartAngle adds radians to each position's angle, so positive values turn
                    // the ring clockwise on screen.
                    x = Convert.ToInt32(this.Width * 2 / 5 * Math.Cos(Math.PI * 2 * i / _portNum + StartAngle)) + this.Width / 2;
                    y = Convert.ToInt32(this.Height * 2 / 5 * Math.Sin(Math.PI * 2 * i / _portNum + StartAngle)) + this.Height / 2;
                    // The label is the shown port's index plus StartNum, counted the same way as
                    // Selected.
                    int v = ((i + _startP) % _portNum)+StartNum;

                    // True when the shown port is the selected one. The pipe is drawn before the
                    // dot so the dot covers its end.
                    if(v-(StartNum) == selectV)
                    {
                        g.DrawLine(backPen, x, y, this.Width / 2, this.Height / 2);
                        g.DrawLine(selectPen, x, y, this.Width / 2, this.Height / 2);
                    }

                    g.FillEllipse(pi, x - portD / 2, y - portD / 2, portD, portD);
                    g.DrawEllipse(p, x - portD / 2, y - portD / 2, portD, portD);
                    if (_showIndex)
                    {
                        SizeF s = g.MeasureString(v.ToString(), this.Font);
                        g.DrawString(v.ToString(), this.Font, Brushes.Black, x - s.Width * 7 / 16, y - s.Height * 7 / 16);
                    }
                    pi.Dispose();
                }
                {
                    int x, y;
                    // The outlet lies halfway between port positions OutP and OutP+1. With PortNum
                    // 4 and OutP 0 that is π/4 past StartAngle. Its radius, Width/2 - portD/2,
                    // puts the dot against the rim.
                    x = Convert.ToInt32(((this.Width / 2 - portD/2) * Math.Cos(Math.PI * (2* _outP+1) / _portNum + StartAngle))) + this.Width / 2;
                    y = Convert.ToInt32(((this.Height / 2 - portD/2) * Math.Sin(Math.PI * (2 * _outP+1) / _portNum + StartAngle))) + this.Height / 2;

                    // The outlet pipe always carries the selected port's colour. The centre dot is
                    // drawn after both pipes, so it covers where they meet.
                    g.DrawLine(backPen, x,y, this.Width / 2, this.Height / 2);
                    g.DrawLine(selectPen, x, y, this.Width / 2, this.Height / 2);

                    g.FillEllipse(brush, this.Width / 2 - portD / 2, this.Height / 2 - portD / 2, portD, portD);
                    g.DrawEllipse(p, this.Width / 2 - portD / 2, this.Height / 2 - portD / 2, portD, portD);

                    g.FillEllipse(brush, x - portD / 2, y - portD / 2, portD, portD);
                    g.DrawEllipse(p, x - portD / 2, y - portD / 2, portD, portD);
                }

                if (!string.IsNullOrEmpty(Text))
                {
                    SizeF s = g.MeasureString(Text, this.Font);
                    g.DrawString(Text, this.Font, Brushes.Black, this.Width / 2 - s.Width * 7 / 16, this.Height / 2 - s.Height * 7 / 16);
                }
                p.Dispose();
                selectPen.Dispose();
                brush.Dispose();
                backPen.Dispose();
            }
            catch { }
        }
        #endregion 事件

        private void RefreshLink()
        {
            // Links the clamped selected port to the outlet and unlinks every other port, so a
            // link left from an earlier selection is always removed.
            int selectV = _selected - _startNum;
            if (selectV < 0)
            {
                selectV = 0;
            }

            for (int i = 0; i < _portNum && i < _points.Count; ++i)
            {
                if(i==selectV)
                {
                    _points[i].Link(_outPoint, false);
                }
                else
                {
                    _points[i].UnLink(_outPoint, false);
                }
            }
        }

        private void RefreshPoint()
        {
            RefreshLink();

            int selectV = _selected - _startNum;
            if (selectV < 0)
            {
                selectV = 0;
            }

            // When the index is past the list no port is linked, and nothing is spread.
            if (selectV < _points.Count)
            {
                // When the outlet's Dir is PIPE_DIR.IN, the outlet spreads the gas and every
                // unselected port is reset to White. Otherwise the selected port spreads.
                if (_outPoint.Dir == PIPE_DIR.IN)
                {
                    _outPoint.SpreadGas(null);
                    for(int i=0;i<_portNum && i<_points.Count;++i)
                    {
                        if(i != selectV)
                        {
                            _points[i].Gas = Color.White;
                        }
                    }
                }
                else
                {
                    _points[selectV].SpreadGas(null);
                }
            }
        }

        #region 自动生成代码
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
            if (disposing)
            {
                // Both state bitmaps are disposed along with the control.
                ValveState0.Dispose();
                ValveState1.Dispose();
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
            this.SuspendLayout();
            // 
            // ValveMultiChoise
            // 
            this.ParentChanged += new System.EventHandler(this.OnParentChanged);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        #endregion
        #endregion 自动生成代码
    }
}
