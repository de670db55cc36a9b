using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The controls share one Windows Forms driver, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CybeRix.Controls.Tests
{
    static class Ui
    {
        /// <summary>Clicks a control as a mouse would, through its own OnMouseClick.</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        /// <summary>Clicks the control the given number of times and reads a value after each click.</summary>
        public static List<int> ClickAndRead(Control control, Func<int> read, int clicks)
        {
            var seen = new List<int>();
            for (int i = 0; i < clicks; i++)
            {
                Click(control);
                seen.Add(read());
            }
            return seen;
        }

        /// <summary>What the control draws, at its own size.</summary>
        public static Bitmap Draw(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>What the control draws when only the clip part of it is repainted.</summary>
        public static Bitmap DrawPart(Control control, Rectangle clip)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.SetClip(clip);
                typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(control, new object[] { new PaintEventArgs(g, clip) });
            }
            return bitmap;
        }

        /// <summary>What a shown control looks like on the screen, once its window has painted.</summary>
        public static Bitmap Screen(Control control)
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, bitmap.Size);
            }
            return bitmap;
        }

        public static void AssertPixel(Color expected, Bitmap bitmap, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
        }

        public static bool Linked(PipeNode a, PipeNode b)
        {
            return a.ConnectedP.Contains(b) && b.ConnectedP.Contains(a);
        }
    }
}
