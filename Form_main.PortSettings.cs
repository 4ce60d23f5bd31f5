/*
 * Converts one port's settings between a packed byte record and the device's web interface.
 * SettingsDecode reads the port's 38-byte slice of a settings array into a Device_Settings. The
 * slice has either a serial head (model 0) or a CAN head two bytes longer (model 1), followed by a
 * shared network tail. NETSetting_Update and NETSetting_Update_CAN send the form's values to the
 * device at DevicesList[DEV_NUMBER] as two HTTP GETs, a serial.cgi or can.cgi request and then
 * config.cgi. After each request succeeds, they write the same values into that device's settings
 * and udpsettings arrays at the offsets SettingsDecode reads. The head bytes are stored between
 * the two requests, so a failed second request or a rejected address leaves the head updated and
 * the network bytes unchanged.
 */
namespace NCOM_CONFIG
{
    using System;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using System.Threading;

    public partial class Form_main : Form
    {
        /// <summary>
        /// Fills DST from the record of one port, which starts at SRC[port * 38], so port 1 reads
        /// from SRC[38]. Model 0 reads a serial head and model 1 a CAN head. Any other model skips
        /// the head and reads the network tail at the serial offsets. Multi-byte numbers are
        /// little-endian, lowest byte first. For model 1, SRC must hold at least (port + 1) * 38
        /// bytes, or the indexing throws IndexOutOfRangeException.
        /// </summary>
        public void SettingsDecode(int model, byte[] SRC, ref Device_Settings DST, int port)
        {
            // Shift added to every network-tail offset. It stays 0 for model 0 and for other
            // models, and becomes 2 for CAN, because the CAN head ends at offset 10 rather than 8.
            int can_start = 0;
            // A negative port returns before any write, so DST keeps everything it held, including
            // its old address arrays.
            if (port < 0)
                return;
            // Serial head: mode, baud and line settings take offsets 0 to 8 of the record.
            if (model == 0)
            {
                DST.SERIAL_MODE = SRC[(port * 38) + 0];
                // Four bytes joined lowest first. For example, bytes 0x00, 0xC2, 0x01, 0x00 give
                // 0x0001C200 = 115200. NETSetting_Update writes these offsets in the same byte
                // order.
                DST.Baud = ((SRC[(port * 38) + 1] | (SRC[(port * 38) + 2] << 8)) | (SRC[(port * 38) + 3] << 0x10)) | (SRC[(port * 38) + 4] << 0x18);
                DST.Data_size = SRC[(port * 38) + 5];
                DST.Parity = SRC[(port * 38) + 6];
                DST.Stop = SRC[(port * 38) + 7];
                DST.Flow = SRC[(port * 38) + 8];
            }
            else if (model == 1)
            {
                // CAN head: mode at 0, bitrate at 1, mask at 2..5, filter at 6..9 and timestamp at
                // 10. This is why the tail starts at 11 instead of 9.
                DST.CAN_MODE = SRC[(port * 38) + 0];
                // Takes the byte as stored, and NETSetting_Update_CAN stores the bitrate combo's
                // list index here.
                DST.CAN_Bitrate = SRC[(port * 38) + 1];
                // Mask and filter use the same little-endian order as the baud. A mask typed as
                // hex 7FF is stored as FF, 07, 00, 00 and reads back here as 0x7FF.
                DST.CAN_Mask = ((SRC[(port * 38) + 2] | (SRC[(port * 38) + 3] << 8)) | (SRC[(port * 38) + 4] << 0x10)) | (SRC[(port * 38) + 5] << 0x18);
                DST.CAN_Filter = ((SRC[(port * 38) + 6] | (SRC[(port * 38) + 7] << 8)) | (SRC[(port * 38) + 8] << 0x10)) | (SRC[(port * 38) + 9] << 0x18);
                DST.CAN_Timestamp = SRC[(port * 38) + 10];
                can_start = 2;
            }
            // Timeout spans four bytes, at 9..12 for serial and 11..14 for CAN. It is the first
            // field of the tail that both layouts share.
            DST.Timeout = ((SRC[(port * 38) + 9 + can_start] | (SRC[(port * 38) + 10 + can_start] << 8)) | (SRC[(port * 38) + 11 + can_start] << 0x10)) | (SRC[(port * 38) + 12 + can_start] << 0x18);
            // Ports take two bytes each, low byte first, so bytes 0x90, 0x1F give 0x1F90 = 8080.
            DST.Localport = ((SRC[(port * 38) + 13 + can_start] | (SRC[(port * 38) + 14 + can_start] << 8)));
            DST.RemotePort = ((SRC[(port * 38) + 15 + can_start] | (SRC[(port * 38) + 16 + can_start] << 8)));
            // New arrays are made on each call, so the address arrays in DST never share storage
            // with SRC or with what DST held before.
            DST.RemoteIP = new byte[4];
            // Bytes are copied in record order. The update methods store the dotted text's last
            // part first, so for an address typed w.x.y.z, RemoteIP[0] is z and RemoteIP[3] is w.
            DST.RemoteIP[0] = SRC[(port * 38) + 17 + can_start];
            DST.RemoteIP[1] = SRC[(port * 38) + 18 + can_start];
            DST.RemoteIP[2] = SRC[(port * 38) + 19 + can_start];
            DST.RemoteIP[3] = SRC[(port * 38) + 20 + can_start];
            // UDP local and remote ports follow at 21..24, or 23..26 for CAN, in the same two-byte
            // order.
            DST.UdpLocalPort = ((SRC[(port * 38) + 21 + can_start] | (SRC[(port * 38) + 22 + can_start] << 8)));
            DST.UdpRemotePort = ((SRC[(port * 38) + 23 + can_start] | (SRC[(port * 38) + 24 + can_start] << 8)));
            // UDP destination address, at 25..28 or 27..30, stored last dotted part first like
            // RemoteIP.
            DST.UdpRemoteIP = new byte[4];
            DST.UdpRemoteIP[0] = SRC[(port * 38) + 25 + can_start];
            DST.UdpRemoteIP[1] = SRC[(port * 38) + 26 + can_start];
            DST.UdpRemoteIP[2] = SRC[(port * 38) + 27 + can_start];
            DST.UdpRemoteIP[3] = SRC[(port * 38) + 28 + can_start];
            // Multicast group address, at 29..32 or 31..34, again last dotted part first.
            DST.UdpMultiIP = new byte[4];
            DST.UdpMultiIP[0] = SRC[(port * 38) + 29 + can_start];
            DST.UdpMultiIP[1] = SRC[(port * 38) + 30 + can_start];
            DST.UdpMultiIP[2] = SRC[(port * 38) + 31 + can_start];
            DST.UdpMultiIP[3] = SRC[(port * 38) + 32 + can_start];
            // This byte carries both the network mode code and a multicast flag in bit 3 (value
            // 8).
            DST.NET_MODE = SRC[(port * 38) + 33 + can_start];
            // UdpMode comes from the flag alone. A byte of 13 has bit 3 set and gives 1, while 17
            // does not and gives 0. The update methods set this bit with |= 8 after writing the
            // mode code.
            if ((DST.NET_MODE & 8) == 8)
            {
                DST.UdpMode = 1;
            }
            else
            {
                DST.UdpMode = 0;
            }
            // Keep-alive ends the tail, at 34..35 for serial and 36..37 for CAN. For CAN these are
            // the last two bytes of the 38-byte record.
            DST.KeepAlive = ((SRC[(port * 38) + 34 + can_start] | (SRC[(port * 38) + 35 + can_start] << 8)));
        }

