/*
 * Shows a pipe flow arrow as a stretched background bitmap, with one bitmap for each ArrowDir
 * value. Setting Status to a new direction swaps the background image and repaints. OnPaint adds
 * no drawing of its own. Dispose releases the four bitmaps along with the components container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class PipeArrow : Control
    {
        /// <summary>
        /// LEFT is the zero value, so a new control's Status is LEFT, which matches the
        /// constructor's initial image.
        /// </summary>
        public enum ArrowDir
        {
            LEFT,
            UP,
            RIGHT,
            DOWN,
        }

        private System.ComponentModel.IContainer components;
        private ArrowDir _status;
        Bitmap State_Left = Properties.Resources.Arrow_Left;
        Bitmap State_Up = Properties.Resources.Arrow_Up;
        Bitmap State_Right = Properties.Resources.Arrow_Right;
        Bitmap State_Down = Properties.Resources.Arrow_Down;

        public PipeArrow()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); // 设置属性值
            BackgroundImageLayout = ImageLayout.Stretch;
            // This must match _status's default of LEFT. The setter skips OnStatusChanged when the
            // value is unchanged, so it would never set an image for LEFT.
            BackgroundImage = State_Left;
        }

        /// <summary>
        /// 箭头方向
        /// </summary>
        [Category("自定义属性")]
        [Description("箭头方向")]
        public ArrowDir Status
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

        /// <summary>
        /// _status 改变时重画
        /// </summary>
        /// <param name="value"></param>
        private void OnStatusChanged(ArrowDir value)
        {
            _status = value;
            switch (_status)
            {
                case ArrowDir.LEFT:
                    BackgroundImage = State_Left;
                    break;
                case ArrowDir.UP:
                    BackgroundImage = State_Up;
                    break;
                case ArrowDir.RIGHT:
                    BackgroundImage = State_Right;
                    break;
                case ArrowDir.DOWN:
                    BackgroundImage = State_Down;
                    break;
                // A value outside the four names keeps the previous image.
                default:
                    break;
            }
            Invalidate();
        }

        /// <summary>
        /// The background image painted by the base class is the whole picture.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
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
            // The bitmaps are released only when disposing is true.
            if (disposing)
            {
                State_Left.Dispose();
                State_Up.Dispose();
                State_Right.Dispose();
                State_Down.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
