/*
 * Base class for the valve controls: a two-port pipe body that a click opens or closes, drawn as
 * two triangles meeting at (width/2, height*3/4). The constructor creates its two PipeNode ports
 * and gives them this control as their body, and Checked decides whether port 1 is linked to port
 * 0. Changing Checked relinks the ports, has each source node spread gas again, and repaints.
 * OnPaint rotates the Graphics for the vertical orientations and leaves that transform in place.
 * Derived classes that call base.OnPaint first therefore draw in the same rotated frame, whose
 * size RotatedSize reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CybeRix.Controls
{
    public class SwitchBase : Control, IPipeBody
    {
        public enum ROTATION_DIR
        {
            /// <summary>
            /// 水平方向(默认)
            /// </summary>
            HORIZON,
            /// <summary>
            /// 垂直方向向左转90°
            /// </summary>
            VERTICAL_LEFT,
            /// <summary>
            /// 垂直方向开关向右转90°
            /// </summary>
            VERTICAL_RIGHT,
        }

        /// <summary>
        /// This is the number of ports. RefreshLink bounds its loop by it as well as by the list
        /// length, and wraps the partner index with it.
        /// </summary>
        private int _portNum = 2;
        private int _diameter = 20;
        private bool _checked = false;//阀的状态       
        private ROTATION_DIR _rotation = ROTATION_DIR.HORIZON;
        /// <summary>
        /// The ports are created in the constructor. SourceNodes is filled from outside, and each
        /// of its nodes is asked to spread gas after a relink.
        /// </summary>
        private List<PipeNode> _points = new List<PipeNode>();
        private List<PipeNode> _sourceNodes = new List<PipeNode>();

        private Color _innerColor = SystemColors.ControlDark;
        private Color _color;
        private IContainer components = null;

        public SwitchBase()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The ports are created first. The next loop sets each one's level to 100 and
            // registers this control as its body, and RefreshLink then applies the unchecked
            // state.
            for (int i = 0; i < _portNum; i++)
            {
                _points.Add(new PipeNode());
            }
            //设置起始级别
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i].Level = 100;
                _points[i].SetBody(this);
            }
            RefreshLink();
        }

        /// <summary>
        /// 管道直径
        /// </summary>
        [Category("自定义属性"), Description("管道直径"), DefaultValue(20)]
        public int Diameter
        {
            get
            {
                return _diameter;
            }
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
            Invalidate();
        }

        /// <summary>
        /// 阀的状态
        /// </summary>
        [Category("自定义属性"), Description("阀的状态"), DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                if (_checked != value)
                {
                    OnCheckChanged(value);
                }
            }
        }

        private void OnCheckChanged(bool value)
        {
            _checked = value;
            // Relinking happens before the repaint, so the ports and the gas spread from the
            // sources match the new state.
            RefreshPoint();
            this.Invalidate();
        }

        /// <summary>
        /// 阀的方向
        /// </summary>
        [Category("自定义属性"), Description("阀的方向"), DefaultValue(ROTATION_DIR.HORIZON)]
        public ROTATION_DIR Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                if (_rotation != value)
                {
                    OnRotationChanged(value);
                }
            }
        }

        private void OnRotationChanged(ROTATION_DIR value)
        {
            _rotation = value;
            // Only a repaint is needed, because RotatedSize and the paint transform both read
            // Rotation directly.
            this.Invalidate();
        }

        /// <summary>
        /// The control's size in the frame that OnPaint rotates to: Width and Height swap places
        /// for the vertical rotations.
        /// </summary>
        protected Size RotatedSize
        {
            get
            {
                // For a 40×80 control in either vertical rotation the frame is 80×40.
                return Rotation == ROTATION_DIR.HORIZON ? Size : new Size(Height, Width);
            }
        }

        /// <summary>
        /// 阀的气路点
        /// </summary>
        [Category("自定义属性"), Description("阀的气路点")]
        public List<PipeNode> Points
        {
            get
            {
                return this._points;
            }
        }

        /// <summary>
        /// 阀的气路源节点
        /// </summary>
        [Category("自定义属性"), Description("阀的气路源节点"), TypeConverter(typeof(CollectionConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<PipeNode> SourceNodes
        {
            // The designer serializes this list's items into the existing list, which has no
            // setter.
            get
            {
                return this._sourceNodes;
            }
        }

        /// <summary>
        /// 管道内部颜色
        /// </summary>
        [Category("自定义属性"), Description("管道内部颜色"), DefaultValue(typeof(Color), "ControlDark")]
        public Color InnerColor
        {
            get
            {
                return _innerColor;
            }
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
            // This caches the display colour; OnPaint recomputes it from GetColor on every paint.
            _color = GetColor();
            this.Invalidate();
        }

        public void OnNodeChanged(PipeNode p)
        {
            for (int i = 0; i < _points.Count && i < _portNum; i++)
            {
                if (_points[i] == p)
                {
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // A click on an enabled control toggles the state through the Checked setter, so
            // linking, gas spreading and the repaint all follow.
            if (this.Enabled == true)
                Checked = !_checked;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                _color = GetColor();
                SolidBrush sb = new SolidBrush(_color);

                Graphics g = pe.Graphics;
                // For VERTICAL_LEFT, rotating 90° clockwise and shifting right by Width maps a
                // frame point (x,y) to (Width−y, x). The frame's top edge therefore runs down the
                // control's right side.
                if (Rotation == ROTATION_DIR.VERTICAL_LEFT)
                {
                    g.TranslateTransform(this.Width, 0f);
                    g.RotateTransform(90f);
                }
                else if (Rotation == ROTATION_DIR.VERTICAL_RIGHT)
                {
                    // For VERTICAL_RIGHT, rotating −90° and shifting down by Height maps (x,y) to
                    // (y, Height−x), putting the frame's top along the control's left side.
                    g.TranslateTransform(0, this.Height);
                    g.RotateTransform(-90f);
                }

                // The whole control's size in the rotated frame, whatever part of it is repainted.
                int _width = RotatedSize.Width;
                int _height = RotatedSize.Height;

                //绘制画笔
                Pen pen = new Pen(Color.Black, 1);
                //绘制阀体
                Point[] pts1 = new Point[]{
                    new Point(1, _height / 2),
                    new Point(_width / 2, _height*3/4),
                    new Point(1, _height -1)};
                // pts1 and its mirror pts2 run from mid-height at the side edges down to the
                // bottom corners and meet at (width/2, height*3/4). In a 60×40 frame pts1 is
                // (1,20), (30,30), (1,39).
                Point[] pts2 = new Point[]{
                        new Point(_width - 1, _height / 2),
                        new Point(_width / 2, _height * 3 / 4),
                        new Point(_width - 1, _height - 1)
                    };

                g.FillPolygon(sb, pts1);
                g.FillPolygon(sb, pts2);
                g.DrawPolygon(pen, pts1);
                g.DrawPolygon(pen, pts2);

                if (!String.IsNullOrEmpty(this.Text))
                {
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Near;
                    // The text is left-aligned within the upper half of the frame, above the valve
                    // body.
                    Rectangle rect = new Rectangle(0, 0, _width, _height / 2);

                    g.DrawString(this.Text, this.Font, Brushes.Black, rect, format);
                    format.Dispose();
                }
                sb.Dispose();
                pen.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// 刷新管道Point
        /// </summary>
        private void RefreshPoint()
        {
            //刷新连接
            RefreshLink();
            //刷新气体
            for (int i = 0; i < _sourceNodes.Count; i++)
            {
                // SpreadGas is called with null on every source node after RefreshLink, so the gas
                // flow follows the link that was just changed.
                _sourceNodes[i].SpreadGas(null);
            }
        }

        /// <summary>
        /// 刷新Point的内部连接
        /// </summary>
        private void RefreshLink()
        {
            // With _portNum 2 only i=1 runs, pairing port 1 with port (1+1)%2=0. Checked links the
            // two ports and unchecked unlinks them.
            for (int i = 1; i < _portNum && i < _points.Count; i += 2)
            {
                if (_checked == true)
                {
                    _points[i].Link(_points[(i + 1) % _portNum], false);
                }
                else
                {
                    _points[i].UnLink(_points[(i + 1) % _portNum], false);
                }

                // Both ports of the pair are reset to white without spreading. Any spreading is
                // left to RefreshPoint's loop over SourceNodes.
                _points[i].SetGasWithoutSpread(Color.White);
                _points[(i + 1) % _portNum].SetGasWithoutSpread(Color.White);
            }
        }

        protected Color GetColor()
        {
            // Open valves show InnerColor and closed ones are white.
            if (this._checked)
            {
                return _innerColor;
            }
            else
            {
                return Color.White;
            }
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
