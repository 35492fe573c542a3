/*
 * Shows a running log of events raised by the device control it is given. The constructor
 * subscribes four handlers, and each formats its event's values into one text line that AddMessage
 * appends to the list. A null control means no handlers are attached and the log stays empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DeviceRendering;

namespace ProfileTester
{
    public class OutputForm : Form
    {
        private DeviceUserControl _control;
        private IContainer components;
        private ListBox _outputListBox;

        public OutputForm(DeviceUserControl deviceUserControl)
        {
            InitializeComponent();

            _control = deviceUserControl;
            // The null check lets the form open without a device control; it then shows no events.
            if (_control != null)
            {
                _control.SendBrewEvent += ControlSendBrewEvent;
                _control.SendBrewStringEvent += ControlSendBrewStringEvent;
                _control.SendSimulatorStringEvent += ControlSendSimulatorStringEvent;
                _control.NativeSizeChanged += ControlNativeSizeChanged;
            }
        }

        private void ControlNativeSizeChanged(object sender, EventArgs e)
        {
            // Reads the size from the stored control, not from the sender, so it reports the
            // control's size when the event is handled.
            AddMessage(string.Format("New native size: width = {0}; height = {1};", _control.NativeSize.Width, _control.NativeSize.Height));
        }

        private void ControlSendBrewEvent(object sender, BrewEventArgs e)
        {
            AddMessage(string.Format("SendBrewEvent Event Code = {0}; Key Code = {1};", e.EventCode, e.KeyCode));
        }

        private void ControlSendBrewStringEvent(object sender, BrewStringEventArgs e)
        {
            AddMessage(string.Format("SendBrewStringEvent Event Code = {0}; Value = \"{1}\"", e.EventCode, e.EventString));
        }

        private void ControlSendSimulatorStringEvent(object sender, SimulatorStringEventArgs e)
        {
            AddMessage(string.Format("SendSimulatorStringEvent Event Code = {0}; Value = \"{1}\"", e.EventCode, e.EventString));
        }

        /// <summary>
        /// Selecting the last index scrolls the new line into view, and resetting to -1 then
        /// removes the highlight, so the list keeps following the newest message without leaving a
        /// line selected.
        /// </summary>
        private void AddMessage(string message)
        {
            _outputListBox.Items.Add(message);

            _outputListBox.SelectedIndex = _outputListBox.Items.Count - 1;
            _outputListBox.SelectedIndex = -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._outputListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // _outputListBox
            // 
            this._outputListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._outputListBox.FormattingEnabled = true;
            this._outputListBox.Location = new System.Drawing.Point(0, 0);
            this._outputListBox.Name = "_outputListBox";
            this._outputListBox.Size = new System.Drawing.Size(520, 264);
            this._outputListBox.TabIndex = 0;
            // 
            // OutputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 264);
            this.Controls.Add(this._outputListBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutputForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Output";
            this.ResumeLayout(false);
        }
    }
}
