/*
 * Exports a selected device to an XML file and imports files back through the main form, then
 * reads the file with XPath or reads the device after a new search. The file has a Device root
 * with an Information element for name, product and addresses, and one SETTINGS element per port,
 * keyed by its PORT attribute and holding NETWORK and SERIAL values. Export and Import pass the
 * file path with ChooseFile before the click that needs it.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace NCOM_CONFIG.Tests
{
    /// <summary>Export a device's configuration to XML and import it back.</summary>
    public class ConfigurationFileTests
    {
        static string Export(App app, string device, string file)
        {
            string path = Path.Combine(Path.GetTempPath(), file);
            // Removing any older file first means that whatever is loaded afterwards was written
            // by this export.
            File.Delete(path);
            app.Select(device);
            app.ChooseFile(path);
            app.Click("button_export_Click");
            return path;
        }

        static void Import(App app, string device, string path)
        {
            app.Select(device);
            app.ChooseFile(path);
            app.Press("OK");
            app.Click("button_import_Click");
            Assert.Equal("Import Success!!", app.Messages.Last());
            // A new search makes the next Device or Select call read the imported values from the
            // device.
            app.Search();
        }

        [Fact]
        public void ExportWritesInformationAndEveryPort()
        {
            using (var app = new App())
            {
                var xml = new XmlDocument();
                xml.Load(Export(app, "Line-A", "line-a.xml"));
                string Value(string path) { return xml.SelectSingleNode("/Device/" + path).InnerText; }
                Assert.Equal("Line-A NCOM-211 0 10.77.0.2 255.255.255.0 10.77.0.254", string.Join(" ", new[] { "SERVER_NAME", "PRODUCT", "ADDRESS_TYPE", "STATIC_IP", "SUBNET", "GATEWAY" }.Select(n => Value("Information/" + n))));
                Assert.Equal("02:00:0A:4D:00:02", Value("Information/MAC"));
                // There is one SETTINGS element per port, and Line-A has two.
                Assert.Equal(2, xml.SelectNodes("/Device/SETTINGS").Count);
                Assert.Equal("5 1 239.1.1.1", string.Join(" ", new[] { "MODE", "UDP_MODE", "UDP_MULTICASTING_IP" }.Select(n => Value("SETTINGS[@PORT='2']/NETWORK/" + n))));

                xml.Load(Export(app, "Can-B", "can-b.xml"));
                // BIT_RATE is stored as a code rather than a rate: the import test writes 5, and
                // the form then shows 250k.
                Assert.Equal("1 6 000007FF 00000000 0", string.Join(" ", new[] { "MODE", "BIT_RATE", "MASK", "FILTER", "TIMESTAMP" }.Select(n => Value("SETTINGS[@PORT='1']/SERIAL/" + n))));
            }
        }

        [Fact]
        public void ImportedFileChangesTheDevice()
        {
            using (var app = new App())
            {
                string path = Export(app, "Can-B", "can-b-edit.xml");
                var xml = new XmlDocument();
                xml.Load(path);
                xml.SelectSingleNode("/Device/Information/SERVER_NAME").InnerText = "Can-B2";
                xml.SelectSingleNode("/Device/SETTINGS[@PORT='1']/SERIAL/BIT_RATE").InnerText = "5";
                xml.SelectSingleNode("/Device/SETTINGS[@PORT='1']/SERIAL/MASK").InnerText = "000001FF";
                // Name, bit rate, mask and local port are edited in place, so the import changes
                // both Information and port values.
                xml.SelectSingleNode("/Device/SETTINGS[@PORT='1']/NETWORK/LOCAL_PORT").InnerText = "4200";
                xml.Save(path);
                Import(app, "Can-B", path);
                // The import renamed the device, so it is selected by its new name.
                app.Select("Can-B2");
                Assert.Equal("250k 000001FF 4200", string.Join(" ", new[] { "CAN_BITRATE", "CAN_MASK", "COMBOBOX_NET_LPORT" }.Select(app.Text)));
                app.RestoreFactory("Can-B2");
            }
        }

        [Theory]
        [InlineData("Line-A")]
        [InlineData("Can-B")]
        public void ExportedFileImportedBackChangesNothing(string device)
        {
            using (var app = new App())
            {
                var before = app.Device(device);
                // Flag, the three address arrays and the settings bytes are joined into one array,
                // so a single comparison covers them all.
                byte[] state = new[] { before.flag }.Concat(before.static_IP).Concat(before.subnet).Concat(before.gateway).Concat(before.settings).ToArray();
                string path = Export(app, device, device + "-round.xml");
                Import(app, device, path);
                var after = app.Device(device);
                Assert.Equal(state, new[] { after.flag }.Concat(after.static_IP).Concat(after.subnet).Concat(after.gateway).Concat(after.settings));
            }
        }

        [Fact]
        public void ExportAndImportWithNoDeviceSelectedAskForOne()
        {
            using (var app = new App())
            {
                app.Press("OK");
                app.Click("button_export_Click");
                app.Press("OK");
                app.Click("button_import_Click");
                Assert.Equal(Enumerable.Repeat("Please select a device!!", 2), app.Messages);
            }
        }
    }
}
