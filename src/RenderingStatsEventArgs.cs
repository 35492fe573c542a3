/*
 * Carries a frame rate and a latency value for rendering statistics events, together with the
 * delegate type for their handlers.
 */
using System;

namespace ProfileTester
{
    public class RenderingStatsEventArgs : EventArgs
    {
        public double FrameRate { get; set; }
        public double Latency { get; set; }

        public RenderingStatsEventArgs()
        {
        }

        public RenderingStatsEventArgs(double frameRate, double latency)
        {
            FrameRate = frameRate;
            Latency = latency;
        }
    }

    public delegate void RenderingStatsEventHandler(object sender, RenderingStatsEventArgs e);
}
