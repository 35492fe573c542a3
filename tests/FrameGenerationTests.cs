/*
 * Tests the frame helpers in FrameGenerationThreadArgs and the FrameGenerationThread worker. The
 * frame tests read pixels straight from each frame's byte array to check colour stepping,
 * dimensions and stride padding. The worker tests start a real worker thread, record what its
 * FrameReady and RenderingStatsUpdated events deliver, and stop it from inside a handler. They
 * then wait up to ten seconds for Running to drop before checking what was recorded.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using SimTargetManagement.Core;
using Xunit;

namespace ProfileTester.Tests
{
    /// <summary>
    /// The rules that frame generation rests on: the frames' colours and pixels, the order in which
    /// a worker plays them, and its stats over the newest Sample Size frames.
    /// </summary>
    public class FrameGenerationTests
    {
        private static Color PixelAt(ScreenUpdateEventArgs frame, int x, int y)
        {
            // Assumes four bytes per pixel, so it only suits 32 bpp frames; for x = 4, y = 2 in a
            // 5-wide frame (stride 20) the offset is 40 + 16 = 56.
            int offset = y * frame.Stride + x * 4;
            // The bytes are read in blue, green, red order, so offset + 2 is red and offset itself
            // is blue.
            return Color.FromArgb(frame.BitArray[offset + 2], frame.BitArray[offset + 1], frame.BitArray[offset]);
        }

        [Fact]
        public void CreateFramesStepsEachChannelFromStartTowardsEnd()
        {
            // The count, height and width come in that order (4 frames of height 3 and width 5),
            // as the dimension asserts below confirm.
            List<ScreenUpdateEventArgs> frames = FrameGenerationThreadArgs.CreateFrames(
                Color.FromArgb(0, 200, 10), Color.FromArgb(100, 0, 20), 4, 3, 5, PixelFormat.Format32bppRgb, 90, ScreenClsid.Screen3);

            // Steps of 25, -50 and 2.5; halves round to the even neighbour (12.5 to 12, 17.5 to 18).
            Assert.Equal(new[] { Color.FromArgb(0, 200, 10), Color.FromArgb(25, 150, 12), Color.FromArgb(50, 100, 15), Color.FromArgb(75, 50, 18) },
                frames.Select(frame => PixelAt(frame, 4, 2)));
            // Every frame carries the same size, rotation and screen as passed in, whatever its
            // colour.
            Assert.All(frames, frame =>
            {
                Assert.Equal(5, frame.Width);
                Assert.Equal(3, frame.Height);
                Assert.Equal(90, frame.Rotation);
                Assert.Equal(ScreenClsid.Screen3, frame.ScreenClsid);
            });
            // A count of zero yields an empty list rather than an error.
            Assert.Empty(FrameGenerationThreadArgs.CreateFrames(Color.Red, Color.Blue, 0, 3, 5, PixelFormat.Format32bppRgb, 0, ScreenClsid.Screen1));
        }

        [Fact]
        public void GeneratedFramesHoldEveryPixelInRowsOfStrideBytes()
        {
            ScreenUpdateEventArgs frame = FrameGenerationThreadArgs.GenerateFrameArgs(7, 3, PixelFormat.Format32bppRgb, 180, Color.FromArgb(1, 2, 3), ScreenClsid.Screen2);
            // A 7-pixel row at 4 bytes each is exactly 28 bytes, so it needs no padding.
            Assert.Equal(28, frame.Stride);
            Assert.Equal(28 * 3, frame.BitArray.Length);
            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 7; x++)
                    Assert.Equal(Color.FromArgb(1, 2, 3), PixelAt(frame, x, y));

            List<ScreenUpdateEventArgs> random = FrameGenerationThreadArgs.CreateRandomFrames(2, 3, 7, PixelFormat.Format32bppRgb, 270, ScreenClsid.Screen4);
            Assert.Equal(2, random.Count);
            Assert.All(random, randomFrame =>
            {
                Assert.Equal(7, randomFrame.Width);
                Assert.Equal(3, randomFrame.Height);
                Assert.Equal(28, randomFrame.Stride);
                Assert.Equal(28 * 3, randomFrame.BitArray.Length);
            });
            // More than two distinct byte values shows the random frame is not one flat colour.
            Assert.True(random[0].BitArray.Distinct().Count() > 2);

            // A 24 bpp row of 5 pixels takes 15 bytes, padded to 16.
            Assert.Equal(16, FrameGenerationThreadArgs.GenerateFrameArgs(5, 2, PixelFormat.Format24bppRgb, 0, Color.Red, ScreenClsid.Screen1).Stride);
            Assert.Equal(16, FrameGenerationThreadArgs.GenerateRandomFrameArgs(5, 2, PixelFormat.Format24bppRgb, 0, ScreenClsid.Screen1).Stride);
        }

        private static List<int> Play(int frameCount, int playCount)
        {
            // 1 by 1 frames keep each one cheap, so the worker's order, not its rendering time,
            // decides what is recorded.
            List<ScreenUpdateEventArgs> frames = FrameGenerationThreadArgs.CreateFrames(Color.Red, Color.Blue, frameCount, 1, 1, PixelFormat.Format32bppRgb, 0, ScreenClsid.Screen1);
            var played = new List<int>();
            var worker = new FrameGenerationThread();
            worker.FrameReady += (sender, e) =>
            {
                // FrameReady is handled on the worker's thread, so the list is locked while it is
                // filled and counted.
                lock (played)
                {
                    // IndexOf maps each delivered frame back to its position in the list handed to
                    // Start.
                    played.Add(frames.IndexOf(e));
                    if (played.Count == playCount)
                        worker.Stop();
                }
            };

            worker.Start(0, 3, frames);
            // Fails the test if the worker has not stopped within ten seconds.
            Assert.True(SpinWait.SpinUntil(() => !worker.Running, 10000));
            // Frames delivered after Stop but before the worker exits are trimmed off.
            return played.Take(playCount).ToList();
        }

        [Fact]
        public void WorkerPlaysFramesBackAndForth()
        {
            // Four frames bounce between the ends without repeating them (0 to 3 and back), so one
            // cycle is six plays long.
            Assert.Equal(new[] { 0, 1, 2, 3, 2, 1, 0, 1, 2, 3 }, Play(4, 10));
            // With a single frame there is nowhere to turn, so frame 0 repeats.
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Play(1, 5));
        }

        [Fact]
        public void StatsCoverTheNewestSampleSizeFrames()
        {
            List<ScreenUpdateEventArgs> frames = FrameGenerationThreadArgs.CreateFrames(Color.Red, Color.Blue, 2, 1, 1, PixelFormat.Format32bppRgb, 0, ScreenClsid.Screen1);
            var stats = new List<RenderingStatsEventArgs>();
            int framesReady = 0;
            var worker = new FrameGenerationThread();
            // The first two frames take 100 ms to render, the rest no time.
            worker.FrameReady += (sender, e) =>
            {
                // The counter is only touched on the worker's thread, so no lock is taken.
                if (++framesReady <= 2)
                    Thread.Sleep(100);
            };
            worker.RenderingStatsUpdated += (sender, e) =>
            {
                stats.Add(e);
                // Six stats span the two slow frames and enough fast ones to push them out of the
                // window.
                if (stats.Count == 6)
                    worker.Stop();
            };

            worker.Start(0, 2, frames);
            Assert.True(SpinWait.SpinUntil(() => !worker.Running, 10000));

            // A single start gives no interval, so the first frame rate is NaN rather than a
            // number.
            Assert.True(double.IsNaN(stats[0].FrameRate));
            // One interval of at least 100 ms between two starts: at most 10 a second, where
            // starts / span would give about 20.
            Assert.InRange(stats[1].FrameRate, 5, 10.1);
            // The latency reflects the 100 ms sleep in the FrameReady handler, with room for timer
            // slack.
            Assert.InRange(stats[1].Latency, 95, 200);
            // Two starts with nothing between them, once the slow frames have left the window.
            Assert.True(stats[5].FrameRate > 50);
            Assert.InRange(stats[5].Latency, 0, 10);
        }
    }
}
