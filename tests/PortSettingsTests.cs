/*
 * Changes a port's serial or CAN values and its network mode on the main form, saves them with the
 * Update button, then searches again and reads the values back from the device. It also covers a
 * save that fails, which leaves the stored settings untouched, and a destination address that is
 * refused before any request is sent. Tests that save put the device back to factory settings at
 * the end.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NCOM_CONFIG.Tests
{
    /// <summary>The Update button beside "Set Default" saves the chosen port.</summary>
    public class PortSettingsTests
    {
        [Fact]
        public void SerialPortSettingsAreSavedAndReadBack()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                // PORT 2 is chosen before editing and again after the search, because the
                // read-back must show the same port.
                app.Choose("PORT", "PORT 2");
                app.Choose("COMBOBOX_BR", "9600");
                app.Choose("COMBOBOX_PARITY", "Even");
                app.Choose("COMBOBOX_STOP", "2");
                app.Choose("COMBOBOX_FLOW", "Hardware");
                // An empty timeout is still saved; TCP Raw - Client, chosen next, disables that
                // box in the form.
                app.Type("COMBOBOX_NET_TIMEOUT", "");
                app.Choose("COMBOBOX_NETMODE", "TCP Raw - Client");
                app.Type("COMBOBOX_NET_DST_IP", "10.77.0.1");
                app.Type("COMBOBOX_NET_DST_PORT", "5000");
                app.Type("COMBOBOX_NET_KEEP", "3");
                app.Press("OK");
                app.Field<Button>("BNET_UPDATE").PerformClick();
                Assert.Equal(new[] { "Update Success!!" }, app.Messages);

                app.Search();
                app.Select("Line-A");
                app.Choose("PORT", "PORT 2");
                // Data bits were not touched and read back as 8.
                Assert.Equal("9600 8 Even 2 Hardware", string.Join(" ", new[] { "COMBOBOX_BR", "COMBOBOX_DATABITS", "COMBOBOX_PARITY", "COMBOBOX_STOP", "COMBOBOX_FLOW" }.Select(app.Text)));
                Assert.Equal("TCP Raw - Client 10.77.0.1 5000 3", string.Join(" ", new[] { "COMBOBOX_NETMODE", "COMBOBOX_NET_DST_IP", "COMBOBOX_NET_DST_PORT", "COMBOBOX_NET_KEEP" }.Select(app.Text)));
                app.RestoreFactory("Line-A");
            }
        }

        [Fact]
        public void CanPortSettingsAreSavedAsDefaultAndReadBack()
        {
            using (var app = new App())
            {
                app.Select("Can-B");
                app.Choose("CAN_BITRATE", "250k");
                app.Type("CAN_MASK", "000001FF");
                app.Type("CAN_FILTER", "00000100");
                app.Choose("CAN_TS", "On");
                app.Type("COMBOBOX_NET_LPORT", "4100");
                // An empty destination port does not block a save in server mode.
                app.Type("COMBOBOX_NET_DST_PORT", "");
                app.Field<CheckBox>("COMBOBOX_NET_DEF").Checked = true;
                app.Press("OK");
                app.Field<Button>("BNET_UPDATE").PerformClick();
                Assert.Equal(new[] { "Update Success!!" }, app.Messages);
                // Ticking Default sends two GET requests to Can-B with default=1; this count runs
                // over the whole log, not just this test.
                Assert.Equal(2, App.DeviceLog().Count(l => l.StartsWith("Can-B GET /") && l.Contains("default=1")));

                app.Search();
                app.Select("Can-B");
                Assert.Equal("250k 000001FF 00000100 On TCP Raw - Server 4100", string.Join(" ", new[] { "CAN_BITRATE", "CAN_MASK", "CAN_FILTER", "CAN_TS", "COMBOBOX_NETMODE", "COMBOBOX_NET_LPORT" }.Select(app.Text)));
                app.RestoreFactory("Can-B");
            }
        }

        [Fact]
        public void ASaveThatDoesNotReachTheDeviceFailsAndKeepsTheLocalCopy()
        {
            using (var app = new App())
            {
                app.Select("Far-D");
                // ToArray copies the settings, so the later comparison is made against the earlier
                // bytes and not against the same array.
                var before = app.Device("Far-D").settings.ToArray();
                app.Choose("COMBOBOX_BR", "9600");
                app.Press("OK");
                app.Field<Button>("BNET_UPDATE").PerformClick();
                // The save fails on Far-D, and the failure box is the only message.
                Assert.Equal(new[] { "Update failed!!" }, app.Messages);
                Assert.Equal(before, app.Device("Far-D").settings);
            }
        }

        [Fact]
        public void AnIncompleteDestinationIsRefusedBeforeTheNetworkRequest()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                app.Choose("COMBOBOX_NETMODE", "TCP Raw - Client");
                app.Type("COMBOBOX_NET_DST_IP", "10.77.0");
                int logged = App.DeviceLog().Length;
                app.Press("OK");
                app.Field<Button>("BNET_UPDATE").PerformClick();
                Assert.Equal(new[] { "Check input" }, app.Messages);
                // No config.cgi request appears after the count, so the input check runs before
                // the network request.
                Assert.DoesNotContain(App.DeviceLog().Skip(logged), l => l.Contains("config.cgi"));
                app.RestoreFactory("Line-A");
            }
        }
    }
}
