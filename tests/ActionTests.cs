/*
 * Drives the main form through the reboot, factory-default and web actions, and checks both the
 * dialogs it shows and the requests the devices log. Each test gives its dialog answers with Press
 * or Login before the click that raises the dialogs. The device log is shared and keeps entries
 * from earlier tests, so tests read it only past a count taken beforehand.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NCOM_CONFIG.Tests
{
    /// <summary>Web page, reboot and factory defaults.</summary>
    public class ActionTests
    {
        [Fact]
        public void RebootOfAWiredModelGoesToRebootCgi()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                // Entries already in the log are skipped so that an older reboot cannot satisfy
                // the check.
                int logged = App.DeviceLog().Length;
                app.Press("Yes");
                app.Click("button_Reset_Click");
                Assert.Contains(App.DeviceLog().Skip(logged), l => l.StartsWith("Line-A GET /reboot.cgi"));
                // Only the confirmation is recorded; no success or failure box follows a wired
                // reboot.
                Assert.Single(app.Messages);
            }
        }

        /// <summary>Reboots Air-E from a new window, answering the login dialog with this login.</summary>
        static App RebootAirE(string user, string pass)
        {
            var app = new App();
            app.Select("Air-E");
            app.Press("Yes");
            app.Login(user, pass);
            // A wrong password brings a failure box, so one more answer is given for it.
            if (pass == "wrong") app.Press("OK");
            app.Click("button_Reset_Click");
            return app;
        }

        [Fact]
        public void RebootOfAWirelessModelAsksForTheLoginTheDeviceWants()
        {
            int logged = App.DeviceLog().Length;
            using (var app = RebootAirE("operator", "air-e-2026"))
                Assert.Single(app.Messages);
            Assert.Contains(App.DeviceLog().Skip(logged), l => l == "Air-E POST / body=__SL_P_RBT=1 user=operator");

            using (var app = RebootAirE(null, null))
                Assert.Single(app.Messages);
            using (var app = RebootAirE("operator", "wrong"))
                Assert.Equal("Reboot failed!!", app.Messages.Last());
            // Over the three windows exactly one body POST is logged, so the null login and the
            // wrong login send none.
            Assert.Equal(1, App.DeviceLog().Skip(logged).Count(l => l.StartsWith("Air-E POST / body")));
        }

        [Fact]
        public void DefaultsBringBackTheFactoryPortSettings()
        {
            using (var app = new App())
            {
                app.Select("Line-A");
                app.Choose("COMBOBOX_BR", "9600");
                app.Choose("COMBOBOX_NETMODE", "TCP Raw - Client");
                app.Press("OK");
                app.Field<Button>("BNET_UPDATE").PerformClick();
                // Line-A is put back before the Air-C default, so the later read shows factory
                // values.
                app.RestoreFactory("Line-A");

                app.Select("Air-C");
                app.Press("Yes");
                app.Click("button_default_Click");
                Assert.Contains(App.DeviceLog(), l => l == "Air-C POST / body=__SL_P_RDE=1 user=admin");

                app.Search();
                app.Select("Line-A");
                Assert.Equal("115200 TCP Raw - Server 4001", string.Join(" ", new[] { "COMBOBOX_BR", "COMBOBOX_NETMODE", "COMBOBOX_NET_LPORT" }.Select(app.Text)));
            }
        }

        [Fact]
        public void ActionsWithNoDeviceSelectedAskForOne()
        {
            using (var app = new App())
            {
                foreach (var handler in new[] { "button_Reset_Click", "button_default_Click", "button_web_Click" })
                {
                    app.Press("OK");
                    app.Click(handler);
                }
                // Each handler uses up one OK, and each one is answered by the same
                // select-a-device box.
                Assert.Equal(Enumerable.Repeat("Please select a device!!", 3), app.Messages);
            }
        }
    }
}
