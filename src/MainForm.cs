/*
 * Hosts a device view and lets the user pick a device profile from the library through either the
 * File > Select submenu or the profile combo box; the menu path selects the matching combo entry,
 * whose selection change then calls LoadProfile to hand the profile to the device control. Four
 * frame generation workers are created at startup, and each forwards its FrameReady frames into
 * the device control; the same worker list is passed to the frame generator window. View menu
 * items toggle the render destination and screen state and open the output and frame generation
 * windows. On closing, every worker is unsubscribed and stopped before the form goes away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DeviceRendering;
using ProfileManagement.Core;
using SimTargetManagement.Core;

namespace ProfileTester
{
    public class MainForm : Form
    {
        private OutputForm _outputForm;
        private FrameGeneratorForm _frameGeneratorForm;
        private IContainer components;
        private DeviceUserControl _deviceUserControl;
        private MenuStrip _mainMenuStrip;
        private ToolStripMenuItem _fileToolStripMenuItem;
        private ToolStripMenuItem _openToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem _exitToolStripMenuItem;
        private ToolStripMenuItem _viewToolStripMenuItem;
        private ToolStripMenuItem _fitWindowToDeviceToolStripMenuItem;
        private ToolStripMenuItem _nativeSizeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem _helpToolStripMenuItem;
        private ToolStripMenuItem _aboutProfileTesterToolStripMenuItem;
        private ToolStripMenuItem _selectToolStripMenuItem;
        private ToolStripMenuItem _validateToolStripMenuItem;
        private ToolStripMenuItem _frameGenerationToolStripMenuItem;
        private GroupBox _profileGroupBox;
        private Button _browseButton;
        private TextBox _locationTextBox;
        private ComboBox _profileComboBox;
        private RadioButton _otherRadioButton;
        private RadioButton _fromLibraryRadioButton;
        private ToolStripMenuItem _eventsToolStripMenuItem;
        private ToolStripMenuItem _renderInSwfToolStripMenuItem;
        private ToolStripMenuItem _turnScreensOffToolStripMenuItem;
        /// <summary>
        /// Holds the workers by reference; FrameGeneratorForm receives this same list, so the
        /// workers it drives are the ones MainFormFormClosing stops.
        /// </summary>
        private readonly List<FrameGenerationThread> _frameGenerationThreads = new List<FrameGenerationThread>();

        public MainForm()
        {
            InitializeComponent();

            // Each profile appears twice, as a submenu item and as a combo entry, and the two are
            // later matched only by their Name text.
            foreach (DeviceProfile profile in ProfileManager.GetProfiles())
            {
                var profileMenuItem = new ToolStripMenuItem(profile.Name);
                profileMenuItem.Click += ProfileMenuItemClick;
                _selectToolStripMenuItem.DropDownItems.Add(profileMenuItem);

                _profileComboBox.Items.Add(profile.Name);
            }

            // The worker count is fixed here at four for the form's lifetime; nothing else adds or
            // removes workers.
            _frameGenerationThreads.Add(new FrameGenerationThread());
            _frameGenerationThreads.Add(new FrameGenerationThread());
            _frameGenerationThreads.Add(new FrameGenerationThread());
            _frameGenerationThreads.Add(new FrameGenerationThread());
            foreach (FrameGenerationThread thread in _frameGenerationThreads)
                thread.FrameReady += ThreadFrameReady;

            // The designer starts with From Library checked, so the combo box is enabled and the
            // location box and Browse button are disabled.
            EnableControls();
        }

        private void ThreadFrameReady(object sender, ScreenUpdateEventArgs eventArgs)
        {
            // Skips the update if the device control field is null.
            if (_deviceUserControl != null)
                _deviceUserControl.UpdateDeviceScreen(eventArgs);
        }

        /// <summary>
        /// Finds the combo entry whose text equals the clicked item's text; if two profiles share a
        /// name, the first entry wins.
        /// </summary>
        private void ProfileMenuItemClick(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                foreach (object profileObject in _profileComboBox.Items)
                {
                    if (profileObject.ToString() == menuItem.Text)
                    {
                        // Setting SelectedItem raises SelectedIndexChanged, which loads the
                        // profile; re-picking the entry already selected changes no index, so
                        // nothing reloads.
                        _profileComboBox.SelectedItem = profileObject;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the two sources exclusive: the combo box is usable only for From Library, and the
        /// location box and Browse button only for Other.
        /// </summary>
        private void EnableControls()
        {
            _profileComboBox.Enabled = _fromLibraryRadioButton.Checked;

            _locationTextBox.Enabled = !_fromLibraryRadioButton.Checked;
            _browseButton.Enabled = !_fromLibraryRadioButton.Checked;
        }

        /// <summary>
        /// CheckedChanged fires on both the radio turning on and the one turning off, so
        /// EnableControls can run twice per switch; it only reads state, so the second run changes
        /// nothing.
        /// </summary>
        private void FromLibraryRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void OtherRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Compares names with ==, so the match is exact and case-sensitive, and the first profile
        /// with that name is used.
        /// </summary>
        private void LoadProfile(string name)
        {
            DeviceProfile profile = null;
            foreach (DeviceProfile deviceProfile in ProfileManager.GetProfiles())
            {
                if (name == deviceProfile.Name)
                {
                    profile = deviceProfile;
                    break;
                }
            }

            if (profile == null)
                MessageBox.Show(string.Format("Unable to find profile \"{0}\"", name));

            _deviceUserControl.LoadDevice(profile);
        }

        private void ProfileComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo holds the profile names added in the constructor, so ToString returns the
            // name LoadProfile searches for.
            LoadProfile(_profileComboBox.SelectedItem.ToString());
        }

        private void EventsToolStripMenuItemClick(object sender, EventArgs e)
        {
            // A closed window is disposed, so a fresh one is built and subscribes to the device
            // control again; while it is still open, the existing one is shown.
            if (_outputForm == null || _outputForm.IsDisposed)
                _outputForm = new OutputForm(_deviceUserControl);
            _outputForm.Show(this);
        }

        private void FrameGenerationToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (_frameGeneratorForm == null || _frameGeneratorForm.IsDisposed)
                _frameGeneratorForm = new FrameGeneratorForm(_deviceUserControl, _frameGenerationThreads);
            _frameGeneratorForm.Show(this);
        }

        /// <summary>
        /// Workers are handled one at a time in list order: the handler is detached first so no
        /// further frames reach the control, then Stop is requested and the UI thread keeps
        /// processing messages until Running turns false.
        /// </summary>
        private void MainFormFormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (FrameGenerationThread thread in _frameGenerationThreads)
            {
                thread.FrameReady -= ThreadFrameReady;

                thread.Stop();
                while (thread.Running)
                    Application.DoEvents();
            }
        }

        private void RenderInSWFToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The check mark always matches the value passed: checked means true is sent, and
            // clearing it sends false.
            if (_renderInSwfToolStripMenuItem.Checked)
            {
                _renderInSwfToolStripMenuItem.Checked = false;
                _deviceUserControl.SwitchRenderScreenDestination(false);
            }
            else
            {
                _renderInSwfToolStripMenuItem.Checked = true;
                _deviceUserControl.SwitchRenderScreenDestination(true);
            }
        }

        private void TurnScreensOffToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Same toggle pattern as the SWF item: the new check state is the value given to
            // TurnScreensOff.
            if (_turnScreensOffToolStripMenuItem.Checked)
            {
                _turnScreensOffToolStripMenuItem.Checked = false;
                _deviceUserControl.TurnScreensOff(false);
            }
            else
            {
                _turnScreensOffToolStripMenuItem.Checked = true;
                _deviceUserControl.TurnScreensOff(true);
            }
        }

        /// <summary>
        /// Closes the main window as its close box does, so MainFormFormClosing stops the workers.
        /// </summary>
        private void ExitToolStripMenuItemClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer code never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this._fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._validateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._fitWindowToDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._nativeSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._renderInSwfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._frameGenerationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._eventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._aboutProfileTesterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._profileGroupBox = new System.Windows.Forms.GroupBox();
            this._browseButton = new System.Windows.Forms.Button();
            this._locationTextBox = new System.Windows.Forms.TextBox();
            this._profileComboBox = new System.Windows.Forms.ComboBox();
            this._otherRadioButton = new System.Windows.Forms.RadioButton();
            this._fromLibraryRadioButton = new System.Windows.Forms.RadioButton();
            this._deviceUserControl = new DeviceRendering.DeviceUserControl();
            this._turnScreensOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mainMenuStrip.SuspendLayout();
            this._profileGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainMenuStrip
            // 
            this._mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileToolStripMenuItem,
            this._viewToolStripMenuItem,
            this._helpToolStripMenuItem});
            this._mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this._mainMenuStrip.Name = "_mainMenuStrip";
            this._mainMenuStrip.Size = new System.Drawing.Size(368, 24);
            this._mainMenuStrip.TabIndex = 1;
            this._mainMenuStrip.Text = "_mainMenuStrip";
            // 
            // _fileToolStripMenuItem
            // 
            this._fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectToolStripMenuItem,
            this._openToolStripMenuItem,
            this._validateToolStripMenuItem,
            this.toolStripMenuItem2,
            this._exitToolStripMenuItem});
            this._fileToolStripMenuItem.Name = "_fileToolStripMenuItem";
            this._fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this._fileToolStripMenuItem.Text = "&File";
            // 
            // _selectToolStripMenuItem
            // 
            this._selectToolStripMenuItem.Name = "_selectToolStripMenuItem";
            this._selectToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._selectToolStripMenuItem.Text = "&Select";
            // 
            // _openToolStripMenuItem
            // 
            this._openToolStripMenuItem.Name = "_openToolStripMenuItem";
            this._openToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._openToolStripMenuItem.Text = "&Open...";
            // 
            // _validateToolStripMenuItem
            // 
            this._validateToolStripMenuItem.Name = "_validateToolStripMenuItem";
            this._validateToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._validateToolStripMenuItem.Text = "&Validate";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(113, 6);
            // 
            // _exitToolStripMenuItem
            // 
            this._exitToolStripMenuItem.Name = "_exitToolStripMenuItem";
            this._exitToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._exitToolStripMenuItem.Text = "E&xit";
            this._exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
            // 
            // _viewToolStripMenuItem
            // 
            this._viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fitWindowToDeviceToolStripMenuItem,
            this._nativeSizeToolStripMenuItem,
            this._renderInSwfToolStripMenuItem,
            this._turnScreensOffToolStripMenuItem,
            this.toolStripMenuItem1,
            this._frameGenerationToolStripMenuItem,
            this._eventsToolStripMenuItem});
            this._viewToolStripMenuItem.Name = "_viewToolStripMenuItem";
            this._viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this._viewToolStripMenuItem.Text = "&View";
            // 
            // _fitWindowToDeviceToolStripMenuItem
            // 
            this._fitWindowToDeviceToolStripMenuItem.Name = "_fitWindowToDeviceToolStripMenuItem";
            this._fitWindowToDeviceToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this._fitWindowToDeviceToolStripMenuItem.Text = "Fit &Window To Device";
            // 
            // _nativeSizeToolStripMenuItem
            // 
            this._nativeSizeToolStripMenuItem.Name = "_nativeSizeToolStripMenuItem";
            this._nativeSizeToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this._nativeSizeToolStripMenuItem.Text = "&Native Size";
            // 
            // _renderInSwfToolStripMenuItem
            // 
            this._renderInSwfToolStripMenuItem.Name = "_renderInSwfToolStripMenuItem";
            this._renderInSwfToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this._renderInSwfToolStripMenuItem.Text = "Render in &SWF";
            this._renderInSwfToolStripMenuItem.Click += new System.EventHandler(this.RenderInSWFToolStripMenuItemClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(186, 6);
            // 
            // _frameGenerationToolStripMenuItem
            // 
            this._frameGenerationToolStripMenuItem.Name = "_frameGenerationToolStripMenuItem";
            this._frameGenerationToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this._frameGenerationToolStripMenuItem.Text = "Frame &Generation...";
            this._frameGenerationToolStripMenuItem.Click += new System.EventHandler(this.FrameGenerationToolStripMenuItemClick);
            // 
            // _eventsToolStripMenuItem
            // 
            this._eventsToolStripMenuItem.Name = "_eventsToolStripMenuItem";
            this._eventsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this._eventsToolStripMenuItem.Text = "&Events...";
            this._eventsToolStripMenuItem.Click += new System.EventHandler(this.EventsToolStripMenuItemClick);
            // 
            // _helpToolStripMenuItem
            // 
            this._helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._aboutProfileTesterToolStripMenuItem});
            this._helpToolStripMenuItem.Name = "_helpToolStripMenuItem";
            this._helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this._helpToolStripMenuItem.Text = "&Help";
            // 
            // _aboutProfileTesterToolStripMenuItem
            // 
            this._aboutProfileTesterToolStripMenuItem.Name = "_aboutProfileTesterToolStripMenuItem";
            this._aboutProfileTesterToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this._aboutProfileTesterToolStripMenuItem.Text = "&About Profile Tester...";
            // 
            // _profileGroupBox
            // 
            this._profileGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._profileGroupBox.Controls.Add(this._browseButton);
            this._profileGroupBox.Controls.Add(this._locationTextBox);
            this._profileGroupBox.Controls.Add(this._profileComboBox);
            this._profileGroupBox.Controls.Add(this._otherRadioButton);
            this._profileGroupBox.Controls.Add(this._fromLibraryRadioButton);
            this._profileGroupBox.Location = new System.Drawing.Point(12, 505);
            this._profileGroupBox.Name = "_profileGroupBox";
            this._profileGroupBox.Size = new System.Drawing.Size(344, 79);
            this._profileGroupBox.TabIndex = 2;
            this._profileGroupBox.TabStop = false;
            this._profileGroupBox.Text = "Profile";
            // 
            // _browseButton
            // 
            this._browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browseButton.Location = new System.Drawing.Point(263, 44);
            this._browseButton.Name = "_browseButton";
            this._browseButton.Size = new System.Drawing.Size(75, 23);
            this._browseButton.TabIndex = 4;
            this._browseButton.Text = "Browse...";
            this._browseButton.UseVisualStyleBackColor = true;
            // 
            // _locationTextBox
            // 
            this._locationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._locationTextBox.Location = new System.Drawing.Point(66, 46);
            this._locationTextBox.Name = "_locationTextBox";
            this._locationTextBox.Size = new System.Drawing.Size(191, 20);
            this._locationTextBox.TabIndex = 3;
            // 
            // _profileComboBox
            // 
            this._profileComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._profileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._profileComboBox.FormattingEnabled = true;
            this._profileComboBox.Location = new System.Drawing.Point(165, 19);
            this._profileComboBox.Name = "_profileComboBox";
            this._profileComboBox.Size = new System.Drawing.Size(173, 21);
            this._profileComboBox.TabIndex = 2;
            this._profileComboBox.SelectedIndexChanged += new System.EventHandler(this.ProfileComboBoxSelectedIndexChanged);
            // 
            // _otherRadioButton
            // 
            this._otherRadioButton.AutoSize = true;
            this._otherRadioButton.Location = new System.Drawing.Point(6, 47);
            this._otherRadioButton.Name = "_otherRadioButton";
            this._otherRadioButton.Size = new System.Drawing.Size(51, 17);
            this._otherRadioButton.TabIndex = 1;
            this._otherRadioButton.Text = "Other";
            this._otherRadioButton.UseVisualStyleBackColor = true;
            this._otherRadioButton.CheckedChanged += new System.EventHandler(this.OtherRadioButtonCheckedChanged);
            // 
            // _fromLibraryRadioButton
            // 
            this._fromLibraryRadioButton.AutoSize = true;
            this._fromLibraryRadioButton.Checked = true;
            this._fromLibraryRadioButton.Location = new System.Drawing.Point(6, 20);
            this._fromLibraryRadioButton.Name = "_fromLibraryRadioButton";
            this._fromLibraryRadioButton.Size = new System.Drawing.Size(151, 17);
            this._fromLibraryRadioButton.TabIndex = 0;
            this._fromLibraryRadioButton.TabStop = true;
            this._fromLibraryRadioButton.Text = "From Device Profile Library";
            this._fromLibraryRadioButton.UseVisualStyleBackColor = true;
            this._fromLibraryRadioButton.CheckedChanged += new System.EventHandler(this.FromLibraryRadioButtonCheckedChanged);
            // 
            // _deviceUserControl
            // 
            this._deviceUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceUserControl.Location = new System.Drawing.Point(12, 27);
            this._deviceUserControl.Name = "_deviceUserControl";
            this._deviceUserControl.Size = new System.Drawing.Size(344, 472);
            this._deviceUserControl.TabIndex = 0;
            // 
            // _turnScreensOffToolStripMenuItem
            // 
            this._turnScreensOffToolStripMenuItem.Name = "_turnScreensOffToolStripMenuItem";
            this._turnScreensOffToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this._turnScreensOffToolStripMenuItem.Text = "Turn Screens &Off";
            this._turnScreensOffToolStripMenuItem.Click += new System.EventHandler(this.TurnScreensOffToolStripMenuItemClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 596);
            this.Controls.Add(this._profileGroupBox);
            this.Controls.Add(this._deviceUserControl);
            this.Controls.Add(this._mainMenuStrip);
            this.MainMenuStrip = this._mainMenuStrip;
            this.Name = "MainForm";
            this.Text = "Device Profile Tester";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
            this._mainMenuStrip.ResumeLayout(false);
            this._mainMenuStrip.PerformLayout();
            this._profileGroupBox.ResumeLayout(false);
            this._profileGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
