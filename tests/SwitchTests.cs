/*
 * Checks the SwitchBase controls: a click toggles Checked and with it whether port 1 carries the
 * source's gas, a disabled switch ignores clicks, and every switch fills its body with InnerColor
 * only while checked.
 */
using System;
using System.Drawing;
using Xunit;

namespace CybeRix.Controls.Tests
{
    public class SwitchTests
    {
        [Fact]
        public void AClickTogglesTheSwitchAndWithItTheSourceColourAtPortOne()
        {
            var sw = new SwitchB();
            var source = new PipeNode();
            source.Link(sw.Points[0]);
            sw.SourceNodes.Add(source);
            source.Gas = Color.Red;
            // Unchecked, port 1 stays White although the source feeding port 0 is Red.
            Assert.Equal(Color.White, sw.Points[1].Gas);

            Ui.Click(sw);
            Assert.True(sw.Checked);
            Assert.Equal(Color.Red, sw.Points[1].Gas);

            Ui.Click(sw);
            Assert.False(sw.Checked);
            Assert.Equal(Color.White, sw.Points[1].Gas);
        }

        [Fact]
        public void ADisabledSwitchIgnoresTheClick()
        {
            var sw = new SwitchR { Enabled = false };

            // Ui.Click calls OnMouseClick directly, skipping the window messages Windows withholds
            // from a disabled control, so the switch's own code must honour Enabled.
            Ui.Click(sw);

            Assert.False(sw.Checked);
        }

        [Theory]
        [InlineData(typeof(SwitchB))]
        [InlineData(typeof(SwitchBV))]
        [InlineData(typeof(SwitchBV2))]
        [InlineData(typeof(SwitchBP))]
        [InlineData(typeof(SwitchR))]
        public void TheBodyIsDrawnInInnerColorWhileCheckedAndWhiteWhileNot(Type type)
        {
            // Each type needs a public parameterless constructor and must derive from SwitchBase
            // for this cast.
            var sw = (SwitchBase)Activator.CreateInstance(type);
            sw.Size = new Size(80, 80);
            sw.InnerColor = Color.Blue;
            Ui.AssertPixel(Color.White, Ui.Draw(sw), 5, 60);

            sw.Checked = true;
            Ui.AssertPixel(Color.Blue, Ui.Draw(sw), 5, 60);
        }
    }
}
