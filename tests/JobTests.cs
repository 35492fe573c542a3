/*
 * Drives the application's main window and its frame generation window the way a user would,
 * against a profile library each test writes afresh. The constructor writes three profiles, then
 * opens MainForm and finds its device control. Each test then sets controls and clicks buttons or
 * menu items found by field name through the Ui helpers. Results are checked through control
 * state, message box text and pixels of a snapshot of the device control. Dispose closes the
 * window only if a test has not already closed it, since the exit and close tests do.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceRendering;
using Xunit;

namespace ProfileTester.Tests
{
    /// <summary>
    /// One test a job, each from MainForm as Program starts it, on a profile library the test writes.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// The screens are drawn this many pixels below the device control's top; the band above
        /// holds the yellow mark that showsSwf looks for.
        /// </summary>
        private const int ScreenTop = 24;
        private readonly string _library;
        private readonly MainForm _mainForm;
        private readonly DeviceUserControl _device;

        public JobTests()
        {
            // The files are named b, a, c but hold Tall, Wide, Small, so the expected order Wide,
            // Tall, Small follows the file names, not the writing order or the profile names.
            _library = Ui.WriteLibrary(
                "b.xml", "<DeviceProfile Name=\"Tall\" Width=\"120\" Height=\"160\" />",
                "a.xml", "<DeviceProfile Name=\"Wide\" Width=\"200\" Height=\"100\" />",
                "c.xml", "<DeviceProfile Name=\"Small\" Width=\"64\" Height=\"48\" />");
            _mainForm = new MainForm();
            _mainForm.Show();
            _device = Ui.Find<DeviceUserControl>(_mainForm, "_deviceUserControl");
        }

        public void Dispose()
        {
            if (!_mainForm.IsDisposed)
                _mainForm.Close();
            _mainForm.Dispose();
        }

        private ComboBox ProfileCombo
        {
            get { return Ui.Find<ComboBox>(_mainForm, "_profileComboBox"); }
        }

        private FrameGeneratorForm OpenFrameGeneration()
        {
            Ui.Menu(_mainForm, "_frameGenerationToolStripMenuItem").PerformClick();
            // The filter keeps a frame generation window closed earlier in the same test from
            // matching.
            return _mainForm.OwnedForms.OfType<FrameGeneratorForm>().Single(form => !form.IsDisposed);
        }

        /// <summary>
        /// Selects the tab of the screen, as only the selected tab's buttons can be clicked.
        /// </summary>
        private static FrameGeneratorUserControl Tab(FrameGeneratorForm form, int screen)
        {
            // Tab indexes start at 0 while screens are numbered from 1, and each tab's control
            // name ends in its screen number.
            Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = screen - 1;
            return Ui.Find<FrameGeneratorUserControl>(form, "_frameGeneratorUserControl" + screen);
        }

        private static void SetFrame(FrameGeneratorUserControl tab, int width, int height, int rotationIndex)
        {
            Ui.Find<TextBox>(tab, "_widthTextBox").Text = width.ToString();
            Ui.Find<TextBox>(tab, "_heightTextBox").Text = height.ToString();
            // The rotation is chosen by list index; index 1 turns the frame so its width and
            // height swap, as the update test shows.
            Ui.Find<ComboBox>(tab, "_rotationComboBox").SelectedIndex = rotationIndex;
        }

        private Color DevicePixel(int x, int y)
        {
            using (Bitmap snapshot = Ui.Snapshot(_device))
                return snapshot.GetPixel(x, ScreenTop + y);
        }

        private static void AssertColor(Color expected, Color actual)
        {
            // Only the red, green and blue bytes are compared, so differences in alpha do not
            // count.
            Assert.True((expected.ToArgb() & 0xFFFFFF) == (actual.ToArgb() & 0xFFFFFF), expected + " " + actual);
        }

        [Fact]
        public void StartListsEveryProfileInBothPickers()
        {
            ToolStripMenuItem select = Ui.Menu(_mainForm, "_selectToolStripMenuItem");
            var expected = new[] { "Wide", "Tall", "Small" };

            Assert.Equal("Device Profile Tester", _mainForm.Text);
            Assert.Equal(expected, ProfileCombo.Items.Cast<object>().Select(item => item.ToString()));
            Assert.Equal(expected, select.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
        }

        [Fact]
        public void ChoosingAProfileLoadsItAndAMissingOneIsReported()
        {
            ProfileCombo.SelectedItem = "Tall";
            Assert.Equal(new Size(120, 160), _device.NativeSize);

            // The third menu entry is Small, matching the sorted order checked in the test above.
            Ui.Menu(_mainForm, "_selectToolStripMenuItem").DropDownItems[2].PerformClick();
            Assert.Equal(new Size(64, 48), _device.NativeSize);

            // The pickers were filled when the window opened, so Wide is still listed after its
            // file is gone.
            File.Delete(Path.Combine(_library, "a.xml"));
            // Ui.CloseMessageBox is expected to return the text of the message box the action
            // raises.
            Assert.Equal("Unable to find profile \"Wide\"", Ui.CloseMessageBox(() => ProfileCombo.SelectedItem = "Wide"));
            // A failed load leaves the device with an empty native size, and the window stays
            // open.
            Assert.Equal(Size.Empty, _device.NativeSize);
            Assert.False(_mainForm.IsDisposed);
        }

        [Fact]
        public void ProfileSourceEnablesOnlyItsOwnInputs()
        {
            var location = Ui.Find<TextBox>(_mainForm, "_locationTextBox");
            var browse = Ui.Find<Button>(_mainForm, "_browseButton");
            Assert.True(ProfileCombo.Enabled);
            Assert.False(location.Enabled || browse.Enabled);

            Ui.Find<RadioButton>(_mainForm, "_otherRadioButton").PerformClick();
            Assert.False(ProfileCombo.Enabled);
            Assert.True(location.Enabled && browse.Enabled);

            Ui.Find<RadioButton>(_mainForm, "_fromLibraryRadioButton").PerformClick();
            Assert.True(ProfileCombo.Enabled);
            Assert.False(location.Enabled || browse.Enabled);
        }

        [Fact]
        public void RenderInSwfFlipsCheckMarkAndDestination()
        {
            ToolStripMenuItem renderInSwf = Ui.Menu(_mainForm, "_renderInSwfToolStripMenuItem");
            Func<bool> showsSwf = () =>
            {
                using (Bitmap snapshot = Ui.Snapshot(_device))
                {
                    // Scans only the rightmost 40 columns of the band above the screens for an
                    // exact yellow pixel.
                    for (int x = _device.Width - 40; x < _device.Width; x++)
                        for (int y = 0; y < ScreenTop; y++)
                            if (snapshot.GetPixel(x, y).ToArgb() == Color.Yellow.ToArgb())
                                return true;
                }
                return false;
            };

            renderInSwf.PerformClick();
            Assert.True(renderInSwf.Checked);
            Assert.True(showsSwf());

            renderInSwf.PerformClick();
            Assert.False(renderInSwf.Checked);
            Assert.False(showsSwf());
        }

        [Fact]
        public void TurnScreensOffBlanksTheScreensUntilChosenAgain()
        {
            ToolStripMenuItem turnScreensOff = Ui.Menu(_mainForm, "_turnScreensOffToolStripMenuItem");
            FrameGeneratorUserControl tab = Tab(OpenFrameGeneration(), 1);
            SetFrame(tab, 20, 20, 0);
            Ui.Find<Button>(tab, "_updateButton").PerformClick();
            // The single-frame colour is left untouched here, so red is what the tab sends by
            // default.
            AssertColor(Color.Red, DevicePixel(10, 10));

            turnScreensOff.PerformClick();
            Assert.True(turnScreensOff.Checked);
            AssertColor(Color.Black, DevicePixel(10, 10));

            turnScreensOff.PerformClick();
            Assert.False(turnScreensOff.Checked);
            // Turning the screens back on shows the last frame again without a new Update.
            AssertColor(Color.Red, DevicePixel(10, 10));
        }

        [Fact]
        public void ExitClosesTheWindowAndStopsTheWorkers()
        {
            FrameGeneratorUserControl tab = Tab(OpenFrameGeneration(), 1);
            SetFrame(tab, 8, 8, 0);
            Ui.Find<Button>(tab, "_startButton").PerformClick();
            Assert.True(tab.FrameGenerationThread.Running);
            // The worker is kept before Exit, since the tab it belongs to is disposed with the
            // window.
            FrameGenerationThread worker = tab.FrameGenerationThread;

            Ui.Menu(_mainForm, "_exitToolStripMenuItem").PerformClick();

            Assert.True(_mainForm.IsDisposed);
            Assert.False(worker.Running);
        }

        [Fact]
        public void EventsWindowListsEachDeviceEvent()
        {
            ToolStripMenuItem events = Ui.Menu(_mainForm, "_eventsToolStripMenuItem");
            events.PerformClick();
            OutputForm output = _mainForm.OwnedForms.OfType<OutputForm>().Single();
            var list = Ui.Find<ListBox>(output, "_outputListBox");
            Action<string, object> raise = (name, args) =>
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_device, new[] { args });

            raise("OnKeyDown", new KeyEventArgs(Keys.A));
            raise("OnKeyPress", new KeyPressEventArgs('a'));
            raise("OnKeyUp", new KeyEventArgs(Keys.A));
            raise("OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 12, 34, 0));
            // A profile change is logged too, as its new native size.
            ProfileCombo.SelectedItem = "Small";

            Assert.Equal(new[]
            {
                "SendBrewEvent Event Code = KeyDown; Key Code = A;",
                "SendBrewStringEvent Event Code = Character; Value = \"a\"",
                "SendBrewEvent Event Code = KeyUp; Key Code = A;",
                "SendSimulatorStringEvent Event Code = Click; Value = \"12,34\"",
                "New native size: width = 64; height = 48;"
            }, list.Items.Cast<string>());

            output.Close();
            events.PerformClick();
            // Closing the events window drops its list, so reopening it builds a new window that
            // starts empty.
            OutputForm reopened = _mainForm.OwnedForms.OfType<OutputForm>().Single(form => !form.IsDisposed);
            Assert.NotSame(output, reopened);
            Assert.Empty(Ui.Find<ListBox>(reopened, "_outputListBox").Items);
            raise("OnKeyDown", new KeyEventArgs(Keys.B));
            // Events raised after reopening go to the new window.
            Assert.Single(Ui.Find<ListBox>(reopened, "_outputListBox").Items);
        }

        [Fact]
        public void UpdateSendsOneFrameToTheTabsScreen()
        {
            FrameGeneratorForm frameGeneration = OpenFrameGeneration();
            FrameGeneratorUserControl screen1 = Tab(frameGeneration, 1);
            SetFrame(screen1, 40, 10, 0);
            Ui.Find<Button>(screen1, "_updateButton").PerformClick();

            FrameGeneratorUserControl screen2 = Tab(frameGeneration, 2);
            SetFrame(screen2, 30, 20, 1);
            Ui.Find<PictureBox>(screen2, "_singleFrameColorPictureBox").BackColor = Color.Lime;
            Ui.Find<Button>(screen2, "_updateButton").PerformClick();

            // Screen 1 is 40 wide; screen 2 stands beside it, turned to 20 wide and 30 high.
            AssertColor(Color.Red, DevicePixel(5, 5));
            AssertColor(Color.Lime, DevicePixel(40, 0));
            AssertColor(Color.Lime, DevicePixel(59, 29));
            // Just past the right edge of screen 2 (x 40 to 59) and just below its bottom (y 0 to
            // 29), nothing lime is drawn.
            Assert.NotEqual(Color.Lime.ToArgb(), DevicePixel(60, 5).ToArgb());
            Assert.NotEqual(Color.Lime.ToArgb(), DevicePixel(45, 30).ToArgb());

            // A box that holds no whole number is named in a message, and no frame is sent.
            Ui.Find<TextBox>(screen2, "_widthTextBox").Text = "";
            Ui.Find<PictureBox>(screen2, "_singleFrameColorPictureBox").BackColor = Color.Blue;
            Assert.Equal("Width must be a whole number of at least 1.", Ui.CloseMessageBox(Ui.Find<Button>(screen2, "_updateButton").PerformClick));
            // Screen 2 still shows lime, not the newly picked blue, so the failed Update sent
            // nothing.
            AssertColor(Color.Lime, DevicePixel(40, 0));
        }

        [Fact]
        public void StartPlaysFramesOnEachTabsWorkerUntilStop()
        {
            FrameGeneratorForm frameGeneration = OpenFrameGeneration();
            var workers = new List<FrameGenerationThread>();
            for (int screen = 1; screen <= 4; screen++)
            {
                FrameGeneratorUserControl tab = Tab(frameGeneration, screen);
                SetFrame(tab, 10, 10, 0);
                Ui.Find<TextBox>(tab, "_numFramesTextBox").Text = "4";
                Ui.Find<TextBox>(tab, "_frameDelayTextBox").Text = "5";
                Ui.Find<Button>(tab, "_startButton").PerformClick();
                // Each tab owns its own worker, kept so its state can be checked after the tabs
                // are switched.
                workers.Add(tab.FrameGenerationThread);
            }
            FrameGeneratorUserControl first = Tab(frameGeneration, 1);
            Assert.Equal("Stop", Ui.Find<Button>(first, "_startButton").Text);
            // While a worker runs, its tab's frame count box is locked.
            Assert.False(Ui.Find<TextBox>(first, "_numFramesTextBox").Enabled);
            // Four distinct running workers shows the tabs do not share one thread.
            Assert.Equal(4, workers.Distinct().Count(worker => worker.Running));

            // Waits, pumping window messages, until the worker's first stats reach the latency
            // box.
            Ui.PumpUntil(() => Ui.Find<TextBox>(first, "_latencyTextBox").Text != "");
            double frameRate;
            Assert.True(double.TryParse(Ui.Find<TextBox>(first, "_frameRateTextBox").Text, out frameRate));
            // The gradient runs from red towards blue: no frame has green, and each has red or blue.
            Color pixel = DevicePixel(35, 5);
            Assert.Equal(0, pixel.G);
            // With four frames, red and blue step by about 63.75 each, so red plus blue stays near
            // 255 in every frame.
            Assert.True(pixel.R + pixel.B > 200);

            frameGeneration.Close();
            // Closing the frame generation window leaves the workers running.
            Assert.All(workers, worker => Assert.True(worker.Running));
            first = Tab(OpenFrameGeneration(), 1);
            // A reopened window shows Stop for a running worker, so each tab's state follows its
            // worker, not the window.
            Assert.Equal("Stop", Ui.Find<Button>(first, "_startButton").Text);

            Ui.Find<Button>(first, "_startButton").PerformClick();
            // Stopping tab 1 stops only its own worker; screen 4's worker keeps running.
            Assert.False(workers[0].Running);
            Assert.Equal("Start", Ui.Find<Button>(first, "_startButton").Text);
            Assert.True(Ui.Find<TextBox>(first, "_numFramesTextBox").Enabled);
            Assert.True(workers[3].Running);

            // No frame to play: the message names the box, and the worker stays stopped.
            Ui.Find<TextBox>(first, "_numFramesTextBox").Text = "0";
            Assert.Equal("# Frames must be a whole number of at least 1.", Ui.CloseMessageBox(Ui.Find<Button>(first, "_startButton").PerformClick));
            Assert.False(workers[0].Running);
            Assert.Equal("Start", Ui.Find<Button>(first, "_startButton").Text);
        }

        [Fact]
        public void ClosingTheMainWindowStopsEveryWorker()
        {
            FrameGeneratorForm frameGeneration = OpenFrameGeneration();
            var workers = new List<FrameGenerationThread>();
            for (int screen = 1; screen <= 2; screen++)
            {
                FrameGeneratorUserControl tab = Tab(frameGeneration, screen);
                SetFrame(tab, 8, 8, 0);
                Ui.Find<Button>(tab, "_startButton").PerformClick();
                workers.Add(tab.FrameGenerationThread);
            }
            Assert.All(workers, worker => Assert.True(worker.Running));

            _mainForm.Close();

            // Closing the main window stops every worker, including those started from a frame
            // generation window that is still open.
            Assert.All(workers, worker => Assert.False(worker.Running));
        }
    }
}
