/*
 * Draws the symbol controls through the Ui helpers and samples single pixels to check fill colour,
 * line positions, rotation and painting under a partial clip. Most cases draw off screen; one
 * shows a real form and reads the screen, and one only counts Resize events.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class DrawnSymbolTests
    {
        [Fact]
        public void PumpPAndDrainSeparatorFillWithInnerColor()
        {
            var pump = new PumpP { Size = new Size(40, 40), InnerColor = Color.Orange };
            var drain = new DrainSeparator { Size = new Size(40, 80), InnerColor = Color.SkyBlue };

            // (10, 20) and (5, 10) lie inside each body, so they show InnerColor rather than an
            // outline.
            Ui.AssertPixel(Color.Orange, Ui.Draw(pump), 10, 20);
            Ui.AssertPixel(Color.SkyBlue, Ui.Draw(drain), 5, 10);
        }

        [Fact]
        public void SteamTrapsColouredHalfTurnsWithRotation()
        {
            var trap = new SteamTrap { Size = new Size(40, 40), InnerColor = Color.Blue };
            var up = Ui.Draw(trap);
            // Upright, the coloured half is at the lower right and the upper left stays White.
            Ui.AssertPixel(Color.Blue, up, 28, 28);
            Ui.AssertPixel(Color.White, up, 12, 12);

            // HORIZON_DOWN turns the symbol half a turn, so the two sampled points trade colours.
            trap.Rotation = ABaseCtrl.ROTATION_DIR.HORIZON_DOWN;
            var down = Ui.Draw(trap);
            Ui.AssertPixel(Color.Blue, down, 12, 12);
            Ui.AssertPixel(Color.White, down, 28, 28);
        }

        [Fact]
        public void ReducingShowsItsTriangleInInnerColorOnAForm()
        {
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = Point.Empty, ClientSize = new Size(200, 100) })
            {
                var reducing = new Reducing { Location = new Point(80, 40), Size = new Size(40, 20), InnerColor = Color.Orange };
                form.Controls.Add(reducing);
                // The form must really be shown, because Ui.Screen copies pixels from the screen
                // after pumping the message loop.
                form.Show();

                var shown = Ui.Screen(reducing);
                Ui.AssertPixel(Color.Orange, shown, 5, 10);
                // Near the top right, outside the triangle, the screen shows the form's BackColor,
                // so the control leaves that area looking like its parent.
                Ui.AssertPixel(form.BackColor, shown, 35, 2);
            }
        }

        [Fact]
        public void ReducingRaisesResize()
        {
            var reducing = new Reducing();
            int raised = 0;
            reducing.Resize += (s, e) => raised++;

            // Going from the default size to 40 by 20 must raise Resize exactly once.
            reducing.Size = new Size(40, 20);

            Assert.Equal(1, raised);
        }

        [Fact]
        public void FilterPlateAndValveCheckDrawTheirLines()
        {
            var plate = Ui.Draw(new FilterPlate { Size = new Size(20, 40) });
            // In a 20 by 40 plate, the left and right edges at mid height and a line at y = 1 are
            // black, while y = 3 below it and the inside at x = 5 are not.
            Ui.AssertPixel(Color.Black, plate, 0, 20);
            Ui.AssertPixel(Color.Black, plate, 10, 1);
            Assert.NotEqual(Color.Black.ToArgb(), plate.GetPixel(10, 3).ToArgb());
            Ui.AssertPixel(Color.Black, plate, 19, 20);
            Assert.NotEqual(Color.Black.ToArgb(), plate.GetPixel(5, 20).ToArgb());

            var check = Ui.Draw(new ValveCheck { Size = new Size(40, 40) });
            // Black runs through the centre and to the right edge, while (30, 10) in the upper
            // right stays clear.
            Ui.AssertPixel(Color.Black, check, 4, 30);
            Ui.AssertPixel(Color.Black, check, 20, 20);
            Ui.AssertPixel(Color.Black, check, 39, 20);
            Assert.NotEqual(Color.Black.ToArgb(), check.GetPixel(30, 10).ToArgb());
        }

        [Fact]
        public void APartialRepaintDrawsItsPartAtTheControlsOwnSize()
        {
            // Each control repaints only its far half, as when another window uncovers it.
            var right = new Rectangle(40, 0, 40, 80);
            var bottom = new Rectangle(0, 40, 80, 40);
            // Each sampled pixel lies inside its clip. DrawPart hands OnPaint a ClipRectangle
            // smaller than the control, so a symbol laid out from that rectangle instead of the
            // control's size would be shrunk or shifted and miss the expected pixel.
            var cases = new (Control control, Rectangle clip, int x, int y, Color expected)[]
            {
                (new DrainSeparator { Size = new Size(40, 80), InnerColor = Color.SkyBlue }, bottom, 5, 50, Color.SkyBlue),
                (new ValveCheck { Size = new Size(40, 40) }, new Rectangle(20, 0, 20, 40), 39, 20, Color.Black),
                (new FilterPlate { Size = new Size(20, 40) }, new Rectangle(10, 0, 10, 40), 19, 20, Color.Black),
                (new FilterPlate { Size = new Size(40, 20), Rotation = ABaseCtrl.ROTATION_DIR.VERTICAL_LEFT }, new Rectangle(0, 10, 40, 10), 20, 18, Color.Black),
                (new PumpP { Size = new Size(40, 40), InnerColor = Color.Orange }, new Rectangle(20, 0, 20, 40), 30, 20, Color.Orange),
                (new SteamTrap { Size = new Size(40, 40), InnerColor = Color.Blue }, new Rectangle(20, 0, 20, 40), 28, 28, Color.Blue),
                (new SwitchB { Size = new Size(80, 80), InnerColor = Color.Blue, Checked = true }, bottom, 5, 60, Color.Blue),
                (new SwitchR { Size = new Size(80, 80) }, bottom, 40, 50, Color.Black),
                (new SwitchBP { Size = new Size(80, 80) }, right, 55, 10, Color.Black),
                (new SwitchBV { Size = new Size(80, 80) }, right, 50, 10, Color.Black),
                (new SwitchBV2 { Size = new Size(80, 80) }, right, 50, 10, Color.Black),
            };

            // DrawPart starts from a new, fully transparent Bitmap whose pixels read as ARGB 0,
            // never equal to an opaque colour, so each expectation passes only where OnPaint drew.
            foreach (var c in cases)
                Ui.AssertPixel(c.expected, Ui.DrawPart(c.control, c.clip), c.x, c.y);
        }
    }
}
