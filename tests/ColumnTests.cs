/*
 * Checks how a Column passes gas between its two nodes: the node written to must point out and
 * have a high enough Level, and the body is painted in the gas of the node with the lower Level.
 */
using System.Drawing;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class ColumnTests
    {
        [Fact]
        public void AnIncomingOrLowerLevelNodeIsNotOverwritten()
        {
            var column = new Column();
            var feed = new PipeNode();
            feed.Link(column.Points[0]);
            var other = column.Points[1];

            // Dir IN keeps the far port at its initial White even though the feed changes.
            other.Dir = PIPE_DIR.IN;
            feed.Gas = Color.Red;
            Assert.Equal(Color.White, other.Gas);

            other.Dir = PIPE_DIR.OUT;
            // Level 99 still blocks the copy; 100, below, lets Green through.
            other.Level = 99;
            feed.Gas = Color.Blue;
            Assert.Equal(Color.White, other.Gas);

            other.Level = 100;
            feed.Gas = Color.Green;
            Assert.Equal(Color.Green, other.Gas);
        }

        [Fact]
        public void TheColumnIsDrawnInTheGasOfItsLowestLevelNode()
        {
            var column = new Column { Size = new Size(100, 60) };
            var low = new PipeNode();
            var high = new PipeNode();
            low.Link(column.Points[1]);
            high.Link(column.Points[0]);
            // Points[1] at Level 50 is the lower node, so the pixel near the bottom left shows its
            // Blue, although Red was set later and reached Points[0].
            column.Points[1].Level = 50;

            low.Gas = Color.Blue;
            high.Gas = Color.Red;

            Assert.Equal(Color.Red, column.Points[0].Gas);
            Ui.AssertPixel(Color.Blue, Ui.Draw(column), 4, 54);
        }
    }
}
