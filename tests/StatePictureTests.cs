/*
 * Checks the controls that show their state as a BackgroundImage: each state change swaps in a
 * different Bitmap, and returning to a state brings back the very same object rather than a new
 * one. FID also draws a dot whose colour follows IsIgniting and Status.
 */
using System.Drawing;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class StatePictureTests
    {
        [Fact]
        public void PumpTcdAndValveSwapTheirPictureAndBack()
        {
            var pump = new Pump();
            var tcd = new TCD();
            var valve = new Valve();
            // The starting pictures are kept to compare by reference after the round trip.
            Image pumpOff = pump.BackgroundImage, tcdShut = tcd.BackgroundImage, valveOff = valve.BackgroundImage;

            pump.Status = true;
            tcd.IsOpen = true;
            valve.Checked = true;

            Assert.All(new[] { pumpOff, tcdShut, valveOff, pump.BackgroundImage, tcd.BackgroundImage, valve.BackgroundImage },
                image => Assert.IsType<Bitmap>(image));
            Assert.NotSame(pumpOff, pump.BackgroundImage);
            Assert.NotSame(tcdShut, tcd.BackgroundImage);
            Assert.NotSame(valveOff, valve.BackgroundImage);

            pump.Status = false;
            tcd.IsOpen = false;
            valve.Checked = false;

            Assert.Same(pumpOff, pump.BackgroundImage);
            Assert.Same(tcdShut, tcd.BackgroundImage);
            Assert.Same(valveOff, valve.BackgroundImage);
        }

        [Fact]
        public void FidHasAPictureForStatusZeroToTwoAndFallsBackToZero()
        {
            var fid = new FID();
            var pictures = new Image[3];
            for (int status = 0; status <= 2; status++)
            {
                fid.Status = status;
                pictures[status] = fid.BackgroundImage;
            }

            Assert.All(pictures, image => Assert.IsType<Bitmap>(image));
            // Image does not override Equals, so the set compares by reference and three entries
            // means three distinct pictures.
            Assert.Equal(3, new System.Collections.Generic.HashSet<Image>(pictures).Count);
            // Status 3 has no picture of its own and shows the one for 0.
            fid.Status = 3;
            Assert.Same(pictures[0], fid.BackgroundImage);
        }

        [Fact]
        public void PipeArrowHasAPictureForEachDirection()
        {
            var arrow = new PipeArrow();
            var left = arrow.BackgroundImage;
            var seen = new System.Collections.Generic.HashSet<Image> { left };

            foreach (var dir in new[] { PipeArrow.ArrowDir.UP, PipeArrow.ArrowDir.RIGHT, PipeArrow.ArrowDir.DOWN })
            {
                arrow.Status = dir;
                Assert.IsType<Bitmap>(arrow.BackgroundImage);
                // Add returns false for an image already seen, so each direction must have its own
                // picture.
                Assert.True(seen.Add(arrow.BackgroundImage));
            }
            arrow.Status = PipeArrow.ArrowDir.LEFT;
            // LEFT, the starting direction, restores that first picture.
            Assert.Same(left, arrow.BackgroundImage);
        }

        [Fact]
        public void FidDrawsItsDotRedWhileIgnitingAndBlackAtStatusThree()
        {
            var fid = new FID { Size = new Size(60, 80), IsIgniting = true };
            Ui.AssertPixel(Color.Red, Ui.Draw(fid), 41, 61);

            // At Status 3 the dot is black although IsIgniting is still true.
            fid.Status = 3;
            Ui.AssertPixel(Color.Black, Ui.Draw(fid), 41, 61);

            fid.Status = 0;
            fid.IsIgniting = false;
            // Not igniting at Status 0, the dot at (41, 61) is anything but red.
            Assert.NotEqual(Color.Red.ToArgb(), Ui.Draw(fid).GetPixel(41, 61).ToArgb());
        }
    }
}
