/*
 * Shows a flame detector as one of three stretched background bitmaps chosen by Status, and can
 * mark it with a 4×4 dot placed two thirds across and three quarters down. Status 0, 1 and 2 pick
 * the matching bitmap, and any other value shows the first one. OnPaint then draws a black dot
 * when Status is 3, and otherwise a red dot while IsIgniting is true. Each setter stores its value
 * and repaints only when it changes. Dispose releases the three bitmaps along with the components
 * container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class FID : Control 
    {
        private System.ComponentModel.IContainer components;
        private int _status = 0;
        private Color _color = SystemColors.Control;
        private bool _isIgniting = false;
        /// <summary>
        /// The bitmaps are kept in fields so Status can switch between them without reloading, and
        /// they are disposed in Dispose.
        /// </summary>
        Bitmap FIDState0 = Properties.Resources.FID1;
        Bitmap FIDState1 = Properties.Resources.FID2;
        Bitmap FIDState2 = Properties.Resources.FID3;

        public FID()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); // 设置属性值
            BackgroundImageLayout = ImageLayout.Stretch;
            // Matches the default Status of 0.
            BackgroundImage = FIDState0;
        }

        /// <summary>
        /// 颜色
        /// </summary>
        [Category("自定义属性")]
        [Description("FID颜色")]
        [DefaultValue(typeof(Color), "Control")]
        public Color FIDColor
        {
            get => _color;
            set
            {
                if(_color != value)
                {
                    OnFIDColorChanged(value);
                }
            }
        }

        private void OnFIDColorChanged(Color value)
        {
            _color = value;
            Invalidate();
        }

        /// <summary>
        /// 火焰状态
        /// </summary>
        [Category("自定义属性")]
        [Description("FID火焰状态")]
        [DefaultValue(0)]
        public int Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    OnStatusChanged(value);
                }
            }
        }

        private void OnStatusChanged(int value)
        {
            _status = value;
            // Status 3 falls to the default case and shows the first bitmap; OnPaint then adds the
            // black dot for it.
            switch (_status)
            {
                case 0:
                    BackgroundImage = FIDState0;
                    break;
                case 1:
                    BackgroundImage = FIDState1;
                    break;
                case 2:
                    BackgroundImage = FIDState2;
                    break;
                default:
                    BackgroundImage = FIDState0;
                    break;
            }
            Invalidate();

        }

        [Category("自定义属性")]
        [Description("FID点火状态")]
        [DefaultValue(false)]
        public bool IsIgniting
        {
            get => _isIgniting;
            set
            {
                if (_isIgniting != value)
                {
                    OnIsIgnitingChanged(value);
                }
            }
        }

        private void OnIsIgnitingChanged(bool value)
        {
            _isIgniting = value;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            try
            {
                Graphics g = pe.Graphics;
                SolidBrush onOff = new SolidBrush(Color.Red);

                // Status 3 takes precedence, so IsIgniting has no visible effect while Status is
                // 3.
                if (_status == 3)
                {
                    // For a 60×40 control the dot's top-left corner is at (40, 30). Its size stays
                    // 4×4 whatever the control's size.
                    g.FillEllipse(Brushes.Black, Width * 2/3, Height * 3 / 4, 4, 4);
                }
                else if (_isIgniting)
                {
                    g.FillEllipse(onOff, Width * 2 / 3, Height * 3 / 4, 4, 4);
                }
                onOff.Dispose();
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
            // The bitmaps are disposed only when disposing is true, not on the finalizer path.
            if (disposing)
            {
                FIDState0.Dispose();
                FIDState1.Dispose();
                FIDState2.Dispose();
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
            // FID
            // 
            this.ResumeLayout(false);

        }

        #endregion
    }
}
