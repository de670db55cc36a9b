/*
 * Draws a round valve whose ports sit evenly on a circle and joins neighbouring ports in pairs
 * through PipeNode links. The exclusive-or of Checked and Reverted picks the pairing. When it is
 * false, port 2k joins port 2k+1. When it is true, port 2k+1 joins port 2k+2, wrapping to port 0.
 * Any change of state or port count relinks the ports, asks each node in SourceNodes to spread its
 * gas again, then repaints. Painting draws a coloured arc for each joined pair and a coloured dot
 * for each port, both in the nodes' Gas colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class Valve : Control, IPipeBody
    {
        /// <summary>
        /// _reverted inverts the pairing chosen by _checked but does not change which background
        /// image is shown; the image follows _checked alone.
        /// </summary>
        private bool _reverted;
        private bool _checked;
        private bool _showIndex;
        private Bitmap ValveState0 = Properties.Resources.Valve_0;
        private Bitmap ValveState1 = Properties.Resources.Valve_1;

        /// <summary>
        /// Count of ports in use; OnPortNumChanged grows or trims _points to this length.
        /// </summary>
        private int _portNum = 4;
        private List<PipeNode> _points = new List<PipeNode>();
        /// <summary>
        /// Each node here gets SpreadGas(null) after every relink; nothing in this class adds to
        /// the list.
        /// </summary>
        private List<PipeNode> _sourceNodes = new List<PipeNode>();

        public Valve()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            BackgroundImage = ValveState0;
            BackgroundImageLayout = ImageLayout.Stretch;

            // Every port starts with Level 100 and is bound to this valve before the first
            // RefreshLink sets up the pairing for the default state.
            for (int i = 0; i < _portNum; ++i)
            {
                _points.Add(new PipeNode());
            }

            for(int i=0;i<_points.Count;++i)
            {
                _points[i].Level = 100;
                _points[i].SetBody(this);
            }

            RefreshLink();
        }

        #region 属性
        [Description("默认状态反转"), Category("自定义属性"), DefaultValue(false)]
        public bool Reverted
        {
            get { return _reverted; }
            set
            {
                if (_reverted != value)
                {
                    _reverted = value;
                    // OnCheckChanged is reused with the unchanged Checked value so the ports are
                    // relinked and repainted under the new inversion.
                    OnCheckChanged(_checked);
                }
            }
        }

        [Description("阀的状态"), Category("自定义属性"), DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    // OnCheckChanged stores the value; the setter only filters out assignments
                    // that change nothing.
                    OnCheckChanged(value);
                }
            }
        }

        private void OnCheckChanged(bool value)
        {
            _checked = value;
            if (_checked)
            {
                BackgroundImage = ValveState1;
            }
            else
            {
                BackgroundImage = ValveState0;
            }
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
            // With an even count the last port may be linked round to port 0; that pair does not
            // outlast the count, so it is dropped before RefreshLink pairs the ports anew.
            if (_portNum > 0 && _portNum % 2 == 0)
                _points[_portNum - 1].UnLink(_points[0]);
            // The count is stored before resizing the list so the loops below and RefreshPoint
            // work against the new value.
            _portNum = value;
            if(_points.Count<_portNum)
            {
                // New ports get the same Level and body binding as those made in the constructor.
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
                    // A removed port is unlinked from everything first, so no kept port stays
                    // linked to a node that has left the list.
                    _points[_points.Count - 1].UnLinkAll();
                    _points.RemoveAt(_points.Count - 1);
                }
            }
            RefreshPoint();
            Invalidate();
        }

        [Description("阀的气路点"), Category("自定义属性")]
        public List<PipeNode> Points
        {
            // Returns the live list rather than a copy, so edits to it do not change PortNum.
            get { return _points; }
        }

        [Description("阀的气路源节点"), Category("自定义属性")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CollectionConverter))]
        public List<PipeNode> SourceNodes
        {
            get { return _sourceNodes; }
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
            // Rebinds each port to this valve and reruns linking and gas spreading whenever the
            // parent changes; the handler is attached in InitializeComponent.
            for (int i = 0; i < _portNum && i < _points.Count; ++i)
            {
                _points[i].SetBody(this);
            }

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
                // Going through the Checked setter toggles the state and so also relinks and
                // repaints.
                Checked = !_checked;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Height is forced to Width; that Size assignment raises a second resize, which finds
            // the sides equal and only rebuilds the region.
            if (Size.Height != Size.Width)
            {
                Size = new Size(Size.Width, Size.Width);
            }

            // Clips the control to the ellipse filling its bounds; the previous region is disposed
            // only after the new one is in place.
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
                // Pipe half-width: 4 on a 100-pixel-wide valve, which gives an 8-pixel coloured
                // arc.
                int normal_width = this.Width / 25;
                Graphics g = pe.Graphics;

                Pen p = new Pen(Color.Black, 1);
                
                g.DrawEllipse(p, 1, 1, this.Width - 2, this.Height - 2);

                for (int i = 0; i < _portNum; ++i)
                {
                    // Arc i joins port i to port i+1, so only arcs whose parity matches the
                    // pairing are drawn: even i when Checked xor Reverted is false, odd i when
                    // true.
                    if(i%2 == Convert.ToInt32(_checked^_reverted))
                    {
                        Pen pi;

                        if (i < _points.Count)
                        {
                            pi = new Pen(_points[i].Gas, normal_width*2);
                        }
                        else
                        {
                            pi = new Pen(Color.White, normal_width * 2);
                        }

                        // The coloured arc lies on the circle of radius 4/10 of the width that the
                        // port dots also use. It starts at 360*i/PortNum degrees and sweeps
                        // 360/PortNum, so with 4 ports arc 1 spans 90 to 180 degrees. The two
                        // black arcs, one half-width outside and one inside, trace its edges.
                        g.DrawArc(pi, this.Width / 10, this.Height / 10, this.Width*8 / 10, this.Height*8 / 10, 360 * i / _portNum, 360 / _portNum);
                        g.DrawArc(p, this.Width / 10 - normal_width, this.Height / 10 - normal_width, this.Width * 8 / 10 + normal_width * 2, this.Height * 8 / 10 + normal_width * 2, 360 * i / _portNum, 360 / _portNum);
                        g.DrawArc(p, this.Width / 10 + normal_width, this.Height / 10 + normal_width, this.Width * 8 / 10 - normal_width*2, this.Height * 8 / 10 - normal_width*2, 360 * i / _portNum, 360 / _portNum);
                        pi.Dispose();
                    }
                }

                for (int i = 0; i < _portNum; ++i)
                {
                    SolidBrush pi;

                    if (i < _points.Count)
                    {
                        pi = new SolidBrush(_points[i].Gas);
                    }
                    else
                    {
                        pi = new SolidBrush(Color.White);
                    }

                    int portD = this.Width / 10;
                    int mx, my;
                    // Port i sits at angle 2πi/PortNum, measured clockwise from the right because
                    // screen y grows downward. On a 100-pixel valve with 4 ports, port 1 is at
                    // (50, 90).
                    mx = Convert.ToInt32(this.Width*2/5 * Math.Cos(Math.PI * 2* i / _portNum)) + this.Width / 2;
                    my = Convert.ToInt32(this.Height*2/5 * Math.Sin(Math.PI * 2 * i / _portNum)) + this.Height / 2;
                    g.FillEllipse(pi, mx - portD / 2, my - portD / 2, portD, portD);
                    g.DrawEllipse(p, mx - portD / 2, my - portD / 2, portD, portD);
                    if (_showIndex)
                    {
                        SizeF s = g.MeasureString(i.ToString(), this.Font);
                        // The 7/16 offsets place the number roughly centred on its dot.
                        g.DrawString(i.ToString(), this.Font, Brushes.Black, mx - s.Width * 7 / 16, my - s.Height * 7 / 16);
                    }
                    pi.Dispose();
                }

                if(!string.IsNullOrEmpty(Text))
                {
                    SizeF s = g.MeasureString(Text, this.Font);
                    g.DrawString(Text, this.Font, Brushes.Black, this.Width / 2 - s.Width * 7 / 16, this.Height / 2 - s.Height * 7 / 16);
                }
                p.Dispose();
            }
            catch { }
        }
        #endregion 事件

        /// <summary>
        /// Visits each odd port and both links and unlinks it, so switching state removes the old
        /// pairing as it makes the new one. With 4 ports and the state true, port 1 links 2 and
        /// unlinks 0, and port 3 links 0 and unlinks 2. When false, the pairs are (0,1) and (2,3).
        /// With five ports one is left unpaired: port 4 when false, port 0 when true.
        /// </summary>
        private void RefreshLink()
        {
            for (int i = 1; i < _portNum && i < _points.Count; i += 2)
            {
                if (_checked ^ _reverted)
                {
                    _points[i].Link(_points[(i + 1) % _portNum], false);
                    _points[i].UnLink(_points[i - 1], false);
                }
                else
                {
                    _points[i].UnLink(_points[(i + 1) % _portNum], false);
                    _points[i].Link(_points[i - 1], false);
                }
            }
        }

        private void RefreshPoint()
        {
            // Links must be current before gas is spread again from the source nodes.
            RefreshLink();

            for(int i=0;i<_sourceNodes.Count;++i)
            {
                _sourceNodes[i].SpreadGas(null);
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
            // Valve
            // 
            this.ParentChanged += new System.EventHandler(this.OnParentChanged);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        #endregion
        #endregion 自动生成代码
    }
}
