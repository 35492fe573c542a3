// Stand-in for the maker's DeviceRendering library, the device renderer, which no registry serves.
// It is not a renderer: a plain Windows Forms control that shows the loaded device's name and
// screen area, paints the latest frame of each screen side by side, and raises the device events
// from the keys, characters and mouse clicks that it receives.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ProfileManagement.Core;
using SimTargetManagement.Core;

namespace DeviceRendering
{
    /// <summary>
    /// Tells which input raised a device event.
    /// </summary>
    public enum DeviceEventCode
    {
        KeyDown,
        KeyUp,
        Character,
        Click
    }

    public class BrewEventArgs : EventArgs
    {
        public DeviceEventCode EventCode { get; set; }
        public Keys KeyCode { get; set; }
    }

    public class BrewStringEventArgs : EventArgs
    {
        public DeviceEventCode EventCode { get; set; }
        public string EventString { get; set; }
    }

    public class SimulatorStringEventArgs : EventArgs
    {
        public DeviceEventCode EventCode { get; set; }
        public string EventString { get; set; }
    }

    public class DeviceUserControl : UserControl
    {
        private const int ScreenTop = 24;

        /// <summary>
        /// The latest picture of each screen, in ScreenClsid order. Frames arrive on the workers'
        /// threads, so the pictures and _screensChanged are only touched under _screensLock.
        /// </summary>
        private readonly SortedDictionary<ScreenClsid, Bitmap> _screens = new SortedDictionary<ScreenClsid, Bitmap>();
        private readonly object _screensLock = new object();
        private bool _screensChanged;
        private readonly Timer _repaintTimer;
        private DeviceProfile _profile;
        private bool _renderInSwf;
        private bool _screensOff;

        public event EventHandler NativeSizeChanged;
        public event EventHandler<BrewEventArgs> SendBrewEvent;
        public event EventHandler<BrewStringEventArgs> SendBrewStringEvent;
        public event EventHandler<SimulatorStringEventArgs> SendSimulatorStringEvent;

        public Size NativeSize { get; private set; }

        public DeviceUserControl()
        {
            DoubleBuffered = true;
            BackColor = Color.DimGray;

            // Repaints on the UI thread when a frame has arrived, so no worker touches the window.
            _repaintTimer = new Timer();
            _repaintTimer.Interval = 20;
            _repaintTimer.Tick += RepaintTimerTick;
            _repaintTimer.Start();
        }

        /// <summary>
        /// With a null profile no device is shown and NativeSize is empty.
        /// </summary>
        public void LoadDevice(DeviceProfile profile)
        {
            _profile = profile;
            Size nativeSize = profile != null ? profile.NativeSize : Size.Empty;
            if (nativeSize != NativeSize)
            {
                NativeSize = nativeSize;
                if (NativeSizeChanged != null)
                    NativeSizeChanged(this, EventArgs.Empty);
            }
            Invalidate();
        }

        /// <summary>
        /// May be called from any thread.
        /// </summary>
        public void UpdateDeviceScreen(ScreenUpdateEventArgs e)
        {
            var picture = new Bitmap(e.Width, e.Height, PixelFormat.Format32bppRgb);
            BitmapData data = picture.LockBits(new Rectangle(0, 0, e.Width, e.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            for (int row = 0; row < e.Height; row++)
                Marshal.Copy(e.BitArray, row * e.Stride, data.Scan0 + row * data.Stride, e.Width * 4);
            picture.UnlockBits(data);

            if (e.Rotation == 90)
                picture.RotateFlip(RotateFlipType.Rotate90FlipNone);
            else if (e.Rotation == 180)
                picture.RotateFlip(RotateFlipType.Rotate180FlipNone);
            else if (e.Rotation == 270)
                picture.RotateFlip(RotateFlipType.Rotate270FlipNone);

            lock (_screensLock)
            {
                Bitmap previous;
                if (_screens.TryGetValue(e.ScreenClsid, out previous))
                    previous.Dispose();
                _screens[e.ScreenClsid] = picture;
                _screensChanged = true;
            }
        }

        public void SwitchRenderScreenDestination(bool renderInSwf)
        {
            _renderInSwf = renderInSwf;
            Invalidate();
        }

        /// <summary>
        /// While the screens are off they are painted black; frames that arrive meanwhile are kept.
        /// </summary>
        public void TurnScreensOff(bool screensOff)
        {
            _screensOff = screensOff;
            Invalidate();
        }

        private void RepaintTimerTick(object sender, EventArgs e)
        {
            lock (_screensLock)
            {
                if (!_screensChanged)
                    return;
                _screensChanged = false;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_profile != null)
                e.Graphics.DrawString(_profile.Name, Font, Brushes.White, 4, 4);
            if (_renderInSwf)
                e.Graphics.DrawString("SWF", Font, Brushes.Yellow, Width - 32, 4);
            e.Graphics.FillRectangle(Brushes.Black, 0, ScreenTop, NativeSize.Width, NativeSize.Height);

            lock (_screensLock)
            {
                int left = 0;
                foreach (Bitmap picture in _screens.Values)
                {
                    if (_screensOff)
                        e.Graphics.FillRectangle(Brushes.Black, left, ScreenTop, picture.Width, picture.Height);
                    else
                        e.Graphics.DrawImageUnscaled(picture, left, ScreenTop);
                    left += picture.Width;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (SendSimulatorStringEvent != null)
                SendSimulatorStringEvent(this, new SimulatorStringEventArgs { EventCode = DeviceEventCode.Click, EventString = string.Format("{0},{1}", e.X, e.Y) });
        }

        /// <summary>
        /// The device takes every key and character while it has the focus, arrow keys and menu
        /// mnemonics included.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (SendBrewEvent != null)
                SendBrewEvent(this, new BrewEventArgs { EventCode = DeviceEventCode.KeyDown, KeyCode = e.KeyCode });
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (SendBrewEvent != null)
                SendBrewEvent(this, new BrewEventArgs { EventCode = DeviceEventCode.KeyUp, KeyCode = e.KeyCode });
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (SendBrewStringEvent != null)
                SendBrewStringEvent(this, new BrewStringEventArgs { EventCode = DeviceEventCode.Character, EventString = e.KeyChar.ToString() });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _repaintTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
