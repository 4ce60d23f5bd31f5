/*
 * Matches the enabled state of the network settings controls on the main form to the selected
 * network mode and UDP sub-mode, routes a port selection to device status and tab setup, and
 * disposes designer components. NET_STATUS_CHANGE reads the MyItem value of COMBOBOX_NETMODE and
 * applies one fixed Enabled pattern per mode. Mode 5 repeats the UDP sub-mode test from
 * UDP_MODE_CHANGE, so either path leaves the destination IP and multi fields the same way. Both
 * mode methods swallow every exception, so a bad selection can leave the controls unchanged or
 * only partly updated.
 */
using System;
using System.Windows.Forms;
using Driver;
using System.Net.NetworkInformation;

namespace NCOM_CONFIG
{
    public partial class Form_main : Form
    {

        #region functions
        // change comm modes
        private void NET_STATUS_CHANGE(int port)
        {
            // A null SelectedItem or an item that is not a MyItem throws here, and the empty catch
            // hides it, leaving the controls as they were before the call.
            try
            {
                switch (((MyItem)COMBOBOX_NETMODE.SelectedItem).value)
                {
                    // Any value outside 1 to 7, for example -1 or 8, falls through to the same
                    // pattern as mode 0, where only timeout and keep are enabled.
                    case 0:
                    default:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = false;
                        COMBOBOX_NET_DST_PORT.Enabled = false;
                        COMBOBOX_NET_DST_IP.Enabled = false;
                        COMBOBOX_NET_TIMEOUT.Enabled = true;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;

                    // Modes 1, 3 and 6 share this pattern: local port, timeout and keep are on,
                    // and the destination fields and all UDP fields are off.
                    case 1:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = true;
                        COMBOBOX_NET_DST_PORT.Enabled = false;
                        COMBOBOX_NET_DST_IP.Enabled = false;
                        COMBOBOX_NET_TIMEOUT.Enabled = true;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;

                    // Modes 2, 4 and 7 share this pattern: destination IP and port are added to
                    // the local port, timeout is turned off, and keep stays on.
                    case 2:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = true;
                        COMBOBOX_NET_DST_PORT.Enabled = true;
                        COMBOBOX_NET_DST_IP.Enabled = true;
                        COMBOBOX_NET_TIMEOUT.Enabled = false;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;

                    case 3:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = true;
                        COMBOBOX_NET_DST_PORT.Enabled = false;
                        COMBOBOX_NET_DST_IP.Enabled = false;
                        COMBOBOX_NET_TIMEOUT.Enabled = true;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;

                    case 4:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = true;
                        COMBOBOX_NET_DST_PORT.Enabled = true;
                        COMBOBOX_NET_DST_IP.Enabled = true;
                        COMBOBOX_NET_TIMEOUT.Enabled = false;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;

                    // Mode 5 is the only mode that enables the UDP controls, and it turns off
                    // every non-UDP field, keep and timeout included.
                    case 5:
                        COMBOBOX_UDPMODE.Enabled = true;
                        COMBOBOX_NET_LPORT.Enabled = false;
                        COMBOBOX_NET_DST_PORT.Enabled = false;
                        COMBOBOX_NET_DST_IP.Enabled = false;
                        COMBOBOX_NET_TIMEOUT.Enabled = false;
                        COMBOBOX_NET_KEEP.Enabled = false;
                        COMBOBOX_NET_UDP_LPORT.Enabled = true;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = true;
                        if (((MyItem)COMBOBOX_UDPMODE.SelectedItem).value == 0)
                        {
                            COMBOBOX_NET_UDP_DST_IP.Enabled = true;
                            COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        }
                        else
                        {
                            COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                            COMBOBOX_NET_UDP_MULTI.Enabled = true;
                        }
                        // The buffer and time fields are enabled in mode 5 whatever the UDP
                        // sub-mode is.
                        NET_UDP_BUF.Enabled = true;
                        NET_UDP_TIME.Enabled = true;
                        break;

                    case 6:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = true;
                        COMBOBOX_NET_DST_PORT.Enabled = false;
                        COMBOBOX_NET_DST_IP.Enabled = false;
                        COMBOBOX_NET_TIMEOUT.Enabled = true;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;

                    case 7:
                        COMBOBOX_UDPMODE.Enabled = false;
                        COMBOBOX_NET_LPORT.Enabled = true;
                        COMBOBOX_NET_DST_PORT.Enabled = true;
                        COMBOBOX_NET_DST_IP.Enabled = true;
                        COMBOBOX_NET_TIMEOUT.Enabled = false;
                        COMBOBOX_NET_KEEP.Enabled = true;
                        COMBOBOX_NET_UDP_LPORT.Enabled = false;
                        COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                        COMBOBOX_NET_UDP_DST_PORT.Enabled = false;
                        COMBOBOX_NET_UDP_MULTI.Enabled = false;
                        NET_UDP_BUF.Enabled = false;
                        NET_UDP_TIME.Enabled = false;
                        break;
                }

            }
            catch
            {
            }
        }
        // change udp modes
        private void UDP_MODE_CHANGE(int port)
        {
            // Only the destination IP and multi fields change here, and only the UDP mode box is
            // read, so every other control keeps the state NET_STATUS_CHANGE last gave it. Value 0
            // enables the destination IP field, and any other value enables the multi field
            // instead.
            try
            {
                if (((MyItem)COMBOBOX_UDPMODE.SelectedItem).value == 0)
                {
                    COMBOBOX_NET_UDP_DST_IP.Enabled = true;
                    COMBOBOX_NET_UDP_MULTI.Enabled = false;
                }
                else
                {
                    COMBOBOX_NET_UDP_DST_IP.Enabled = false;
                    COMBOBOX_NET_UDP_MULTI.Enabled = true;
                }
            }
            catch
            {
            }
        }

        private void PORT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing to show with no device selected, or when PORT is cleared (StatusClear sets
            // its index to -1 before a search); return then.
            if (listView_server.SelectedIndices.Count == 0 || PORT.SelectedIndex < 0)
                return;
            // Only the first selected row counts. Its position in listView_server is used directly
            // as an index into DevicesList, so the two must stay in the same order.
            int n = listView_server.SelectedItems[0].Index;
            // DEV_NUMBER is set before the device status and tab setup run.
            DEV_NUMBER = n;
            // The status display is filled before the tab setup below runs.
            ShowDeviceStatus(n);
            // Only the first ID entry decides the tab. A match with any of the three NCAN
            // constants picks the CAN tab, and every other value picks the serial tab.
            if (DevicesList[n].ID[0] == Constants.NCAN_111_487
                || DevicesList[n].ID[0] == Constants.NCAN_211_487
                || DevicesList[n].ID[0] == Constants.NCAN_411_487)
            {
                SetCANTab(n);
            }
            else
            {
                SetSerialTab(n);
            }
        }

        #endregion

        #region windows generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not from a finalizer,
            // and components can be null when the designer created none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base Form disposal runs in every case, whether or not components existed.
            base.Dispose(disposing);
        }

       #endregion

    }
}
