/*
 * Finds devices on this host's IPv4 networks by UDP broadcast and lists them in a form, whose
 * settings controls are filled with fixed choices at load. BroadcastMessage opens one broadcast
 * socket per IPv4 address of the host, sends a fixed request to the locator port and leaves the
 * sockets in SearchSocket. SendMSG then reads each socket until a receive fails, keeps replies
 * that are long enough and pass a one-byte checksum, and decodes each one into a DeviceList with
 * the Locator* setters before adding a row to listView_server. Replies are read at fixed byte
 * offsets. The search runs once by itself on the first timer1 tick after the form is shown, and
 * again on each search click, blocking the UI thread while it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Driver;

namespace NCOM_CONFIG
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// Broadcast destination, rebuilt by BroadcastMessage for each local address.
        /// </summary>
        private IPEndPoint ipep;
        private IPEndPoint senderrecv;
        /// <summary>
        /// Passed by ref to ReceiveFrom, which overwrites it with each reply's sender;
        /// BroadcastMessage resets it to any-address, port 0 before a search.
        /// </summary>
        private EndPoint Recv_addr;
        /// <summary>
        /// Raw replies that passed the length and checksum tests, in arrival order; index i matches
        /// NETInterface[i] and, once decoded, DevicesList[i].
        /// </summary>
        private List<byte[]> RecvMSGLists;
        /// <summary>
        /// Number of accepted replies in the current search, and the count of devices SendMSG
        /// decodes.
        /// </summary>
        private int DeviceCnt;
        private List<TabPage> total_page = new List<TabPage>();
        /// <summary>
        /// Decoded devices for the current search; cleared at the start of each search and filled
        /// in the same order as the list view rows.
        /// </summary>
        private List<DeviceList> DevicesList = new List<DeviceList>();
        /// <summary>
        /// Sockets that sent the search request and still have to be read. BroadcastMessage adds to
        /// it, and SendMSG closes each one when its receive fails and then empties the list.
        /// </summary>
        private List<Socket> SearchSocket = new List<Socket>();

        private int DEV_NUMBER;
        private List<Device_Settings> COM;
        private int SERVER_PORT_CNT = 1;
        public string LastFWPATH = string.Empty;
        public string UPDATEIP = string.Empty;
        public byte[] UPDATEID = new Byte[2];
        /// <summary>
        /// Local address of the socket each accepted reply came in on, one entry per device, so a
        /// device can be matched to the host interface that reached it.
        /// </summary>
        public List<IPAddress> NETInterface = new List<IPAddress>();

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel5;
        private SplitContainer splitContainer2;
        private GroupBox groupBox5;
        private Button button_search;
        private ListView listView_server;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_name;
        private Label label_pro;
        private Label text_PRO;
        private Label label_SN;
        private Label text_SN;
        private Label label_FW;
        private Label text_FW;
        private Label label_IP;
        private Label text_IP;
        private Label label_mac;
        private Label text_MAC;
        private Label label_static;
        private Label label_subnet;
        private Label label_gateway;
        private TextBox text_NAME;
        private ComboBox text_TYPE;
        private TextBox text_STATIC;
        private TextBox text_SUBNET;
        private TextBox text_GATEWAY;
        private Button button1;
        private ColumnHeader columnHeader4;
        private FlowLayoutPanel flowLayoutPanel1;
        private ColumnHeader columnHeader5;
        private GroupBox groupBox4;
        private Button button_export;
        private Button button_import;
        private GroupBox groupBox3;
        private Button button_web;
        private Button button_Reset;
        private Button button_default;
        private Button button_update;
        private Panel panel2;
        private GroupBox groupBox1;
        private Label label_type;
        private Label label_HW;
        private Label text_HW;
        private System.Windows.Forms.Timer timer1;
        private TableLayoutPanel NCOM;
        private GroupBox groupBox9;
        private TableLayoutPanel tableLayoutPanel4;
        private Label label20;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label label29;
        private Label label30;
        private ComboBox COMBOBOX_NETMODE;
        private ComboBox COMBOBOX_UDPMODE;
        private TextBox COMBOBOX_NET_LPORT;
        private TextBox COMBOBOX_NET_DST_IP;
        private TextBox COMBOBOX_NET_DST_PORT;
        private TextBox COMBOBOX_NET_TIMEOUT;
        private TextBox COMBOBOX_NET_KEEP;
        private TextBox COMBOBOX_NET_UDP_LPORT;
        private TextBox COMBOBOX_NET_UDP_DST_IP;
        private TextBox COMBOBOX_NET_UDP_DST_PORT;
        private TextBox COMBOBOX_NET_UDP_MULTI;
        private Label LNET_UDP_BUF;
        private Label LNET_UDP_TIME;
        private TextBox NET_UDP_TIME;
        private TextBox NET_UDP_BUF;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label label37;
        private Label label38;
        private Label label39;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label LBUF_INFO;
        private Label LTIME_INFO;
        private GroupBox serial;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label4;
        private Label label5;
        private Label label18;
        private Label label19;
        private ComboBox COMBOBOX_MODE;
        private ComboBox COMBOBOX_BR;
        private ComboBox COMBOBOX_FLOW;
        private Panel panel4;
        private ComboBox COMBOBOX_DATABITS;
        private ComboBox COMBOBOX_PARITY;
        private ComboBox COMBOBOX_STOP;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private ComboBox PORT;
        private Panel panel_serial;
        private Panel panel5;
        private CheckBox COMBOBOX_NET_DEF;
        private Button button2;
        private Label label46;
        private GroupBox CAN;
        private TableLayoutPanel tableLayoutPanel6;
        private Label label2;
        private Label label3;
        private Label label6;
        private Label label7;
        private ComboBox CAN_MODE;
        private ComboBox CAN_BITRATE;
        private ComboBox CAN_TS;
        private Panel panel1;
        private TextBox CAN_FILTER;
        private TextBox CAN_MASK;

        /// <summary>
        /// Places the form in the middle of the primary screen by hand, because StartPosition is
        /// set to Manual. It also raises to 50 the limit ServicePointManager puts on concurrent
        /// HTTP connections to one host.
        /// </summary>
        public Form_main()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
            ServicePointManager.DefaultConnectionLimit = 50;
        }

        private void SetCOMBOBOXPORT(int CNT)
        {
            PORT.Items.Clear();
            for (int i = 0; i < CNT; i++)
            {
                PORT.Items.Add("PORT " + (i + 1));
            }
            PORT.SelectedIndex = 0;
        }


        private string authname = "admin";
        private string authpass = "admin";

        /// <summary>
        /// Each entry pairs a label with a numeric code: None carries 0x01 and Hardware carries
        /// 0x03. The box starts with nothing selected.
        /// </summary>
        private void SetCOMBOBOXFLOW()
        {
            COMBOBOX_FLOW.Items.Clear();
            COMBOBOX_FLOW.Items.Add(new MyItem("None", 0x01));
            COMBOBOX_FLOW.Items.Add(new MyItem("Hardware", 0x03));
            COMBOBOX_FLOW.SelectedIndex = -1;
        }

        /// <summary>
        /// mode picks the interface list. 1 gives RS-232 only, 2 gives only the four RS-422/RS-485
        /// entries, and any other value, such as the 3 passed at load, gives all five.
        /// </summary>
        private void SetCOMBOBOXMODE(int mode)
        {
            COMBOBOX_MODE.Items.Clear();
            if (mode != 2)
                COMBOBOX_MODE.Items.Add(new MyItem("RS-232", Constants.RS232));
            if (mode != 1)
            {
                COMBOBOX_MODE.Items.Add(new MyItem("RS-422", Constants.RS422));
                COMBOBOX_MODE.Items.Add(new MyItem("RS-485 4W", Constants.RS485_4W));
                COMBOBOX_MODE.Items.Add(new MyItem("RS-485 2W with echo", Constants.RS485_2W_ECHO));
                COMBOBOX_MODE.Items.Add(new MyItem("RS-485 2W without echo", Constants.RS485_2W_NECHO));
            }
            COMBOBOX_MODE.SelectedIndex = -1;
        }
        /// <summary>
        /// The codes do not follow list order: the master entry carries 7, the slave entry 6 and
        /// UDP 5. A selected index therefore can't stand in for the code; it has to be read from
        /// the item.
        /// </summary>
        private void SetCOMBOBOXNET()
        {
            COMBOBOX_NETMODE.Items.Clear();
            COMBOBOX_NETMODE.Items.Add(new MyItem("Driver Mode", 0));
            COMBOBOX_NETMODE.Items.Add(new MyItem("RFC2217 - Server", 1));
            COMBOBOX_NETMODE.Items.Add(new MyItem("RFC2217 - Client", 2));
            COMBOBOX_NETMODE.Items.Add(new MyItem("TCP Raw - Server", 3));
            COMBOBOX_NETMODE.Items.Add(new MyItem("TCP Raw - Client", 4));
            COMBOBOX_NETMODE.Items.Add(new MyItem("Pair Connection – Master", 7));
            COMBOBOX_NETMODE.Items.Add(new MyItem("Pair Connection – Slave", 6));
            COMBOBOX_NETMODE.Items.Add(new MyItem("UDP", 5));
            COMBOBOX_NETMODE.SelectedIndex = -1;
        }
        private void SetCOMBOBOXUDP()
        {
            COMBOBOX_UDPMODE.Items.Clear();
            COMBOBOX_UDPMODE.Items.Add(new MyItem("Use Unicast", 0));
            COMBOBOX_UDPMODE.Items.Add(new MyItem("Use Multicast", 1));
            COMBOBOX_UDPMODE.SelectedIndex = -1;
        }

        private void SetCOMBOBOXCANMODE()
        {
            CAN_MODE.Items.Clear();
            CAN_MODE.Items.Add(new MyItem("Close", 0));
            CAN_MODE.Items.Add(new MyItem("Normal Mode", 1));
            CAN_MODE.Items.Add(new MyItem("Listen Only", 2));
            CAN_MODE.Items.Add(new MyItem("Loopback", 3));
            CAN_MODE.SelectedIndex = 0;
        }
        /// <summary>
        /// Each rate's code is its speed in kbit/s, as the label shows, except Custom, which
        /// carries 9. The first rate, 10k, is selected by default.
        /// </summary>
        private void SetCOMBOBOXCANBITRATE()
        {
            CAN_BITRATE.Items.Clear();
            CAN_BITRATE.Items.Add(new MyItem("10k", 10));
            CAN_BITRATE.Items.Add(new MyItem("20k", 20));
            CAN_BITRATE.Items.Add(new MyItem("50k", 50));
            CAN_BITRATE.Items.Add(new MyItem("100k", 100));
            CAN_BITRATE.Items.Add(new MyItem("125k", 125));
            CAN_BITRATE.Items.Add(new MyItem("250k", 250));
            CAN_BITRATE.Items.Add(new MyItem("500k", 500));
            CAN_BITRATE.Items.Add(new MyItem("800k", 800));
            CAN_BITRATE.Items.Add(new MyItem("1000k", 1000));
            CAN_BITRATE.Items.Add(new MyItem("Custom", 9));
            CAN_BITRATE.SelectedIndex = 0;
        }

        private void SetCOMBOBOXCANTS()
        {
            CAN_TS.Items.Clear();
            CAN_TS.Items.Add(new MyItem("Off", 0));
            CAN_TS.Items.Add(new MyItem("On", 1));
            CAN_TS.SelectedIndex = 0;
        }
        /// <summary>
        /// Attaches help text to the network and UDP field labels through one ToolTip that stays
        /// shown even when the form is not active.
        /// </summary>
        private void Set_tooltip()
        {
            ToolTip toolTip = new ToolTip();
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(this.label33, "You need to choose the proper operation mode to control your serial devices located virtually anywhere through a network connection.");
            toolTip.SetToolTip(this.label34, "Set the TCP port on which you want the server to listen for client connections.");
            toolTip.SetToolTip(this.label35, "IP address of the server you are connecting to.");
            toolTip.SetToolTip(this.label36, "The listen port of the server you are connecting to.");
            toolTip.SetToolTip(this.label37, "Set TCP connection timeout in seconds .(< 256, 0 for no timeout)");
            toolTip.SetToolTip(this.label38, "Set TCP keep alive in minutes.");
            toolTip.SetToolTip(this.label39, "Use unicast or multicast.");
            toolTip.SetToolTip(this.label40, "Set the UDP port on which you want the server to listen for client connections.");
            toolTip.SetToolTip(this.label41, "IP address of the server you are connecting to.");
            toolTip.SetToolTip(this.label42, "The listen port of the server you are connecting to.");
            toolTip.SetToolTip(this.label43, "Multicast addresses use the reserved class D address range:224.0.0.0 through 239.255.255.255");
            toolTip.SetToolTip(this.LBUF_INFO, "UDP Packet Size (< 256, 0 for no setting)");
            toolTip.SetToolTip(this.LTIME_INFO, "UDP Packet timeout  (< 1000, 0 for no timeout)");
            toolTip.SetToolTip(this.label46, "check \"Set Default\" to update parameter as default.");

        }

        /// <summary>
        /// Fills every choice box before any device is chosen. The CAN boxes start on their first
        /// entry, while the serial, network and UDP boxes start with nothing selected.
        /// </summary>
        private void Form_main_Load(object sender, EventArgs e)
        {
            Set_tooltip();

            SetCOMBOBOXFLOW();
            SetCOMBOBOXMODE(3);
            SetCOMBOBOXNET();
            SetCOMBOBOXUDP();

            SetCOMBOBOXCANMODE();
            SetCOMBOBOXCANBITRATE();
            SetCOMBOBOXCANTS();
        }

        private void Tab_page_CNT(int CNT)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Gives every array field its fixed size before any Locator* setter runs, because those
        /// setters write into the arrays by index. The sizes are 2 for the ID, 6 for the MAC, 4 for
        /// each address, 608 for the settings and 64 for the UDP settings.
        /// </summary>
        private void Deviceinit(ref DeviceList temp)
        {
            temp.Name = "";
            temp.ID = new byte[2];
            temp.MAC = new byte[6];
            temp.SN = 0;
            temp.IP = new byte[4];
            temp.FW_VER = 0;
            temp.flag = 0;
            temp.static_IP = new byte[4];
            temp.subnet = new byte[4];
            temp.gateway = new byte[4];
            temp.settings = new byte[608];
            temp.checksum = 0;
            temp.udp = 0;
            temp.udpsettings = new byte[64];
        }

        /// <summary>
        /// Reads the name from byte 23 and stops at the first zero byte or after 40 bytes, then
        /// decodes it as UTF-8. For example, bytes "NCOM" followed by a zero leave i at 4 and give
        /// "NCOM". A zero at byte 23 gives an empty name.
        /// </summary>
        private void LocatorAppTitleGet(byte[] pbufdata, ref DeviceList Dev)
        {
            int i;
            var title = new byte[40];
            for (i = 0; i < 40; i++)
            {
                if (pbufdata[i + 23] == 0)
                    break;
                title[i] = pbufdata[i + 23];
            }

            Array.Resize<byte>(ref title, i);
            Dev.Name = System.Text.Encoding.UTF8.GetString(title);
        }

        private void LocatorSerialNumberSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            // Bytes 5 to 8 are read little-endian. For example, 0x10, 0x27, 0x00, 0x00 gives
            // 0x2710, which is 10000.
            Dev.SN = pucdataArray[5] | (pucdataArray[6] << 8) | (pucdataArray[7] << 16) | (pucdataArray[8] << 24);
        }
        private void LocatorVersionSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            // Same little-endian read over bytes 19 to 22; SendMSG later shows the result as
            // major.minor.
            Dev.FW_VER = pucdataArray[19] | (pucdataArray[20] << 8) | (pucdataArray[21] << 16) | (pucdataArray[22] << 24);
        }

        /// <summary>
        /// Copies the six MAC bytes, offsets 13 to 18, in the order the list view prints them.
        /// </summary>
        private void LocatorMACAddrSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            Dev.MAC[0] = pucdataArray[13];
            Dev.MAC[1] = pucdataArray[14];
            Dev.MAC[2] = pucdataArray[15];
            Dev.MAC[3] = pucdataArray[16];
            Dev.MAC[4] = pucdataArray[17];
            Dev.MAC[5] = pucdataArray[18];
        }


        private void LocatorIPAddrSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            Dev.IP[0] = pucdataArray[9];
            Dev.IP[1] = pucdataArray[10];
            Dev.IP[2] = pucdataArray[11];
            Dev.IP[3] = pucdataArray[12];
        }

        /// <summary>
        /// ID[0] decides whether SendMSG labels the row v2.0 or v1.0.
        /// </summary>
        private void LocatorBoardIDSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            Dev.ID[0] = pucdataArray[3];
            Dev.ID[1] = pucdataArray[4];
        }

        private void LocatorFlagsSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            Dev.flag = pucdataArray[63];
        }

        /// <summary>
        /// Reads the highest offsets in a reply. The UDP byte is at 684 and the 64 UDP settings run
        /// from 685 to 748, which is why SendMSG requires at least 749 bytes.
        /// </summary>
        private void LocatorUDPSet(byte[] pucdataArray, ref DeviceList Dev)
        {

            Dev.udp = pucdataArray[684];
            for (int i = 0; i < 64; i++)
            {
                Dev.udpsettings[i] = pucdataArray[685 + i];
            }
        }

        private void LocatorStaticIPAddrSet(byte[] pucdataArray, ref DeviceList Dev)
        {

            Dev.static_IP[0] = pucdataArray[64];
            Dev.static_IP[1] = pucdataArray[65];
            Dev.static_IP[2] = pucdataArray[66];
            Dev.static_IP[3] = pucdataArray[67];
        }


        /// <summary>
        /// The subnet comes after the gateway in the reply: the gateway is at 68 to 71 and the
        /// subnet at 72 to 75.
        /// </summary>
        private void LocatorSubnetSet(byte[] pucdataArray, ref DeviceList Dev)
        {

            Dev.subnet[0] = pucdataArray[72];
            Dev.subnet[1] = pucdataArray[73];
            Dev.subnet[2] = pucdataArray[74];
            Dev.subnet[3] = pucdataArray[75];
        }


        private void LocatorGatewaySet(byte[] pucdataArray, ref DeviceList Dev)
        {

            Dev.gateway[0] = pucdataArray[68];
            Dev.gateway[1] = pucdataArray[69];
            Dev.gateway[2] = pucdataArray[70];
            Dev.gateway[3] = pucdataArray[71];
        }


        /// <summary>
        /// Copies bytes 76 to 683, the block between the subnet and the UDP byte.
        /// </summary>
        private void LocatorPortSettingsSet(byte[] pucdataArray, ref DeviceList Dev)
        {
            for (int i = 0; i < 608; i++)
            {
                Dev.settings[i] = pucdataArray[76 + i];
            }
        }

        /// <summary>
        /// Shows the waiting form at a fixed offset of 235 by 300 pixels from this form's top-left
        /// corner. DoEvents lets it paint before the caller blocks.
        /// </summary>
        private Form_Waiting ShowWaiting()
        {
            Form_Waiting myForm = new Form_Waiting();
            Point location = this.Location;
            location.X += 235;
            location.Y += 300;
            myForm.Location = location;
            myForm.Show();
            Application.DoEvents();
            return myForm;
        }

        /// <summary>
        /// Runs one full search on the UI thread: it clears the previous results, broadcasts, reads
        /// the replies, then decodes them and lists them. The detail fields stay hidden from the
        /// clearing step until the list has been rebuilt.
        /// </summary>
        private void SendMSG()
        {
            DeviceCnt = 0;
            int recv;
            // 749 is the last offset LocatorUDPSet reads (685 + 63 = 748) plus one, so every
            // fixed-offset read in the decoders stays inside any reply that passes this test.
            const int minResponseLength = 685 + 64;
            byte[] databuf = new byte[1024];
            button_search.Enabled = false;
            // The search blocks the UI thread, so the waiting form is shown on it and painted by one
            // pass over the pending messages before the scan starts.
            Form_Waiting waiting = ShowWaiting();
            DEV_NUMBER = 0;
            RecvMSGLists = new System.Collections.Generic.List<byte[]>();
            DevicesList.Clear();
            listView_server.Items.Clear();
            listView_server.Update();
            NETInterface.Clear();
            text_NAME.Text = "";
            text_FW.Text = "";
            text_PRO.Text = "";
            text_SN.Text = "";
            text_MAC.Text = "";
            text_IP.Text = "";
            text_GATEWAY.Text = "";
            text_STATIC.Text = "";
            text_SUBNET.Text = "";
            text_TYPE.Text = "";
            text_HW.Text = "";
            text_NAME.Visible = false;
            text_FW.Visible = false;
            text_PRO.Visible = false;
            text_SN.Visible = false;
            text_MAC.Visible = false;
            text_IP.Visible = false;
            text_GATEWAY.Visible = false;
            text_STATIC.Visible = false;
            text_SUBNET.Visible = false;
            text_TYPE.Visible = false;
            text_HW.Visible = false;
            Cursor.Current = Cursors.WaitCursor;
            // Fixed request bytes sent to every local network; their meaning is not spelled out
            // here.
            byte[] sendbuf = new byte[4] { 255, 4, 226, 27 };
            // Has to run before the receive loop, because it fills SearchSocket and resets
            // Recv_addr.
            BroadcastMessage(sendbuf, Constants.Locator_Port);
            Thread.Sleep(200);         // a delay for receiving the responds
            foreach (Socket client in SearchSocket)
            {
                // The loop only ends when ReceiveFrom throws, for example when no datagram arrives
                // within the 2000 ms ReceiveTimeout that BroadcastMessage set. So each socket is
                // read until it goes quiet and is then closed.
                while (true)
                {
                    try
                    {
                        recv = client.ReceiveFrom(databuf, ref Recv_addr);
                    }

                    catch
                    {
                        client.Close();
                        break;
                    }
                    // Shorter datagrams are dropped without a checksum test.
                    if (recv >= minResponseLength)
                    {
                        byte result = 0;
                        // Trims the buffer to the bytes actually received, so the checksum indexes
                        // and the stored message both follow the reply's own length.
                        Array.Resize<byte>(ref databuf, recv);
                        // Subtracts bytes 0 to recv-3 from zero in byte arithmetic, which wraps
                        // mod 256, and compares the result with the last byte. For example, if
                        // those bytes add up to 300, result is (0 - 300) mod 256 = 212, and the
                        // reply is kept only if its last byte is 212.
                        for (int i = 0; i < recv - 2; i++)
                        {
                            result -= databuf[i];
                        }

                        if (result == databuf[recv - 1])
                        {
                            // The socket's local address identifies which host interface heard
                            // this device. It is added at the same index as the message so the two
                            // lists stay aligned.
                            IPEndPoint cl = client.LocalEndPoint as IPEndPoint;
                            RecvMSGLists.Add(databuf);
                            NETInterface.Add(cl.Address);
                            DeviceCnt += 1;
                        }
                    }

                    // Restores a full 1024-byte buffer for the next ReceiveFrom, since the trimmed
                    // array is now held in RecvMSGLists.
                    Array.Resize<byte>(ref databuf, 1024);
                }

            }
            SearchSocket.Clear();
            // Decodes the messages in the order they were accepted, so list view row i,
            // DevicesList[i] and NETInterface[i] all describe the same device.
            for (int i = 0; i < DeviceCnt; i++)
            {
                DeviceList tempdevice = new DeviceList();
                Deviceinit(ref tempdevice);
                LocatorAppTitleGet(RecvMSGLists[i], ref tempdevice);
                LocatorSerialNumberSet(RecvMSGLists[i], ref tempdevice);
                LocatorMACAddrSet(RecvMSGLists[i], ref tempdevice);
                LocatorIPAddrSet(RecvMSGLists[i], ref tempdevice);
                LocatorBoardIDSet(RecvMSGLists[i], ref tempdevice);
                LocatorVersionSet(RecvMSGLists[i], ref tempdevice);
                LocatorPortSettingsSet(RecvMSGLists[i], ref tempdevice);
                LocatorGatewaySet(RecvMSGLists[i], ref tempdevice);
                LocatorSubnetSet(RecvMSGLists[i], ref tempdevice);
                LocatorStaticIPAddrSet(RecvMSGLists[i], ref tempdevice);
                LocatorFlagsSet(RecvMSGLists[i], ref tempdevice);
                LocatorUDPSet(RecvMSGLists[i], ref tempdevice);
                DevicesList.Add(tempdevice);
                ListViewItem item = new ListViewItem(DevicesList[i].Name);
                item.SubItems.Add(String.Format("{0}.{1}.{2}.{3}", DevicesList[i].IP[0], DevicesList[i].IP[1], DevicesList[i].IP[2], DevicesList[i].IP[3]));
                // Each MAC byte is shown as two uppercase hex digits; for example, 10 becomes
                // "0A".
                item.SubItems.Add(String.Format("{0}:{1}:{2}:{3}:{4}:{5}", DevicesList[i].MAC[0].ToString("X2"), DevicesList[i].MAC[1].ToString("X2"), DevicesList[i].MAC[2].ToString("X2"), DevicesList[i].MAC[3].ToString("X2"), DevicesList[i].MAC[4].ToString("X2"), DevicesList[i].MAC[5].ToString("X2")));
                // FW_VER holds major times 100 plus minor. For example, 213 is shown as "2.13"
                // and 205 as "2.05".
                item.SubItems.Add(String.Format("{0}.{1:00}", DevicesList[i].FW_VER / 100, DevicesList[i].FW_VER % 100));
                // Only the first ID byte is compared; any other board ID is labelled v1.0.
                if (DevicesList[i].ID[0] == Constants.NCOM_111_V2 || DevicesList[i].ID[0] == Constants.NCOM_211_V2)
                    item.SubItems.Add("v2.0");
                else
                    item.SubItems.Add("v1.0");
                listView_server.Items.Add(item);

            }
            listView_server.Update();
            text_NAME.Visible = true;
            text_FW.Visible = true;
            text_PRO.Visible = true;
            text_SN.Visible = true;
            text_MAC.Visible = true;
            text_IP.Visible = true;
            text_GATEWAY.Visible = true;
            text_STATIC.Visible = true;
            text_SUBNET.Visible = true;
            text_TYPE.Visible = true;
            text_HW.Visible = true;
            Cursor.Current = Cursors.Default;
            // The waiting form is closed once the scan has ended, before search is enabled again.
            waiting.Close();
            button_search.Enabled = true;
        }

        /// <summary>
        /// Sends message to the broadcast address on port from every IPv4 address of this host.
        /// Each socket is bound to that address and to the same port, so replies sent back to that
        /// port on that interface are read through it. An address whose bind fails is skipped, and
        /// a socket is kept in SearchSocket only if its send succeeded.
        /// </summary>
        private void BroadcastMessage(byte[] message, int port)
        {
            senderrecv = new IPEndPoint(IPAddress.Any, 0);
            Recv_addr = senderrecv;
            foreach (IPAddress localIP in Dns.GetHostAddresses(Dns.GetHostName()).Where(i => i.AddressFamily == AddressFamily.InterNetwork).ToList())
            {
                ipep = new IPEndPoint(IPAddress.Broadcast, port);
                Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                // This 2000 ms timeout is what ends the read loop in SendMSG for each socket.
                sock.ReceiveTimeout = 2000;
                try
                {
                    sock.Bind(new IPEndPoint(localIP, port));
                }
                catch
                {
                    sock.Close();
                    continue;
                }
                try
                {
                    sock.SendTo(message, ipep);
                    SearchSocket.Add(sock);
                }
                catch
                {
                    sock.Close();
                }
            }
        }

        /// <summary>
        /// Clears the settings controls first, so no values from the earlier selection stay on
        /// screen over the new search results.
        /// </summary>
        private void button_search_Click(object sender, EventArgs e)
        {
            StatusClear();
            Tab_page_CNT(1);
            SendMSG();
        }

      
        /// <summary>
        /// Returns every port, serial, CAN, network and UDP control to no selection and empty text.
        /// It also unticks the set-default box and hides the UDP packet size and timeout fields
        /// along with their labels.
        /// </summary>
        private void StatusClear()
        {
            for (int i = 0; i < 16; i++)
            {
                PORT.SelectedIndex = -1;

                CAN_MODE.SelectedIndex = -1;
                CAN_BITRATE.SelectedIndex = -1;
                CAN_MASK.Text = string.Empty;
                CAN_FILTER.Text = string.Empty;
                CAN_TS.SelectedIndex = -1;

                COMBOBOX_MODE.SelectedIndex = -1;
                COMBOBOX_BR.SelectedIndex = -1;
                COMBOBOX_DATABITS.SelectedIndex = -1;
                COMBOBOX_STOP.SelectedIndex = -1;
                COMBOBOX_PARITY.SelectedIndex = -1;
                COMBOBOX_FLOW.SelectedIndex = -1;
                COMBOBOX_NETMODE.SelectedIndex = -1;
                COMBOBOX_UDPMODE.SelectedIndex = -1;

                COMBOBOX_NET_LPORT.Text = string.Empty;
                COMBOBOX_NET_DST_PORT.Text = string.Empty;
                COMBOBOX_NET_DST_IP.Text = string.Empty;
                COMBOBOX_NET_TIMEOUT.Text = string.Empty;
                COMBOBOX_NET_KEEP.Text = string.Empty;
                COMBOBOX_NET_UDP_LPORT.Text = string.Empty;
                COMBOBOX_NET_UDP_DST_IP.Text = string.Empty;
                COMBOBOX_NET_UDP_DST_PORT.Text = string.Empty;
                COMBOBOX_NET_UDP_MULTI.Text = string.Empty;
                NET_UDP_BUF.Text = string.Empty;
                NET_UDP_TIME.Text = string.Empty;

                COMBOBOX_NET_DEF.Checked = false;
                LBUF_INFO.Visible = false;
                LTIME_INFO.Visible = false;
                NET_UDP_BUF.Visible = false;
                NET_UDP_TIME.Visible = false;
                LNET_UDP_BUF.Visible = false;
                LNET_UDP_TIME.Visible = false;
            }
        }

        /// <summary>
        /// Stopping the timer first means it fires only once, so the automatic search runs a single
        /// time after the form is shown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            SendMSG();
        }


        /// <summary>
        /// Starts the search through timer1 rather than here, so it begins only after the form has
        /// been displayed.
        /// </summary>
        private void Form_main_Shown(object sender, EventArgs e)
        {
            timer1.Start();
        }
    }


}
