/*
 * Checks how ValveMultiChoise links its four numbered ports to OutPoint: Selected counts from
 * StartNum, clicks step through the ports, StartP shifts where each port is drawn, and gas runs
 * from the selected port to the outlet or back.
 */
using System.Drawing;
using System.Linq;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class ValveMultiChoiseTests
    {
        static int[] LinkedToOutlet(ValveMultiChoise valve)
        {
            // Indices of the ports linked to OutPoint in both directions.
            return Enumerable.Range(0, valve.Points.Count).Where(i => Ui.Linked(valve.Points[i], valve.OutPoint)).ToArray();
        }

        [Fact]
        public void OnlyThePortSelectedCountingFromStartNumIsLinkedToTheOutlet()
        {
            var valve = new ValveMultiChoise { StartNum = 1 };

            valve.Selected = 3;
            // Selected 3 counting from StartNum 1 is port index 2.
            Assert.Equal(new[] { 2 }, LinkedToOutlet(valve));

            // Below StartNum acts as port 0.
            valve.Selected = -4;
            Assert.Equal(new[] { 0 }, LinkedToOutlet(valve));

            // Past the last port nothing is linked.
            valve.Selected = 5;
            // 5 - 1 = 4 is one past the last of ports 0 to 3.
            Assert.Empty(LinkedToOutlet(valve));

            // StartNum set after Selected, as the designer writes them, moves the link as well.
            valve.StartNum = 3;
            // Selected stays 5, and 5 - 3 = 2.
            Assert.Equal(new[] { 2 }, LinkedToOutlet(valve));
        }

        [Fact]
        public void WithStartPEachPortIsDrawnWhereItsNumberStands()
        {
            var valve = new ValveMultiChoise { Size = new Size(100, 100), StartP = 1 };
            valve.Points[1].SetGasWithoutSpread(Color.Blue);
            valve.Selected = 1;

            // Position 0, on the right, is numbered 1: it shows port 1, and the pipe runs to it.
            var drawn = Ui.Draw(valve);
            Ui.AssertPixel(Color.Blue, drawn, 90, 50);
            Ui.AssertPixel(Color.White, drawn, 50, 90);
        }

        [Fact]
        public void AClickStepsThroughThePortsAndWraps()
        {
            var valve = new ValveMultiChoise { StartNum = 2 };

            var seen = Ui.ClickAndRead(valve, () => valve.Selected, 5);

            // The first click lands on StartNum 2; after 5, which is StartNum + 3, it wraps back.
            Assert.Equal(new[] { 2, 3, 4, 5, 2 }, seen);
        }

        [Fact]
        public void TheSelectedPortFeedsTheOutletUnlessTheOutletPointsIn()
        {
            var valve = new ValveMultiChoise();
            valve.Points[1].SetGasWithoutSpread(Color.Blue);
            valve.Selected = 1;
            Assert.Equal(Color.Blue, valve.OutPoint.Gas);

            var upstream = new PipeNode();
            upstream.Link(valve.Points[2]);
            foreach (var port in valve.Points)
                port.SetGasWithoutSpread(Color.Blue);
            valve.OutPoint.Dir = PIPE_DIR.IN;
            // With OutPoint set to IN the flow reverses: the outlet's Red goes to the selected
            // port and on upstream, and the unselected ports return to White although they were
            // set Blue.
            valve.OutPoint.SetGasWithoutSpread(Color.Red);

            valve.Selected = 2;

            Assert.Equal(Color.Red, valve.Points[2].Gas);
            Assert.Equal(Color.Red, upstream.Gas);
            Assert.All(new[] { 0, 1, 3 }, i => Assert.Equal(Color.White, valve.Points[i].Gas));
        }
    }
}
