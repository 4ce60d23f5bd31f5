/*
 * Applies the settings edited on the form to the device selected in the server list, choosing the
 * transport by whether that device shares the PC's IPv4 subnet. GetSubnetMask finds the mask of
 * the local interface address held in NETInterface for the device, and button1_Click ANDs the PC
 * and device addresses with their masks to compare network parts. A device on another subnet gets
 * one UDP configuration packet, built over its stored buffer from RecvMSGLists, that carries name,
 * mode flag, static IP, gateway, subnet, the settings block and a checksum. A device on the same
 * subnet is changed through HTTP GET requests to its misc.cgi and ip.cgi, first the name and then
 * the addressing mode or static values. Each change is confirmed in a dialog first, and
 * DevicesList, NETInterface and RecvMSGLists are all indexed by DEV_NUMBER.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace NCOM_CONFIG
{
    public partial class Form_main : Form
    {
        private static IPAddress GetSubnetMask(IPAddress address)
    {
        foreach(NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
        {
            foreach(UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
            {
                if(unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    if(address.Equals(unicastIPAddressInformation.Address))
                    {
                        return unicastIPAddressInformation.IPv4Mask;
                    }
                }
            }
        }
        // Reached only when no IPv4 unicast address on any adapter equals address.
        throw new ArgumentException(string.Format("Can't find subnetmask for IP address '{0}'", address));
    }

        #region ACTION UI
        
        /// <summary>
        /// Pushes the form's name, mode and static address fields to the selected device. It
        /// returns without sending when nothing is selected, when an address field fails to parse,
        /// or when a confirmation is answered No. A device on another subnet takes the UDP path,
        /// which ends in a return. A device on the same subnet may get up to two HTTP requests: the
        /// rename first, then the addressing change after a 200 ms pause.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Set when the mode chosen in text_TYPE differs from the device's current mode. Index
            // 0 is Static and index 1 is DHCP/AUTOIP, and a device flag of 0x80 means the device
            // is in static mode.
            bool subflag = false;
            // Read once here for the rename check; the UDP path reads text_NAME.Text again when it
            // fills Chg_DEV.Name.
            string deviceName = text_NAME.Text; 

            // Only the selection count is checked; every record used below is picked by
            // DEV_NUMBER.
            if (listView_server.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Please select a device!!", "NCOM Virtual Serial Port Manager");
                return;
            }

            bool sameSubnet = true;
            // Mask of the local address facing this device. It is applied to the PC's own address
            // only; the device side uses the device's own subnet.
            IPAddress NIC_subnet = GetSubnetMask(NETInterface[DEV_NUMBER]);

                byte[] ipAddress = NETInterface[DEV_NUMBER].GetAddressBytes();
                byte[] subnetMask = NIC_subnet.GetAddressBytes();
                byte[] network = new byte[4];
                byte[] deviceNetwork = new byte[4];
                
                for(int i=0; i<4; i++)
                {
                    network[i] = ipAddress[i];
                    network[i] &= subnetMask[i];
                }

                // The device's network address, compared byte for byte with the PC's.
                for(int i=0; i<4; i++)
                {
                    deviceNetwork[i] = DevicesList[DEV_NUMBER].IP[i];
                    deviceNetwork[i] &= DevicesList[DEV_NUMBER].subnet[3-i];
                }

                for (int i = 0; i < 4; i++)
                {
                    if (network[i] != deviceNetwork[i])
                    {                       
                        sameSubnet = false;                        
                        break;
                    }
                }

            //UDP Change IP
            if (sameSubnet == false)
            {      
                    DeviceList Chg_DEV = DevicesList[DEV_NUMBER];
                    // The struct copy shares its arrays with the record; own ones keep a refused or
                    // invalid entry out of the device list.
                    Chg_DEV.static_IP = new byte[4];
                    Chg_DEV.subnet = new byte[4];
                    Chg_DEV.gateway = new byte[4];

                    if ((text_TYPE.SelectedIndex == 0) && (DevicesList[DEV_NUMBER].flag != 0x80))
                    {
                        subflag = true;
                    }
                    if ((text_TYPE.SelectedIndex == 1) && (DevicesList[DEV_NUMBER].flag == 0x80))
                    {
                        subflag = true;
                    }

                        byte[] static_IP;
                        byte[] subnet;
                        byte[] gateway;                    
                    
                        static_IP = new byte[4];
                        subnet = new byte[4];
                        gateway = new byte[4];
                    
                        // On this path all three address fields must parse, even when switching to
                        // DHCP/AUTOIP, because the packet always carries static IP, gateway and
                        // subnet.
                        int LoopCount = 0;
                        foreach (string s in text_STATIC.Text.Split('.'))
                        {
                            try
                            {
                                // Each octet is stored both in Chg_DEV and in the local
                                // array. A fifth octet makes the index go past 3 and throws, which
                                // the catch reports as invalid input.
                                Chg_DEV.static_IP[LoopCount] = Convert.ToByte(s);                                
                                     static_IP[LoopCount++] = Convert.ToByte(s);
                            }                     
                            catch
                            {
                               MessageBox.Show("Parameters are not vallid!");
                               return;
                            }
                        }                    
                        // Catches too few octets: 192.168.1 leaves LoopCount at 3.
                        if (LoopCount != 4)
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }

                        LoopCount = 0;
                        // The subnet is entered in normal octet order here and is reversed only
                        // when written into the packet.
                        foreach (string s in text_SUBNET.Text.Split('.'))
                        {
                            try
                            {
                                Chg_DEV.subnet[LoopCount] = Convert.ToByte(s);
                                subnet[LoopCount++] = Convert.ToByte(s);
                            }                        
                            catch
                            {                               
                                MessageBox.Show("Parameters are not vallid!");
                                return;
                            }
                        }

                        if (LoopCount != 4)
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }

                        LoopCount = 0;
                        foreach (string s in text_GATEWAY.Text.Split('.'))
                        {
                            try
                            {
                                Chg_DEV.gateway[LoopCount] = Convert.ToByte(s);
                                gateway[LoopCount++] = Convert.ToByte(s);
                            }

                            catch
                            {                               
                                MessageBox.Show("Parameters are not vallid!");
                                return;
                            }
                        }
                        if (LoopCount != 4)
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }

                        // Three cases pick the flag that is sent. Index 0 on a non-static device
                        // sets 0x80. Index 1 on a static device sets 0x00. Any other combination
                        // keeps the current flag. Answering No in any case sends nothing.
                        if ((text_TYPE.SelectedIndex == 0) && (DevicesList[DEV_NUMBER].flag != 0x80))
                        {
                            if (MessageBox.Show("Are you sure you want to change DHCP/AUTOIP to Static IP?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }

                            Chg_DEV.flag = 0x80;
                        }
                        else if ((text_TYPE.SelectedIndex == 1) && (DevicesList[DEV_NUMBER].flag == 0x80))
                        {
                            if (MessageBox.Show("Are you sure you want to change Static IP to DHCP/AUTOIP?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }

                            Chg_DEV.flag = 0x00;
                        }
                        else
                        {
                            if (MessageBox.Show("Are you sure you want to change Static IP settings?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }

                            // The mode is not being switched, so the flag stays as it is. The
                            // static settings that were entered are sent either way.
                            Chg_DEV.flag = DevicesList[DEV_NUMBER].flag;
                        }

                        // The name is always sent on this path, whether or not it changed.
                        Chg_DEV.Name = text_NAME.Text;

                        //UDP send
                        byte[] SendUDP;
                        // The packet is written over the buffer kept for this device in
                        // RecvMSGLists, so the stored buffer itself is modified. Every byte not
                        // set below keeps the value that buffer already held. The buffer must be
                        // at least 0x310 (784) bytes long for the writes up to index 0x30f.
                        SendUDP = RecvMSGLists[DEV_NUMBER];

                        // Bytes 0 to 3 are set to fixed values; bytes 4 to 8 and 13 to 22 are left
                        // as they were.
                        SendUDP[0] = 0xff;
                        SendUDP[1] = 0xff;
                        SendUDP[2] = 0xc3;
                        SendUDP[3] = 0x1b;

                        // Bytes 9 to 12 carry the device's current IP in normal order, unlike the
                        // reversed fields from byte 64 on.
                        SendUDP[9] = Chg_DEV.IP[0];
                        SendUDP[10] = Chg_DEV.IP[1];
                        SendUDP[11] = Chg_DEV.IP[2];
                        SendUDP[12] = Chg_DEV.IP[3];

                        // Encoding.ASCII turns any character outside 7-bit ASCII into '?'.
                        byte[] nameBytes = Encoding.ASCII.GetBytes(Chg_DEV.Name);

                        // Bytes 23 to 62 form a 40-byte name field. Each byte is zeroed and then
                        // overwritten if the name reaches it, so longer names are cut to 40 bytes
                        // and a 5-letter name is followed by 35 zero bytes.
                        for(int i = 0; i<40; i++)
                        {
                            SendUDP[i + 23] = 0x00;
                            if(nameBytes.Count() > i)
                            {
                                SendUDP[i + 23] = nameBytes[i];
                            }
                        }
                        
                        // Byte 63 is the mode flag chosen above: 0x80 for static, 0x00 for
                        // DHCP/AUTOIP.
                        SendUDP[63] = Chg_DEV.flag;
                        SendUDP[64] = Chg_DEV.static_IP[3];
                        SendUDP[65] = Chg_DEV.static_IP[2];
                        SendUDP[66] = Chg_DEV.static_IP[1];
                        SendUDP[67] = Chg_DEV.static_IP[0];
                        SendUDP[68] = Chg_DEV.gateway[3];
                        SendUDP[69] = Chg_DEV.gateway[2];
                        SendUDP[70] = Chg_DEV.gateway[1];
                        SendUDP[71] = Chg_DEV.gateway[0];
                        SendUDP[72] = Chg_DEV.subnet[3];
                        SendUDP[73] = Chg_DEV.subnet[2];
                        SendUDP[74] = Chg_DEV.subnet[1];
                        SendUDP[75] = Chg_DEV.subnet[0];
                        
                        // Copies 608 bytes of the device's settings into bytes 76 to 683
                        // unchanged, so Chg_DEV.settings must hold at least 608 bytes.
                        for(int i = 0; i < 608; i++)
                        {
                            SendUDP[i + 76] = Chg_DEV.settings[i];
                        }   

                        // Byte 0x30f is a checksum. It is zeroed, then each earlier byte is
                        // subtracted with byte wraparound, so all 784 bytes sum to 0 modulo 256.
                        // If bytes 0 to 0x30e sum to 0x1234, the checksum is 0x100 - 0x34 = 0xCC.
                        SendUDP[0x30f] = 0x00;
                            
                        for(int i = 0; i<0x30f; i++)
                        {
                            SendUDP[0x30f] -= SendUDP[i];
                        }

                        // The destination is the device's current IP, not the new static IP
                        // carried in the packet.
                        string deviceIP = string.Format("{0}.{1}.{2}.{3}", Chg_DEV.IP[0], Chg_DEV.IP[1], Chg_DEV.IP[2], Chg_DEV.IP[3]);                        

                        // SendMSG_UDP gets the local interface address for this device along with
                        // the target, and its bool result picks the message shown.
                        if (SendMSG_UDP(NETInterface[DEV_NUMBER], deviceIP, SendUDP))
                        {
                            MessageBox.Show("Success!!");
                        }
                        else
                        {
                            MessageBox.Show("failed!!");
                        }
                // The UDP path ends here, so the HTTP name and addressing requests below run only
                // for devices on the PC's subnet.
                return;
                }

            //TCP Change IP & DEVICE NAME

            //Change DEVICE NAME
            if (DevicesList[DEV_NUMBER].Name.CompareTo(deviceName) !=0)
            {
                // Reached only when the typed name differs from the stored one. Answering No skips
                // the rename but still goes on to the addressing step.
                if (MessageBox.Show("Are you sure you want to change the server name?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    //REQUEST TO CHANGE DEVICE NAME 
                    string uriForName = string.Format("http://{0}.{1}.{2}.{3}/misc.cgi?modname={4}&", DevicesList[DEV_NUMBER].IP[0], DevicesList[DEV_NUMBER].IP[1], DevicesList[DEV_NUMBER].IP[2], DevicesList[DEV_NUMBER].IP[3], Uri.EscapeDataString(deviceName));

                    GC.Collect();
                    // The URL built above percent-encodes the name with Uri.EscapeDataString, so a
                    // name like A&B is sent as A%26B and cannot end the parameter early.
                    HttpWebRequest request_setname = (HttpWebRequest)WebRequest.Create(uriForName);
                    request_setname.KeepAlive = false;
                    request_setname.Method = "GET";

                    // GetResponse throws on connection failures and on HTTP error statuses, and
                    // both show the failed message. No Timeout is set here, so the 100-second
                    // default applies while the UI thread waits.
                    try
                    {
                        using (WebResponse response_setname = request_setname.GetResponse())
                        {
                            MessageBox.Show("Success!!");
                            response_setname.Close();
                        }
                    }
                    catch
                    {
                        MessageBox.Show("failed!!");
                    }
                    // Waits 200 ms on the UI thread before the addressing step, after success or
                    // failure alike.
                    Thread.Sleep(200);
                }                
            }

            // Change DHCP/AUTOIP - Static IP
            if ((text_TYPE.SelectedIndex == 0) && (DevicesList[DEV_NUMBER].flag != 0x80))
            {
                // On a static device only index 1 can set subflag, and on any other device only
                // index 0 can.
                subflag = true;
            }
            if ((text_TYPE.SelectedIndex == 1) && (DevicesList[DEV_NUMBER].flag == 0x80))
            {
                subflag = true;
            }         
                         
            //static ip, subnet, gateway
            if (DevicesList[DEV_NUMBER].flag == 0x80) //tStatic
            {
                // Device is static: a set subflag means switch to DHCP/AUTOIP; otherwise the
                // static values are sent again.
                if (subflag)
                {
                    if (MessageBox.Show("Are you sure you want to change Static IP to DHCP/AUTOIP?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // staticip=0 alone requests the mode change, so the address fields are
                        // neither read nor checked on this path.
                        string uriForIPSettings1 = string.Format("http://{0}.{1}.{2}.{3}/ip.cgi?staticip=0", DevicesList[DEV_NUMBER].IP[0], DevicesList[DEV_NUMBER].IP[1], DevicesList[DEV_NUMBER].IP[2], DevicesList[DEV_NUMBER].IP[3]);

                        GC.Collect();
                        HttpWebRequest request_setips1 = (HttpWebRequest)WebRequest.Create(uriForIPSettings1);
                        // After 5000 ms GetResponse throws, which shows the failed message.
                        request_setips1.Timeout = 5000;
                        request_setips1.Method = "GET";
                        request_setips1.KeepAlive = false;

                        try
                        {
                            using (WebResponse response_setips1 = request_setips1.GetResponse())
                            {
                                using (StreamReader reader_setips1 = new StreamReader(response_setips1.GetResponseStream()))
                                {
                                    // The response body is read to its end and discarded.
                                    reader_setips1.ReadToEnd();
                                }

                                response_setips1.Close();
                                MessageBox.Show("Success!!");
                                Thread.Sleep(1000);

                                // timer1 is started only after the device answered, following a
                                // one-second pause on the UI thread.
                                timer1.Start();
                            }
                        }
                        catch
                        {
                            MessageBox.Show("failed!!");
                        }
                    }
                }
                else
                {

                    // Sending static values again requires all three fields to parse into exactly
                    // four octets. A fifth octet throws at static_IP[4], and the catch treats that
                    // as invalid input.
                    byte[] static_IP;
                    byte[] subnet;
                    byte[] gateway;
                    
                    static_IP = new byte[4];
                    subnet = new byte[4];
                    gateway = new byte[4];
                    
                    int LoopCount = 0;
                    foreach (string s in text_STATIC.Text.Split('.'))
                    {
                        try
                        {
                            static_IP[LoopCount++] = Convert.ToByte(s);
                        }
                        catch
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }
                    }

                    if (LoopCount != 4)
                    {
                        MessageBox.Show("Parameters are not vallid!");
                        return;
                    }
                    LoopCount = 0;
                    foreach (string s in text_SUBNET.Text.Split('.'))
                    {
                        try
                        {
                            subnet[LoopCount++] = Convert.ToByte(s);
                        }
                        catch
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }
                    }

                    if (LoopCount != 4)
                    {
                        MessageBox.Show("Parameters are not vallid!");
                        return;
                    }
                    LoopCount = 0;
                    foreach (string s in text_GATEWAY.Text.Split('.'))
                    {
                        try
                        {
                            gateway[LoopCount++] = Convert.ToByte(s);
                        }

                        catch
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }
                    }

                    if (LoopCount != 4)
                    {
                        MessageBox.Show("Parameters are not vallid!");
                        return;
                    }

                    if (MessageBox.Show("Are you sure you want to change Static IP settings?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The query sends octets in normal order: sip1 to sip4 from the static IP,
                        // mip1 to mip4 from the subnet, gip1 to gip4 from the gateway, for example
                        // sip1=192&sip2=168&sip3=2&sip4=50. The request goes to the device's
                        // current IP.
                        string uriForIPSettings1 = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[DEV_NUMBER].IP[0], DevicesList[DEV_NUMBER].IP[1], DevicesList[DEV_NUMBER].IP[2], DevicesList[DEV_NUMBER].IP[3]) +
                            string.Format("ip.cgi?staticip=1&sip1={0}&sip2={1}&sip3={2}&sip4={3}&mip1={4}&mip2={5}&mip3={6}&mip4={7}&gip1={8}&gip2={9}&gip3={10}&gip4={11}",
                            static_IP[0], static_IP[1], static_IP[2], static_IP[3], subnet[0], subnet[1], subnet[2], subnet[3], gateway[0], gateway[1], gateway[2], gateway[3]);

                        GC.Collect();
                        HttpWebRequest request_setips1 = (HttpWebRequest)WebRequest.Create(uriForIPSettings1);
                        request_setips1.KeepAlive = false;
                        request_setips1.Timeout = 5000;
                        request_setips1.Method = "GET";

                        try
                        {
                            using (WebResponse response_setips1 = request_setips1.GetResponse())
                            {                                 
                                MessageBox.Show("Success!!");
                                response_setips1.Close();

                                Thread.Sleep(1000);

                                // Reached only on a successful response; a failure skips the pause
                                // and the timer.
                                timer1.Start();
                            }
                        }
                        catch
                        {
                            MessageBox.Show("failed!!");                        
                        }
                    }
                }
            }
            //AUTO or DHCP
            else
            {              
                // Device is in DHCP/AUTOIP. Only a switch to static (index 0) sends anything here,
                // so with subflag clear the click ends after the optional rename.
                if (subflag)
                {
                    byte[] static_IP;
                    byte[] subnet;
                    byte[] gateway;

                    static_IP = new byte[4];
                    subnet = new byte[4];
                    gateway = new byte[4];

                    int LoopCount = 0;
                    foreach (string s in text_STATIC.Text.Split('.'))
                    {
                        try
                        {
                            static_IP[LoopCount++] = Convert.ToByte(s);
                        }

                        catch
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }
                    }

                    if (LoopCount != 4)
                    {
                        MessageBox.Show("Parameters are not vallid!");
                        return;
                    }

                    LoopCount = 0;
                    foreach (string s in text_SUBNET.Text.Split('.'))
                    {
                        try
                        {
                            subnet[LoopCount++] = Convert.ToByte(s);
                        }
                        catch
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }
                    }

                    if (LoopCount != 4)
                    {
                        MessageBox.Show("Parameters are not vallid!");
                        return;
                    }
                    LoopCount = 0;
                    foreach (string s in text_GATEWAY.Text.Split('.'))
                    {
                        try
                        {
                            gateway[LoopCount++] = Convert.ToByte(s);
                        }

                        catch
                        {
                            MessageBox.Show("Parameters are not vallid!");
                            return;
                        }
                    }

                    if (LoopCount != 4)
                    {
                        MessageBox.Show("Parameters are not vallid!");
                        return;
                    }

                    // Same ip.cgi request as the static resend, here turning static mode on with
                    // the entered values.
                    if (MessageBox.Show("Are you sure you want to change DHCP/AUTOIP to Static IP?", "NCOM Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        string uriForIPSettings1 = string.Format("http://{0}.{1}.{2}.{3}/", DevicesList[DEV_NUMBER].IP[0], DevicesList[DEV_NUMBER].IP[1], DevicesList[DEV_NUMBER].IP[2], DevicesList[DEV_NUMBER].IP[3]) +
                            string.Format("ip.cgi?staticip=1&sip1={0}&sip2={1}&sip3={2}&sip4={3}&mip1={4}&mip2={5}&mip3={6}&mip4={7}&gip1={8}&gip2={9}&gip3={10}&gip4={11}",
                            static_IP[0], static_IP[1], static_IP[2], static_IP[3], subnet[0], subnet[1], subnet[2], subnet[3], gateway[0], gateway[1], gateway[2], gateway[3]);


                        GC.Collect();
                        HttpWebRequest request_setips1 = (HttpWebRequest)WebRequest.Create(uriForIPSettings1);
                        request_setips1.KeepAlive = false;
                        request_setips1.Timeout = 5000;
                        request_setips1.Method = "GET";

                        try
                        {
                            using (WebResponse response_setips1 = request_setips1.GetResponse())
                            {
                                response_setips1.Close();

                                MessageBox.Show("Success!!");
                                Thread.Sleep(1000);

                                // As in the other branches, timer1 starts only after the device
                                // answered and the one-second pause has passed.
                                timer1.Start();
                            }
                        }
                        catch
                        {
                            MessageBox.Show("failed!!");
                        }
                    }
                }
            }
        }
        #endregion                
                
    }
}
