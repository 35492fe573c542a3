// Stand-in for the maker's ProfileManagement.Core library (the device profile library), which no
// registry serves. It reads the library from the folder Profiles beside the running program: one
// XML file a profile, such as <DeviceProfile Name="Phone" Width="240" Height="320" />.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;

namespace ProfileManagement.Core
{
    public class DeviceProfile
    {
        public string Name { get; set; }
        public Size NativeSize { get; set; }
    }

    public static class ProfileManager
    {
        /// <summary>
        /// Reads the library afresh at each call, in file-name order. With no Profiles folder the
        /// list is empty.
        /// </summary>
        public static List<DeviceProfile> GetProfiles()
        {
            var profiles = new List<DeviceProfile>();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiles");
            if (!Directory.Exists(folder))
                return profiles;

            string[] files = Directory.GetFiles(folder, "*.xml");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                XElement element = XElement.Load(file);
                profiles.Add(new DeviceProfile
                {
                    Name = (string)element.Attribute("Name"),
                    NativeSize = new Size((int)element.Attribute("Width"), (int)element.Attribute("Height"))
                });
            }
            return profiles;
        }
    }
}
