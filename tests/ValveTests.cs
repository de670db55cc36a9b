/*
 * Checks that Valve pairs its ports by Checked and Reverted, drops the links of removed ports when
 * PortNum shrinks, extends the pairing when it grows, and draws each arc in its port's gas.
 */
using System.Drawing;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class ValveTests
    {
        /// <summary>
        /// Unturned, 1 pairs with 0 and 3 with 2; turned, 1 pairs with 2 and 3 with 0.
        /// </summary>
        static void AssertPairs(Valve valve, bool turned)
        {
            var p = valve.Points;
            Assert.Equal(!turned, Ui.Linked(p[1], p[0]));
            Assert.Equal(!turned, Ui.Linked(p[3], p[2]));
            Assert.Equal(turned, Ui.Linked(p[1], p[2]));
            Assert.Equal(turned, Ui.Linked(p[3], p[0]));
        }

        [Fact]
        public void ThePortPairsFollowCheckedAndReverted()
        {
            var valve = new Valve();
            AssertPairs(valve, false);

            valve.Checked = true;
            AssertPairs(valve, true);

            valve.Reverted = true;
            // Reverted inverts Checked, so the pairing turns only when exactly one of them is
            // true.
            AssertPairs(valve, false);

            valve.Checked = false;
            AssertPairs(valve, true);
        }

        [Fact]
        public void LoweringPortNumUnlinksTheRemovedNodes()
        {
            var valve = new Valve();
            var removed = valve.Points[3];
            var outside = new PipeNode();
            removed.Link(outside);

            valve.PortNum = 2;

            Assert.Equal(2, valve.Points.Count);
            Assert.Empty(removed.ConnectedP);
            Assert.Empty(outside.ConnectedP);
            // Pair 1 to 0 survives the shrink from four ports to two.
            Assert.True(Ui.Linked(valve.Points[1], valve.Points[0]));
        }

        [Fact]
        public void RaisingPortNumOnACheckedValveMovesTheLastPairOnFromPortZero()
        {
            var valve = new Valve { Checked = true };

            valve.PortNum = 6;

            var p = valve.Points;
            Assert.True(Ui.Linked(p[3], p[4]));
            Assert.True(Ui.Linked(p[5], p[0]));
            // With six ports the checked pairing runs 1-2, 3-4, 5-0: the wrap to port 0 moves to
            // the new last pair.
            Assert.False(Ui.Linked(p[3], p[0]));
        }

        [Fact]
        public void TheArcsAreDrawnInTheirPortsGas()
        {
            var valve = new Valve { Size = new Size(100, 100) };
            var source = new PipeNode();
            source.Link(valve.Points[0]);
            valve.SourceNodes.Add(source);
            source.Gas = Color.Red;

            // Unchecked, arc 0 (0 to 90 degrees) carries port 0's gas and arc 2 (180 to 270) port 2's.
            var drawn = Ui.Draw(valve);
            Ui.AssertPixel(Color.Red, drawn, 78, 78);
            // The sampled points put arc 0 at the lower right and arc 2 at the upper left; port 2
            // stays White because unchecked port 0 is paired with port 1, not 2.
            Ui.AssertPixel(Color.White, drawn, 22, 22);

            // Checked, port 0 feeds port 3, and arc 3 (270 to 360) carries it.
            valve.Checked = true;
            Ui.AssertPixel(Color.Red, Ui.Draw(valve), 78, 22);
        }
    }
}
