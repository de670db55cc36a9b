using System.Drawing;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class PipeNodeTests
    {
        [Fact]
        public void SettingGasOnASourceReachesALinkedNode()
        {
            var source = new PipeNode();
            var next = new PipeNode();
            source.Link(next);

            source.Gas = Color.Red;

            Assert.Equal(Color.Red, next.Gas);
        }
    }
}
