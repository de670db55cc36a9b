/*
 * Draws a round multi-way valve and steps its selected port on each click, rewiring a network of
 * pipe nodes to match. It keeps 2×PortNum pipe nodes: index i is the inner end of port i and index
 * i + PortNum is that port's outer end, plus one outlet node. RefreshLink joins the selected
 * port's inner node to the outlet and every other inner node to its own outer end. RefreshPoint
 * then asks each source node to spread gas again, so colours follow the new links. Changes to
 * Selected, PortNum and StartNum go through RefreshPoint, while radius, angle, position and
 * ShowIndex changes only repaint; OnPaint reads each node's Gas colour, and OnNodeChanged repaints
 * when a linked node reports a change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using CybeRix.Controls.Properties;

namespace CybeRix.Controls
{
    /// <summary>
    /// 阀选择控件
    /// </summary>
    public class ValveMultiSelector : Control, IPipeBody
    {
        //阀
        private Bitmap ValveState0 = Resources.Valve_0;
        //阀开启
        private Bitmap ValveState1 = Resources.Valve_1;
        /// <summary>
        /// Sets how many ports are drawn, and _points is kept at twice this count.
        /// </summary>
        private int _portNum = 4;               //阀通路数量
        private int _portR = 7;                 //阀节点半径
        private int _pipeR = 3;                 //管道半径
        /// <summary>
        /// Stored with StartNum added, so Selected - StartNum is the index of the port routed to
        /// the outlet.
        /// </summary>
        private int _selected;        //当前位置
        /// <summary>
        /// Only rotates which port number is drawn at each position; links are not affected.
        /// </summary>
        private int _startP;                    //起点位置
        private int _outP;                      //出口位置
        private List<PipeNode> _sourceNodes = new List<PipeNode>();//源节点
        /// <summary>
        /// Inner ends sit at 0..PortNum-1 and outer ends at PortNum..2*PortNum-1, so the pairing
        /// depends on PortNum.
        /// </summary>
        private List<PipeNode> _points = new List<PipeNode>();//阀节点
        private PipeNode _outPoint = new PipeNode();//阀出口节点
        /// <summary>
        /// The number shown on the first port and the lowest value that clicks step through.
        /// </summary>
        private int _startNum;//起始数值
        /// <summary>
        /// In radians, since it is added directly to the angles passed to Math.Cos and Math.Sin.
        /// </summary>
        private double _startAngle = 0;            //起始角度
        private bool _showIndex;
        private IContainer components;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ValveMultiSelector()
        {
            // Runs first so the ParentChanged handler is attached before the nodes are built.
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackgroundImage = ValveState0;
            BackgroundImageLayout = ImageLayout.Stretch;
            // Both halves of the list must exist before RefreshLink indexes i and i + PortNum.
            for (int i = 0; i < _portNum * 2; i++)
            {
                _points.Add(new PipeNode());
            }
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i].Level = 100;
                _points[i].SetBody(this);
            }
            _outPoint.Level = 100;
            _outPoint.SetBody(this);
            // Only links are set here; the source list is still empty, so there would be nothing
            // to spread.
            RefreshLink();
        }

        #region 属性

        /// <summary>
        /// 阀的状态
        /// </summary>
        [Category("自定义属性")]
        [Description("阀的状态")]
        [DefaultValue(0)]
        public int Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // The value is stored unchecked: values below StartNum act as the first port, and
                // values at or past StartNum + PortNum route no port to the outlet.
                if (_selected != value)
                {
                    OnSelectedChanged(value);
                }
            }
        }

        /// <summary>
        /// Relinks and re-spreads gas before repainting, so the new colours are ready when OnPaint
        /// runs.
        /// </summary>
        private void OnSelectedChanged(int value)
        {
            _selected = value;
            RefreshPoint();
            Invalidate();
        }

        /// <summary>
        /// 阀的通路个数
        /// </summary>
        [Category("自定义属性")]
        [Description("阀的通路个数")]
        [DefaultValue(4)]
        public int PortNum
        {
            get
            {
                return _portNum;
            }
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
            // Every link is dropped first because the partner of inner node i is i + PortNum,
            // which moves with PortNum; going from 4 ports to 3, node 0 was linked to node 4 but
            // must now pair with node 3.
            _portNum = value;
            foreach (var t in _points)
            {
                t.UnLinkAll();
            }
            // New nodes get the same Level and body as the ones made in the constructor.
            if (_points.Count < _portNum * 2)
            {
                while (_points.Count < _portNum * 2)
                {
                    var p = new PipeNode();
                    p.Level = 100;
                    p.SetBody(this);
                    _points.Add(p);
                }
            }
            else if (_points.Count > _portNum * 2)
            {
                while (_points.Count > _portNum * 2)
                {
                    // A node is unlinked before removal so that no remaining node keeps a link to
                    // it.
                    _points[_points.Count - 1].UnLinkAll();
                    _points.RemoveAt(_points.Count - 1);
                }
            }
            // Rebuilds the links with the new pairing and spreads gas through them.
            RefreshPoint();
            Invalidate();
        }

        /// <summary>
        /// 阀节点半径
        /// </summary>
        [Category("自定义属性")]
        [Description("阀节点半径")]
        [DefaultValue(7)]
        public int PortR
        {
            get
            {
                return _portR;
            }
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

        /// <summary>
        /// 管道半径
        /// </summary>
        [Category("自定义属性")]
        [Description("管道半径")]
        [DefaultValue(3)]
        public int PipeR
        {
            get
            {
                return _pipeR;
            }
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

        /// <summary>
        /// 起点位置
        /// </summary>
        [Category("自定义属性")]
        [Description("起点位置")]
        [DefaultValue(0)]
        public int StartP
        {
            get
            {
                return _startP;
            }
            set
            {
                if (_startP != value)
                {
                    OnStartPChanged(value);
                }
            }
        }

        private void OnStartPChanged(int value)
        {
            _startP = value;
            Invalidate();
        }

        /// <summary>
        /// 出口位置
        /// </summary>
        [Category("自定义属性")]
        [Description("出口位置")]
        [DefaultValue(0)]
        public int OutP
        {
            get
            {
                return _outP;
            }
            set
            {
                if (_outP != value)
                {
                    OnOutPChanged(value);
                }
            }
        }

        /// <summary>
        /// Only moves where the outlet is drawn; the outlet's links do not change.
        /// </summary>
        private void OnOutPChanged(int value)
        {
            _outP = value;
            Invalidate();
        }

        /// <summary>
        /// 阀的气路源节点
        /// </summary>
        [Category("自定义属性")]
        [Description("阀的气路源节点")]
        [TypeConverter(typeof(CollectionConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<PipeNode> SourceNodes
        {
            // Read-only list whose entries the designer serializes; RefreshPoint calls
            // SpreadGas(null) on each one after relinking.
            get { return _sourceNodes; }
        }

        /// <summary>
        /// 起点数值
        /// </summary>
        [Category("自定义属性")]
        [Description("起点数值")]
        [DefaultValue(0)]
        public int StartNum
        {
            get
            {
                return _startNum;
            }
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
            _startNum = value;
            // Selected counts from StartNum, so the selected port and its links move with it.
            RefreshPoint();
            Invalidate();
        }

        /// <summary>
        /// 起点角度
        /// </summary>
        [Category("自定义属性")]
        [Description("起点角度")]
        [DefaultValue(0)]
        public double StartAngle
        {
            get
            {
                return _startAngle;
            }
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

        /// <summary>
        /// 阀的气路点
        /// </summary>
        [Category("自定义属性")]
        [Description("阀的气路点")]
        public List<PipeNode> Points
        {
            get
            {
                return _points;
            }
        }

        /// <summary>
        /// 阀的气路出口节点
        /// </summary>
        [Category("自定义属性")]
        [Description("阀的气路出口节点")]
        public PipeNode OutPoint
        {
            get
            {
                return _outPoint;
            }
        }

        /// <summary>
        /// 是否显示编号
        /// </summary>
        [Category("自定义属性")]
        [Description("是否显示编号")]
        [DefaultValue(false)]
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
        #endregion

        /// <summary>
        /// Attached in InitializeComponent; it sets the body again on the first PortNum nodes and
        /// the outlet, then relinks and re-spreads gas.
        /// </summary>
        private void OnParentChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < _portNum && i < _points.Count; i++)
            {
                _points[i].SetBody(this);
            }
            _outPoint.SetBody(this);
            RefreshPoint();
        }

        /// <summary>
        /// 被连接的管道的气路状态发生改变时执行
        /// </summary>
        /// <param name="p">被连接的管道结点</param>
        public void OnNodeChanged(PipeNode p)
        {
            // Repaints so that the drawn pipes and nodes pick up the changed Gas colours.
            Invalidate();
        }

        /// <summary>
        /// 实现单击事件
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Enabled)
            {
                // Example with StartNum 1 and PortNum 4: Selected 4 gives 5, which is at least 5
                // and wraps to 1; Selected -3 gives -2, which is below 1 and also becomes 1.
                int t = _selected + 1;
                if (t >= _portNum + _startNum)
                {
                    t = _startNum;
                }
                else if (t < _startNum)
                {
                    t = _startNum;
                }
                // Goes through the setter, so a value equal to the current one does nothing.
                Selected = t;
            }
        }

        /// <summary>
        /// 调整尺寸
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            //保证为正方形
            if (Size.Height != Size.Width)
            {
                // Height follows Width to keep the control square; setting Size raises OnResize
                // again, and on that pass the check succeeds.
                Size = new Size(Size.Width, Size.Width);
            }
            var path = new GraphicsPath();//新建一个path
            path.AddEllipse(0, 0, Width, Height); //给path添加一个椭圆
            var old = Region;
            // Clips the control to the ellipse so that the corners are not part of it; the
            // previous region is disposed only after it has been replaced.
            Region = new Region(path);    //把椭圆转化为region赋值给控件
            old?.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// 文本改变事件
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// 图形绘制
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            try
            {
                var g = pe.Graphics;
                Pen blackPen = new Pen(Color.Black, 1);
                SolidBrush nodeState;
                Pen statePen0, blackPen0;

                int nodeD = 2 * _portR;
                // Selected node index. Negative values clamp to 0, and values past the last port
                // draw the hub and outlet in white.
                var t = _selected - _startNum;
                if (t < 0) t = 0;
                // The hub and outlet brushes take the selected inner node's colour.
                if (t < _portNum)
                {
                    statePen0 = new Pen(_points[t].Gas, 2 * _pipeR);
                    nodeState = new SolidBrush(_points[t].Gas);
                }
                else
                {
                    statePen0 = new Pen(Color.White, 2 * _pipeR);
                    nodeState = new SolidBrush(Color.White);
                }
                // Drawn under each coloured pipe, 2 px wider, which leaves a 1 px black edge on
                // each side.
                blackPen0 = new Pen(Color.Black, 2 * _pipeR + 2);

                // A circle 1 px inside the edge, so the round region does not clip it.
                g.DrawEllipse(blackPen, 1, 1, Width - 2, Height - 2);

                for (int i = 0; i < _portNum; i++)
                {
                    SolidBrush portState;
                    // Each port draws with a pen of its own; the one before is done with.
                    statePen0.Dispose();
                    // Outer end at 9/20 of the size from the centre, inner end at 1/4, both at
                    // angle 2πi/PortNum + StartAngle. With Width 100, PortNum 4, i = 1 and
                    // StartAngle 0, the angle is π/2, the outer end is at (50, 95) and the inner
                    // end at (50, 75).
                    int x = Convert.ToInt32((Width * 9 / 20) * Math.Cos(Math.PI * 2 * i / _portNum + StartAngle)) + Width / 2;
                    int y = Convert.ToInt32((Height * 9 / 20) * Math.Sin(Math.PI * 2 * i / _portNum + StartAngle)) + Height / 2;
                    int x2 = Convert.ToInt32((Width / 4) * Math.Cos(Math.PI * 2 * i / _portNum + StartAngle)) + Width / 2;
                    int y2 = Convert.ToInt32((Height / 4) * Math.Sin(Math.PI * 2 * i / _portNum + StartAngle)) + Height / 2;
                    //计算标识位
                    int tag = ((i + _startP) % _portNum) + StartNum;

                    // tag - StartNum is the port index drawn at position i; with PortNum 4, StartP
                    // 1 and StartNum 1, position 0 shows tag 2, which is index 1. The selected
                    // port draws inner end to centre in the outlet colour, and every other port
                    // draws outer end to inner end in its inner node's colour.
                    if (tag - StartNum == t)
                    {
                        statePen0 = new Pen(_outPoint.Gas, 2 * _pipeR);
                        portState = new SolidBrush(_outPoint.Gas);
                        g.DrawLine(blackPen0, x2, y2, Width / 2, Height / 2);
                        g.DrawLine(statePen0, x2, y2, Width / 2, Height / 2);
                    }
                    else
                    {
                        statePen0 = new Pen(_points[tag - StartNum].Gas, 2 * _pipeR);
                        portState = new SolidBrush(_points[tag - StartNum].Gas);
                        g.DrawLine(blackPen0, x, y, x2, y2);
                        g.DrawLine(statePen0, x, y, x2, y2);
                    }
                    // One brush is reused for each port: first the outer-end node's colour, then
                    // the inner node's colour.
                    portState.Color = _points[(tag - StartNum) + _portNum].Gas;
                    g.FillEllipse(portState, x - nodeD / 2, y - nodeD / 2, nodeD, nodeD);
                    g.DrawEllipse(blackPen, x - nodeD / 2, y - nodeD / 2, nodeD, nodeD);
                    if (_showIndex)
                    {
                        var tempSize = g.MeasureString(tag.ToString(), Font);
                        // Shifting by 7/16 of the measured text size places the label close to the
                        // node centre.
                        g.DrawString(tag.ToString(), Font, Brushes.Black, x - (tempSize.Width * 7) / 16,
                            y - (tempSize.Height * 7) / 16);
                    }
                    // Both nodes of a port show the same tag number when ShowIndex is set.
                    portState.Color = _points[tag - StartNum].Gas;
                    g.FillEllipse(portState, x2 - nodeD / 2, y2 - nodeD / 2, nodeD, nodeD);
                    g.DrawEllipse(blackPen, x2 - nodeD / 2, y2 - nodeD / 2, nodeD, nodeD);
                    if (_showIndex)
                    {
                        var tempSize = g.MeasureString(tag.ToString(), Font);
                        g.DrawString(tag.ToString(), Font, Brushes.Black, x2 - (tempSize.Width * 7) / 16,
                            y2 - (tempSize.Height * 7) / 16);
                    }
                    // Disposed inside the loop because each port creates its own brush.
                    portState.Dispose();
                }
                // The outlet sits halfway between positions OutP and OutP + 1. With PortNum 4 and
                // StartAngle 0, OutP 0 gives pi/4. Its radius stays nodeD/2 inside the edge so the
                // node is not cut off by the round region.
                int xout = Convert.ToInt32(((Width / 2) - nodeD / 2) * Math.Cos(Math.PI * (2 * _outP + 1) / _portNum + StartAngle)) + Width / 2;
                int yout = Convert.ToInt32(((Height / 2) - nodeD / 2) * Math.Sin(Math.PI * (2 * _outP + 1) / _portNum + StartAngle)) + Height / 2;
                // Drops the pen left over from the last port before making the outlet pen.
                statePen0.Dispose();
                statePen0 = new Pen(_outPoint.Gas, 2 * _pipeR);
                g.DrawLine(blackPen0, xout, yout, Width / 2, Height / 2);
                g.DrawLine(statePen0, xout, yout, Width / 2, Height / 2);

                // The hub and outlet node share nodeState, so both show the selected inner node's
                // colour, or white when no port is in range.
                g.FillEllipse(nodeState, Width / 2 - nodeD / 2, Height / 2 - nodeD / 2, nodeD, nodeD);
                g.DrawEllipse(blackPen, Width / 2 - nodeD / 2, Height / 2 - nodeD / 2, nodeD, nodeD);
                g.FillEllipse(nodeState, xout - nodeD / 2, yout - nodeD / 2, nodeD, nodeD);
                g.DrawEllipse(blackPen, xout - nodeD / 2, yout - nodeD / 2, nodeD, nodeD);
                // The control's Text is drawn at the hub, offset the same way as the port labels.
                if (!string.IsNullOrEmpty(base.Text))
                {
                    var tempSize = g.MeasureString(Text, Font);
                    g.DrawString(Text, Font, Brushes.Black, Width / 2 - (tempSize.Width * 7) / 16, Height / 2 - (tempSize.Height * 7) / 16);
                }
                blackPen.Dispose();
                nodeState.Dispose();
                statePen0.Dispose();
                blackPen0.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Clamps the selection the same way as OnPaint, so the links match what is drawn.
        /// </summary>
        private void RefreshLink()
        {
            var t = _selected - _startNum;
            if (t < 0) t = 0;
            // The second bound stops the loop before i + PortNum would fall outside the list.
            for (int i = 0; i < _portNum && i < _points.Count - _portNum; i++)
            {
                // At most one inner node is joined to the outlet; a selection at or past PortNum
                // joins none, and every port keeps its outer-end link.
                if (i == t)
                {
                    _points[i].Link(_outPoint, false);
                    _points[i].UnLink(_points[i + _portNum], false);
                }
                else
                {
                    _points[i].UnLink(_outPoint, false);
                    _points[i].Link(_points[i + _portNum], false);
                }
            }
        }

        /// <summary>
        /// Links are rebuilt before spreading, so the gas spreads along the new routes.
        /// </summary>
        private void RefreshPoint()
        {
            RefreshLink();
            for (int i = 0; i < _sourceNodes.Count; i++)
            {
                _sourceNodes[i].SpreadGas(null);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Both bitmaps this control holds are disposed, including the one used as
                // BackgroundImage.
                ValveState0.Dispose();
                ValveState1.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ParentChanged += new EventHandler(OnParentChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
