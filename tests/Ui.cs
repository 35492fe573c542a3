using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ProfileTester.Tests
{
    /// <summary>
    /// Drives the program's forms as a user does: finds their controls and menu items by name,
    /// keeps the message loop running while it waits, and takes a picture of a control.
    /// </summary>
    internal static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static ToolStripMenuItem Menu(Form form, string name)
        {
            foreach (ToolStripMenuItem menu in form.MainMenuStrip.Items)
                foreach (ToolStripItem item in menu.DropDownItems)
                    if (item.Name == name)
                        return (ToolStripMenuItem)item;
            throw new ArgumentException(name);
        }

        public static void PumpUntil(Func<bool> condition)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Runs the action, closes the message box that it shows and returns the box's text (null
        /// when it shows none).
        /// </summary>
        public static string CloseMessageBox(Action action)
        {
            string message = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form messageBox = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (messageBox != null)
                {
                    timer.Stop();
                    message = (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
                    messageBox.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return message;
        }

        public static Bitmap Snapshot(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>
        /// Replaces the profile library beside the program with one profile a file.
        /// </summary>
        public static string WriteLibrary(params string[] fileNameAndXml)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiles");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            for (int i = 0; i < fileNameAndXml.Length; i += 2)
                File.WriteAllText(Path.Combine(folder, fileNameAndXml[i]), fileNameAndXml[i + 1]);
            return folder;
        }
    }
}
