/*
 * Drives test frames to a device screen from a WinForms panel. It can send one solid-colour frame
 * straight through DeviceUserControl, or hand a list of two-colour or random frames to a
 * FrameGenerationThread that loops over them. Every numeric input is checked by ReadNumber before
 * any frame is built, rotation is the combo index times 90, and the pixel format is fixed at
 * Format32bppRgb. EnableControls locks the inputs while the thread runs and reopens them when it
 * stops; it runs again whenever the thread is swapped, started, stopped or the radio choice
 * changes. Stats events from the worker may arrive on another thread, so they are marshalled to
 * the UI thread before the text boxes are written.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using DeviceRendering;
using SimTargetManagement.Core;

#endregion

namespace ProfileTester
{
    public class FrameGeneratorUserControl : UserControl
    {
        #region Private member data

        /// <summary>
        /// Built once in the constructor to point at SafeUpdateStats, and used by UpdateStats as
        /// the target for Invoke so the text boxes are written on the UI thread.
        /// </summary>
        private UpdateStatsDelegate _updateStatsDelegate;

        /// <summary>
        /// Set only through the FrameGenerationThread property, so that the stats handler
        /// subscription follows whichever thread is current.
        /// </summary>
        private FrameGenerationThread _frameGenerationThread;

        private IContainer components;
        private GroupBox _parametersGroupBox;
        private Label _rotationLabel;
        private ComboBox _rotationComboBox;
        private Label _strideLabel;
        private TextBox _strideTextBox;
        private Label _pixelFormatLabel;
        private ComboBox _pixelFormatComboBox;
        private TextBox _heightTextBox;
        private Label _heightLabel;
        private TextBox _widthTextBox;
        private Label _widthLabel;
        private GroupBox _multipleFramesGroupBox;
        private PictureBox _color1PictureBox;
        private Label _color1Label;
        private PictureBox _color2PictureBox;
        private Label _color2Label;
        private TextBox _frameDelayTextBox;
        private TextBox _numFramesTextBox;
        private Label _numFramesLabel;
        private Button _startButton;
        private Label _frameDelayLabel;
        private GroupBox _singleFrameGroupBox;
        private Button _updateButton;
        private PictureBox _singleFrameColorPictureBox;
        private Label _singleFrameColorLabel;
        private TextBox _frameRateTextBox;
        private Label _sampleSizeLabel;
        private Label _latencyLabel;
        private Label _frameRateLabel;
        private TextBox _sampleSizeTextBox;
        private TextBox _latencyTextBox;
        private RadioButton _randomRadioButton;
        private RadioButton _colorRadioButton;

        /// <summary>
        /// Receives single-frame updates; when it is null the Update button does nothing.
        /// </summary>
        private DeviceUserControl _deviceUserControl;

        #endregion

        #region Public properties

        public DeviceUserControl DeviceUserControl
        {
            get { return _deviceUserControl; }
            set { _deviceUserControl = value; }
        }

        public FrameGenerationThread FrameGenerationThread
        {
            get {return _frameGenerationThread;}
            // The handler is removed from the old thread before it is added to the new one, so a
            // replaced worker stops writing stats here. Assigning the same thread again leaves it
            // with exactly one subscription.
            set
            {
                if (_frameGenerationThread != null)
                {
                    _frameGenerationThread.RenderingStatsUpdated -= FrameGenerationThreadRenderingStatsUpdated;
                }
                _frameGenerationThread = value;
                if (_frameGenerationThread != null)
                {
                    _frameGenerationThread.RenderingStatsUpdated += FrameGenerationThreadRenderingStatsUpdated;
                }

                // Brings the Start/Stop text and enabled inputs in line with the new thread's
                // state; a null thread counts as stopped.
                EnableControls();      
            }
        }

        /// <summary>
        /// Copied into every frame args this control builds, for both single and multiple frames.
        /// </summary>
        public ScreenClsid ScreenClsid { get; set; }

        #endregion

        #region Constructors

        public FrameGeneratorUserControl()
        {
            InitializeComponent();

            // Selecting the first entries keeps SelectedIndex off -1; at -1 the rotation would
            // come out as -90.
            _pixelFormatComboBox.SelectedIndex = 0;
            _rotationComboBox.SelectedIndex = 0;

            _updateStatsDelegate = SafeUpdateStats;

            // Sets the initial button text and disables the colour pickers if Random is checked.
            EnableControls();
        }
        #endregion

        #region Private methods

        #region UI event handlers

        void SingleFrameColorPictureBoxClick(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the colour as it was; the chosen colour is stored only
            // in the picture box BackColor, which is later read as the frame colour.
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AnyColor = true;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                _singleFrameColorPictureBox.BackColor = colorDialog.Color;
            }
        }

        void Color1PictureBoxClick(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AnyColor = true;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                _color1PictureBox.BackColor = colorDialog.Color;
            }
        }

        void Color2PictureBoxClick(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AnyColor = true;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                _color2PictureBox.BackColor = colorDialog.Color;
            }
        }

        void UpdateButtonClick(object sender, EventArgs e)
        {
            if (DeviceUserControl != null)
            {
                int width;
                int height;
                // On a bad value ReadNumber has already shown the message, so the handler just
                // returns.
                if (!ReadNumber(_widthLabel, _widthTextBox, 1, out width) || !ReadNumber(_heightLabel, _heightTextBox, 1, out height))
                {
                    return;
                }
                // Combo index maps to degrees: index 2 is the "180" entry, and 2 * 90 = 180.
                int rotation = _rotationComboBox.SelectedIndex * 90;
                ScreenUpdateEventArgs args = FrameGenerationThreadArgs.GenerateFrameArgs(width, height, PixelFormat.Format32bppRgb, rotation, _singleFrameColorPictureBox.BackColor, ScreenClsid);
                DeviceUserControl.UpdateDeviceScreen(args);
            }
        }

        void StartButtonClick(object sender, EventArgs e)
        {
            // The button toggles: Start when the thread is idle, Stop when it is running. With no
            // thread assigned, only EnableControls runs.
            if (FrameGenerationThread != null)
            {
                if (!FrameGenerationThread.Running)
                {
                    // set up a list of frames to loop over
                    int numFrames;
                    int delay;
                    int width;
                    int height;
                    int sampleSize;
                    // The worker indexes its frame list and its window of starts, so both need at
                    // least one entry; the delay is a wait of 0 ms or more.
                    if (!ReadNumber(_numFramesLabel, _numFramesTextBox, 1, out numFrames) || !ReadNumber(_frameDelayLabel, _frameDelayTextBox, 0, out delay)
                        || !ReadNumber(_widthLabel, _widthTextBox, 1, out width) || !ReadNumber(_heightLabel, _heightTextBox, 1, out height)
                        || !ReadNumber(_sampleSizeLabel, _sampleSizeTextBox, 1, out sampleSize))
                    {
                        return;
                    }
                    int rotation = _rotationComboBox.SelectedIndex * 90;
                    List<ScreenUpdateEventArgs> generatedArgs = null;
                    if (_colorRadioButton.Checked)
                    {
                        // CreateFrames and CreateRandomFrames take height before width, the
                        // reverse of the order GenerateFrameArgs takes them in.
                        generatedArgs = FrameGenerationThreadArgs.CreateFrames(_color1PictureBox.BackColor, _color2PictureBox.BackColor, numFrames, height, width, PixelFormat.Format32bppRgb, rotation, ScreenClsid);
                    }
                    else
                    {
                        generatedArgs = FrameGenerationThreadArgs.CreateRandomFrames(numFrames, height, width, PixelFormat.Format32bppRgb, rotation, ScreenClsid);
                    }

                    // start the frame generation thread
                    FrameGenerationThread.Start(delay, sampleSize, generatedArgs);
                }
                else
                {
                    FrameGenerationThread.Stop();
                    // Pumping messages while waiting keeps the UI thread from blocking, so stats
                    // updates marshalled with Invoke by the worker can still run until Running
                    // turns false.
                    while (FrameGenerationThread.Running)
                    {
                        Application.DoEvents();
                    }
                }
            }

            // Runs after both starting and stopping, so the button text matches the thread's new
            // state.
            EnableControls();
        }

        #endregion

        /// <summary>
        /// Reads a whole number of at least minimum from the text box. Otherwise it tells the user
        /// which box, by its label, is wrong and returns false.
        /// </summary>
        bool ReadNumber(Label label, TextBox textBox, int minimum, out int value)
        {
            // TryParse fails on empty text, non-digits, or values outside the Int32 range. For
            // example, "0" with a minimum of 1 parses but fails the range test and shows the
            // message.
            if (Int32.TryParse(textBox.Text, out value) && value >= minimum)
            {
                return true;
            }
            MessageBox.Show(String.Format("{0} must be a whole number of at least {1}.", label.Text, minimum));
            return false;
        }

        /// <summary>
        /// The local "stopped" is true when no thread is streaming, meaning the inputs are
        /// editable. It is false only while a frame generation thread is actively running.
        /// </summary>
        void EnableControls()
        {
            bool stopped = true;
            if ((FrameGenerationThread != null) && (FrameGenerationThread.Running))
            {
                stopped = false;
            }

            if (stopped)
            {
                _startButton.Text = "Start";
            }
            else
            {
                _startButton.Text = "Stop";
                // While running, these boxes are refilled from the thread's own FrameDelay and
                // SampleSize, so they show the values actually in use.
                _frameDelayTextBox.Text = FrameGenerationThread.FrameDelay.ToString();
                _sampleSizeTextBox.Text = FrameGenerationThread.SampleSize.ToString();
            }

            _widthTextBox.Enabled = stopped;
            _heightTextBox.Enabled = stopped;
            _rotationComboBox.Enabled = stopped;
            
            _singleFrameColorPictureBox.Enabled = stopped;
            _updateButton.Enabled = stopped;

            _color1PictureBox.Enabled = stopped;
            _color2PictureBox.Enabled = stopped;            
            _numFramesTextBox.Enabled = stopped;
            _frameDelayTextBox.Enabled = stopped;
            _sampleSizeTextBox.Enabled = stopped;

            // if starting, enable/disable color pickers
            if (stopped)
            {
                // This must come after the general enable above: when stopped, the two colour
                // pickers follow the Color radio button, so with Random checked they stay
                // disabled.
                _color1PictureBox.Enabled = _colorRadioButton.Checked;
                _color2PictureBox.Enabled = _colorRadioButton.Checked;            
            }
        }

        private void FrameGenerationThreadRenderingStatsUpdated(object sender, RenderingStatsEventArgs e)
        {
            // The worker can still raise the event after this control is disposed, since Dispose
            // does not unsubscribe; writing to disposed controls would throw.
            if (!IsDisposed)
            {
                UpdateStats(e.FrameRate, e.Latency);
            }
        }

        private void UpdateStats(double frameRate, double latency)
        {
            if (!IsDisposed)
            {
                // InvokeRequired on a child text box tells whether the caller is on the thread
                // that owns this control's windows.
                if (_latencyTextBox.InvokeRequired)
                {
                    try
                    {
                        Invoke(_updateStatsDelegate, frameRate, latency);
                    }
                    catch (InvalidOperationException)
                    {
                        // The control was disposed, or lost its window, after the check above.
                    }
                }
                else
                {
                    SafeUpdateStats(frameRate, latency);
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread; UpdateStats routes calls here either directly or through
        /// Invoke.
        /// </summary>
        private void SafeUpdateStats(double frameRate, double latency)
        {
            // The "{0}" format gives the default double formatting in the current culture.
            _frameRateTextBox.Text = String.Format("{0}", frameRate);
            _latencyTextBox.Text = String.Format("{0}", latency);
        }

        private void ColorRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // Switching the radio choice fires CheckedChanged on both buttons, so EnableControls
            // runs twice; each run gives the same result.
            EnableControls();
        }

        private void RandomRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
        #endregion

        #region Inner class

        /// <summary>
        /// Its signature matches SafeUpdateStats, which lets Invoke pass frameRate and latency as
        /// boxed arguments.
        /// </summary>
        private delegate void UpdateStatsDelegate(double frameRate, double latency);

        #endregion

        protected override void Dispose( bool disposing )
		{
			// Only the designer components container is released here; the thread subscription is
			// left as it is.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Designer layout code. The rotation items "0", "90", "180" and "270" are ordered so that
        /// index times 90 equals the listed value. The pixel format box holds a single disabled
        /// entry, and the defaults are width 240, height 320, 100 frames, delay 0 and sample size
        /// 10.
        /// </summary>
        private void InitializeComponent()
        {
            this._parametersGroupBox = new System.Windows.Forms.GroupBox();
            this._rotationLabel = new System.Windows.Forms.Label();
            this._rotationComboBox = new System.Windows.Forms.ComboBox();
            this._strideLabel = new System.Windows.Forms.Label();
            this._strideTextBox = new System.Windows.Forms.TextBox();
            this._pixelFormatLabel = new System.Windows.Forms.Label();
            this._pixelFormatComboBox = new System.Windows.Forms.ComboBox();
            this._heightTextBox = new System.Windows.Forms.TextBox();
            this._heightLabel = new System.Windows.Forms.Label();
            this._widthTextBox = new System.Windows.Forms.TextBox();
            this._widthLabel = new System.Windows.Forms.Label();
            this._multipleFramesGroupBox = new System.Windows.Forms.GroupBox();
            this._sampleSizeTextBox = new System.Windows.Forms.TextBox();
            this._latencyTextBox = new System.Windows.Forms.TextBox();
            this._frameRateTextBox = new System.Windows.Forms.TextBox();
            this._sampleSizeLabel = new System.Windows.Forms.Label();
            this._latencyLabel = new System.Windows.Forms.Label();
            this._frameRateLabel = new System.Windows.Forms.Label();
            this._startButton = new System.Windows.Forms.Button();
            this._frameDelayLabel = new System.Windows.Forms.Label();
            this._frameDelayTextBox = new System.Windows.Forms.TextBox();
            this._numFramesTextBox = new System.Windows.Forms.TextBox();
            this._numFramesLabel = new System.Windows.Forms.Label();
            this._color2PictureBox = new System.Windows.Forms.PictureBox();
            this._color2Label = new System.Windows.Forms.Label();
            this._color1PictureBox = new System.Windows.Forms.PictureBox();
            this._color1Label = new System.Windows.Forms.Label();
            this._singleFrameGroupBox = new System.Windows.Forms.GroupBox();
            this._updateButton = new System.Windows.Forms.Button();
            this._singleFrameColorPictureBox = new System.Windows.Forms.PictureBox();
            this._singleFrameColorLabel = new System.Windows.Forms.Label();
            this._colorRadioButton = new System.Windows.Forms.RadioButton();
            this._randomRadioButton = new System.Windows.Forms.RadioButton();
            this._parametersGroupBox.SuspendLayout();
            this._multipleFramesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._color2PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._color1PictureBox)).BeginInit();
            this._singleFrameGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._singleFrameColorPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _parametersGroupBox
            // 
            this._parametersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._parametersGroupBox.Controls.Add(this._rotationLabel);
            this._parametersGroupBox.Controls.Add(this._rotationComboBox);
            this._parametersGroupBox.Controls.Add(this._strideLabel);
            this._parametersGroupBox.Controls.Add(this._strideTextBox);
            this._parametersGroupBox.Controls.Add(this._pixelFormatLabel);
            this._parametersGroupBox.Controls.Add(this._pixelFormatComboBox);
            this._parametersGroupBox.Controls.Add(this._heightTextBox);
            this._parametersGroupBox.Controls.Add(this._heightLabel);
            this._parametersGroupBox.Controls.Add(this._widthTextBox);
            this._parametersGroupBox.Controls.Add(this._widthLabel);
            this._parametersGroupBox.Location = new System.Drawing.Point(4, 4);
            this._parametersGroupBox.Name = "_parametersGroupBox";
            this._parametersGroupBox.Size = new System.Drawing.Size(332, 68);
            this._parametersGroupBox.TabIndex = 0;
            this._parametersGroupBox.TabStop = false;
            this._parametersGroupBox.Text = "Parameters";
            // 
            // _rotationLabel
            // 
            this._rotationLabel.AutoSize = true;
            this._rotationLabel.Location = new System.Drawing.Point(276, 17);
            this._rotationLabel.Name = "_rotationLabel";
            this._rotationLabel.Size = new System.Drawing.Size(47, 13);
            this._rotationLabel.TabIndex = 19;
            this._rotationLabel.Text = "Rotation";
            // 
            // _rotationComboBox
            // 
            this._rotationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._rotationComboBox.FormattingEnabled = true;
            this._rotationComboBox.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
            this._rotationComboBox.Location = new System.Drawing.Point(279, 34);
            this._rotationComboBox.Name = "_rotationComboBox";
            this._rotationComboBox.Size = new System.Drawing.Size(47, 21);
            this._rotationComboBox.TabIndex = 18;
            // 
            // _strideLabel
            // 
            this._strideLabel.AutoSize = true;
            this._strideLabel.Location = new System.Drawing.Point(225, 18);
            this._strideLabel.Name = "_strideLabel";
            this._strideLabel.Size = new System.Drawing.Size(34, 13);
            this._strideLabel.TabIndex = 17;
            this._strideLabel.Text = "Stride";
            // 
            // _strideTextBox
            // 
            this._strideTextBox.Location = new System.Drawing.Point(228, 34);
            this._strideTextBox.Name = "_strideTextBox";
            this._strideTextBox.ReadOnly = true;
            this._strideTextBox.Size = new System.Drawing.Size(45, 20);
            this._strideTextBox.TabIndex = 16;
            // 
            // _pixelFormatLabel
            // 
            this._pixelFormatLabel.AutoSize = true;
            this._pixelFormatLabel.Location = new System.Drawing.Point(109, 17);
            this._pixelFormatLabel.Name = "_pixelFormatLabel";
            this._pixelFormatLabel.Size = new System.Drawing.Size(64, 13);
            this._pixelFormatLabel.TabIndex = 15;
            this._pixelFormatLabel.Text = "Pixel Format";
            // 
            // _pixelFormatComboBox
            // 
            this._pixelFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._pixelFormatComboBox.Enabled = false;
            this._pixelFormatComboBox.FormattingEnabled = true;
            this._pixelFormatComboBox.Items.AddRange(new object[] {
            "32 bpp RGB"});
            this._pixelFormatComboBox.Location = new System.Drawing.Point(109, 34);
            this._pixelFormatComboBox.Name = "_pixelFormatComboBox";
            this._pixelFormatComboBox.Size = new System.Drawing.Size(113, 21);
            this._pixelFormatComboBox.TabIndex = 14;
            // 
            // _heightTextBox
            // 
            this._heightTextBox.Location = new System.Drawing.Point(57, 34);
            this._heightTextBox.Name = "_heightTextBox";
            this._heightTextBox.Size = new System.Drawing.Size(45, 20);
            this._heightTextBox.TabIndex = 13;
            this._heightTextBox.Text = "320";
            // 
            // _heightLabel
            // 
            this._heightLabel.AutoSize = true;
            this._heightLabel.Location = new System.Drawing.Point(54, 17);
            this._heightLabel.Name = "_heightLabel";
            this._heightLabel.Size = new System.Drawing.Size(38, 13);
            this._heightLabel.TabIndex = 12;
            this._heightLabel.Text = "Height";
            // 
            // _widthTextBox
            // 
            this._widthTextBox.Location = new System.Drawing.Point(6, 34);
            this._widthTextBox.Name = "_widthTextBox";
            this._widthTextBox.Size = new System.Drawing.Size(45, 20);
            this._widthTextBox.TabIndex = 11;
            this._widthTextBox.Text = "240";
            // 
            // _widthLabel
            // 
            this._widthLabel.AutoSize = true;
            this._widthLabel.Location = new System.Drawing.Point(6, 17);
            this._widthLabel.Name = "_widthLabel";
            this._widthLabel.Size = new System.Drawing.Size(35, 13);
            this._widthLabel.TabIndex = 10;
            this._widthLabel.Text = "Width";
            // 
            // _multipleFramesGroupBox
            // 
            this._multipleFramesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._multipleFramesGroupBox.Controls.Add(this._randomRadioButton);
            this._multipleFramesGroupBox.Controls.Add(this._colorRadioButton);
            this._multipleFramesGroupBox.Controls.Add(this._sampleSizeTextBox);
            this._multipleFramesGroupBox.Controls.Add(this._latencyTextBox);
            this._multipleFramesGroupBox.Controls.Add(this._frameRateTextBox);
            this._multipleFramesGroupBox.Controls.Add(this._sampleSizeLabel);
            this._multipleFramesGroupBox.Controls.Add(this._latencyLabel);
            this._multipleFramesGroupBox.Controls.Add(this._frameRateLabel);
            this._multipleFramesGroupBox.Controls.Add(this._startButton);
            this._multipleFramesGroupBox.Controls.Add(this._frameDelayLabel);
            this._multipleFramesGroupBox.Controls.Add(this._frameDelayTextBox);
            this._multipleFramesGroupBox.Controls.Add(this._numFramesTextBox);
            this._multipleFramesGroupBox.Controls.Add(this._numFramesLabel);
            this._multipleFramesGroupBox.Controls.Add(this._color2PictureBox);
            this._multipleFramesGroupBox.Controls.Add(this._color2Label);
            this._multipleFramesGroupBox.Controls.Add(this._color1PictureBox);
            this._multipleFramesGroupBox.Controls.Add(this._color1Label);
            this._multipleFramesGroupBox.Location = new System.Drawing.Point(4, 153);
            this._multipleFramesGroupBox.Name = "_multipleFramesGroupBox";
            this._multipleFramesGroupBox.Size = new System.Drawing.Size(332, 161);
            this._multipleFramesGroupBox.TabIndex = 1;
            this._multipleFramesGroupBox.TabStop = false;
            this._multipleFramesGroupBox.Text = "Multiple Frames";
            // 
            // _sampleSizeTextBox
            // 
            this._sampleSizeTextBox.Location = new System.Drawing.Point(214, 133);
            this._sampleSizeTextBox.Name = "_sampleSizeTextBox";
            this._sampleSizeTextBox.Size = new System.Drawing.Size(44, 20);
            this._sampleSizeTextBox.TabIndex = 14;
            this._sampleSizeTextBox.Text = "10";
            // 
            // _latencyTextBox
            // 
            this._latencyTextBox.Location = new System.Drawing.Point(112, 133);
            this._latencyTextBox.Name = "_latencyTextBox";
            this._latencyTextBox.ReadOnly = true;
            this._latencyTextBox.Size = new System.Drawing.Size(75, 20);
            this._latencyTextBox.TabIndex = 13;
            // 
            // _frameRateTextBox
            // 
            this._frameRateTextBox.Location = new System.Drawing.Point(6, 133);
            this._frameRateTextBox.Name = "_frameRateTextBox";
            this._frameRateTextBox.ReadOnly = true;
            this._frameRateTextBox.Size = new System.Drawing.Size(85, 20);
            this._frameRateTextBox.TabIndex = 12;
            // 
            // _sampleSizeLabel
            // 
            this._sampleSizeLabel.AutoSize = true;
            this._sampleSizeLabel.Location = new System.Drawing.Point(211, 117);
            this._sampleSizeLabel.Name = "_sampleSizeLabel";
            this._sampleSizeLabel.Size = new System.Drawing.Size(115, 13);
            this._sampleSizeLabel.TabIndex = 11;
            this._sampleSizeLabel.Text = "Sample Size (# frames)";
            // 
            // _latencyLabel
            // 
            this._latencyLabel.AutoSize = true;
            this._latencyLabel.Location = new System.Drawing.Point(109, 117);
            this._latencyLabel.Name = "_latencyLabel";
            this._latencyLabel.Size = new System.Drawing.Size(67, 13);
            this._latencyLabel.TabIndex = 10;
            this._latencyLabel.Text = "Latency (ms)";
            // 
            // _frameRateLabel
            // 
            this._frameRateLabel.AutoSize = true;
            this._frameRateLabel.Location = new System.Drawing.Point(3, 117);
            this._frameRateLabel.Name = "_frameRateLabel";
            this._frameRateLabel.Size = new System.Drawing.Size(85, 13);
            this._frameRateLabel.TabIndex = 9;
            this._frameRateLabel.Text = "Frame Rate (fps)";
            // 
            // _startButton
            // 
            this._startButton.Location = new System.Drawing.Point(129, 76);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(75, 23);
            this._startButton.TabIndex = 8;
            this._startButton.Text = "Start";
            this._startButton.UseVisualStyleBackColor = true;
            this._startButton.Click += new System.EventHandler(this.StartButtonClick);
            // 
            // _frameDelayLabel
            // 
            this._frameDelayLabel.AutoSize = true;
            this._frameDelayLabel.Location = new System.Drawing.Point(179, 20);
            this._frameDelayLabel.Name = "_frameDelayLabel";
            this._frameDelayLabel.Size = new System.Drawing.Size(88, 13);
            this._frameDelayLabel.TabIndex = 7;
            this._frameDelayLabel.Text = "Frame Delay (ms)";
            // 
            // _frameDelayTextBox
            // 
            this._frameDelayTextBox.Location = new System.Drawing.Point(182, 36);
            this._frameDelayTextBox.Name = "_frameDelayTextBox";
            this._frameDelayTextBox.Size = new System.Drawing.Size(85, 20);
            this._frameDelayTextBox.TabIndex = 6;
            this._frameDelayTextBox.Text = "0";
            // 
            // _numFramesTextBox
            // 
            this._numFramesTextBox.Location = new System.Drawing.Point(128, 36);
            this._numFramesTextBox.Name = "_numFramesTextBox";
            this._numFramesTextBox.Size = new System.Drawing.Size(48, 20);
            this._numFramesTextBox.TabIndex = 5;
            this._numFramesTextBox.Text = "100";
            // 
            // _numFramesLabel
            // 
            this._numFramesLabel.AutoSize = true;
            this._numFramesLabel.Location = new System.Drawing.Point(126, 20);
            this._numFramesLabel.Name = "_numFramesLabel";
            this._numFramesLabel.Size = new System.Drawing.Size(51, 13);
            this._numFramesLabel.TabIndex = 4;
            this._numFramesLabel.Text = "# Frames";
            // 
            // _color2PictureBox
            // 
            this._color2PictureBox.BackColor = System.Drawing.Color.Blue;
            this._color2PictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._color2PictureBox.Location = new System.Drawing.Point(69, 36);
            this._color2PictureBox.Name = "_color2PictureBox";
            this._color2PictureBox.Size = new System.Drawing.Size(37, 20);
            this._color2PictureBox.TabIndex = 3;
            this._color2PictureBox.TabStop = false;
            this._color2PictureBox.Click += new System.EventHandler(this.Color2PictureBoxClick);
            // 
            // _color2Label
            // 
            this._color2Label.AutoSize = true;
            this._color2Label.Location = new System.Drawing.Point(69, 20);
            this._color2Label.Name = "_color2Label";
            this._color2Label.Size = new System.Drawing.Size(40, 13);
            this._color2Label.TabIndex = 2;
            this._color2Label.Text = "Color 2";
            // 
            // _color1PictureBox
            // 
            this._color1PictureBox.BackColor = System.Drawing.Color.Red;
            this._color1PictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._color1PictureBox.Location = new System.Drawing.Point(26, 36);
            this._color1PictureBox.Name = "_color1PictureBox";
            this._color1PictureBox.Size = new System.Drawing.Size(37, 20);
            this._color1PictureBox.TabIndex = 1;
            this._color1PictureBox.TabStop = false;
            this._color1PictureBox.Click += new System.EventHandler(this.Color1PictureBoxClick);
            // 
            // _color1Label
            // 
            this._color1Label.AutoSize = true;
            this._color1Label.Location = new System.Drawing.Point(23, 20);
            this._color1Label.Name = "_color1Label";
            this._color1Label.Size = new System.Drawing.Size(40, 13);
            this._color1Label.TabIndex = 0;
            this._color1Label.Text = "Color 1";
            // 
            // _singleFrameGroupBox
            // 
            this._singleFrameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._singleFrameGroupBox.Controls.Add(this._updateButton);
            this._singleFrameGroupBox.Controls.Add(this._singleFrameColorPictureBox);
            this._singleFrameGroupBox.Controls.Add(this._singleFrameColorLabel);
            this._singleFrameGroupBox.Location = new System.Drawing.Point(3, 78);
            this._singleFrameGroupBox.Name = "_singleFrameGroupBox";
            this._singleFrameGroupBox.Size = new System.Drawing.Size(333, 69);
            this._singleFrameGroupBox.TabIndex = 9;
            this._singleFrameGroupBox.TabStop = false;
            this._singleFrameGroupBox.Text = "Single Frame";
            // 
            // _updateButton
            // 
            this._updateButton.Location = new System.Drawing.Point(53, 33);
            this._updateButton.Name = "_updateButton";
            this._updateButton.Size = new System.Drawing.Size(75, 23);
            this._updateButton.TabIndex = 8;
            this._updateButton.Text = "Update";
            this._updateButton.UseVisualStyleBackColor = true;
            this._updateButton.Click += new System.EventHandler(this.UpdateButtonClick);
            // 
            // _singleFrameColorPictureBox
            // 
            this._singleFrameColorPictureBox.BackColor = System.Drawing.Color.Red;
            this._singleFrameColorPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._singleFrameColorPictureBox.Location = new System.Drawing.Point(10, 36);
            this._singleFrameColorPictureBox.Name = "_singleFrameColorPictureBox";
            this._singleFrameColorPictureBox.Size = new System.Drawing.Size(37, 20);
            this._singleFrameColorPictureBox.TabIndex = 1;
            this._singleFrameColorPictureBox.TabStop = false;
            this._singleFrameColorPictureBox.Click += new System.EventHandler(this.SingleFrameColorPictureBoxClick);
            // 
            // _singleFrameColorLabel
            // 
            this._singleFrameColorLabel.AutoSize = true;
            this._singleFrameColorLabel.Location = new System.Drawing.Point(7, 20);
            this._singleFrameColorLabel.Name = "_singleFrameColorLabel";
            this._singleFrameColorLabel.Size = new System.Drawing.Size(31, 13);
            this._singleFrameColorLabel.TabIndex = 0;
            this._singleFrameColorLabel.Text = "Color";
            // 
            // _colorRadioButton
            // 
            this._colorRadioButton.AutoSize = true;
            this._colorRadioButton.Checked = true;
            this._colorRadioButton.Location = new System.Drawing.Point(6, 33);
            this._colorRadioButton.Name = "_colorRadioButton";
            this._colorRadioButton.Size = new System.Drawing.Size(14, 13);
            this._colorRadioButton.TabIndex = 15;
            this._colorRadioButton.TabStop = true;
            this._colorRadioButton.UseVisualStyleBackColor = true;
            this._colorRadioButton.CheckedChanged += new System.EventHandler(this.ColorRadioButtonCheckedChanged);
            // 
            // _randomRadioButton
            // 
            this._randomRadioButton.AutoSize = true;
            this._randomRadioButton.Location = new System.Drawing.Point(6, 58);
            this._randomRadioButton.Name = "_randomRadioButton";
            this._randomRadioButton.Size = new System.Drawing.Size(65, 17);
            this._randomRadioButton.TabIndex = 16;
            this._randomRadioButton.Text = "Random";
            this._randomRadioButton.UseVisualStyleBackColor = true;
            this._randomRadioButton.CheckedChanged += new System.EventHandler(this.RandomRadioButtonCheckedChanged);
            // 
            // FrameGeneratorUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._singleFrameGroupBox);
            this.Controls.Add(this._multipleFramesGroupBox);
            this.Controls.Add(this._parametersGroupBox);
            this.Name = "FrameGeneratorUserControl";
            this.Size = new System.Drawing.Size(339, 317);
            this._parametersGroupBox.ResumeLayout(false);
            this._parametersGroupBox.PerformLayout();
            this._multipleFramesGroupBox.ResumeLayout(false);
            this._multipleFramesGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._color2PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._color1PictureBox)).EndInit();
            this._singleFrameGroupBox.ResumeLayout(false);
            this._singleFrameGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._singleFrameColorPictureBox)).EndInit();
            this.ResumeLayout(false);
            
        }
    }
}
