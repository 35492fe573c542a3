// Stand-in for the maker's SimTargetManagement.Core library (the simulator's target library),
// which no registry serves. It holds only the types that Device Profile Tester uses.
using System;

namespace SimTargetManagement.Core
{
    /// <summary>
    /// Identifies one of the device's four screens.
    /// </summary>
    public enum ScreenClsid
    {
        Screen1 = 16852948,
        Screen2 = 16852949,
        Screen3 = 16852950,
        Screen4 = 16852951
    }

    /// <summary>
    /// One frame for a device screen: Height rows of Stride bytes in BitArray, 32 bpp RGB, to be
    /// turned by Rotation degrees.
    /// </summary>
    public class ScreenUpdateEventArgs : EventArgs
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int Stride { get; set; }
        public int Rotation { get; set; }
        public byte[] BitArray { get; set; }
        public ScreenClsid ScreenClsid { get; set; }
    }

    public delegate void ScreenUpdateEventHandler(object sender, ScreenUpdateEventArgs e);
}
