/*
 * Checks how the Apply handler sends a changed name, address type and static address, then reads
 * each change back after a new search. Line-A and Can-B ask one question per change, while Far-D
 * takes name and address together under a single confirmation. The devices keep their changes
 * between App instances, so every test puts each device back to the state later tests expect.
 */
using System.Linq;
using Xunit;

namespace NCOM_CONFIG.Tests
{
    /// <summary>Apply name and address, by the web pages or by the UDP frame.</summary>
    public class ApplyTests
    {
        /// <summary>
        /// The address arrays hold their bytes in reverse order, so each one is reversed before
        /// joining; static_IP {2, 0, 77, 10} prints as 10.77.0.2.
        /// </summary>
        static string Static(DeviceList d)
        {
            return string.Join(".", d.static_IP.Reverse()) + " " + string.Join(".", d.subnet.Reverse()) + " " + string.Join(".", d.gateway.Reverse());
        }

        [Fact]
        public void OnTheSubnetNameAndAddressGoThroughTheWebPages()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                app.Type("text_NAME", "Line-A2");
                // The answers go in dialog order: confirm the name, its success box, confirm the
                // address, its success box.
                app.Press("Yes"); app.Press("OK"); app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                // The list is read only after the timed search ends, so Device finds the new name.
                app.WaitForTimerSearch();
                Assert.Equal(new[] { "Are you sure you want to change the server name?", "Success!!", "Are you sure you want to change Static IP settings?", "Success!!" }, app.Messages);
                Assert.Equal("10.77.0.2 255.255.255.0 10.77.0.254", Static(app.Device("Line-A2")));

                app.Select("Can-B");
                app.Choose("text_TYPE", "Static IP");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                app.WaitForTimerSearch();
                // A static address shows as flag 0x80, and DHCP/AutoIP shows as 0 below.
                Assert.Equal(0x80, app.Device("Can-B").flag);

                app.Select("Line-A2");
                app.Choose("text_TYPE", "DHCP/AutoIP");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                app.WaitForTimerSearch();
                Assert.Equal(0, app.Device("Line-A2").flag);

                app.RestoreFactory("Line-A2");
                app.RestoreFactory("Can-B");
            }
        }

        [Fact]
        public void OnAnotherSubnetTheUdpFrameCarriesNameAndAddress()
        {
            using (var app = new App())
            {
                app.Select("Far-D");
                app.Type("text_NAME", "Far-D2");
                app.Type("text_STATIC", "10.78.0.20");
                app.Type("text_GATEWAY", "10.78.0.1");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                // Only the address question appears; the new name goes in the same frame.
                Assert.Equal(new[] { "Are you sure you want to change Static IP settings?", "Success!!" }, app.Messages);
                app.Search();
                Assert.Equal("10.78.0.20 255.255.255.0 10.78.0.1", Static(app.Device("Far-D2")));

                app.Select("Far-D2");
                app.Type("text_NAME", "Far-D");
                app.Type("text_STATIC", "10.78.0.9");
                app.Type("text_GATEWAY", "10.78.0.254");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                // Far-D gets its own name and address back, because the devices keep changes
                // between tests.
                app.Search();
                Assert.Equal("10.78.0.9 255.255.255.0 10.78.0.254", Static(app.Device("Far-D")));
            }
        }

        [Fact]
        public void OnAnotherSubnetAnAutomaticAddressStaysAutomatic()
        {
            using (var app = new App())
            {
                app.Select("Far-D");
                app.Choose("text_TYPE", "DHCP/AutoIP");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                app.Search();
                app.Select("Far-D");
                app.Type("text_NAME", "Far-D2");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                app.Search();
                // Renaming over the frame leaves the flag at 0, so the automatic type survives an
                // apply that only changes the name.
                Assert.Equal(0, app.Device("Far-D2").flag);

                app.Select("Far-D2");
                app.Type("text_NAME", "Far-D");
                app.Choose("text_TYPE", "Static IP");
                app.Press("Yes"); app.Press("OK");
                app.Click("button1_Click");
                app.Search();
                Assert.Equal(0x80, app.Device("Far-D").flag);
            }
        }

        [Fact]
        public void AnIncompleteAddressIsRefusedAndNothingIsSent()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                // An address with three parts instead of four must be refused.
                app.Type("text_STATIC", "10.77.0");
                int logged = App.DeviceLog().Length;
                app.Press("OK");
                app.Click("button1_Click");
                Assert.Equal(new[] { "Parameters are not vallid!" }, app.Messages);
                // An unchanged log length shows that no request left the form.
                Assert.Equal(logged, App.DeviceLog().Length);
            }
        }
    }
}
