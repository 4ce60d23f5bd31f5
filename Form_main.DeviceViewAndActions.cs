/*
 * Fills the main form's device detail and port setting panels for the device picked in the server
 * list, and runs the per-device actions: open its web page, reboot, restore defaults and start a
 * firmware update. Selecting a list item stores its position in DEV_NUMBER and calls
 * ShowDeviceStatus, which sets SERVER_PORT_CNT and the tab count through IDtoProductNAME. The
 * handler then sizes the port combobox and calls SetSerialTab or SetCANTab, chosen by the model
 * byte ID[0]. Those two decode the device's raw settings into one Device_Settings, kept as the
 * only entry of COM, and map its values to combobox indexes with the *_Index helpers. The list
 * position indexes both DevicesList and NETInterface, so all three must stay in the same order.
 * Reboot and restore-default requests to the wireless models share authname and authpass, which an
 * accepted credential prompt overwrites for later requests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Driver;
using System.Net;
using System.Net.NetworkInformation;

namespace NCOM_CONFIG
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// Builds the display name from two bytes: ID[0] picks the model prefix and port count,
        /// ID[1] appends an interface digit. Example: NCOM_211 with RS422485WithSW gives "NCOM-21"
        /// + "2" = "NCOM-212", while NCOM_211_487 with RS232WithSW gives "NCOM-211-M". As a side
        /// effect it sets SERVER_PORT_CNT and rebuilds the tab pages. tempID must hold at least two
        /// bytes.
        /// </summary>
        private string IDtoProductNAME(byte[] tempID)
        {
            // Starts empty because the interface and "-M" suffixes are appended to whatever prefix
            // the model branch produced.
            string productName = "";
            bool unknown = false;
            //Model
            if (tempID[0] == Constants.NCOM_111 || tempID[0] == Constants.NCOM_111_487 || tempID[0] == Constants.NCOM_111_V2)
            {
                productName = "NCOM-11";
                // The port count drives Tab_page_CNT below and, through the selection handler, the
                // number of entries in the port combobox.
                SERVER_PORT_CNT = 1;
            }
            else if (tempID[0] == Constants.NCOM_211 || tempID[0] == Constants.NCOM_211_487 || tempID[0] == Constants.NCOM_211_V2)
            {
                productName = "NCOM-21";
                SERVER_PORT_CNT = 2;
            }
            else if (tempID[0] == Constants.NCOM_411 || tempID[0] == Constants.NCOM_411_487)
            {
                productName = "NCOM-41";
                SERVER_PORT_CNT = 4;
            }
            else if (tempID[0] == Constants.NCOM_811)
            {
                productName = "NCOM-81";
                SERVER_PORT_CNT = 8;
            }
            else if (tempID[0] == Constants.NCOM_1611)
            {
                productName = "NCOM-161";
                SERVER_PORT_CNT = 16;
            }
            else if (tempID[0] == Constants.NCOM_w111)
            {
                productName = "NCOM-W11";
                SERVER_PORT_CNT = 1;
            }
            else if (tempID[0] == Constants.NCOM_w211)
            {
                productName = "NCOM-W21";
                SERVER_PORT_CNT = 2;
            }
            else if (tempID[0] == Constants.NCOM_w411)
            {
                productName = "NCOM-W41";
                SERVER_PORT_CNT = 4;
            }
            else if (tempID[0] == Constants.NCOM_w811)
            {
                productName = "NCOM-W81";
                SERVER_PORT_CNT = 8;
            }
            else if (tempID[0] == Constants.NCOM_w1611)
            {
                productName = "NCOM-W161";
                SERVER_PORT_CNT = 16;
            }
            else if (tempID[0] == Constants.NCAN_111_487)
            {
                productName = "NCAN-1";
                SERVER_PORT_CNT = 1;
            }
            else if (tempID[0] == Constants.NCAN_211_487)
            {
                productName = "NCAN-2";
                SERVER_PORT_CNT = 2;
            }
            else if (tempID[0] == Constants.NCAN_411_487)
            {
                productName = "NCAN-4";
                SERVER_PORT_CNT = 4;
            }
            else
            {
                // SERVER_PORT_CNT is left untouched here, so the count from the previously shown
                // device is still passed to Tab_page_CNT at the end.
                unknown = true;
            }

            //Interface
            if (tempID[1] == Constants.RS232WithSW || tempID[1] == Constants.RS232WithoutSW)
            {
                // An NCAN model whose interface byte says RS232 gets " series" instead of a digit,
                // e.g. "NCAN-2 series"; with an RS422/485 byte it still gets "2", e.g. "NCAN-22".
                if (tempID[0] == Constants.NCAN_111_487 || tempID[0] == Constants.NCAN_211_487 || tempID[0] == Constants.NCAN_411_487)
                {
                    productName += " series";
                }
                else
                {
                    // RS232 NCOM models end in 1, e.g. NCOM_411 gives "NCOM-411".
                    productName += "1";
                }
            }
            else if (tempID[1] == Constants.RS422485WithSW || tempID[1] == Constants.RS422485WithoutSW)
            {
                // The RS422/485 interface bytes add 2 to any recognized model prefix.
                productName += "2";
            }
            else if (tempID[1] == Constants.WithSW || tempID[1] == Constants.WithoutSW)
            {
                // The WithSW/WithoutSW interface bytes add 3.
                productName += "3";
            }
            else
            {
                unknown = true;
            }

            // Only the three NCOM *_487 model bytes get "-M", appended after the interface digit;
            // the _V2 models get no suffix.
            if (tempID[0] == Constants.NCOM_111_487 || tempID[0] == Constants.NCOM_211_487 || tempID[0] == Constants.NCOM_411_487)
            {
                productName += "-M";
            }

            // Either byte failing to match discards the whole name, even when the other half was
            // recognized.
            if (unknown)
            {
                productName = "Unknow";
            }
            // Runs even for an unknown product, so the tab count follows whatever SERVER_PORT_CNT
            // currently holds.
            Tab_page_CNT(SERVER_PORT_CNT);
            return productName;
        }

        /// <summary>
        /// Copies the stored fields of DevicesList[n] into the detail text boxes. It then checks
        /// whether the device sits in the same IPv4 network as the local adapter it was found
        /// through (NETInterface[n]); the HTTP and update buttons are enabled only when it does.
        /// </summary>
        private void ShowDeviceStatus(int n)
        {
            text_NAME.Text = DevicesList[n].Name;
            // FW_VER is stored as an integer in hundredths: 123 shows as "1.23" and 205 as "2.05",
            // the {1:00} format keeping the leading zero.
            text_FW.Text = string.Format("{0}.{1:00}", DevicesList[n].FW_VER / 100, DevicesList[n].FW_VER % 100);
            //Product
            text_PRO.Text = IDtoProductNAME(DevicesList[n].ID);
            text_SN.Text = DevicesList[n].SN.ToString();
            // Six MAC bytes as two-digit uppercase hex, e.g. 0x0A becomes "0A".
            text_MAC.Text = string.Format("{0}:{1}:{2}:{3}:{4}:{5}", DevicesList[n].MAC[0].ToString("X2"), DevicesList[n].MAC[1].ToString("X2"), DevicesList[n].MAC[2].ToString("X2"), DevicesList[n].MAC[3].ToString("X2"), DevicesList[n].MAC[4].ToString("X2"), DevicesList[n].MAC[5].ToString("X2"));
            text_IP.Text = string.Format("{0}.{1}.{2}.{3}", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
            text_GATEWAY.Text = string.Format("{0}.{1}.{2}.{3}", DevicesList[n].gateway[3], DevicesList[n].gateway[2], DevicesList[n].gateway[1], DevicesList[n].gateway[0]);
            text_STATIC.Text = string.Format("{0}.{1}.{2}.{3}", DevicesList[n].static_IP[3], DevicesList[n].static_IP[2], DevicesList[n].static_IP[1], DevicesList[n].static_IP[0]);
            text_SUBNET.Text = string.Format("{0}.{1}.{2}.{3}", DevicesList[n].subnet[3], DevicesList[n].subnet[2], DevicesList[n].subnet[1], DevicesList[n].subnet[0]);
            // Only the two V2 model bytes report hardware v2.0; every other ID, including unknown
            // ones, shows v1.0.
            if (DevicesList[n].ID[0] == Constants.NCOM_111_V2 || DevicesList[n].ID[0] == Constants.NCOM_211_V2)
            {
                text_HW.Text = "v2.0";
            }
            else
            {
                text_HW.Text = "v1.0";
            }

            //check IP setting
            bool sameSubnet = true;
            //Adapter
            System.Net.IPAddress subnetMask = GetSubnetMask(NETInterface[n]);            
            // The loops below read four bytes from each array, so the adapter address and its mask
            // are treated as IPv4.
            byte[] adapterIP = NETInterface[n].GetAddressBytes();
            byte[] adapterSUB = subnetMask.GetAddressBytes();
            // Network address = address AND mask, computed per byte for the adapter here and for
            // the device in the next loop.
            byte[] adapterNET = new byte[4];
            byte[] deviceNET = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                adapterNET[i] = adapterIP[i];
                adapterNET[i] &= adapterSUB[i];
            }

            for (int i = 0; i < 4; i++)
            {
                deviceNET[i] = DevicesList[n].IP[i];
                deviceNET[i] &= DevicesList[n].subnet[3 - i];
            }

            // Each side is masked with its own mask, so a device whose mask differs from the
            // adapter's can fail the match even inside the adapter's range; any differing byte
            // clears sameSubnet.
            for (int i = 0; i < 4; i++)
            {
                if (adapterNET[i] != deviceNET[i])
                {
                    sameSubnet = false;
                    break;
                }
            }
            
            //DHCP or STATIC
            if (DevicesList[n].flag == 0x80)
            {
                text_TYPE.SelectedIndex = 0;
                text_STATIC.Enabled = true;
                text_SUBNET.Enabled = true;
                text_GATEWAY.Enabled = true;
            }
            else
            {
                text_TYPE.SelectedIndex = 1;
                text_STATIC.Enabled = false;
                text_SUBNET.Enabled = false;
                text_GATEWAY.Enabled = false;
            }
            
            // The six buttons are gated together; they are re-evaluated on every selection, so
            // moving to a device in another network disables them again.
            if (sameSubnet)
            {
                button_web.Enabled = true;
                button_Reset.Enabled = true;
                button_default.Enabled = true;
                button_update.Enabled = true;
                button_export.Enabled = true;
                button_import.Enabled = true;
            }
            else
            {
                button_web.Enabled = false;
                button_Reset.Enabled = false;
                button_default.Enabled = false;
                button_update.Enabled = false;
                button_export.Enabled = false;
                button_import.Enabled = false;
            }
        }

        /// <summary>
        /// ShowDeviceStatus must run before SetCOMBOBOXPORT because it sets SERVER_PORT_CNT through
        /// IDtoProductNAME. Any exception here is swallowed, so a bad entry simply leaves the
        /// panels partly filled.
        /// </summary>
        private void listView_server_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                if (listView_server.SelectedIndices.Count != 0)
                {
                    // The list view index doubles as the DevicesList index, which holds only while
                    // the list items are added in DevicesList order.
                    int n = listView_server.SelectedItems[0].Index;
                    // Must be set before SetSerialTab or SetCANTab, since both read
                    // DevicesList[DEV_NUMBER] when decoding. BNET_UPDATE_Click later reads it as
                    // well.
                    DEV_NUMBER = n;
                    ShowDeviceStatus(n);
                    SetCOMBOBOXPORT(SERVER_PORT_CNT);
                    // The three NCAN model bytes get the CAN panel; every other model, including
                    // unrecognized ones, gets the serial panel.
                    if (DevicesList[n].ID[0] == Constants.NCAN_111_487 || DevicesList[n].ID[0] == Constants.NCAN_211_487 || DevicesList[n].ID[0] == Constants.NCAN_411_487)
                    {//CAN
                        SetCANTab(n);
                    }
                    else
                    {//SERIAL
                        SetSerialTab(n);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the serial panel and hides the CAN one. It decodes the serial settings of the port
        /// chosen in PORT and loads every serial and network control from them. The decoded object
        /// is kept in a fresh COM list.
        /// </summary>
        private void SetSerialTab(int n)
        {
            //變更下面serial,CAN的設定
            serial.Visible = true;
            CAN.Visible = false;
            // Replacing the list drops the settings decoded for the previously selected device.
            COM = new List<Device_Settings>();

            //set Combo Mode
            if (DevicesList[n].ID[1] == Constants.RS232WithoutSW || DevicesList[n].ID[1] == Constants.RS232WithSW)
            {
                SetCOMBOBOXMODE(1);
            }
            else if (DevicesList[n].ID[1] == Constants.RS422485WithoutSW || DevicesList[n].ID[1] == Constants.RS422485WithSW)
            {
                SetCOMBOBOXMODE(2);
            }
            else
            {
                SetCOMBOBOXMODE(3);
            }

            // These UDP buffer controls show only for a device with udp 161; another device
            // hides them again.
            if(DevicesList[n].udp == 161)
            {
                LBUF_INFO.Visible = true;
                LTIME_INFO.Visible = true;
                NET_UDP_BUF.Visible = true;
                NET_UDP_TIME.Visible = true;
                LNET_UDP_BUF.Visible = true;
                LNET_UDP_TIME.Visible = true;
            }
            else
                LBUF_INFO.Visible = LTIME_INFO.Visible = NET_UDP_BUF.Visible = NET_UDP_TIME.Visible = LNET_UDP_BUF.Visible = LNET_UDP_TIME.Visible = false;
            //GUI COM
            Device_Settings portSettings = new Device_Settings();
            // The first argument 0 selects serial decoding, in contrast to 1 in SetCANTab.
            // PORT.SelectedIndex chooses the port, and PORT was just refilled by SetCOMBOBOXPORT
            // in the selection handler.
            SettingsDecode(0, DevicesList[DEV_NUMBER].settings, ref portSettings, PORT.SelectedIndex);
            // Adds the UDP buffer values to the same portSettings object, before it is stored in
            // COM.
            SetUDPBUF(DevicesList[DEV_NUMBER].udpsettings, ref portSettings, PORT.SelectedIndex);
            COM.Add(portSettings);

            //mode combobox
            if (DevicesList[n].ID[1] == Constants.WithoutSW || DevicesList[n].ID[1] == Constants.RS422485WithoutSW || DevicesList[n].ID[1] == Constants.RS232WithoutSW)
            {
                COMBOBOX_MODE.Enabled = true;
            }
            else
            {
                COMBOBOX_MODE.Enabled = false;
            }

            // RS422/485 devices map SERIAL_MODE through the 2-based table of COM_MODE_Index, all
            // others through the RS232 table; e.g. SERIAL_MODE 8 gives index 0 on RS232.
            if (DevicesList[n].ID[1] == Constants.RS422485WithoutSW || DevicesList[n].ID[1] == Constants.RS422485WithSW)
            {
                COMBOBOX_MODE.SelectedIndex = COM_MODE_Index(portSettings.SERIAL_MODE, 2);
            }
            else
            {
                COMBOBOX_MODE.SelectedIndex = COM_MODE_Index(portSettings.SERIAL_MODE, 1);

            }

            // Each helper turns a stored value into a list position and falls back to a fixed
            // index for unknown values. The lists must therefore stay in the order the helpers
            // assume.
            COMBOBOX_BR.SelectedIndex = COM_BAUD_Index(portSettings.Baud);
            COMBOBOX_DATABITS.SelectedIndex = COM_DATA_Index(portSettings.Data_size);
            COMBOBOX_STOP.SelectedIndex = COM_STOP_Index(portSettings.Stop);
            COMBOBOX_PARITY.SelectedIndex = COM_PARITY_Index(portSettings.Parity);
            COMBOBOX_FLOW.SelectedIndex = COM_FLOW_Index(portSettings.Flow);

            COMBOBOX_NETMODE.SelectedIndex = NET_MODE_Index(portSettings.NET_MODE);
            // UdpMode is used directly as the index with no mapping. A value outside the item
            // range makes the SelectedIndex setter throw, which the selection handler's catch
            // absorbs, leaving the rest of the panel unfilled.
            COMBOBOX_UDPMODE.SelectedIndex = portSettings.UdpMode;


            COMBOBOX_NET_LPORT.Text = portSettings.Localport.ToString();

            COMBOBOX_NET_DST_PORT.Text = portSettings.RemotePort.ToString();
            // RemoteIP, UdpRemoteIP and UdpMultiIP are stored reversed like the gateway, so index
            // 3 is printed first.
            COMBOBOX_NET_DST_IP.Text = string.Format("{0}.{1}.{2}.{3}", portSettings.RemoteIP[3], portSettings.RemoteIP[2], portSettings.RemoteIP[1], portSettings.RemoteIP[0]);
            COMBOBOX_NET_TIMEOUT.Text = portSettings.Timeout.ToString();
            COMBOBOX_NET_KEEP.Text = portSettings.KeepAlive.ToString();

            COMBOBOX_NET_UDP_LPORT.Text = portSettings.UdpLocalPort.ToString();
            COMBOBOX_NET_UDP_DST_IP.Text = string.Format("{0}.{1}.{2}.{3}", portSettings.UdpRemoteIP[3], portSettings.UdpRemoteIP[2], portSettings.UdpRemoteIP[1], portSettings.UdpRemoteIP[0]);
            COMBOBOX_NET_UDP_DST_PORT.Text = portSettings.UdpRemotePort.ToString();
            COMBOBOX_NET_UDP_MULTI.Text = string.Format("{0}.{1}.{2}.{3}", portSettings.UdpMultiIP[3], portSettings.UdpMultiIP[2], portSettings.UdpMultiIP[1], portSettings.UdpMultiIP[0]);
            // When the device has no buffer support, the hidden fields are set to "0", not left
            // holding a previous device's values.
            if (DevicesList[DEV_NUMBER].udp == 161)//udp buffer size setting
            {
                NET_UDP_BUF.Text = portSettings.UdpBuffer.ToString();
                NET_UDP_TIME.Text = portSettings.UdpTimeout.ToString();
            }
            else
            {
                NET_UDP_BUF.Text = "0";
                NET_UDP_TIME.Text = "0";
            }
            
            NET_STATUS_CHANGE(0);
        }

        /// <summary>
        /// Mirrors SetSerialTab for the three NCAN models: it shows the CAN panel, decodes with
        /// type 1 and fills the CAN-specific controls. Its mode combobox is always editable.
        /// </summary>
        private void SetCANTab(int n)
        {
            CAN.Visible = true;
            serial.Visible = false;
            COM = new List<Device_Settings>();

            if (DevicesList[n].udp == 161)
            {
                LBUF_INFO.Visible = true;
                LTIME_INFO.Visible = true;
                NET_UDP_BUF.Visible = true;
                NET_UDP_TIME.Visible = true;
                LNET_UDP_BUF.Visible = true;
                LNET_UDP_TIME.Visible = true;
            }
            else
                LBUF_INFO.Visible = LTIME_INFO.Visible = NET_UDP_BUF.Visible = NET_UDP_TIME.Visible = LNET_UDP_BUF.Visible = LNET_UDP_TIME.Visible = false;
            //GUI COM
            Device_Settings portSettings = new Device_Settings();
            // Type 1 selects CAN decoding of the same settings block, for the port chosen in PORT.
            SettingsDecode(1, DevicesList[DEV_NUMBER].settings, ref portSettings, PORT.SelectedIndex);            
            SetUDPBUF(DevicesList[DEV_NUMBER].udpsettings, ref portSettings, PORT.SelectedIndex);
            COM.Add(portSettings);

            COMBOBOX_MODE.Enabled = true;
            // RS422/485 interface bytes use the 2-based mode table; any other interface byte
            // forces index 0 without looking at SERIAL_MODE.
            if (DevicesList[n].ID[1] == Constants.RS422485WithoutSW || DevicesList[n].ID[1] == Constants.RS422485WithSW)
            {
                COMBOBOX_MODE.SelectedIndex = COM_MODE_Index(portSettings.SERIAL_MODE, 2);
            }
            else
            {
                COMBOBOX_MODE.SelectedIndex = 0;
            }
            
            // CAN_MODE, CAN_Bitrate and CAN_Timestamp are used directly as list positions, so
            // their stored values must match the item order of those comboboxes.
            CAN_MODE.SelectedIndex = portSettings.CAN_MODE;
            CAN_BITRATE.SelectedIndex = portSettings.CAN_Bitrate;
            // Mask and filter are shown as eight uppercase hex digits, e.g. 0x7FF becomes
            // "000007FF".
            CAN_MASK.Text = string.Format("{0:X8}", portSettings.CAN_Mask);
            CAN_FILTER.Text = string.Format("{0:X8}", portSettings.CAN_Filter);
            CAN_TS.SelectedIndex = portSettings.CAN_Timestamp;

            COMBOBOX_NETMODE.SelectedIndex = NET_MODE_Index(portSettings.NET_MODE);
            COMBOBOX_UDPMODE.SelectedIndex = portSettings.UdpMode;

            COMBOBOX_NET_LPORT.Text = portSettings.Localport.ToString();

            COMBOBOX_NET_DST_PORT.Text = portSettings.RemotePort.ToString();
            // When an address array is null, its text box is not touched and keeps the text from
            // the previously shown device.
            if (portSettings.RemoteIP != null)
            {
                COMBOBOX_NET_DST_IP.Text = string.Format("{0}.{1}.{2}.{3}", portSettings.RemoteIP[3], portSettings.RemoteIP[2], portSettings.RemoteIP[1], portSettings.RemoteIP[0]);
            }

            COMBOBOX_NET_TIMEOUT.Text = portSettings.Timeout.ToString();
            COMBOBOX_NET_KEEP.Text = portSettings.KeepAlive.ToString();

            COMBOBOX_NET_UDP_LPORT.Text = portSettings.UdpLocalPort.ToString();
            if (portSettings.UdpRemoteIP != null)
            {
                COMBOBOX_NET_UDP_DST_IP.Text = string.Format("{0}.{1}.{2}.{3}", portSettings.UdpRemoteIP[3], portSettings.UdpRemoteIP[2], portSettings.UdpRemoteIP[1], portSettings.UdpRemoteIP[0]);
            }            
            COMBOBOX_NET_UDP_DST_PORT.Text = portSettings.UdpRemotePort.ToString();
            if (portSettings.UdpMultiIP != null)
            {
                COMBOBOX_NET_UDP_MULTI.Text = string.Format("{0}.{1}.{2}.{3}", portSettings.UdpMultiIP[3], portSettings.UdpMultiIP[2], portSettings.UdpMultiIP[1], portSettings.UdpMultiIP[0]);
            }            
            if (DevicesList[DEV_NUMBER].udp == 161)//udp buffer size setting
            {
                NET_UDP_BUF.Text = portSettings.UdpBuffer.ToString();
                NET_UDP_TIME.Text = portSettings.UdpTimeout.ToString();
            }
            else
            {
                NET_UDP_BUF.Text = "0";
                NET_UDP_TIME.Text = "0";
            }

            // Uses the index set a few lines above, so the network controls follow the device's
            // stored mode.
            NET_STATUS_CHANGE(COMBOBOX_NETMODE.SelectedIndex);
        }

        /// <summary>
        /// Re-applies the network control layout when the user changes the net mode.
        /// </summary>
        private void CNET_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            NET_STATUS_CHANGE(COMBOBOX_NETMODE.SelectedIndex);
        }

        /// <summary>
        /// Maps a stored SERIAL_MODE to a mode combobox position. For mode 2 (RS422/485), values 0
        /// to 3 map to themselves. Otherwise 8 maps to 0 and values 0 to 3 shift up by one; e.g.
        /// src 2 gives 3. Any unlisted value gives 0 in both tables, so on RS232 it cannot be told
        /// apart from 8.
        /// </summary>
        private int COM_MODE_Index(byte src, int mode)
        {
            if (mode == 2)//mode 4線 2線
            {
                if (src == 0)
                {
                    return 0;
                }
                else if (src == 1)
                {
                    return 1;
                }
                else if (src == 2)
                {
                    return 2;
                }
                else if (src == 3)
                {
                    return 3;
                }
                else
                {//error ,return 0
                    return 0;
                }
            }
            else//mode1
            {
                if (src == 8)
                {
                    return 0;
                }
                else if (src == 0)
                {
                    return 1;
                }
                else if (src == 1)
                {
                    return 2;
                }
                else if (src == 2)
                {
                    return 3;
                }
                else if (src == 3)
                {
                    return 4;
                }
                else
                {//error ,return 0
                    return 0;
                }

            }            
        }
        private void CNET_UDP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Always passes 0, whichever UDP mode was picked.
            UDP_MODE_CHANGE(0);
        }
        /// <summary>
        /// Reads the model byte of DEV_NUMBER, the last device whose panels were filled, not the
        /// current list selection. It sends the port chosen in PORT to the CAN or serial update
        /// routine.
        /// </summary>
        private void BNET_UPDATE_Click(object sender, EventArgs e)
        {
            if ((DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_111_487) || (DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_211_487) || (DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_411_487))
            {
                NETSetting_Update_CAN(PORT.SelectedIndex);
            }
            else
            {
                NETSetting_Update(PORT.SelectedIndex);
            }
        }
        /// <summary>
        /// Opens the selected device's IP as an http address through the shell, which hands it to
        /// the default browser. Failures to start are ignored without a message.
        /// </summary>
        private void button_web_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView_server.SelectedIndices.Count != 0)
                {
                    int n = listView_server.SelectedItems[0].Index;

                    // Built from the list selection, not DEV_NUMBER, with IP in stored display
                    // order.
                    String target = string.Format("http://{0}.{1}.{2}.{3}", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
                    try
                    {
                        Process.Start(target);
                    }
                    catch { }
                }
                else
                {
                    MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
                }
            }
            catch { }
        }
        /// <summary>
        /// Asks for confirmation, then reboots the selected device over HTTP. The five wireless
        /// models get a POST of a form field to the root page with the stored credentials; on a 401
        /// reply the user is asked for new credentials and the request is sent once more. Other
        /// models get a GET on reboot.cgi without credentials.
        /// </summary>
        private void button_Reset_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView_server.SelectedIndices.Count != 0)
                {
                    if (MessageBox.Show("Are you sure you want to reboot device?", "NCOM Virtual Serial Port Manager", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        int n = listView_server.SelectedItems[0].Index;
                        if (DevicesList[n].ID[0] == Constants.NCOM_w111 || DevicesList[n].ID[0] == Constants.NCOM_w211 || DevicesList[n].ID[0] == Constants.NCOM_w411 || DevicesList[n].ID[0] == Constants.NCOM_w811 || DevicesList[n].ID[0] == Constants.NCOM_w1611)
                        {
                            String target = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
                            GC.Collect();
                            HttpWebRequest webReq = WebRequest.Create(target) as HttpWebRequest;
                            webReq.Method = "POST";
                            webReq.KeepAlive = false;
                            // authname and authpass are shared with button_default_Click and are
                            // overwritten only when the credential dialog returns OK.
                            webReq.Credentials = new NetworkCredential(authname, authpass);
                            // Timeout in milliseconds; it applies to getting the request stream
                            // and the response.
                            webReq.Timeout = 3000;
                            bool isErr = false;
                            //setup request data;
                            string requestString = "__SL_P_RBT=1";
                            // The field is sent as plain ASCII bytes in the POST body.
                            byte[] byte_data = System.Text.Encoding.ASCII.GetBytes(requestString);
                            try
                            {
                                using (var requestStream = webReq.GetRequestStream())
                                {
                                    requestStream.Write(byte_data, 0, byte_data.Length);
                                }

                            }
                            catch
                            {
                                // The request body could not be sent, for example because the
                                // device is unreachable.
                                MessageBox.Show("Reboot failed!!");
                                return;
                            }
                            try
                            {
                                // The body is read and discarded; only whether the call succeeds
                                // matters.
                                HttpWebResponse getResponse = (HttpWebResponse)webReq.GetResponse();
                                System.IO.StreamReader newStream = new System.IO.StreamReader(getResponse.GetResponseStream());
                                newStream.ReadToEnd();
                                getResponse.Close();
                                newStream.Close();
                            }
                            catch (WebException ex)
                            {
                                // A WebException without a response, such as a timeout or refused
                                // connection, falls through silently: no message and no retry.
                                if (ex.Response != null)
                                {
                                    HttpWebResponse errorResponse = (HttpWebResponse)ex.Response;
                                    // Only 401 Unauthorized leads to the credential prompt; any
                                    // other HTTP error status just shows "Error".
                                    if (errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                                    {
                                        isErr = true;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Error");

                                    }
                                    errorResponse.Close();
                                }
                            }
                            // There is a single retry; if the new credentials fail as well, the
                            // user sees "Reboot failed!!" and must press the button again.
                            if (isErr)
                            {
                                // Cancelling the dialog returns without sending anything and keeps
                                // the old credentials.
                                Form_httpAuth httpform = new Form_httpAuth();
                                if (httpform.ShowDialog() == DialogResult.OK)
                                {
                                    authname = httpform.GetMsgname();
                                    authpass = httpform.GetMsgpass();
                                    String target2 = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
                                    GC.Collect();
                                    // A new request object is created because the first one was
                                    // already used for a request.
                                    webReq = WebRequest.Create(target2) as HttpWebRequest;
                                    webReq.Timeout = 3000;
                                    webReq.Method = "POST";
                                    webReq.KeepAlive = false;
                                    webReq.Credentials = new NetworkCredential(authname, authpass);
                                    //setup request data;
                                    requestString = "__SL_P_RBT=1";
                                    byte_data = System.Text.Encoding.ASCII.GetBytes(requestString);
                                    try
                                    {
                                        using (var requestStream = webReq.GetRequestStream())
                                        {
                                            requestStream.Write(byte_data, 0, byte_data.Length);
                                        }
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Reboot failed!!");
                                        return;
                                    }
                                    try
                                    {
                                        HttpWebResponse getResponse = (HttpWebResponse)webReq.GetResponse();
                                        System.IO.StreamReader newStream = new System.IO.StreamReader(getResponse.GetResponseStream());
                                        newStream.ReadToEnd();
                                        getResponse.Close();
                                        newStream.Close();
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Reboot failed!!");
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // The reboot command is sent in the query string of a plain GET; the
                            // request carries no credentials.
                            String target = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]) + "reboot.cgi?Reboot=Reboot";
                            GC.Collect();
                            HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(target);
                            webReq.KeepAlive = false;
                            // Wired models get a longer 5000 ms timeout than the wireless path's
                            // 3000 ms.
                            webReq.Timeout = 5000;
                            webReq.Method = "GET";
                            try
                            {
                                HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();
                                webResp.Close();
                            }
                            catch
                            {
                                // Any failure, including a timeout, gets this refresh prompt
                                // rather than an error.
                                MessageBox.Show("Please refresh device list to read updated parameters!");
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
                }
            }
            catch { }
        }
        /// <summary>
        /// Same flow as button_Reset_Click, with restore-default commands instead of reboot.
        /// Wireless models get a POST of a different form field, with one credential prompt and one
        /// retry on 401. Other models get a GET on defaults.cgi.
        /// </summary>
        private void button_default_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView_server.SelectedIndices.Count != 0)
                {
                    if (MessageBox.Show("Are you sure you want to restore device to default?", "NCOM Virtual Serial Port Manager", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        int n = listView_server.SelectedItems[0].Index;
                        if (DevicesList[n].ID[0] == Constants.NCOM_w111 || DevicesList[n].ID[0] == Constants.NCOM_w211 || DevicesList[n].ID[0] == Constants.NCOM_w411 || DevicesList[n].ID[0] == Constants.NCOM_w811 || DevicesList[n].ID[0] == Constants.NCOM_w1611)
                        {
                            String target = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
                            GC.Collect();
                            HttpWebRequest webReq = WebRequest.Create(target) as HttpWebRequest;
                            webReq.Method = "POST";
                            webReq.KeepAlive = false;
                            // Uses the same shared credentials as the reboot path, so credentials
                            // entered there are reused here.
                            webReq.Credentials = new NetworkCredential(authname, authpass);
                            webReq.Timeout = 3000;
                            bool isErr = false;
                            //setup request data;
                            string requestString = "__SL_P_RDE=1";
                            byte[] byte_data = System.Text.Encoding.ASCII.GetBytes(requestString);
                            try
                            {
                                using (var requestStream = webReq.GetRequestStream())
                                {
                                    requestStream.Write(byte_data, 0, byte_data.Length);
                                }

                            }
                            catch
                            {
                                MessageBox.Show("Reset to default failed!!");
                                return;
                            }
                            try
                            {
                                HttpWebResponse getResponse = (HttpWebResponse)webReq.GetResponse();
                                System.IO.StreamReader newStream = new System.IO.StreamReader(getResponse.GetResponseStream());
                                newStream.ReadToEnd();
                                getResponse.Close();
                                newStream.Close();
                            }
                            catch (WebException ex)
                            {
                                // As in the reboot path, a failure without an HTTP response shows
                                // nothing and triggers no retry.
                                if (ex.Response != null)
                                {
                                    HttpWebResponse errorResponse = (HttpWebResponse)ex.Response;
                                    if (errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                                    {
                                        isErr = true;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Error");
                                    }
                                    errorResponse.Close();
                                }
                            }
                            // Reached only after a 401; a second failure shows "Reset to default
                            // failed!!".
                            if (isErr)
                            {
                                Form_httpAuth httpform = new Form_httpAuth();
                                if (httpform.ShowDialog() == DialogResult.OK)
                                {
                                    authname = httpform.GetMsgname();
                                    authpass = httpform.GetMsgpass();
                                    String target2 = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
                                    GC.Collect();
                                    webReq = WebRequest.Create(target2) as HttpWebRequest;
                                    webReq.Method = "POST";
                                    webReq.KeepAlive = false;
                                    webReq.Credentials = new NetworkCredential(authname, authpass);
                                    webReq.Timeout = 3000;
                                    //setup request data
                                    requestString = "__SL_P_RDE=1";
                                    byte_data = System.Text.Encoding.ASCII.GetBytes(requestString);
                                    try
                                    {
                                        using (var requestStream = webReq.GetRequestStream())
                                        {
                                            requestStream.Write(byte_data, 0, byte_data.Length);
                                        }
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Reset to default failed!!");
                                        return;
                                    }
                                    try
                                    {
                                        HttpWebResponse getResponse = (HttpWebResponse)webReq.GetResponse();
                                        System.IO.StreamReader newStream = new System.IO.StreamReader(getResponse.GetResponseStream());
                                        newStream.ReadToEnd();
                                        getResponse.Close();
                                        newStream.Close();
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Reset to default failed!!");
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // The query carries the form's field and button value, with the space
                            // encoded as "+".
                            String target = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]) + "defaults.cgi?mysubmit=Restore+Defaults";
                            GC.Collect();
                            HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(target);
                            webReq.KeepAlive = false;
                            webReq.Timeout = 5000;
                            webReq.Method = "GET";
                            try
                            {
                                HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();
                                webResp.Close();
                            }
                            catch
                            {
                                // Failure here gives the refresh prompt, as in the wired reboot
                                // path.
                                MessageBox.Show("Please refresh device list to read updated parameters!");
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
                }
            }
            catch { }
        }
        /// <summary>
        /// Starts a firmware update for the selected device after confirmation. It stores the
        /// device's address and ID bytes in UPDATEIP and UPDATEID, which the update form receives
        /// together with this form. Unlike the reboot and default handlers, it has no surrounding
        /// try.
        /// </summary>
        private void button_update_Click(object sender, EventArgs e)
        {
            if (listView_server.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
                return;
            }
            if (MessageBox.Show("Are you sure you want to Update Firmware?", "NCOM Virtual Serial Port Manager", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;

            int n = listView_server.SelectedItems[0].Index;
            
            UPDATEIP = string.Format("{0}.{1}.{2}.{3}", DevicesList[n].IP[0], DevicesList[n].IP[1], DevicesList[n].IP[2], DevicesList[n].IP[3]);
            // UPDATEID must already be an array of at least two bytes; only the model and
            // interface bytes are copied.
            UPDATEID[0] = DevicesList[n].ID[0];
            UPDATEID[1] = DevicesList[n].ID[1];
            // The five wireless models get Form_WIRELESSUPDATE. All others get Form_UPDATE, which
            // also receives NETInterface[n], the local adapter address the device was found
            // through.
            if (UPDATEID[0] == Constants.NCOM_w111 || UPDATEID[0] == Constants.NCOM_w211 || UPDATEID[0] == Constants.NCOM_w411 || UPDATEID[0] == Constants.NCOM_w811 || UPDATEID[0] == Constants.NCOM_w1611)
            {
                Form_WIRELESSUPDATE updateform = new Form_WIRELESSUPDATE(this);
                if (updateform.ShowDialog() == DialogResult.OK)
                {
                    // timer1 starts only when the dialog returns OK; cancelling leaves it as it
                    // was.
                    timer1.Start();
                }
                else
                {
                    return;
                }
            }
            else
            {
                Form_UPDATE updateform = new Form_UPDATE(this, NETInterface[n]);
                if (updateform.ShowDialog() == DialogResult.OK)
                {
                    timer1.Start();
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Index 0 enables the static address, subnet and gateway fields, any other index disables
        /// them; ShowDeviceStatus uses the same rule.
        /// </summary>
        private void text_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (text_TYPE.SelectedIndex == 0)
            {
                text_STATIC.Enabled = true;
                text_SUBNET.Enabled = true;
                text_GATEWAY.Enabled = true;
            }
            else
            {
                text_STATIC.Enabled = false;
                text_SUBNET.Enabled = false;
                text_GATEWAY.Enabled = false;
            }
        }
        private void BNET_UPDATE_2_Click(object sender, EventArgs e)
        {
            // Always updates port index 1 through the serial update routine, whatever the device
            // type or the PORT selection.
            NETSetting_Update(1);
        }
        /// <summary>
        /// Maps a baud rate to a combobox position, in descending rate order: 460800 gives 1 and
        /// 300 gives 13. Any rate not listed, such as 921600, gives 0.
        /// </summary>
        private int COM_BAUD_Index(int src)
        {
            switch (src)
            {
                case 300: return 13;
                case 600: return 12;
                case 1200: return 11;
                case 2400: return 10;
                case 4800: return 9;
                case 9600: return 8;
                case 14400: return 7;
                case 19200: return 6;
                case 38400: return 5;
                case 57600: return 4;
                case 115200: return 3;
                case 230400: return 2;
                case 460800: return 1;
            }
            return 0;
        }
        /// <summary>
        /// Data bits 5 to 8 map to positions 0 to 3; any other value also gives 3, the same as 8
        /// bits.
        /// </summary>
        private int COM_DATA_Index(int src)
        {
            switch (src)
            {
                case 5: return 0;
                case 6: return 1;
                case 7: return 2;
                case 8: return 3;
            }
            return 3;
        }
        /// <summary>
        /// Stored stop values 1, 2 and 3 map to positions 0, 1 and 2; any other value falls back to
        /// 0, the same as 1.
        /// </summary>
        private int COM_STOP_Index(int src)
        {
            switch (src)
            {
                case 1: return 0;
                case 2: return 1;
                case 3: return 2;//1.5
            }
            return 0;
        }
        /// <summary>
        /// Parity codes 1 to 5 map to positions 0 to 4; anything else, including 0, gives 0.
        /// </summary>
        private int COM_PARITY_Index(int src)
        {
            switch (src)
            {
                case 1: return 0;
                case 2: return 1;
                case 3: return 2;
                case 4: return 3;
                case 5: return 4;
            }
            return 0;
        }
        /// <summary>
        /// Only flow codes 1 and 3 are listed; 3 gives position 1, while 1, 2 and any other code
        /// give 0.
        /// </summary>
        private int COM_FLOW_Index(int src)
        {
            switch (src)
            {
                case 1: return 0;
                case 3: return 1;
            }
            return 0;
        }
        /// <summary>
        /// Maps a stored NET_MODE value to a combobox position; position 0 is reached only by
        /// unmatched values.
        /// </summary>
        private int NET_MODE_Index(int src)
        {
            // Clears bit 0x08 first, so a mode with that bit set maps like the same mode without
            // it. Example: 9 becomes 1 and gives 2, and 25 (0x19) becomes 17 and gives 5.
            int srcTemp = src & ~0x08;
            switch (srcTemp)
            {
                case 0: return 1;
                case 1: return 2;
                case 4: return 3;
                case 5: return 4;
                case 17: return 5;
                case 16: return 6;
                case 2: return 7;
            }
            // Any other value, such as 3, gives 0.
            return 0;
        }

    }
}