        /// <summary>
        /// Sends the serial and network settings for one serial port of the selected device as two
        /// HTTP GETs. It then writes the same values into the local settings bytes, using the
        /// serial layout that SettingsDecode reads for model 0.
        /// </summary>
        private void NETSetting_Update(int port)
        {
            // With no row selected, nothing is sent and no byte changes. The target device comes
            // from DEV_NUMBER, not from the selected row itself.
            if (listView_server.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
            }
            else
            {
                // The device's four IP bytes, in index order 0..3, become the dotted host of the
                // URL.
                string submit = string.Format(@"http://{0}.{1}.{2}.{3}/", this.DevicesList[this.DEV_NUMBER].IP[0], this.DevicesList[this.DEV_NUMBER].IP[1], this.DevicesList[this.DEV_NUMBER].IP[2], this.DevicesList[this.DEV_NUMBER].IP[3]);
                // Query for the serial part. Mode and flow send their item values, and baud and
                // data bits send the combo text as typed. Parity and stop send SelectedIndex + 1,
                // so the first entry in each list goes out as 1.
                submit = submit + string.Format(@"serial.cgi?port={0}&md={1}&br={2}&bc={3}&parity={4}&stop={5}&flow={6}", port, ((MyItem)this.COMBOBOX_MODE.SelectedItem).value, this.COMBOBOX_BR.Text, this.COMBOBOX_DATABITS.Text, this.COMBOBOX_PARITY.SelectedIndex + 1, this.COMBOBOX_STOP.SelectedIndex + 1, ((MyItem)this.COMBOBOX_FLOW.SelectedItem).value);
                // When checked, the default flag is added to this request and again to the config
                // request.
                if (this.COMBOBOX_NET_DEF.Checked)
                {
                    submit = submit + "&default=1";
                }
                submit = submit + "&Submit = Submit";
                GC.Collect();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(submit);
                // The connection is not kept for reuse, and the reply is closed at once without
                // being read. Only whether GetResponse throws decides success.
                request.KeepAlive = false;
                // Two seconds applies to this first request only. The config request sets no
                // Timeout, so it keeps the HttpWebRequest default.
                request.Timeout = 2000;
                request.Method = "GET";
                try
                {
                    // A timeout or a failed connection ends the save here, with the local copy
                    // left as the device has it.
                    request.GetResponse().Close();
                }
                catch
                {
                    MessageBox.Show("Update failed!!");
                    return;
                }
                // Serial bytes 0..8 are written here, after the first request and before the
                // second. If an address check or the config request below fails, these bytes
                // already hold the new serial values.
                DevicesList[DEV_NUMBER].settings[port * 38 + 0] = (byte)((MyItem)this.COMBOBOX_MODE.SelectedItem).value;
                // The baud text is parsed here, after the device accepted it. For example, 115200
                // is written as 0x00, 0xC2, 0x01, 0x00 at offsets 1..4.
                int temp = int.Parse(this.COMBOBOX_BR.Text);
                DevicesList[DEV_NUMBER].settings[port * 38 + 1] = (byte)(temp & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 2] = (byte)((temp >> 8) & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 3] = (byte)((temp >> 16) & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 4] = (byte)((temp >> 24) & 0xff);
                temp = int.Parse(this.COMBOBOX_DATABITS.Text);
                DevicesList[DEV_NUMBER].settings[port * 38 + 5] = (byte)temp;
                // Parity and stop are stored as the same SelectedIndex + 1 that was sent, so the
                // stored values start at 1.
                DevicesList[DEV_NUMBER].settings[port * 38 + 6] = (byte)(this.COMBOBOX_PARITY.SelectedIndex + 1);
                DevicesList[DEV_NUMBER].settings[port * 38 + 7] = (byte)(this.COMBOBOX_STOP.SelectedIndex + 1);
                DevicesList[DEV_NUMBER].settings[port * 38 + 8] = (byte)((MyItem)this.COMBOBOX_FLOW.SelectedItem).value;

                // Declared outside the blocks below so that the parts checked before the request
                // can be stored after it. Each one stays null unless its control is enabled, and
                // the stores read it only under the same Enabled test.
                string[] IP_temp = null;
                string[] UDP_DIP_temp = null;
                string[] UDP_MIP_temp = null;
                // The second request, to config.cgi, carries the network settings. Each optional
                // field is appended only while its control is enabled, so a disabled field is not
                // sent and its bytes are not stored.
                submit = string.Format(@"http://{0}.{1}.{2}.{3}/", this.DevicesList[this.DEV_NUMBER].IP[0], this.DevicesList[this.DEV_NUMBER].IP[1], this.DevicesList[this.DEV_NUMBER].IP[2], this.DevicesList[this.DEV_NUMBER].IP[3]);
                // pmode sends the raw item value. The switch further down maps that value to the
                // byte that is stored.
                submit = submit + string.Format(@"config.cgi?port={0}&pmode={1}", port, ((MyItem)this.COMBOBOX_NETMODE.SelectedItem).value);
                if (this.COMBOBOX_UDPMODE.Enabled)
                {
                    submit = submit + string.Format(@"&muti={0}", ((MyItem)this.COMBOBOX_UDPMODE.SelectedItem).value);
                }
                if (this.COMBOBOX_NET_LPORT.Enabled)
                {
                    submit = submit + string.Format(@"&telnetlp={0}", this.COMBOBOX_NET_LPORT.Text);
                }
                if (this.COMBOBOX_NET_DST_PORT.Enabled)
                {
                    submit = submit + string.Format(@"&telnetrp={0}", this.COMBOBOX_NET_DST_PORT.Text);
                }
                if (this.COMBOBOX_NET_DST_IP.Enabled)
                {
                    int tmp = 0;
                    // Only the number of dot-separated parts is checked: a text with three parts
                    // fails, while any text with exactly four passes. A failure returns after the
                    // serial request has already gone through and bytes 0..8 have changed.
                    IP_temp = COMBOBOX_NET_DST_IP.Text.Split('.');
                    // The loop's count equals IP_temp.Length.
                    foreach (string octet in IP_temp)
                    {
                        tmp++;
                    }
                    if (tmp != 4)
                    {
                        MessageBox.Show("Check input");
                        return;
                    }
                    else
                    {
                        // Parts are sent in typed order as telnetip1..4, unlike the stored bytes,
                        // which reverse them.
                        submit = submit + string.Format(@"&telnetip1={0}&telnetip2={1}&telnetip3={2}&telnetip4={3}", IP_temp[0], IP_temp[1], IP_temp[2], IP_temp[3]);
                    }
                }
                if (this.COMBOBOX_NET_TIMEOUT.Enabled)
                {
                    submit = submit + string.Format(@"&telnett={0}", this.COMBOBOX_NET_TIMEOUT.Text);
                }
                if (this.COMBOBOX_NET_KEEP.Enabled)
                {
                    submit = submit + string.Format(@"&telnetk={0}", this.COMBOBOX_NET_KEEP.Text);
                }
                if (this.COMBOBOX_NET_UDP_LPORT.Enabled)
                {
                    submit = submit + string.Format(@"&udplp={0}", this.COMBOBOX_NET_UDP_LPORT.Text);
                }
                if (this.COMBOBOX_NET_UDP_DST_IP.Enabled)
                {
                    int tmp = 0;
                    // Same four-part rule for the UDP destination address, with the same early
                    // return.
                    UDP_DIP_temp = COMBOBOX_NET_UDP_DST_IP.Text.Split('.');
                    foreach (string octet in UDP_DIP_temp)
                    {
                        tmp++;
                    }
                    if (tmp != 4)
                    {
                        MessageBox.Show("Check input");
                        return;
                    }
                    else
                    {
                        submit = submit + string.Format(@"&udpip1={0}&udpip2={1}&udpip3={2}&udpip4={3}", UDP_DIP_temp[0], UDP_DIP_temp[1], UDP_DIP_temp[2], UDP_DIP_temp[3]);
                    }

                }
                if (this.COMBOBOX_NET_UDP_DST_PORT.Enabled)
                {
                    submit = submit + string.Format(@"&udprp={0}", this.COMBOBOX_NET_UDP_DST_PORT.Text);
                }
                if (this.COMBOBOX_NET_UDP_MULTI.Enabled)
                {
                    int tmp = 0;
                    // Same four-part rule for the multicast address.
                    UDP_MIP_temp = COMBOBOX_NET_UDP_MULTI.Text.Split('.');
                    foreach (string octet in UDP_MIP_temp)
                    {
                        tmp++;
                    }
                    if (tmp != 4)
                    {
                        MessageBox.Show("Check input");
                        return;
                    }
                    else
                    {
                        submit = submit + string.Format(@"&mutiip1={0}&mutiip2={1}&mutiip3={2}&mutiip4={3}", UDP_MIP_temp[0], UDP_MIP_temp[1], UDP_MIP_temp[2], UDP_MIP_temp[3]);
                    }
                }
                // The UDP buffer and time fields are sent only when they are also visible. Their
                // values are stored in udpsettings, not in the 38-byte record.
                if (this.NET_UDP_BUF.Enabled && this.NET_UDP_BUF.Visible)
                {
                    submit = submit + string.Format(@"&nbufl={0}", this.NET_UDP_BUF.Text);
                }
                if (this.NET_UDP_TIME.Enabled && this.NET_UDP_TIME.Visible)
                {
                    submit = submit + string.Format(@"&ntime={0}", this.NET_UDP_TIME.Text);
                }
                if (this.COMBOBOX_NET_DEF.Checked)
                {
                    submit = submit + "&default=1";
                }
                submit = submit + "&Submit=Apply+Changes";
                GC.Collect();
                // A new request for the config URL, with keep-alive off but no two-second limit.
                request = (HttpWebRequest)WebRequest.Create(submit);
                request.KeepAlive = false;
                request.Method = "GET";
                try
                {
                    request.GetResponse().Close();
                }
                catch
                {
                    MessageBox.Show("Update failed!!");
                    return;
                }
                // Addresses are stored last part first. An address typed w.x.y.z puts z at 17 and
                // w at 20, which SettingsDecode reads as RemoteIP[0] = z.
                if (COMBOBOX_NET_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 17] = (byte)int.Parse(IP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 18] = (byte)int.Parse(IP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 19] = (byte)int.Parse(IP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 20] = (byte)int.Parse(IP_temp[0]);
                }
                // UDP destination at 25..28, in the same reversed order.
                if (COMBOBOX_NET_UDP_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 25] = (byte)int.Parse(UDP_DIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 26] = (byte)int.Parse(UDP_DIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 27] = (byte)int.Parse(UDP_DIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 28] = (byte)int.Parse(UDP_DIP_temp[0]);
                }
                // Multicast address at 29..32, in the same reversed order.
                if (COMBOBOX_NET_UDP_MULTI.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 29] = (byte)int.Parse(UDP_MIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 30] = (byte)int.Parse(UDP_MIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 31] = (byte)int.Parse(UDP_MIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 32] = (byte)int.Parse(UDP_MIP_temp[0]);
                }
                // Both requests went through. The stores below run after the message and, like
                // the request, take only the fields whose controls are enabled.
                MessageBox.Show("Update Success!!");

