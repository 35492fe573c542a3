/*
 * Shows a window with four tabs, each holding a FrameGeneratorUserControl. Each control is given
 * the same DeviceUserControl and its own FrameGenerationThread, taken by position from the list
 * passed in. When the form closes, the threads are detached from all four controls.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DeviceRendering;
using System.ComponentModel;
using SimTargetManagement.Core;

namespace ProfileTester
{
	public class FrameGeneratorForm : Form
	{
		DeviceUserControl _control;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage _screen1TabPage;
		private System.Windows.Forms.TabPage _screen2TabPage;
		private System.Windows.Forms.TabPage _screen3TabPage;
		private FrameGeneratorUserControl _frameGeneratorUserControl3;
		private System.Windows.Forms.TabPage _screen4TabPage;
		private FrameGeneratorUserControl _frameGeneratorUserControl4;
		private FrameGeneratorUserControl _frameGeneratorUserControl1;
		private FrameGeneratorUserControl _frameGeneratorUserControl2;
		/// <summary>
		/// threads must hold at least four entries. The assignments must follow
		/// InitializeComponent, because the four controls only exist after it runs.
		/// </summary>
		public FrameGeneratorForm(DeviceUserControl control, List<FrameGenerationThread> threads)
		{
			InitializeComponent();

			_control = control;

			_frameGeneratorUserControl1.DeviceUserControl = _control;
			_frameGeneratorUserControl1.FrameGenerationThread = threads[0];
			_frameGeneratorUserControl2.DeviceUserControl = _control;
			_frameGeneratorUserControl2.FrameGenerationThread = threads[1];
			_frameGeneratorUserControl3.DeviceUserControl = _control;
			_frameGeneratorUserControl3.FrameGenerationThread = threads[2];
			_frameGeneratorUserControl4.DeviceUserControl = _control;
			_frameGeneratorUserControl4.FrameGenerationThread = threads[3];
		}

		/// <summary>
		/// Clears each control's thread reference as the form closes. What the controls do on that
		/// change is left to their property setters.
		/// </summary>
		void FrameGeneratorFormFormClosing(object sender, FormClosingEventArgs e)
		{
			_frameGeneratorUserControl1.FrameGenerationThread = null;
			_frameGeneratorUserControl2.FrameGenerationThread = null;
			_frameGeneratorUserControl3.FrameGenerationThread = null;
			_frameGeneratorUserControl4.FrameGenerationThread = null;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent
		/// <summary>
		/// Builds the tab layout and gives each control a fixed ScreenClsid value. Controls start
		/// with null references until the constructor fills them in.
		/// </summary>
		void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this._screen1TabPage = new System.Windows.Forms.TabPage();
			this._frameGeneratorUserControl1 = new ProfileTester.FrameGeneratorUserControl();
			this._screen2TabPage = new System.Windows.Forms.TabPage();
			this._frameGeneratorUserControl2 = new ProfileTester.FrameGeneratorUserControl();
			this._screen3TabPage = new System.Windows.Forms.TabPage();
			this._frameGeneratorUserControl3 = new ProfileTester.FrameGeneratorUserControl();
			this._screen4TabPage = new System.Windows.Forms.TabPage();
			this._frameGeneratorUserControl4 = new ProfileTester.FrameGeneratorUserControl();
			this.tabControl1.SuspendLayout();
			this._screen1TabPage.SuspendLayout();
			this._screen2TabPage.SuspendLayout();
			this._screen3TabPage.SuspendLayout();
			this._screen4TabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this._screen1TabPage);
			this.tabControl1.Controls.Add(this._screen2TabPage);
			this.tabControl1.Controls.Add(this._screen3TabPage);
			this.tabControl1.Controls.Add(this._screen4TabPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(356, 355);
			this.tabControl1.TabIndex = 0;
			// 
			// _screen1TabPage
			// 
			this._screen1TabPage.Controls.Add(this._frameGeneratorUserControl1);
			this._screen1TabPage.Location = new System.Drawing.Point(4, 22);
			this._screen1TabPage.Name = "_screen1TabPage";
			this._screen1TabPage.Size = new System.Drawing.Size(348, 329);
			this._screen1TabPage.TabIndex = 0;
			this._screen1TabPage.Text = "Screen 1";
			this._screen1TabPage.UseVisualStyleBackColor = true;
			// 
			// _frameGeneratorUserControl1
			// 
			this._frameGeneratorUserControl1.DeviceUserControl = null;
			this._frameGeneratorUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._frameGeneratorUserControl1.FrameGenerationThread = null;
			this._frameGeneratorUserControl1.Location = new System.Drawing.Point(0, 0);
			this._frameGeneratorUserControl1.Name = "_frameGeneratorUserControl1";
			this._frameGeneratorUserControl1.ScreenClsid = (SimTargetManagement.Core.ScreenClsid)16852948;
			this._frameGeneratorUserControl1.Size = new System.Drawing.Size(348, 329);
			this._frameGeneratorUserControl1.TabIndex = 0;
			// 
			// _screen2TabPage
			// 
			this._screen2TabPage.Controls.Add(this._frameGeneratorUserControl2);
			this._screen2TabPage.Location = new System.Drawing.Point(4, 22);
			this._screen2TabPage.Name = "_screen2TabPage";
			this._screen2TabPage.Size = new System.Drawing.Size(348, 329);
			this._screen2TabPage.TabIndex = 1;
			this._screen2TabPage.Text = "Screen 2";
			this._screen2TabPage.UseVisualStyleBackColor = true;
			// 
			// _frameGeneratorUserControl2
			// 
			this._frameGeneratorUserControl2.DeviceUserControl = null;
			this._frameGeneratorUserControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this._frameGeneratorUserControl2.FrameGenerationThread = null;
			this._frameGeneratorUserControl2.Location = new System.Drawing.Point(0, 0);
			this._frameGeneratorUserControl2.Name = "_frameGeneratorUserControl2";
			this._frameGeneratorUserControl2.ScreenClsid = (SimTargetManagement.Core.ScreenClsid)16852949;
			this._frameGeneratorUserControl2.Size = new System.Drawing.Size(348, 329);
			this._frameGeneratorUserControl2.TabIndex = 0;
			// 
			// _screen3TabPage
			// 
			this._screen3TabPage.Controls.Add(this._frameGeneratorUserControl3);
			this._screen3TabPage.Location = new System.Drawing.Point(4, 22);
			this._screen3TabPage.Name = "_screen3TabPage";
			this._screen3TabPage.Size = new System.Drawing.Size(348, 329);
			this._screen3TabPage.TabIndex = 2;
			this._screen3TabPage.Text = "Screen 3";
			this._screen3TabPage.UseVisualStyleBackColor = true;
			// 
			// _frameGeneratorUserControl3
			// 
			this._frameGeneratorUserControl3.DeviceUserControl = null;
			this._frameGeneratorUserControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this._frameGeneratorUserControl3.FrameGenerationThread = null;
			this._frameGeneratorUserControl3.Location = new System.Drawing.Point(0, 0);
			this._frameGeneratorUserControl3.Name = "_frameGeneratorUserControl3";
			this._frameGeneratorUserControl3.ScreenClsid = (SimTargetManagement.Core.ScreenClsid)16852950;
			this._frameGeneratorUserControl3.Size = new System.Drawing.Size(348, 329);
			this._frameGeneratorUserControl3.TabIndex = 0;
			// 
			// _screen4TabPage
			// 
			this._screen4TabPage.Controls.Add(this._frameGeneratorUserControl4);
			this._screen4TabPage.Location = new System.Drawing.Point(4, 22);
			this._screen4TabPage.Name = "_screen4TabPage";
			this._screen4TabPage.Size = new System.Drawing.Size(348, 329);
			this._screen4TabPage.TabIndex = 3;
			this._screen4TabPage.Text = "Screen 4";
			this._screen4TabPage.UseVisualStyleBackColor = true;
			// 
			// _frameGeneratorUserControl4
			// 
			this._frameGeneratorUserControl4.DeviceUserControl = null;
			this._frameGeneratorUserControl4.Dock = System.Windows.Forms.DockStyle.Fill;
			this._frameGeneratorUserControl4.FrameGenerationThread = null;
			this._frameGeneratorUserControl4.Location = new System.Drawing.Point(0, 0);
			this._frameGeneratorUserControl4.Name = "_frameGeneratorUserControl4";
			this._frameGeneratorUserControl4.ScreenClsid = (SimTargetManagement.Core.ScreenClsid)16852951;
			this._frameGeneratorUserControl4.Size = new System.Drawing.Size(348, 329);
			this._frameGeneratorUserControl4.TabIndex = 0;
			// 
			// FrameGeneratorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(356, 355);
			this.Controls.Add(this.tabControl1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrameGeneratorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Generate Device Screen Updates";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrameGeneratorFormFormClosing);
			this.tabControl1.ResumeLayout(false);
			this._screen1TabPage.ResumeLayout(false);
			this._screen2TabPage.ResumeLayout(false);
			this._screen3TabPage.ResumeLayout(false);
			this._screen4TabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
