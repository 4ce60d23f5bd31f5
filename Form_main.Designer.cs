namespace NCOM_CONFIG
{
    partial class Form_main
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.button_search = new System.Windows.Forms.Button();
            this.listView_server = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_name = new System.Windows.Forms.Label();
            this.text_NAME = new System.Windows.Forms.TextBox();
            this.label_pro = new System.Windows.Forms.Label();
            this.text_PRO = new System.Windows.Forms.Label();
            this.label_SN = new System.Windows.Forms.Label();
            this.text_SN = new System.Windows.Forms.Label();
            this.label_FW = new System.Windows.Forms.Label();
            this.text_FW = new System.Windows.Forms.Label();
            this.label_HW = new System.Windows.Forms.Label();
            this.text_HW = new System.Windows.Forms.Label();
            this.label_IP = new System.Windows.Forms.Label();
            this.text_IP = new System.Windows.Forms.Label();
            this.label_mac = new System.Windows.Forms.Label();
            this.text_MAC = new System.Windows.Forms.Label();
            this.label_type = new System.Windows.Forms.Label();
            this.text_TYPE = new System.Windows.Forms.ComboBox();
            this.label_static = new System.Windows.Forms.Label();
            this.text_STATIC = new System.Windows.Forms.TextBox();
            this.label_subnet = new System.Windows.Forms.Label();
            this.text_SUBNET = new System.Windows.Forms.TextBox();
            this.label_gateway = new System.Windows.Forms.Label();
            this.text_GATEWAY = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button_export = new System.Windows.Forms.Button();
            this.button_import = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button_web = new System.Windows.Forms.Button();
            this.button_Reset = new System.Windows.Forms.Button();
            this.button_default = new System.Windows.Forms.Button();
            this.button_update = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NCOM = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.PORT = new System.Windows.Forms.ComboBox();
            this.panel_serial = new System.Windows.Forms.Panel();
            this.serial = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.COMBOBOX_MODE = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.COMBOBOX_BR = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.COMBOBOX_DATABITS = new System.Windows.Forms.ComboBox();
            this.COMBOBOX_PARITY = new System.Windows.Forms.ComboBox();
            this.COMBOBOX_STOP = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.COMBOBOX_FLOW = new System.Windows.Forms.ComboBox();
            this.CAN = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.CAN_MODE = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CAN_BITRATE = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CAN_MASK = new System.Windows.Forms.TextBox();
            this.CAN_FILTER = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.CAN_TS = new System.Windows.Forms.ComboBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label20 = new System.Windows.Forms.Label();
            this.COMBOBOX_NETMODE = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_LPORT = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_DST_IP = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_DST_PORT = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_TIMEOUT = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_KEEP = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.COMBOBOX_UDPMODE = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_UDP_LPORT = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_UDP_DST_IP = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_UDP_DST_PORT = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.COMBOBOX_NET_UDP_MULTI = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.LNET_UDP_BUF = new System.Windows.Forms.Label();
            this.NET_UDP_BUF = new System.Windows.Forms.TextBox();
            this.LBUF_INFO = new System.Windows.Forms.Label();
            this.LNET_UDP_TIME = new System.Windows.Forms.Label();
            this.NET_UDP_TIME = new System.Windows.Forms.TextBox();
            this.LTIME_INFO = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.COMBOBOX_NET_DEF = new System.Windows.Forms.CheckBox();
            this.label46 = new System.Windows.Forms.Label();
            this.BNET_UPDATE = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.NCOM.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel_serial.SuspendLayout();
            this.serial.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.CAN.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.splitContainer2, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 342F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Size = new System.Drawing.Size(754, 336);
            this.splitContainer2.SplitterDistance = 330;
            this.splitContainer2.Panel1.Controls.Add(this.groupBox5);
            this.splitContainer2.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer2.Panel2.Controls.Add(this.flowLayoutPanel1);
            // 
            // groupBox5
            // 
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Controls.Add(this.listView_server);
            this.groupBox5.Controls.Add(this.button_search);
            this.groupBox5.Text = "Device List";
            // 
            // button_search
            // 
            this.button_search.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.button_search.Text = "Search";
            this.button_search.Click += new System.EventHandler(this.button_search_Click);
            // 
            // listView_server
            // 
            this.listView_server.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_server.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5 });
            this.listView_server.View = System.Windows.Forms.View.Details;
            this.listView_server.FullRowSelect = true;
            this.listView_server.MultiSelect = false;
            this.listView_server.HideSelection = false;
            this.listView_server.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_server_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Server Name";
            this.columnHeader1.Width = 65;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "IP Address";
            this.columnHeader2.Width = 72;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "MAC Address";
            this.columnHeader3.Width = 95;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Firmware";
            this.columnHeader4.Width = 48;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Hardware";
            this.columnHeader5.Width = 52;
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Text = "Server Information";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.Controls.Add(this.label_name, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.text_NAME, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label_pro, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.text_PRO, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label_SN, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.text_SN, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label_FW, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.text_FW, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_HW, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.text_HW, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label_IP, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.text_IP, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label_mac, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.text_MAC, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.label_type, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.text_TYPE, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label_static, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.text_STATIC, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.label_subnet, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.text_SUBNET, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.label_gateway, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.text_GATEWAY, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.button1, 1, 11);
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // label_name
            // 
            this.label_name.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_name.AutoSize = true;
            this.label_name.Text = "Server Name";
            // 
            // text_NAME
            // 
            this.text_NAME.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_NAME.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label_pro
            // 
            this.label_pro.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_pro.AutoSize = true;
            this.label_pro.Text = "Product";
            // 
            // text_PRO
            // 
            this.text_PRO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_PRO.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_PRO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_SN
            // 
            this.label_SN.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_SN.AutoSize = true;
            this.label_SN.Text = "Serial No.";
            // 
            // text_SN
            // 
            this.text_SN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_SN.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_SN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_FW
            // 
            this.label_FW.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_FW.AutoSize = true;
            this.label_FW.Text = "Firmware";
            // 
            // text_FW
            // 
            this.text_FW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_FW.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_FW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_HW
            // 
            this.label_HW.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_HW.AutoSize = true;
            this.label_HW.Text = "Hardware";
            // 
            // text_HW
            // 
            this.text_HW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_HW.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_HW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_IP
            // 
            this.label_IP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_IP.AutoSize = true;
            this.label_IP.Text = "IP Address";
            // 
            // text_IP
            // 
            this.text_IP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_IP.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_IP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_mac
            // 
            this.label_mac.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_mac.AutoSize = true;
            this.label_mac.Text = "MAC Address";
            // 
            // text_MAC
            // 
            this.text_MAC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_MAC.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_MAC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_type
            // 
            this.label_type.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_type.AutoSize = true;
            this.label_type.Text = "Address Type";
            // 
            // text_TYPE
            // 
            this.text_TYPE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_TYPE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.text_TYPE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.text_TYPE.Items.AddRange(new object[] { "Static IP", "DHCP/AutoIP" });
            this.text_TYPE.SelectedIndexChanged += new System.EventHandler(this.text_TYPE_SelectedIndexChanged);
            // 
            // label_static
            // 
            this.label_static.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_static.AutoSize = true;
            this.label_static.Text = "Static IP";
            // 
            // text_STATIC
            // 
            this.text_STATIC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_STATIC.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label_subnet
            // 
            this.label_subnet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_subnet.AutoSize = true;
            this.label_subnet.Text = "Subnet Mask";
            // 
            // text_SUBNET
            // 
            this.text_SUBNET.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_SUBNET.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label_gateway
            // 
            this.label_gateway.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_gateway.AutoSize = true;
            this.label_gateway.Text = "Gateway";
            // 
            // text_GATEWAY
            // 
            this.text_GATEWAY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_GATEWAY.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button1.Text = "Apply";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.groupBox4);
            this.flowLayoutPanel1.Controls.Add(this.groupBox3);
            // 
            // groupBox4
            // 
            this.groupBox4.Size = new System.Drawing.Size(124, 50);
            this.groupBox4.Text = "Configuration";
            this.groupBox4.Controls.Add(this.button_export);
            this.groupBox4.Controls.Add(this.button_import);
            // 
            // button_export
            // 
            this.button_export.Location = new System.Drawing.Point(6, 19);
            this.button_export.Size = new System.Drawing.Size(55, 23);
            this.button_export.Text = "Export";
            this.button_export.Click += new System.EventHandler(this.button_export_Click);
            // 
            // button_import
            // 
            this.button_import.Location = new System.Drawing.Point(63, 19);
            this.button_import.Size = new System.Drawing.Size(55, 23);
            this.button_import.Text = "Import";
            this.button_import.Click += new System.EventHandler(this.button_import_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Size = new System.Drawing.Size(272, 50);
            this.groupBox3.Text = "Action";
            this.groupBox3.Controls.Add(this.button_web);
            this.groupBox3.Controls.Add(this.button_Reset);
            this.groupBox3.Controls.Add(this.button_default);
            this.groupBox3.Controls.Add(this.button_update);
            // 
            // button_web
            // 
            this.button_web.Location = new System.Drawing.Point(6, 19);
            this.button_web.Size = new System.Drawing.Size(40, 23);
            this.button_web.Text = "Web";
            this.button_web.Click += new System.EventHandler(this.button_web_Click);
            // 
            // button_Reset
            // 
            this.button_Reset.Location = new System.Drawing.Point(48, 19);
            this.button_Reset.Size = new System.Drawing.Size(52, 23);
            this.button_Reset.Text = "Reboot";
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // button_default
            // 
            this.button_default.Location = new System.Drawing.Point(102, 19);
            this.button_default.Size = new System.Drawing.Size(52, 23);
            this.button_default.Text = "Default";
            this.button_default.Click += new System.EventHandler(this.button_default_Click);
            // 
            // button_update
            // 
            this.button_update.Location = new System.Drawing.Point(156, 19);
            this.button_update.Size = new System.Drawing.Size(110, 23);
            this.button_update.Text = "Update Firmware";
            this.button_update.Click += new System.EventHandler(this.button_update_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Controls.Add(this.groupBox1);
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Controls.Add(this.NCOM);
            this.groupBox1.Text = "Port Settings";
            // 
            // NCOM
            // 
            this.NCOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NCOM.ColumnCount = 1;
            this.NCOM.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.NCOM.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.NCOM.Controls.Add(this.panel_serial, 0, 1);
            this.NCOM.Controls.Add(this.groupBox9, 0, 2);
            this.NCOM.Controls.Add(this.panel5, 0, 3);
            this.NCOM.RowCount = 4;
            this.NCOM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.NCOM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.NCOM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.NCOM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.PORT, 1, 0);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Text = "Port";
            // 
            // PORT
            // 
            this.PORT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PORT.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.PORT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PORT.SelectedIndexChanged += new System.EventHandler(this.PORT_SelectedIndexChanged);
            // 
            // panel_serial
            // 
            this.panel_serial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_serial.Controls.Add(this.serial);
            this.panel_serial.Controls.Add(this.CAN);
            // 
            // serial
            // 
            this.serial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serial.Controls.Add(this.tableLayoutPanel3);
            this.serial.Text = "Serial";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.COMBOBOX_MODE, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.COMBOBOX_BR, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.label18, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.panel4, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.label19, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.COMBOBOX_FLOW, 1, 3);
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Text = "Mode";
            // 
            // COMBOBOX_MODE
            // 
            this.COMBOBOX_MODE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_MODE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.COMBOBOX_MODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Text = "Baud Rate";
            // 
            // COMBOBOX_BR
            // 
            this.COMBOBOX_BR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_BR.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.COMBOBOX_BR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_BR.Items.AddRange(new object[] { "921600", "460800", "230400", "115200", "57600", "38400", "19200", "14400", "9600", "4800", "2400", "1200", "600", "300" });
            // 
            // label18
            // 
            this.label18.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label18.AutoSize = true;
            this.label18.Text = "Data / Parity / Stop";
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel4.Controls.Add(this.COMBOBOX_DATABITS);
            this.panel4.Controls.Add(this.COMBOBOX_PARITY);
            this.panel4.Controls.Add(this.COMBOBOX_STOP);
            // 
            // COMBOBOX_DATABITS
            // 
            this.COMBOBOX_DATABITS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_DATABITS.Items.AddRange(new object[] { "5", "6", "7", "8" });
            this.COMBOBOX_DATABITS.Location = new System.Drawing.Point(0, 0);
            this.COMBOBOX_DATABITS.Size = new System.Drawing.Size(100, 21);
            // 
            // COMBOBOX_PARITY
            // 
            this.COMBOBOX_PARITY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_PARITY.Items.AddRange(new object[] { "None", "Odd", "Even", "Mark", "Space" });
            this.COMBOBOX_PARITY.Location = new System.Drawing.Point(110, 0);
            this.COMBOBOX_PARITY.Size = new System.Drawing.Size(100, 21);
            // 
            // COMBOBOX_STOP
            // 
            this.COMBOBOX_STOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_STOP.Items.AddRange(new object[] { "1", "2", "1.5" });
            this.COMBOBOX_STOP.Location = new System.Drawing.Point(220, 0);
            this.COMBOBOX_STOP.Size = new System.Drawing.Size(100, 21);
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label19.AutoSize = true;
            this.label19.Text = "Flow Control";
            // 
            // COMBOBOX_FLOW
            // 
            this.COMBOBOX_FLOW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_FLOW.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.COMBOBOX_FLOW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // CAN
            // 
            this.CAN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CAN.Controls.Add(this.tableLayoutPanel6);
            this.CAN.Text = "CAN";
            this.CAN.Visible = false;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.CAN_MODE, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.CAN_BITRATE, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.panel1, 1, 2);
            this.tableLayoutPanel6.Controls.Add(this.label7, 0, 3);
            this.tableLayoutPanel6.Controls.Add(this.CAN_TS, 1, 3);
            this.tableLayoutPanel6.RowCount = 4;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Text = "Mode";
            // 
            // CAN_MODE
            // 
            this.CAN_MODE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CAN_MODE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.CAN_MODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Text = "Bit Rate";
            // 
            // CAN_BITRATE
            // 
            this.CAN_BITRATE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CAN_BITRATE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.CAN_BITRATE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Text = "Mask / Filter";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel1.Controls.Add(this.CAN_MASK);
            this.panel1.Controls.Add(this.CAN_FILTER);
            // 
            // CAN_MASK
            // 
            this.CAN_MASK.Location = new System.Drawing.Point(0, 0);
            this.CAN_MASK.Size = new System.Drawing.Size(100, 20);
            // 
            // CAN_FILTER
            // 
            this.CAN_FILTER.Location = new System.Drawing.Point(110, 0);
            this.CAN_FILTER.Size = new System.Drawing.Size(100, 20);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Text = "Timestamp";
            // 
            // CAN_TS
            // 
            this.CAN_TS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CAN_TS.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.CAN_TS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // groupBox9
            // 
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox9.Controls.Add(this.tableLayoutPanel4);
            this.groupBox9.Text = "Network";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.Controls.Add(this.label20, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NETMODE, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.label33, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.label21, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_LPORT, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.label34, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.label22, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_DST_IP, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.label35, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.label23, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_DST_PORT, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.label36, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.label24, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_TIMEOUT, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.label37, 2, 4);
            this.tableLayoutPanel4.Controls.Add(this.label25, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_KEEP, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.label38, 2, 5);
            this.tableLayoutPanel4.Controls.Add(this.label26, 0, 6);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_UDPMODE, 1, 6);
            this.tableLayoutPanel4.Controls.Add(this.label39, 2, 6);
            this.tableLayoutPanel4.Controls.Add(this.label27, 0, 7);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_UDP_LPORT, 1, 7);
            this.tableLayoutPanel4.Controls.Add(this.label40, 2, 7);
            this.tableLayoutPanel4.Controls.Add(this.label28, 0, 8);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_UDP_DST_IP, 1, 8);
            this.tableLayoutPanel4.Controls.Add(this.label41, 2, 8);
            this.tableLayoutPanel4.Controls.Add(this.label29, 0, 9);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_UDP_DST_PORT, 1, 9);
            this.tableLayoutPanel4.Controls.Add(this.label42, 2, 9);
            this.tableLayoutPanel4.Controls.Add(this.label30, 0, 10);
            this.tableLayoutPanel4.Controls.Add(this.COMBOBOX_NET_UDP_MULTI, 1, 10);
            this.tableLayoutPanel4.Controls.Add(this.label43, 2, 10);
            this.tableLayoutPanel4.Controls.Add(this.LNET_UDP_BUF, 0, 11);
            this.tableLayoutPanel4.Controls.Add(this.NET_UDP_BUF, 1, 11);
            this.tableLayoutPanel4.Controls.Add(this.LBUF_INFO, 2, 11);
            this.tableLayoutPanel4.Controls.Add(this.LNET_UDP_TIME, 0, 12);
            this.tableLayoutPanel4.Controls.Add(this.NET_UDP_TIME, 1, 12);
            this.tableLayoutPanel4.Controls.Add(this.LTIME_INFO, 2, 12);
            this.tableLayoutPanel4.RowCount = 13;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label20.AutoSize = true;
            this.label20.Text = "Operation Mode";
            // 
            // COMBOBOX_NETMODE
            // 
            this.COMBOBOX_NETMODE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NETMODE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.COMBOBOX_NETMODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_NETMODE.SelectedIndexChanged += new System.EventHandler(this.CNET_MODE_SelectedIndexChanged);
            // 
            // label33
            // 
            this.label33.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label33.AutoSize = true;
            this.label33.Text = "?";
            // 
            // label21
            // 
            this.label21.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label21.AutoSize = true;
            this.label21.Text = "Local Port";
            // 
            // COMBOBOX_NET_LPORT
            // 
            this.COMBOBOX_NET_LPORT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_LPORT.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label34
            // 
            this.label34.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label34.AutoSize = true;
            this.label34.Text = "?";
            // 
            // label22
            // 
            this.label22.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label22.AutoSize = true;
            this.label22.Text = "Destination IP";
            // 
            // COMBOBOX_NET_DST_IP
            // 
            this.COMBOBOX_NET_DST_IP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_DST_IP.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label35
            // 
            this.label35.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label35.AutoSize = true;
            this.label35.Text = "?";
            // 
            // label23
            // 
            this.label23.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label23.AutoSize = true;
            this.label23.Text = "Destination Port";
            // 
            // COMBOBOX_NET_DST_PORT
            // 
            this.COMBOBOX_NET_DST_PORT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_DST_PORT.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label36
            // 
            this.label36.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label36.AutoSize = true;
            this.label36.Text = "?";
            // 
            // label24
            // 
            this.label24.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label24.AutoSize = true;
            this.label24.Text = "Timeout";
            // 
            // COMBOBOX_NET_TIMEOUT
            // 
            this.COMBOBOX_NET_TIMEOUT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_TIMEOUT.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label37
            // 
            this.label37.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label37.AutoSize = true;
            this.label37.Text = "?";
            // 
            // label25
            // 
            this.label25.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label25.AutoSize = true;
            this.label25.Text = "Keep Alive";
            // 
            // COMBOBOX_NET_KEEP
            // 
            this.COMBOBOX_NET_KEEP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_KEEP.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label38
            // 
            this.label38.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label38.AutoSize = true;
            this.label38.Text = "?";
            // 
            // label26
            // 
            this.label26.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label26.AutoSize = true;
            this.label26.Text = "UDP Mode";
            // 
            // COMBOBOX_UDPMODE
            // 
            this.COMBOBOX_UDPMODE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_UDPMODE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.COMBOBOX_UDPMODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_UDPMODE.SelectedIndexChanged += new System.EventHandler(this.CNET_UDP_SelectedIndexChanged);
            // 
            // label39
            // 
            this.label39.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label39.AutoSize = true;
            this.label39.Text = "?";
            // 
            // label27
            // 
            this.label27.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label27.AutoSize = true;
            this.label27.Text = "UDP Local Port";
            // 
            // COMBOBOX_NET_UDP_LPORT
            // 
            this.COMBOBOX_NET_UDP_LPORT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_UDP_LPORT.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label40
            // 
            this.label40.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label40.AutoSize = true;
            this.label40.Text = "?";
            // 
            // label28
            // 
            this.label28.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label28.AutoSize = true;
            this.label28.Text = "UDP Destination IP";
            // 
            // COMBOBOX_NET_UDP_DST_IP
            // 
            this.COMBOBOX_NET_UDP_DST_IP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_UDP_DST_IP.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label41
            // 
            this.label41.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label41.AutoSize = true;
            this.label41.Text = "?";
            // 
            // label29
            // 
            this.label29.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label29.AutoSize = true;
            this.label29.Text = "UDP Destination Port";
            // 
            // COMBOBOX_NET_UDP_DST_PORT
            // 
            this.COMBOBOX_NET_UDP_DST_PORT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_UDP_DST_PORT.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label42
            // 
            this.label42.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label42.AutoSize = true;
            this.label42.Text = "?";
            // 
            // label30
            // 
            this.label30.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label30.AutoSize = true;
            this.label30.Text = "Multicast IP";
            // 
            // COMBOBOX_NET_UDP_MULTI
            // 
            this.COMBOBOX_NET_UDP_MULTI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.COMBOBOX_NET_UDP_MULTI.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // label43
            // 
            this.label43.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label43.AutoSize = true;
            this.label43.Text = "?";
            // 
            // LNET_UDP_BUF
            // 
            this.LNET_UDP_BUF.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LNET_UDP_BUF.AutoSize = true;
            this.LNET_UDP_BUF.Text = "UDP Packet Size";
            // 
            // NET_UDP_BUF
            // 
            this.NET_UDP_BUF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NET_UDP_BUF.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // LBUF_INFO
            // 
            this.LBUF_INFO.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LBUF_INFO.AutoSize = true;
            this.LBUF_INFO.Text = "?";
            this.LNET_UDP_BUF.Visible = false;
            this.NET_UDP_BUF.Visible = false;
            this.LBUF_INFO.Visible = false;
            // 
            // LNET_UDP_TIME
            // 
            this.LNET_UDP_TIME.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LNET_UDP_TIME.AutoSize = true;
            this.LNET_UDP_TIME.Text = "UDP Packet Timeout";
            // 
            // NET_UDP_TIME
            // 
            this.NET_UDP_TIME.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NET_UDP_TIME.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            // 
            // LTIME_INFO
            // 
            this.LTIME_INFO.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LTIME_INFO.AutoSize = true;
            this.LTIME_INFO.Text = "?";
            this.LNET_UDP_TIME.Visible = false;
            this.NET_UDP_TIME.Visible = false;
            this.LTIME_INFO.Visible = false;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Controls.Add(this.COMBOBOX_NET_DEF);
            this.panel5.Controls.Add(this.label46);
            this.panel5.Controls.Add(this.BNET_UPDATE);
            this.panel5.Controls.Add(this.button2);
            // 
            // COMBOBOX_NET_DEF
            // 
            this.COMBOBOX_NET_DEF.AutoSize = true;
            this.COMBOBOX_NET_DEF.Location = new System.Drawing.Point(6, 5);
            this.COMBOBOX_NET_DEF.Text = "Set Default";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(100, 7);
            this.label46.Text = "?";
            // 
            // BNET_UPDATE
            // 
            this.BNET_UPDATE.Dock = System.Windows.Forms.DockStyle.Right;
            this.BNET_UPDATE.Text = "Update";
            this.BNET_UPDATE.Click += new System.EventHandler(this.BNET_UPDATE_Click);
            // 
            // button2
            // 
            this.button2.Dock = System.Windows.Forms.DockStyle.Right;
            this.button2.Text = "Close";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form_main
            // 
            this.ClientSize = new System.Drawing.Size(760, 840);
            this.Controls.Add(this.tableLayoutPanel5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form_main";
            this.Text = "NCOM Configuration";
            this.Load += new System.EventHandler(this.Form_main_Load);
            this.Shown += new System.EventHandler(this.Form_main_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.NCOM.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel_serial.ResumeLayout(false);
            this.serial.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.CAN.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button BNET_UPDATE;
    }
}
