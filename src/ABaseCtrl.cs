/*
 * Base control that keeps an inner color and a rotation, and turns the rotation into a Graphics
 * transform for derived controls. Each setter stores a new value only when it differs and then
 * calls Invalidate, so assigning the same value causes no repaint. OnPaint only sets the transform
 * and draws nothing itself. A derived control must call base.OnPaint before its own drawing and
 * size that drawing with RotatedSize, as FilterPlate does.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CybeRix.Controls
{
    public class ABaseCtrl : Control
    {
        private System.ComponentModel.IContainer components;
        private Color _innerColor = SystemColors.ControlDark;
        private ROTATION_DIR _rotation;
        /// <summary>
        /// The four orientations OnPaint knows. HORIZON_UP is the zero value, so a new control
        /// starts unrotated.
        /// </summary>
        public enum ROTATION_DIR
        {
            HORIZON_UP,
            HORIZON_DOWN,
            VERTICAL_LEFT,
            VERTICAL_RIGHT
        }

        public ABaseCtrl()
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

        [Category("自定义属性")]
        [Description("阀的方向")]
        [DefaultValue(ROTATION_DIR.HORIZON_UP)]
        public ROTATION_DIR Rotation
        {
            get => _rotation;
            set
            {
                if (_rotation != value)
                {
                    OnRotationChanged(value);
                }
            }
        }

        /// <summary>
        /// The control's size in the frame that OnPaint rotates to: Width and Height swap places
        /// for the vertical rotations.
        /// </summary>
        protected Size RotatedSize =>
            Rotation == ROTATION_DIR.VERTICAL_LEFT || Rotation == ROTATION_DIR.VERTICAL_RIGHT ? new Size(Height, Width) : Size;

        /// <summary>
        /// Rotation更改时，会导致重绘
        /// </summary>
        /// <param name="value"></param>
        private void OnRotationChanged(ROTATION_DIR value)
        {
            _rotation = value;
            Invalidate();
        }

        /// <summary>
        /// Both calls prepend to the matrix, so a point in the drawing frame is first rotated and
        /// then shifted into the control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            if (Rotation == ROTATION_DIR.VERTICAL_LEFT)
            {
                // A frame point (x, y) lands at (Width - y, x). For a 20×100 control RotatedSize
                // is 100×20, and the frame corner (100, 20) maps to (0, 100), the control's
                // bottom-left corner.
                g.TranslateTransform(Width, 0);
                g.RotateTransform(90);
            }
            else if (Rotation == ROTATION_DIR.VERTICAL_RIGHT)
            {
                // A frame point (x, y) lands at (y, Height - x), so the frame's x axis runs up the
                // control from its bottom-left corner.
                g.TranslateTransform(0, Height);
                g.RotateTransform(-90);
            }
            else if (Rotation == ROTATION_DIR.HORIZON_DOWN)
            {
                // A frame point (x, y) lands at (Width - x, Height - y), which turns the drawing
                // upside down within the same size.
                g.TranslateTransform(Width, Height);
                g.RotateTransform(180);
            }
            else
            {
                // HORIZON_UP needs no transform, so the Graphics is left as it came.
                return;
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
