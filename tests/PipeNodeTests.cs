/*
 * Exercises PipeNode links and gas spreading: links are symmetric and never duplicated, UnLinkAll
 * clears both sides, setting Gas reaches every connected node, and the spread terminates on a
 * closed loop.
 */
using System.Drawing;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class PipeNodeTests
    {
        [Fact]
        public void LinkAndUnLinkWorkBothWaysAndListANeighbourOnce()
        {
            var a = new PipeNode();
            var b = new PipeNode();

            a.Link(b);
            // The repeated Link, from either side, must not add b a second time.
            a.Link(b);
            b.Link(a);
            Assert.Equal(new[] { b }, a.ConnectedP);
            Assert.Equal(new[] { a }, b.ConnectedP);

            // Unlinking from b's side clears a's list too.
            b.UnLink(a);
            Assert.Empty(a.ConnectedP);
            Assert.Empty(b.ConnectedP);
        }

        [Fact]
        public void UnLinkAllDropsEveryNeighbourOnBothSides()
        {
            var hub = new PipeNode();
            var neighbours = new[] { new PipeNode(), new PipeNode(), new PipeNode() };
            foreach (var n in neighbours)
                hub.Link(n);

            hub.UnLinkAll();

            Assert.Empty(hub.ConnectedP);
            Assert.All(neighbours, n => Assert.Empty(n.ConnectedP));
        }

        [Fact]
        public void SettingGasSpreadsAlongTheChainAndThroughTheBody()
        {
            var source = new PipeNode();
            var pipe = new PipeNode();
            var column = new Column();
            var beyond = new PipeNode();
            source.Link(pipe);
            pipe.Link(column.Points[0]);
            column.Points[1].Link(beyond);

            source.Gas = Color.Red;

            Assert.Equal(Color.Red, pipe.Gas);
            Assert.Equal(Color.Red, column.Points[0].Gas);
            // Only the column, as the body of Points[0], hands the gas on to Points[1].
            Assert.Equal(Color.Red, column.Points[1].Gas);
            Assert.Equal(Color.Red, beyond.Gas);
        }

        /// <summary>
        /// Counts how often a node reports a change to its body through IPipeBody.
        /// </summary>
        class CountingBody : IPipeBody
        {
            public int Calls;
            public void OnNodeChanged(PipeNode p) { Calls++; }
        }

        [Fact]
        public void SettingGasOnAClosedLoopReachesEveryNodeAndEnds()
        {
            var loop = new[] { new PipeNode(), new PipeNode(), new PipeNode() };
            var bodies = new[] { new CountingBody(), new CountingBody(), new CountingBody() };
            for (int i = 0; i < loop.Length; i++)
            {
                loop[i].SetBody(bodies[i]);
                // (i + 1) % 3 links node 2 back to node 0, closing the ring 0-1-2-0.
                loop[i].Link(loop[(i + 1) % loop.Length]);
            }

            // The spread has to stop on its own here, since every node reachable from 0 leads back
            // to it.
            loop[0].Gas = Color.Red;

            Assert.All(loop, n => Assert.Equal(Color.Red, n.Gas));
            // Once for each way round from the source; circling the loop would tell them thousands of times.
            Assert.All(bodies, b => Assert.InRange(b.Calls, 1, 2));
        }
    }
}