                // Reused for each field below. Every value is parsed from its control's text only
                // after the device accepted the request.
                int value;
                if (this.COMBOBOX_NET_TIMEOUT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_TIMEOUT.Text);
                    // Timeout takes four bytes, lowest first, at 9..12. For example, 300 = 0x12C
                    // is stored as 0x2C, 0x01, 0x00, 0x00.
                    DevicesList[DEV_NUMBER].settings[port * 38 + 9] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 10] = (byte)((value >> 8) & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 11] = (byte)((value >> 16) & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 12] = (byte)((value >> 24) & 0xff);
                }
                if (this.COMBOBOX_NET_LPORT.Enabled)
                {
                    // Ports keep only their low 16 bits. For example, 8080 = 0x1F90 is stored as
                    // 0x90 at 13 and 0x1F at 14.
                    value = int.Parse(this.COMBOBOX_NET_LPORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 13] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 14] = (byte)((value >> 8) & 0xff);
                }
                if (this.COMBOBOX_NET_DST_PORT.Enabled)
                {
                    // Remote port at 15..16, in the same low-byte-first order.
                    value = int.Parse(this.COMBOBOX_NET_DST_PORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 15] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 16] = (byte)((value >> 8) & 0xff);
                }
                if (COMBOBOX_NET_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 17] = (byte)int.Parse(IP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 18] = (byte)int.Parse(IP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 19] = (byte)int.Parse(IP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 20] = (byte)int.Parse(IP_temp[0]);
                }
                if (this.COMBOBOX_NET_UDP_LPORT.Enabled)
                {
                    // UDP local port at 21..22, and the UDP remote port at 23..24 below.
                    value = int.Parse(this.COMBOBOX_NET_UDP_LPORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 21] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 22] = (byte)((value >> 8) & 0xff);
                }
                if (this.COMBOBOX_NET_UDP_DST_PORT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_UDP_DST_PORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 23] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 24] = (byte)((value >> 8) & 0xff);
                }
                if (COMBOBOX_NET_UDP_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 25] = (byte)int.Parse(UDP_DIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 26] = (byte)int.Parse(UDP_DIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 27] = (byte)int.Parse(UDP_DIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 28] = (byte)int.Parse(UDP_DIP_temp[0]);
                }
                if (COMBOBOX_NET_UDP_MULTI.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 29] = (byte)int.Parse(UDP_MIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 30] = (byte)int.Parse(UDP_MIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 31] = (byte)int.Parse(UDP_MIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 32] = (byte)int.Parse(UDP_MIP_temp[0]);
                }
                // Maps the combo's mode value to the byte that SettingsDecode reads as NET_MODE. 0
                // gives 32, 1 gives 0, 2 gives 1, 3 gives 4, 4 gives 5, 5 gives 2, 6 gives 16 and
                // 7 gives 17. A value outside 0..7 leaves offset 33 as it was.
                value = ((MyItem)this.COMBOBOX_NETMODE.SelectedItem).value;
                switch (value)
                {
                    case 0:
                        // Assigning the whole byte clears any multicast bit left from an earlier
                        // save, so bit 3 is set only by the check after the switch.
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 32;
                        break;
                    case 1:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 0;
                        break;
                    case 2:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 1;
                        break;
                    case 3:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 4;
                        break;
                    case 4:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 5;
                        break;
                    case 7:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 17;
                        break;
                    case 6:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 16;
                        break;
                    case 5:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 33] = 2;
                        break;
                }
                // The multicast flag is ORed in after the mode byte is written, so it must stay
                // after the switch. For example, mode 4 with UDP mode 1 stores 5|8 = 13. As in the
                // request, it counts only while COMBOBOX_UDPMODE is enabled.
                if (this.COMBOBOX_UDPMODE.Enabled && ((MyItem)this.COMBOBOX_UDPMODE.SelectedItem).value == 1)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 33] |= 8;
                }
                if (this.COMBOBOX_NET_KEEP.Enabled)
                {
                    // Keep-alive at 34..35, low byte first, the last bytes of the serial tail.
                    value = int.Parse(this.COMBOBOX_NET_KEEP.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 34] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 35] = (byte)((value >> 8) & 0xff);
                }

                // udpsettings holds four bytes per port: buffer length at +0..1 and time at +2..3,
                // both low byte first. For example, port 2 uses indices 8..11.
                if (NET_UDP_BUF.Enabled && NET_UDP_BUF.Visible)
                {
                    value = int.Parse(this.NET_UDP_BUF.Text);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 0] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 1] = (byte)((value >> 8) & 0xff);
                }
                if (NET_UDP_TIME.Enabled && NET_UDP_TIME.Visible)
                {
                    value = int.Parse(this.NET_UDP_TIME.Text);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 2] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 3] = (byte)((value >> 8) & 0xff);
                }
            }
        }

        /// <summary>
        /// Sends the CAN and network settings for one CAN port. It then stores them using the CAN
        /// layout, where every network offset is 2 higher than in the serial version, matching
        /// can_start = 2 in SettingsDecode.
        /// </summary>
        private void NETSetting_Update_CAN(int port)
        {
            // Same selection check and URL host as the serial version. Only the first request and
            // the stored offsets differ.
            if (listView_server.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
            }
            else
            {
                string submit = string.Format(@"http://{0}.{1}.{2}.{3}/", this.DevicesList[this.DEV_NUMBER].IP[0], this.DevicesList[this.DEV_NUMBER].IP[1], this.DevicesList[this.DEV_NUMBER].IP[2], this.DevicesList[this.DEV_NUMBER].IP[3]);
                // CAN query. Mode, bitrate and timestamp send item values, while mask and filter
                // send their text unchanged. Mask and filter are parsed as hex only when they are
                // stored, after the request.
                submit = submit + string.Format(@"can.cgi?port={0}&md={1}&br={2}&acpmsk={3}&acpflt={4}&ts={5}", port, ((MyItem)this.CAN_MODE.SelectedItem).value, ((MyItem)this.CAN_BITRATE.SelectedItem).value, this.CAN_MASK.Text, this.CAN_FILTER.Text, ((MyItem)this.CAN_TS.SelectedItem).value);
                if (this.COMBOBOX_NET_DEF.Checked)
                {
                    submit = submit + "&default=1";
                }
                submit = submit + "&Submit = Submit";
                GC.Collect();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(submit);
                request.KeepAlive = false;
                // Two-second limit for the CAN request. As in the serial version, the config
                // request that follows has none.
                request.Timeout = 2000;
                request.Method = "GET";
                try
                {
                    request.GetResponse().Close();
                }
                catch
                {
                    MessageBox.Show("Update failed!!");
                    return;
                }
                // CAN head bytes 0..10 are written before the config request, so a later address
                // rejection or failure leaves them changed.
                DevicesList[DEV_NUMBER].settings[port * 38 + 0] = (byte)((MyItem)this.CAN_MODE.SelectedItem).value;
                // The stored bitrate byte is the combo's list index, while the request above sent
                // the selected item's value.
                DevicesList[DEV_NUMBER].settings[port * 38 + 1] = (byte)this.CAN_BITRATE.SelectedIndex;
                // The mask text is read as base 16. "7FF" becomes 0x7FF and is stored as 0xFF,
                // 0x07, 0x00, 0x00 at offsets 2..5.
                uint temp = Convert.ToUInt32(this.CAN_MASK.Text, 16);
                DevicesList[DEV_NUMBER].settings[port * 38 + 2] = (byte)(temp & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 3] = (byte)((temp >> 8) & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 4] = (byte)((temp >> 16) & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 5] = (byte)((temp >> 24) & 0xff);
                // The filter uses the same hex parse and byte order at 6..9.
                temp = Convert.ToUInt32(this.CAN_FILTER.Text, 16);
                DevicesList[DEV_NUMBER].settings[port * 38 + 6] = (byte)(temp & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 7] = (byte)((temp >> 8) & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 8] = (byte)((temp >> 16) & 0xff);
                DevicesList[DEV_NUMBER].settings[port * 38 + 9] = (byte)((temp >> 24) & 0xff);
                // The timestamp item value fills offset 10, the last byte of the CAN head.
                DevicesList[DEV_NUMBER].settings[port * 38 + 10] = (byte)((MyItem)this.CAN_TS.SelectedItem).value;

                string[] IP_temp = null;
                string[] UDP_DIP_temp = null;
                string[] UDP_MIP_temp = null;
                // This config request is built field for field like the serial one. Only the
                // stored offsets below are 2 higher.
                submit = string.Format(@"http://{0}.{1}.{2}.{3}/", this.DevicesList[this.DEV_NUMBER].IP[0], this.DevicesList[this.DEV_NUMBER].IP[1], this.DevicesList[this.DEV_NUMBER].IP[2], this.DevicesList[this.DEV_NUMBER].IP[3]);
                submit = submit + string.Format(@"config.cgi?port={0}&pmode={1}", port, ((MyItem)this.COMBOBOX_NETMODE.SelectedItem).value);
                if (this.COMBOBOX_UDPMODE.Enabled)
                {
                    submit = submit + string.Format(@"&muti={0}", ((MyItem)this.COMBOBOX_UDPMODE.SelectedItem).value);
                }
                if (this.COMBOBOX_NET_LPORT.Enabled)
                {
                    submit = submit + string.Format(@"&telnetlp={0}", this.COMBOBOX_NET_LPORT.Text);
                }
                if (this.COMBOBOX_NET_DST_PORT.Enabled)
                {
                    submit = submit + string.Format(@"&telnetrp={0}", this.COMBOBOX_NET_DST_PORT.Text);
                }
                if (this.COMBOBOX_NET_DST_IP.Enabled)
                {
                    int tmp = 0;
                    // Same four-part check. On failure, the CAN settings have already been sent
                    // and stored.
                    IP_temp = COMBOBOX_NET_DST_IP.Text.Split('.');
                    foreach (string octet in IP_temp)
                    {
                        tmp++;
                    }
                    if (tmp != 4)
                    {
                        MessageBox.Show("Check input");
                        return;
                    }
                    else
                    {
                        submit = submit + string.Format(@"&telnetip1={0}&telnetip2={1}&telnetip3={2}&telnetip4={3}", IP_temp[0], IP_temp[1], IP_temp[2], IP_temp[3]);
                    }
                }
                if (this.COMBOBOX_NET_TIMEOUT.Enabled)
                {
                    submit = submit + string.Format(@"&telnett={0}", this.COMBOBOX_NET_TIMEOUT.Text);
                }
                if (this.COMBOBOX_NET_KEEP.Enabled)
                {
                    submit = submit + string.Format(@"&telnetk={0}", this.COMBOBOX_NET_KEEP.Text);
                }
                if (this.COMBOBOX_NET_UDP_LPORT.Enabled)
                {
                    submit = submit + string.Format(@"&udplp={0}", this.COMBOBOX_NET_UDP_LPORT.Text);
                }
                if (this.COMBOBOX_NET_UDP_DST_IP.Enabled)
                {
                    int tmp = 0;
                    UDP_DIP_temp = COMBOBOX_NET_UDP_DST_IP.Text.Split('.');
                    foreach (string octet in UDP_DIP_temp)
                    {
                        tmp++;
                    }
                    if (tmp != 4)
                    {
                        MessageBox.Show("Check input");
                        return;
                    }
                    else
                    {
                        submit = submit + string.Format(@"&udpip1={0}&udpip2={1}&udpip3={2}&udpip4={3}", UDP_DIP_temp[0], UDP_DIP_temp[1], UDP_DIP_temp[2], UDP_DIP_temp[3]);
                    }

                }
                if (this.COMBOBOX_NET_UDP_DST_PORT.Enabled)
                {
                    submit = submit + string.Format(@"&udprp={0}", this.COMBOBOX_NET_UDP_DST_PORT.Text);
                }
                if (this.COMBOBOX_NET_UDP_MULTI.Enabled)
                {
                    int tmp = 0;
                    UDP_MIP_temp = COMBOBOX_NET_UDP_MULTI.Text.Split('.');
                    foreach (string octet in UDP_MIP_temp)
                    {
                        tmp++;
                    }
                    if (tmp != 4)
                    {
                        MessageBox.Show("Check input");
                        return;
                    }
                    else
                    {
                        submit = submit + string.Format(@"&mutiip1={0}&mutiip2={1}&mutiip3={2}&mutiip4={3}", UDP_MIP_temp[0], UDP_MIP_temp[1], UDP_MIP_temp[2], UDP_MIP_temp[3]);
                    }
                }
                if (this.NET_UDP_BUF.Enabled && this.NET_UDP_BUF.Visible)
                {
                    submit = submit + string.Format(@"&nbufl={0}", this.NET_UDP_BUF.Text);
                }
                if (this.NET_UDP_TIME.Enabled && this.NET_UDP_TIME.Visible)
                {
                    submit = submit + string.Format(@"&ntime={0}", this.NET_UDP_TIME.Text);
                }
                if (this.COMBOBOX_NET_DEF.Checked)
                {
                    submit = submit + "&default=1";
                }
                submit = submit + "&Submit=Apply+Changes";
                GC.Collect();
                // New request for the config URL, with no Timeout set, so the HttpWebRequest
                // default applies.
                request = (HttpWebRequest)WebRequest.Create(submit);
                request.KeepAlive = false;
                request.Method = "GET";
                try
                {
                    request.GetResponse().Close();
                }
                catch
                {
                    MessageBox.Show("Update failed!!");
                    return;
                }
                // CAN addresses sit 2 bytes higher than serial ones. The destination is at 19..22,
                // with the last typed part first.
                if (COMBOBOX_NET_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 19] = (byte)int.Parse(IP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 20] = (byte)int.Parse(IP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 21] = (byte)int.Parse(IP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 22] = (byte)int.Parse(IP_temp[0]);
                }
                // UDP destination at 27..30, with the last typed part first.
                if (COMBOBOX_NET_UDP_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 27] = (byte)int.Parse(UDP_DIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 28] = (byte)int.Parse(UDP_DIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 29] = (byte)int.Parse(UDP_DIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 30] = (byte)int.Parse(UDP_DIP_temp[0]);
                }
                // Multicast address at 31..34, with the last typed part first.
                if (COMBOBOX_NET_UDP_MULTI.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 31] = (byte)int.Parse(UDP_MIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 32] = (byte)int.Parse(UDP_MIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 33] = (byte)int.Parse(UDP_MIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 34] = (byte)int.Parse(UDP_MIP_temp[0]);
                }
                MessageBox.Show("Update Success!!");
                // Timeout moves from offset 9 to 11 here. Keep this in step with the CAN offsets
                // read by SettingsDecode.
                int value;
                // Timeout takes four bytes, lowest first, at 11..14, right after the CAN
                // timestamp.
                if (this.COMBOBOX_NET_TIMEOUT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_TIMEOUT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 11] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 12] = (byte)((value >> 8) & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 13] = (byte)((value >> 16) & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 14] = (byte)((value >> 24) & 0xff);
                }
                // Local port at 15..16, and the remote port at 17..18 below, two bytes each.
                if (this.COMBOBOX_NET_LPORT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_LPORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 15] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 16] = (byte)((value >> 8) & 0xff);
                }
                if (this.COMBOBOX_NET_DST_PORT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_DST_PORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 17] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 18] = (byte)((value >> 8) & 0xff);
                }
                if (COMBOBOX_NET_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 19] = (byte)int.Parse(IP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 20] = (byte)int.Parse(IP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 21] = (byte)int.Parse(IP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 22] = (byte)int.Parse(IP_temp[0]);
                }
                // UDP local port at 23..24, and the UDP remote port at 25..26 below.
                if (this.COMBOBOX_NET_UDP_LPORT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_UDP_LPORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 23] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 24] = (byte)((value >> 8) & 0xff);
                }
                if (this.COMBOBOX_NET_UDP_DST_PORT.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_UDP_DST_PORT.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 25] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 26] = (byte)((value >> 8) & 0xff);
                }
                if (COMBOBOX_NET_UDP_DST_IP.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 27] = (byte)int.Parse(UDP_DIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 28] = (byte)int.Parse(UDP_DIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 29] = (byte)int.Parse(UDP_DIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 30] = (byte)int.Parse(UDP_DIP_temp[0]);
                }
                if (COMBOBOX_NET_UDP_MULTI.Enabled)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 31] = (byte)int.Parse(UDP_MIP_temp[3]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 32] = (byte)int.Parse(UDP_MIP_temp[2]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 33] = (byte)int.Parse(UDP_MIP_temp[1]);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 34] = (byte)int.Parse(UDP_MIP_temp[0]);
                }
                // Same code mapping as the serial version, written at offset 35. For example,
                // value 3 stores 4, and with UDP mode 1 the check below makes it 12.
                value = ((MyItem)this.COMBOBOX_NETMODE.SelectedItem).value;
                switch (value)
                {
                    case 0:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 32;
                        break;
                    case 1:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 0;
                        break;
                    case 2:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 1;
                        break;
                    case 3:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 4;
                        break;
                    case 4:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 5;
                        break;
                    case 7:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 17;
                        break;
                    case 6:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 16;
                        break;
                    case 5:
                        DevicesList[DEV_NUMBER].settings[port * 38 + 35] = 2;
                        break;
                }
                // Sets the multicast bit after the switch, under the same enabled-and-value-1 rule
                // as the serial version.
                if (this.COMBOBOX_UDPMODE.Enabled && ((MyItem)this.COMBOBOX_UDPMODE.SelectedItem).value == 1)
                {
                    DevicesList[DEV_NUMBER].settings[port * 38 + 35] |= 8;
                }
                // Keep-alive fills 36..37, the last two bytes of the port's 38-byte record.
                if (this.COMBOBOX_NET_KEEP.Enabled)
                {
                    value = int.Parse(this.COMBOBOX_NET_KEEP.Text);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 36] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].settings[port * 38 + 37] = (byte)((value >> 8) & 0xff);
                }

                // CAN ports use the same four-bytes-per-port udpsettings layout as serial ports,
                // unshifted.
                if (NET_UDP_BUF.Enabled && NET_UDP_BUF.Visible)
                {
                    value = int.Parse(this.NET_UDP_BUF.Text);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 0] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 1] = (byte)((value >> 8) & 0xff);
                }
                if (NET_UDP_TIME.Enabled && NET_UDP_TIME.Visible)
                {
                    value = int.Parse(this.NET_UDP_TIME.Text);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 2] = (byte)(value & 0xff);
                    DevicesList[DEV_NUMBER].udpsettings[port * 4 + 3] = (byte)((value >> 8) & 0xff);
                }
            }
        }
    }
}
