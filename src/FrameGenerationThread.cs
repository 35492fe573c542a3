/*
 * Plays a list of prebuilt screen frames on a background thread and reports live rendering
 * statistics. Start packs the delay, sample window and frames into a FrameGenerationThreadArgs and
 * hands it to a new thread. The thread raises FrameReady for one frame, times it, raises
 * RenderingStatsUpdated, and steps through the frames forward and then back. Stop signals the
 * shared ManualResetEvent, which the loop polls and also waits on between frames. Static helpers
 * on FrameGenerationThreadArgs build frame lists, either random noise or solid colours blended
 * from a start colour to an end colour, as raw pixel bytes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SimTargetManagement.Core;

namespace ProfileTester
{
	public class FrameGenerationThread
	{
		#region Events

		public event ScreenUpdateEventHandler FrameReady;
		public event RenderingStatsEventHandler RenderingStatsUpdated;

		#endregion

		#region Public Properties

		public int FrameDelay { get; private set; }
		public int SampleSize { get; private set; }

		/// <summary>
		/// Is false before the first Start, and false again once the worker has left its loop.
		/// </summary>
		public bool Running
		{
			get
			{
				if (_screenUpdateThread == null)
				{
					return false;
				}
				return _screenUpdateThread.IsAlive;
			}
		}

		#endregion

		/// <summary>
		/// Shared by Stop and the worker thread. It stays set after Stop until the next Start
		/// resets it.
		/// </summary>
		ManualResetEvent _stopEvent = new ManualResetEvent(false);
		Thread _screenUpdateThread;
		ParameterizedThreadStart _threadStartDelegate;

		public FrameGenerationThread()
		{
			_threadStartDelegate = new ParameterizedThreadStart(ThreadFunc);
		}

		public void Start(int frameDelay, int sampleSize, List<ScreenUpdateEventArgs> frames)
		{
			FrameDelay = frameDelay;
			SampleSize = sampleSize;

			FrameGenerationThreadArgs args = new FrameGenerationThreadArgs(frameDelay, sampleSize, frames);

			// The reset must come before the thread starts, or a set left over from an earlier
			// Stop would end the new loop at once.
			_stopEvent.Reset();
			_screenUpdateThread = new Thread(_threadStartDelegate);
			_screenUpdateThread.Start(args);
		}

		public void Stop()
		{
			_stopEvent.Set();
		}

		/// <summary>
		/// If the argument is not a FrameGenerationThreadArgs, the thread ends without doing
		/// anything. Frames must hold at least one item, because index 0 is read on the first pass.
		/// Both events are raised on this worker thread, not on the UI thread.
		/// </summary>
		void ThreadFunc(Object obj)
		{
			FrameGenerationThreadArgs args = obj as FrameGenerationThreadArgs;
			if (args != null)
			{
				List<double> frameRenderTime = new List<double>();
				List<double> startTimes = new List<double>();
				int currentFrameIndex = 0;
				bool forward = true;
				// A zero timeout only polls the event, so a running loop is never blocked here.
				while (!_stopEvent.WaitOne(0))
				{
					DateTime preUpdateTime = DateTime.Now;
					OnFrameReady(args.Frames[currentFrameIndex]);
					DateTime postUpdateTime = DateTime.Now;
					// Calculate rendering times
					startTimes.Add(preUpdateTime.Ticks);
					// Both lists are sliding windows of at most SampleSize entries. SampleSize
					// must be at least 1, or the list empties and the index read below throws.
					if (startTimes.Count > args.SampleSize)
					{
						startTimes.RemoveAt(0);
					}

					// Handlers run synchronously inside OnFrameReady, so this is the time the
					// subscribers took to handle the frame.
					double elapsedTicks = postUpdateTime.Ticks - preUpdateTime.Ticks;
					frameRenderTime.Add(elapsedTicks / TimeSpan.TicksPerMillisecond);
					if (frameRenderTime.Count > args.SampleSize)
					{
						frameRenderTime.RemoveAt(0);
					}
					// Calculate rendering frequency (hz)
					elapsedTicks = startTimes[startTimes.Count-1] - startTimes[0];
					// This gives intervals per second across the window. For example, 10 starts
					// spanning 5,000,000 ticks hold 9 intervals and give 9 / 5e6 * 1e7 = 18 Hz. On the
					// first frame both are zero, so this double division yields NaN rather than throwing.
					double frameRate = (startTimes.Count - 1) / elapsedTicks * TimeSpan.TicksPerSecond;

					// Latency is the mean handling time over the window. For example, samples of
					// 2, 3 and 4 ms average to 3 ms.
					double latency = 0;
					foreach (double d in frameRenderTime)
					{
						latency += d;
					}
					latency /= frameRenderTime.Count;

					OnRenderingStatsUpdated(new RenderingStatsEventArgs(frameRate, latency));

					// Ping-pong order shows each end frame once per pass. With four frames the
					// index runs 0,1,2,3,2,1,0,1,... and a single frame is played again and again.
					if (forward)
					{
						currentFrameIndex++;
						if (currentFrameIndex >= args.Frames.Count)
						{
							// Stepping back by two skips a second showing of the last frame: with
							// four frames the index reaches 4 and falls to 2. The clamp keeps a
							// one-frame list at index 0.
							currentFrameIndex = Math.Max(currentFrameIndex - 2, 0);
							forward = false;
						}
					}
					else
					{
						currentFrameIndex--;
						if (currentFrameIndex < 0)
						{
							currentFrameIndex = Math.Min(1, args.Frames.Count - 1);
							forward = true;
						}
					}

					// Sleeps FrameDelay ms but wakes early on Stop, and the loop test then exits.
					// Each frame period is this delay plus the handler time.
					_stopEvent.WaitOne(args.FrameDelay);
				}
			}
		}

		protected void OnFrameReady(ScreenUpdateEventArgs e)
		{
			// Both methods raise a copy, because the UI thread may take the last handler away
			// between the check and the call.
			ScreenUpdateEventHandler frameReady = FrameReady;
			if (frameReady != null)
			{
				frameReady(this, e);
			}
		}

		protected void OnRenderingStatsUpdated(RenderingStatsEventArgs e)
		{
			RenderingStatsEventHandler renderingStatsUpdated = RenderingStatsUpdated;
			if (renderingStatsUpdated != null)
			{
				renderingStatsUpdated(this, e);
			}
		}
	}

	/// <summary>
	/// Carries the settings into the worker through the single object parameter of
	/// ParameterizedThreadStart.
	/// </summary>
	class FrameGenerationThreadArgs
	{
		#region Public Properties

		public int FrameDelay { get; set; }
		public int SampleSize { get; set; }

		public List<ScreenUpdateEventArgs> Frames
		{
			get { return _frames; }
			set { _frames = value; }
		}
		List<ScreenUpdateEventArgs> _frames = new List<ScreenUpdateEventArgs>();

		#endregion

		#region Constructors

		public FrameGenerationThreadArgs() { }

		public FrameGenerationThreadArgs(int frameDelay, int sampleSize, List<ScreenUpdateEventArgs> frames)
		{
			FrameDelay = frameDelay;
			SampleSize = sampleSize;
			// Stores the caller's list itself, so later changes to that list are seen by a running
			// thread.
			_frames = frames;
		}

		#endregion

		#region Public Static Interface

		public static List<ScreenUpdateEventArgs> CreateRandomFrames(int frameCount, int height, int width, System.Drawing.Imaging.PixelFormat pixelFormat, int rotation, ScreenClsid screenClsid)
		{
			List<ScreenUpdateEventArgs> list = new List<ScreenUpdateEventArgs>();
			for (int i = 0; i < frameCount; i++)
			{
				list.Add(GenerateRandomFrameArgs(width, height, pixelFormat, rotation, screenClsid));
			}
			return list;
		}

		public static ScreenUpdateEventArgs GenerateRandomFrameArgs(int width, int height, System.Drawing.Imaging.PixelFormat pixelFormat, int rotation, ScreenClsid screenClsid)
		{
			System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, width, height);
			// SetPixel with FromArgb(r, g, b) gives every pixel a random opaque colour, one call
			// per pixel.
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, pixelFormat);

			System.Random random = new Random();
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					int red = random.Next(256);
					int green = random.Next(256);
					int blue = random.Next(256);
					System.Drawing.Color newColor = System.Drawing.Color.FromArgb(red, green, blue);
					bitmap.SetPixel(x, y, newColor);
				}
			}

			ScreenUpdateEventArgs eventArgs = new ScreenUpdateEventArgs();

			System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(rectangle, System.Drawing.Imaging.ImageLockMode.ReadWrite, pixelFormat);
			eventArgs.Stride = bitmapData.Stride;
			// Stride includes row padding to a multiple of four bytes. For example, a 3-pixel-wide
			// 24bpp row uses 9 bytes, giving a stride of 12, so a height of 2 copies 24 bytes.
			int numBytes = bitmapData.Stride * bitmapData.Height;
			eventArgs.BitArray = new byte[numBytes];
			System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, eventArgs.BitArray, 0, numBytes);
			bitmap.UnlockBits(bitmapData);
			bitmap.Dispose();

			eventArgs.Height = height;
			eventArgs.Width = width;
			eventArgs.Rotation = rotation;
			eventArgs.ScreenClsid = screenClsid;

			return eventArgs;
		}

		public static List<ScreenUpdateEventArgs> CreateFrames(System.Drawing.Color startColor, System.Drawing.Color endColor, int frameCount, int height, int width, System.Drawing.Imaging.PixelFormat pixelFormat, int rotation, ScreenClsid screenClsid)
		{
			List<ScreenUpdateEventArgs> list = new List<ScreenUpdateEventArgs>();
			// Each step is a whole-range divide by frameCount, so frame i is start plus i steps
			// and the last frame stops one step short of endColor. For example, red from 0 to 100
			// over 4 frames gives 0, 25, 50, 75. With frameCount 0 the loop never runs and the
			// list is empty.
			double redStep = ((double)endColor.R - startColor.R) / frameCount;
			double greenStep = ((double)endColor.G - startColor.G) / frameCount;
			double blueStep = ((double)endColor.B - startColor.B) / frameCount;
			for (int i = 0; i < frameCount; i++)
			{
				// Convert.ToInt32 rounds to the nearest integer, with halves going to the even
				// value.
				int red = Convert.ToInt32(startColor.R + (redStep * i));
				int green = Convert.ToInt32(startColor.G + (greenStep * i));
				int blue = Convert.ToInt32(startColor.B + (blueStep * i));
				System.Drawing.Color frameColor = System.Drawing.Color.FromArgb(red, green, blue);
				list.Add(GenerateFrameArgs(width, height, pixelFormat, rotation, frameColor, screenClsid));
			}
			return list;
		}

		public static ScreenUpdateEventArgs GenerateFrameArgs(int width, int height, System.Drawing.Imaging.PixelFormat pixelFormat, int rotation, System.Drawing.Color frameColor, ScreenClsid screenClsid)
		{
			System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, width, height);
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, pixelFormat);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(frameColor);
			// The whole bitmap gets one solid colour before the bytes are copied out the same way
			// as the random frames.
			graphics.FillRectangle(brush, rectangle);
			brush.Dispose();
			graphics.Dispose();

			ScreenUpdateEventArgs eventArgs = new ScreenUpdateEventArgs();

			System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(rectangle, System.Drawing.Imaging.ImageLockMode.ReadWrite, pixelFormat);
			eventArgs.Stride = bitmapData.Stride;
			int numBytes = bitmapData.Stride * bitmapData.Height;
			eventArgs.BitArray = new byte[numBytes];
			System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, eventArgs.BitArray, 0, numBytes);
			bitmap.UnlockBits(bitmapData);
			bitmap.Dispose();

			eventArgs.Height = height;
			eventArgs.Width = width;
			eventArgs.Rotation = rotation;
			eventArgs.ScreenClsid = screenClsid;

			return eventArgs;
		}

		#endregion
	}
}
