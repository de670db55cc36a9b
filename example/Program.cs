/*
 * Starts a window showing one of each CybeRix control. The constructor lays out five controls
 * whose pipe nodes are linked into a single chain fed by a free-standing source node. It then
 * registers that source with three of them, and only after that gives the source its Red gas, so
 * the colour spreads through links that already exist. The remaining controls are added without
 * links, each with fixed colours or states.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CybeRix.Controls;

namespace ControlsExample
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment for its COM-based
        /// features such as the clipboard and drag and drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created, which is why it comes before
            // ExampleForm is constructed on the next line.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExampleForm());
        }
    }

    /// <summary>
    /// One of each control. A red source feeds SwitchB, and the chain runs on through Valve,
    /// ValveMultiChoise, Column and ValveMultiSelector; clicking the valves changes what turns red.
    /// </summary>
    public class ExampleForm : Form
    {
        /// <summary>
        /// Head of the pipe chain; it belongs to no control, so the form holds it.
        /// </summary>
        private readonly PipeNode source = new PipeNode();

        public ExampleForm()
        {
            Text = "CybeRix.Controls example";
            ClientSize = new Size(760, 400);

            var switchB = new SwitchB { Location = new Point(20, 30), Size = new Size(80, 80), InnerColor = Color.Red, Text = "SwitchB" };
            var valve = new Valve { Location = new Point(120, 20), Size = new Size(100, 100), ShowIndex = true };
            var choise = new ValveMultiChoise { Location = new Point(240, 20), Size = new Size(100, 100) };
            var column = new Column { Location = new Point(360, 50), Size = new Size(150, 60) };
            var selector = new ValveMultiSelector { Location = new Point(530, 20), Size = new Size(100, 100) };

            source.Link(switchB.Points[0]);
            switchB.Points[1].Link(valve.Points[0]);
            valve.Points[1].Link(choise.Points[0]);
            // ValveMultiChoise is left through OutPoint, the node its selected port is linked to,
            // not through a numbered port.
            choise.OutPoint.Link(column.Points[0]);
            column.Points[1].Link(selector.Points[0]);
            // The switch tests show SwitchB passing this source's colour to its port 1 only while
            // checked.
            switchB.SourceNodes.Add(source);
            valve.SourceNodes.Add(source);
            selector.SourceNodes.Add(source);
            // Set last so the spread starts after every link above is in place.
            source.Gas = Color.Red;

            // Everything after the first five has no pipe links; colour, checked state, rotation
            // or status is fixed at construction.
            Controls.AddRange(new Control[]
            {
                switchB, valve, choise, column, selector,
                new SwitchBV { Location = new Point(20, 150), Size = new Size(80, 80), InnerColor = Color.Blue, Checked = true },
                new SwitchBV2 { Location = new Point(110, 150), Size = new Size(80, 80), InnerColor = Color.Blue },
                new SwitchBP { Location = new Point(200, 150), Size = new Size(80, 80), InnerColor = Color.Green, Checked = true },
                new SwitchR { Location = new Point(290, 150), Size = new Size(80, 80), InnerColor = Color.Green, Checked = true, Rotation = SwitchBase.ROTATION_DIR.VERTICAL_LEFT },
                new Pump { Location = new Point(390, 160), Size = new Size(60, 60), Status = true, Text = "P1" },
                new PumpP { Location = new Point(470, 170), Size = new Size(40, 40), InnerColor = Color.Orange },
                new SteamTrap { Location = new Point(530, 170), Size = new Size(40, 40), InnerColor = Color.Blue },
                new ValveCheck { Location = new Point(590, 170), Size = new Size(40, 40) },
                new FilterPlate { Location = new Point(650, 170), Size = new Size(20, 40) },
                new FilterPlate { Location = new Point(690, 180), Size = new Size(40, 20), Rotation = ABaseCtrl.ROTATION_DIR.VERTICAL_LEFT },
                new DrainSeparator { Location = new Point(20, 270), Size = new Size(40, 80), InnerColor = Color.SkyBlue },
                new Reducing { Location = new Point(80, 300), Size = new Size(40, 20), InnerColor = Color.Orange },
                new TCD { Location = new Point(140, 280), Size = new Size(60, 60), IsOpen = true },
                new FID { Location = new Point(220, 270), Size = new Size(60, 80), Status = 1, IsIgniting = true },
                new PipeArrow { Location = new Point(300, 300), Size = new Size(40, 20), Status = PipeArrow.ArrowDir.RIGHT },
            });
        }
    }
}
