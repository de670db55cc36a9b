/*
 * Shows a TCD symbol as a zoomed background image that switches between two resource images with
 * IsOpen. Setting IsOpen to a new value swaps the image and repaints, while equal values are
 * ignored. OnPaint adds nothing beyond the base painting of that background.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CybeRix.Controls.Properties;

namespace CybeRix.Controls
{
    /// <summary>
    /// TCD
    /// </summary>
    public class TCD : Control
    {
        private bool _isOpen = false;
        private IContainer components = null;
        private Image TCDState0 = Resources.TCD1;
        private Image TCDState1 = Resources.TCD2;
        public TCD()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.BackgroundImageLayout = ImageLayout.Zoom;
            // This replaces the background image that InitializeComponent loaded from the resource
            // manager, so a new control always starts with TCDState0.
            this.BackgroundImage = TCDState0;
        }

        /// <summary>
        /// TCD开关状态
        /// </summary>
        [Category("自定义属性"), Description("TCD开关状态"), DefaultValue(false)]
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                if (_isOpen != value)
                {
                    OnIsOpenChanged(value);
                }
            }
        }

        private void OnIsOpenChanged(bool value)
        {
            _isOpen = value;

            if (_isOpen)
            {
                BackgroundImage = TCDState1;
            }
            else
            {
                BackgroundImage = TCDState0;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The state images belong to this control and are released with it. components stays
            // null here because InitializeComponent never creates a Container.
            if (disposing)
            {
                TCDState0.Dispose();
                TCDState1.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TCD));
            this.SuspendLayout();
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.ResumeLayout(false);
        }

    }
}
