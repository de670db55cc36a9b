/*
 * Checks that ValveMultiSelector keeps PortNum inner nodes followed by PortNum outer ones, links
 * the selected inner node to OutPoint and every other inner node to its outer partner, and relinks
 * on Selected, StartNum, PortNum and clicks.
 */
using System.Drawing;
using System.Linq;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class ValveMultiSelectorTests
    {
        static void AssertLinks(ValveMultiSelector valve, int selected)
        {
            int n = valve.PortNum;
            Assert.Equal(2 * n, valve.Points.Count);
            for (int i = 0; i < n; i++)
            {
                Assert.Equal(i == selected, Ui.Linked(valve.Points[i], valve.OutPoint));
                // With the default four ports, inner node i pairs with outer node i + 4, for
                // example 2 with 6.
                Assert.Equal(i != selected, Ui.Linked(valve.Points[i], valve.Points[i + n]));
            }
        }

        [Fact]
        public void TheSelectedInnerEndFeedsTheOutletAndTheOthersTheirOuterEnds()
        {
            var valve = new ValveMultiSelector();
            var source = new PipeNode();
            source.Link(valve.Points[2]);
            valve.SourceNodes.Add(source);
            source.SetGasWithoutSpread(Color.Red);

            valve.Selected = 2;

            AssertLinks(valve, 2);
            // The source was coloured without spreading, so the Red reaches OutPoint through the
            // selection.
            Assert.Equal(Color.Red, valve.OutPoint.Gas);

            // StartNum set after Selected, as the designer writes them, moves the selection.
            valve.StartNum = 1;
            // Selected is still 2, which from StartNum 1 is index 1.
            AssertLinks(valve, 1);
        }

        [Fact]
        public void ChangingPortNumKeepsTwiceAsManyNodesAndLinksThemAnew()
        {
            var valve = new ValveMultiSelector { Selected = 1 };

            valve.PortNum = 6;
            AssertLinks(valve, 1);
            // Exactly one link per inner node shows the old links were dropped before relinking.
            Assert.All(valve.Points.Take(valve.PortNum), p => Assert.Single(p.ConnectedP));

            valve.PortNum = 3;
            AssertLinks(valve, 1);
            Assert.All(valve.Points.Take(valve.PortNum), p => Assert.Single(p.ConnectedP));
        }

        [Fact]
        public void AClickStepsThroughThePortsAndWraps()
        {
            var valve = new ValveMultiSelector { StartNum = 1 };

            var seen = Ui.ClickAndRead(valve, () => valve.Selected, 5);

            Assert.Equal(new[] { 1, 2, 3, 4, 1 }, seen);
        }
    }
}
