/*
 * Checks what the main form shows after a search and after a device is selected: the list columns,
 * the information and port panels, which controls each mode enables, the product name for each ID
 * byte pair, and which locator replies get listed. Replies are sent over UDP from another thread
 * while a search runs. Controls are read through App by their field names.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NCOM_CONFIG.Tests
{
    /// <summary>Search, view a device, close.</summary>
    public class ViewTests
    {
        [Fact]
        public void SearchAgainWithADeviceSelectedRefreshesTheList()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                app.Search();
                // A second search with a row selected still lists all five devices and shows no
                // message.
                Assert.Equal(5, app.Rows.Count);
                Assert.Equal("10.77.0.2", app.Rows[0].SubItems[1].Text);
                Assert.Equal("02:00:0A:4D:00:02", app.Rows[0].SubItems[2].Text);
                // Column 1 is the address, column 2 the MAC and column 4 the version; only Line-A
                // reports v2.0.
                Assert.Equal(new[] { "v2.0", "v1.0", "v1.0", "v1.0", "v1.0" }, app.Rows.Cast<ListViewItem>().Select(r => r.SubItems[4].Text));
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void SerialDeviceShowsItsPortsAndModeRules()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                Assert.Equal("NCOM-211", app.Text("text_PRO"));
                Assert.Equal("Static IP", app.Text("text_TYPE"));
                Assert.Equal("10.77.0.2 255.255.255.0 10.77.0.254", string.Join(" ", app.Text("text_STATIC"), app.Text("text_SUBNET"), app.Text("text_GATEWAY")));
                Assert.True(app.Enabled("text_STATIC"));
                Assert.Equal(new[] { "PORT 1", "PORT 2" }, app.Field<ComboBox>("PORT").Items.Cast<string>());
                Assert.Equal("RS-232 115200 8 None 1 None", string.Join(" ", new[] { "COMBOBOX_MODE", "COMBOBOX_BR", "COMBOBOX_DATABITS", "COMBOBOX_PARITY", "COMBOBOX_STOP", "COMBOBOX_FLOW" }.Select(app.Text)));
                // Line-A's mode box shows RS-232 and stays disabled, unlike Far-D's four-mode box
                // further down.
                Assert.False(app.Enabled("COMBOBOX_MODE"));
                Assert.Equal("TCP Raw - Server", app.Text("COMBOBOX_NETMODE"));
                Assert.Equal("4001", app.Text("COMBOBOX_NET_LPORT"));
                Assert.Equal("128 50", app.Text("NET_UDP_BUF") + " " + app.Text("NET_UDP_TIME"));
                Assert.True(app.Field<Control>("NET_UDP_BUF").Visible);
                Assert.True(new[] { "button_web", "button_Reset", "button_default", "button_update", "button_export", "button_import" }.All(app.Enabled));

                app.Choose("PORT", "PORT 2");
                // Port 2 starts as a multicast UDP port, so the UDP boxes are enabled and the TCP
                // ones are not.
                Assert.Equal("UDP Use Multicast 5001 239.1.1.1", string.Join(" ", app.Text("COMBOBOX_NETMODE"), app.Text("COMBOBOX_UDPMODE"), app.Text("COMBOBOX_NET_UDP_LPORT"), app.Text("COMBOBOX_NET_UDP_MULTI")));
                Assert.True(app.Enabled("COMBOBOX_NET_UDP_LPORT") && app.Enabled("COMBOBOX_NET_UDP_MULTI") && app.Enabled("COMBOBOX_UDPMODE"));
                Assert.False(app.Enabled("COMBOBOX_NET_LPORT") || app.Enabled("COMBOBOX_NET_TIMEOUT") || app.Enabled("COMBOBOX_NET_UDP_DST_IP"));

                app.Choose("COMBOBOX_NETMODE", "TCP Raw - Client");
                Assert.True(app.Enabled("COMBOBOX_NET_DST_IP") && app.Enabled("COMBOBOX_NET_DST_PORT"));
                Assert.False(app.Enabled("COMBOBOX_NET_TIMEOUT"));
            }
        }

        [Fact]
        public void CanDeviceShowsTheCanPanel()
        {
            using (var app = new App())
            {
                app.Select("Can-B");
                Assert.Equal("NCAN-2 series", app.Text("text_PRO"));
                Assert.Equal("DHCP/AutoIP", app.Text("text_TYPE"));
                // DHCP/AutoIP disables all three static address boxes.
                Assert.False(app.Enabled("text_STATIC") || app.Enabled("text_SUBNET") || app.Enabled("text_GATEWAY"));
                Assert.True(app.Field<Control>("CAN").Visible);
                // For this product the CAN panel replaces the serial panel.
                Assert.False(app.Field<Control>("serial").Visible);
                Assert.Equal("Normal Mode 500k 000007FF 00000000 Off", string.Join(" ", new[] { "CAN_MODE", "CAN_BITRATE", "CAN_MASK", "CAN_FILTER", "CAN_TS" }.Select(app.Text)));
            }
        }

        [Fact]
        public void DeviceOnAnotherSubnetCanBeViewedButNotActedOn()
        {
            using (var app = new App())
            {
                app.Select("Far-D");
                Assert.Equal("NCOM-412-M", app.Text("text_PRO"));
                Assert.Equal(4, app.Field<ComboBox>("PORT").Items.Count);
                Assert.Equal(new[] { "RS-422", "RS-485 4W", "RS-485 2W with echo", "RS-485 2W without echo" }, app.Field<ComboBox>("COMBOBOX_MODE").Items.Cast<object>().Select(i => i.ToString()));
                Assert.True(app.Enabled("COMBOBOX_MODE"));
                // Far-D can be shown, but none of its six action buttons is enabled.
                Assert.False(new[] { "button_web", "button_Reset", "button_default", "button_update", "button_export", "button_import" }.Any(app.Enabled));
            }
        }

        [Fact]
        public void ProductNamesFollowTheModelAndInterfaceBytes()
        {
            using (var app = new App())
            {
                // Calls the form's private IDtoProductNAME with a two-byte array.
                string Name(byte a, byte b) { return (string)app.Call("IDtoProductNAME", new byte[] { a, b }); }
                Assert.Equal("NCOM-211", Name(0xC3, 0xC1));
                // The second byte alone does not decide the name: 0xC1 appears with both NCOM-211
                // and NCAN-2 series, and 0xC6 with both wireless models.
                Assert.Equal("NCAN-2 series", Name(0x33, 0xC1));
                Assert.Equal("NCOM-W111", Name(0xA1, 0xC6));
                Assert.Equal("NCOM-W211", Name(0xA3, 0xC6));
                Assert.Equal("NCOM-412-M", Name(0xD7, 0xC7));
                // An unlisted first byte gives Unknow, spelled as the form returns it.
                Assert.Equal("Unknow", Name(0x99, 0xC1));
            }
        }

        /// <summary>A locator reply as the stand-in sends it, named name, with a right checksum.</summary>
        static byte[] Reply(string name, int length)
        {
            var r = new byte[length];
            // Bytes 3 and 4 hold 0xC3 0xC1, the pair named NCOM-211 above, and the name starts at
            // byte 23.
            r[3] = 0xC3; r[4] = 0xC1; r[9] = 10; r[10] = 77; r[11] = 0; r[12] = 99;
            System.Text.Encoding.ASCII.GetBytes(name).CopyTo(r, 23);
            byte sum = 0;
            // The checksum subtracts every byte except the last two and stores the result last; if
            // those bytes add up to 0x1F4, the last byte is 0x0C, since 0x1F4 + 0x0C wraps to
            // zero.
            for (int i = 0; i < length - 2; i++) sum -= r[i];
            r[length - 1] = sum;
            return r;
        }

        [Fact]
        public void RepliesWithAWrongChecksumOrTooShortAreNotListed()
        {
            using (var app = new App())
            {
                var bad = Reply("Bad-Sum", 784);
                // Raising the last byte by one spoils the checksum while the length stays valid.
                bad[783]++;
                var injector = new Thread(() =>
                {
                    // The replies go out 600 ms after the thread starts, so they arrive during the
                    // search started below.
                    Thread.Sleep(600);
                    using (var s = new UdpClient(new IPEndPoint(IPAddress.Parse("10.77.0.1"), 0)))
                        foreach (var r in new[] { bad, Reply("Too-Short", 748), Reply("Good-X", 749) })
                            s.Send(r, r.Length, new IPEndPoint(IPAddress.Parse("10.77.0.1"), 3017));
                });
                injector.Start();
                app.Search();
                // Join waits for all three sends to finish before the rows are read.
                injector.Join();
                var names = app.Rows.Cast<ListViewItem>().Select(r => r.Text).ToList();
                Assert.Contains("Good-X", names);
                Assert.DoesNotContain("Bad-Sum", names);
                // A 748-byte reply is dropped while a 749-byte reply is listed.
                Assert.DoesNotContain("Too-Short", names);
            }
        }

        [Fact]
        public void CloseButtonClosesTheWindow()
        {
            using (var app = new App())
            {
                app.Click("button2_Click");
                // Either a disposed form or a hidden form counts as closed.
                Assert.True(app.Form.IsDisposed || !app.Form.Visible);
            }
        }
    }
}
