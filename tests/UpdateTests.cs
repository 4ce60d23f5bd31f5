/*
 * Runs firmware updates through the main form and checks the dialog type that opens, the full
 * progress bar and the files found in the NCOM_STORE folder, plus the refusal of a package built
 * for another model. Package writes the test package. ChooseAndUpdate fills in its path and
 * presses Update once the dialog is ready, and CloseWhenDone closes the dialog once it is idle;
 * both are answers handed to App.Answer and reach private controls through Part.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Driver;
using Xunit;

namespace NCOM_CONFIG.Tests
{
    /// <summary>Firmware update of wireless and wired models.</summary>
    public class UpdateTests
    {
        /// <summary>
        /// Each byte is i * 7 + i / 256 cut to a byte; for i = 300 that is 2101, stored as 53.
        /// </summary>
        static readonly byte[] Firmware = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7 + i / 256)).ToArray();
        static readonly byte[] Page = Enumerable.Range(0, 500).Select(i => (byte)('a' + i % 26)).ToArray();

        /// <summary>A package: 2 ID bytes, then [name length][name][4-byte length][data] entries.</summary>
        static string Package(byte id0, byte id1)
        {
            var bytes = new MemoryStream();
            bytes.WriteByte(id0);
            bytes.WriteByte(id1);
            foreach (var entry in new[] { Tuple.Create("fw.bin", Firmware), Tuple.Create("page.htm", Page) })
            {
                bytes.WriteByte((byte)entry.Item1.Length);
                bytes.Write(entry.Item1.Select(c => (byte)c).ToArray(), 0, entry.Item1.Length);
                // The length is four bytes in the machine's byte order, so 3000 becomes B8 0B 00
                // 00 on little-endian hardware and the whole file is 3526 bytes.
                bytes.Write(BitConverter.GetBytes(entry.Item2.Length), 0, 4);
                bytes.Write(entry.Item2, 0, entry.Item2.Length);
            }
            // The file name carries the first ID byte, as in package-A3.bin, so each model's
            // package has its own file.
            string path = Path.Combine(Path.GetTempPath(), "package-" + id0.ToString("X2") + ".bin");
            File.WriteAllBytes(path, bytes.ToArray());
            return path;
        }

        static T Part<T>(Form f, string name)
        {
            // Reads a private instance field of the dialog by its name.
            return (T)typeof(Form_WIRELESSUPDATE).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>Once the dialog is connected, types the package path and presses Update.</summary>
        static Func<Form, bool> ChooseAndUpdate(string package)
        {
            return f =>
            {
                // Returns false until a Form_WIRELESSUPDATE with an enabled Update button is open.
                if (!(f is Form_WIRELESSUPDATE) || !Part<Button>(f, "button_UPDATE").Enabled) return false;
                Part<TextBox>(f, "textBox_file").Text = package;
                // BeginInvoke posts the click to the form's message loop, so the click runs after
                // this answer has returned.
                f.BeginInvoke((Action)(() => Part<Button>(f, "button_UPDATE").PerformClick()));
                return true;
            };
        }

        static readonly Func<Form, bool> CloseWhenDone = f =>
        {
            // A cursor back at Default is taken as the end of the update.
            if (!(f is Form_WIRELESSUPDATE) || f.Cursor != Cursors.Default) return false;
            f.BeginInvoke((Action)(() => Part<Button>(f, "button_CLOSE").PerformClick()));
            return true;
        };

        static void UpdateAndCheck(string device, byte id0, byte id1, Type dialog)
        {
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("NCOM_STORE"));
            // The store folder is emptied first, so the files compared below come from this
            // update.
            foreach (var f in Directory.GetFiles(Environment.GetEnvironmentVariable("NCOM_STORE"))) File.Delete(f);
            using (var app = new App())
            {
                app.Select(device);
                Type opened = null;
                ProgressBar bar = null;
                app.Press("Yes");
                if (device == "Air-E")
                    app.Login("operator", "air-e-2026");
                app.Answer(f => { opened = f.GetType(); return ChooseAndUpdate(Package(id0, id1))(f); });
                app.Answer(f => { bar = f is Form_WIRELESSUPDATE ? Part<ProgressBar>(f, "progressBar1") : null; return CloseWhenDone(f); });
                app.Click("button_update_Click");
                app.WaitForTimerSearch();
                Assert.Equal(dialog, opened);
                // A full bar shows that the update ran to the end.
                Assert.Equal(bar.Maximum, bar.Value);
                string store = Environment.GetEnvironmentVariable("NCOM_STORE");
                Assert.Equal(Firmware, File.ReadAllBytes(Path.Combine(store, "fw.bin")));
                Assert.Equal(Page, File.ReadAllBytes(Path.Combine(store, "page.htm")));
            }
        }

        [Fact]
        public void WirelessModelIsUpdatedAfterTheLoginItAsksFor()
        {
            UpdateAndCheck("Air-E", 0xA3, 0xC6, typeof(Form_WIRELESSUPDATE));
        }

        [Fact]
        public void WiredModelIsUpdatedFromItsAdapter()
        {
            UpdateAndCheck("Line-A", 0xC3, 0xC1, typeof(Form_UPDATE));
            Assert.Contains(App.DeviceLog(), l => l.StartsWith("Line-A update connect from 10.77.0.1:"));
        }

        [Fact]
        public void PackageForAnotherModelIsRefusedAndNothingSent()
        {
            using (var app = new App())
            {
                app.Select("Air-C");
                int logged = App.DeviceLog().Length;
                app.Press("Yes");
                app.Answer(ChooseAndUpdate(Package(0xC3, 0xC1)));
                app.Press("OK");
                app.Answer(CloseWhenDone);
                app.Click("button_update_Click");
                // The package carries 0xC3 0xC1, the pair ViewTests names NCOM-211, so Air-C shows
                // a mismatch box and nothing is stored.
                Assert.Equal("Firmware file is not match!\nPlease select the correct one.", app.Messages.Last());
                Assert.DoesNotContain(App.DeviceLog().Skip(logged), l => l.Contains("update stored"));
            }
        }
    }
}
