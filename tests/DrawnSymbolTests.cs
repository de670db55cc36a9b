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

            Ui.AssertPixel(Color.Orange, Ui.Draw(pump), 10, 20);
            Ui.AssertPixel(Color.SkyBlue, Ui.Draw(drain), 5, 10);
        }

        [Fact]
        public void SteamTrapsColouredHalfTurnsWithRotation()
        {
            var trap = new SteamTrap { Size = new Size(40, 40), InnerColor = Color.Blue };
            var up = Ui.Draw(trap);
            Ui.AssertPixel(Color.Blue, up, 28, 28);
            Ui.AssertPixel(Color.White, up, 12, 12);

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
                form.Show();

                var shown = Ui.Screen(reducing);
                Ui.AssertPixel(Color.Orange, shown, 5, 10);
                Ui.AssertPixel(form.BackColor, shown, 35, 2);
            }
        }

        [Fact]
        public void FilterPlateAndValveCheckDrawTheirLines()
        {
            var plate = Ui.Draw(new FilterPlate { Size = new Size(20, 40) });
            Ui.AssertPixel(Color.Black, plate, 0, 20);
            Ui.AssertPixel(Color.Black, plate, 10, 1);
            Assert.NotEqual(Color.Black.ToArgb(), plate.GetPixel(10, 3).ToArgb());
            Ui.AssertPixel(Color.Black, plate, 19, 20);
            Assert.NotEqual(Color.Black.ToArgb(), plate.GetPixel(5, 20).ToArgb());

            var check = Ui.Draw(new ValveCheck { Size = new Size(40, 40) });
            Ui.AssertPixel(Color.Black, check, 4, 30);
            Ui.AssertPixel(Color.Black, check, 20, 20);
            Ui.AssertPixel(Color.Black, check, 39, 20);
            Assert.NotEqual(Color.Black.ToArgb(), check.GetPixel(30, 10).ToArgb());
        }
    }
}
