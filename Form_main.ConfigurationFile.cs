/*
 * Moves a device's configuration between the device record and an XML file. Import reads the XML
 * into DevicesList[DEV_NUMBER]. It packs the per-port values into a 38-byte-per-port settings
 * array, builds a 784-byte message in the device's RecvMSGLists buffer, and hands it to
 * SendMSG_UDP for broadcast. Export runs the other way: for each port it has SettingsDecode unpack
 * the same settings bytes into a Device_Settings, then writes the same XML element names with the
 * value tables inverted. CAN devices shift every network field two bytes further into each port
 * block. SetUDPBUF separately unpacks a per-port UDP buffer and timeout pair from a
 * four-byte-per-port table.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Linq;
using System.IO;
using System.Xml;
using System.Threading;
using Driver;

namespace NCOM_CONFIG
{
	public partial class Form_main : Form
	{
		/// <summary>
		/// Import handler. Exceptions from Convert or int.Parse are not caught here, so a malformed
		/// number ends the import partway and no message is sent.
		/// </summary>
		private void button_import_Click(object sender, EventArgs e)
		{
			// DEV_NUMBER is read below without checking it, so the handler stops unless a row is
			// selected in the server list.
			if(listView_server.SelectedIndices.Count == 0){
				MessageBox.Show("Please select a device!!","NCOM Virtual Serial Port Manager");
				return;
			}
			// These two values are set from the device type further down and choose between the
			// serial and CAN layouts of each port block.
			bool is_CAN = false;
			int Network_offset = 0;
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Xml File|*.xml";
			if (dlg.ShowDialog() != DialogResult.OK)
				return;
			
			DeviceList devlist = DevicesList[DEV_NUMBER];
			string filepath = dlg.FileName;
			XmlDocument xmldoc = new XmlDocument();
			// With no resolver, the XmlDocument does not fetch external DTDs or entities while
			// loading the file.
			xmldoc.XmlResolver = null;
			xmldoc.Load(filepath);
			//SERVER_NAME
			var node = xmldoc.SelectSingleNode("/Device/Information/SERVER_NAME");
			if(node != null)devlist.Name =  node.InnerText;
			//PRODUCT
			string product = string.Empty;
			node = xmldoc.SelectSingleNode("/Device/Information/PRODUCT");
			if(node != null)product =  node.InnerText;
			//SERIAL
			node = xmldoc.SelectSingleNode("/Device/Information/SERIAL");
			// Convert.ToInt32 throws on a non-numeric serial, and that stops the import.
			if(node != null)devlist.SN = Convert.ToInt32(node.InnerText);
			//ADDRESS_TYPE
			
			devlist.flag = 0x00;
			// The flag starts cleared, so an absent ADDRESS_TYPE leaves 0x00. ADDRESS_TYPE "0"
			// sets 0x80, which export writes back as "0".
			node = xmldoc.SelectSingleNode("/Device/Information/ADDRESS_TYPE");
			if(node != null)
			{
				if (Convert.ToInt32(node.InnerText) == 0)
					devlist.flag |= 0x80;
				else
					devlist.flag |= 0x00;
			}
			
			//STATIC_IP
			node = xmldoc.SelectSingleNode("/Device/Information/STATIC_IP");
			if(node != null){
				int i =0;
				string[] ip =  node.InnerText.Split('.');
				if (ip.Count() == 4){
					foreach(string buf in ip){
						devlist.static_IP[i++] =	Convert.ToByte(buf);
					}
				}
			}
			//SUBNET
			node = xmldoc.SelectSingleNode("/Device/Information/SUBNET");
			if(node != null){
				int i =0;
				string[] ip =  node.InnerText.Split('.');
				if (ip.Count() == 4){
					foreach(string buf in ip){
						devlist.subnet[i++] =	Convert.ToByte(buf);
					}
				}
			}
			//GATEWAY
			node = xmldoc.SelectSingleNode("/Device/Information/GATEWAY");
			if(node != null){
				int i =0;
				string[] ip =  node.InnerText.Split('.');
				if (ip.Count() == 4){
					foreach(string buf in ip){
						devlist.gateway[i++] =	Convert.ToByte(buf);
					}
				}
			}
			
			//SETTINGS
			int port_cnt = 0;
			// The first ID byte picks the port count and the CAN flag. NCAN types also set
			// Network_offset to 2 because their serial block runs to +10 (timestamp), while the
			// serial layout ends at +8.
			if(devlist.ID[0] == Constants.NCOM_111 || devlist.ID[0] == Constants.NCOM_111_487 || devlist.ID[0] == Constants.NCOM_111_V2){
				port_cnt = 1;
			}else if(devlist.ID[0] == Constants.NCOM_211 || devlist.ID[0] == Constants.NCOM_211_487 || devlist.ID[0] == Constants.NCOM_211_V2){
				port_cnt = 2;
			}else if(devlist.ID[0] == Constants.NCOM_411 || devlist.ID[0] == Constants.NCOM_411_487){
				port_cnt = 4;
			}else if(devlist.ID[0] == Constants.NCOM_811){
				port_cnt = 8;
			}else if(devlist.ID[0] == Constants.NCOM_1611){
				port_cnt = 16;
			}else if(devlist.ID[0] == Constants.NCAN_111_487){
				port_cnt = 1;
				is_CAN = true;
				Network_offset = 2;
			}else if(devlist.ID[0] == Constants.NCAN_211_487){
				port_cnt = 2;
				is_CAN = true;
				Network_offset = 2;
			}else if(devlist.ID[0] == Constants.NCAN_411_487){
				port_cnt = 4;
				is_CAN = true;
				Network_offset = 2;
			}else{
				port_cnt = 1;
			}
			
			// Each SETTINGS element is processed in turn. The PORT attribute, not the element's
			// position, decides where in the settings array its bytes go.
			XmlNodeList nodes = xmldoc.SelectNodes("/Device/SETTINGS");
			if(port_cnt > nodes.Count)port_cnt = nodes.Count;
			foreach(XmlNode buf in nodes)
			{
				// PORT is 1-based, so each port's block starts at (absPort-1)*38. For example,
				// PORT 2 writes from index 38, and PORT 16 writes from index 570, the last block
				// of the 608 bytes copied into the message.
				int absPort = int.Parse(buf.Attributes["PORT"].Value);
				string search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/MODE";
				node =  xmldoc.SelectSingleNode(search);
				if(is_CAN){
					// CAN devices store the file's mode number unchanged. Serial devices translate
					// it through the table below instead.
					devlist.settings[(absPort-1)*38+0] =(byte)int.Parse(node.InnerText); //SERIAL_MODE
				}else{
					// File mode numbers map to device codes: 0 becomes 8, and 1 to 4 become 0 to
					// 3. Any other text also gives 8, and export applies the inverse table.
					switch(node.InnerText){
						case "0":
							devlist.settings[(absPort - 1)*38+0] = 8;
							break;
						case "1":
							devlist.settings[(absPort - 1)*38+0] = 0;
							break;
						case "2":
							devlist.settings[(absPort - 1)*38+0] = 1;
							break;
						case "3":
							devlist.settings[(absPort - 1)*38+0] = 2;
							break;
						case "4":
							devlist.settings[(absPort - 1)*38+0] = 3;
							break;
						default:
							devlist.settings[(absPort - 1)*38+0] = 8;
							break;
					}
				}
				if(is_CAN){
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/BIT_RATE";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null)devlist.settings[(absPort-1)*38+1] = (byte)int.Parse(node.InnerText); //CAN_Bitrate
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/MASK";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null){
						// Export writes the mask and filter as eight hex digits.
						int mask = Convert.ToInt32(node.InnerText, 16);
						// The 32-bit mask is stored least significant byte first. For example,
						// "000007FF" becomes FF, 07, 00, 00 at offsets +2 to +5.
						devlist.settings[(absPort - 1)*38+2] = (byte)(mask & 0xFF); //CAN_Mask;
						devlist.settings[(absPort - 1)*38+3] = (byte)((mask>>8) &0xFF); //CAN_Mask;
						devlist.settings[(absPort - 1)*38+4] = (byte)((mask>>16) &0xFF); //CAN_Mask;
						devlist.settings[(absPort - 1)*38+5] = (byte)((mask>>24) &0xFF); //CAN_Mask;
					}
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/FILTER";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null){
						int filter = Convert.ToInt32(node.InnerText, 16);
						devlist.settings[(absPort - 1)*38+6] = (byte)(filter & 0xFF); //CAN_Filter;
						devlist.settings[(absPort - 1)*38+7] = (byte)((filter>>8) &0xFF); //CAN_Filter;
						devlist.settings[(absPort - 1)*38+8] = (byte)((filter>>16) &0xFF); //CAN_Filter;
						devlist.settings[(absPort - 1)*38+9] = (byte)((filter>>24) &0xFF); //CAN_Filter;
					}
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/TIMESTAMP";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null)devlist.settings[(absPort-1)*38+10] =(byte)int.Parse(node.InnerText); //CAN_Timestamp
				}else{
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/BAUDRATE";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null){
						// The baud rate is stored little-endian in bytes +1 to +4. For example,
						// 115200 (0x0001C200) on PORT 1 gives settings[1]=0x00, [2]=0xC2,
						// [3]=0x01, [4]=0x00.
						int com_baud= int.Parse(node.InnerText);
						devlist.settings[(absPort - 1)*38+1] = (byte)(com_baud & 0xFF); //Com_baud;
						devlist.settings[(absPort - 1)*38+2] = (byte)((com_baud>>8) &0xFF); //Com_baud;
						devlist.settings[(absPort - 1)*38+3] = (byte)((com_baud>>16)   &0xFF); //Com_baud;
						devlist.settings[(absPort - 1)*38+4] = (byte)((com_baud>>24)   &0xFF); //Com_baud;
					}
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/DATA_SIZE";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null)devlist.settings[(absPort-1)*38+5] =(byte)int.Parse(node.InnerText); //Com_data
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/PARITY";
					node =  xmldoc.SelectSingleNode(search);
					// The device parity code is one higher than the file value, so file 0 is
					// stored as 1. Export subtracts the 1 again.
					if(node != null)devlist.settings[(absPort-1)*38+6] = (byte)(int.Parse(node.InnerText) + 1); //Com_parity
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/STOP_BIT";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null)devlist.settings[(absPort-1)*38+7] =(byte)int.Parse(node.InnerText); //Com_stop
					
					search = "/Device/SETTINGS[@PORT='"+absPort+"']/SERIAL/FLOW_CONTROL";
					node =  xmldoc.SelectSingleNode(search);
					if(node != null){
						// Flow control "1" is stored as device code 3. Any other text is stored as
						// 1, and export maps only 3 back to "1".
						if(node.InnerText == "1")
							devlist.settings[(absPort-1)*38+8] = 3;
						else
							devlist.settings[(absPort-1)*38+8] = 1;
					}
				}
			
				//NETWORK
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/MODE";
				node =  xmldoc.SelectSingleNode(search);
				if(node!= null){
					// The network mode byte sits at +33, or +35 for CAN. File values 0 to 7 map to
					// device codes 32, 0, 1, 4, 5, 2, 16 and 17, and unknown text falls back to
					// 32.
					switch(node.InnerText){
						case "0":
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 32;
							break;
						case "1":
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 0;
							break;
						case "2":
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 1;
							break;
						case "3":
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 4;
							break;
						case "4":
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 5;
							break;
						case "5": //UDP
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 2;
							break;
						case "6": //External interface(UART)
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 16;
							break;
						case "7": //External interface(CAN)
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 17;
							break;
						default:
							devlist.settings[(absPort - 1)*38+33+Network_offset] = 32;
							break;
					}
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/LOCAL_PORT";
				node =  xmldoc.SelectSingleNode(search);
				if(node!= null){
					int localport = int.Parse(node.InnerText);
					// The local port is stored as two bytes, low byte first, at +13 and +14 plus
					// the offset.
					devlist.settings[(absPort - 1)*38+13+Network_offset] = (byte)(localport & 0xFF);  //C_localport
					devlist.settings[(absPort - 1)*38+14+Network_offset] = (byte)((localport >> 8)   & 0xFF);  //C_localport
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/TIMEOUT";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int timeout = int.Parse(node.InnerText);
					// The timeout takes four little-endian bytes at +9 to +12 plus the offset. For
					// CAN these are +11 to +14, just past the timestamp at +10.
					devlist.settings[(absPort - 1)*38+9+Network_offset] = (byte)(timeout  & 0xFF);  //C_port_timeout
					devlist.settings[(absPort - 1)*38+10+Network_offset] = (byte)((timeout >>  8)   & 0xFF);  //C_port_timeout
					devlist.settings[(absPort - 1)*38+11+Network_offset] = (byte)((timeout >> 16)   & 0xFF);  //C_port_timeout
					devlist.settings[(absPort - 1)*38+12+Network_offset] = (byte)((timeout >> 24)   & 0xFF);  //C_port_timeout
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/REMOTE_IP";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int pos = 3;
					string[] ip =  node.InnerText.Split('.');
					if (ip.Count() == 4){
						foreach(string ipbuf in ip){
							devlist.settings[(absPort-1)*38+17+pos-- +Network_offset] =	Convert.ToByte(ipbuf);
						}
					}
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/REMOTE_PORT";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int rport = int.Parse(node.InnerText);
					devlist.settings[(absPort-1)*38+15+Network_offset] = (byte)(rport & 0xFF);  //C_sport
					devlist.settings[(absPort-1)*38+16+Network_offset] = (byte)((rport >> 8) & 0xFF);
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/KEEP_ALIVE";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int keepalive = int.Parse(node.InnerText);
					devlist.settings[(absPort - 1)*38+34+Network_offset] = (byte)(keepalive & 0xFF);  //C_keep_alive;
					devlist.settings[(absPort - 1)*38+35+Network_offset] = (byte)((keepalive >> 8) & 0xFF);
				}
				
				// This must come after NETWORK/MODE, because the mode switch overwrites the whole
				// byte. "1" then ORs in bit 8 on top of the chosen mode code.
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/UDP_MODE"; //UDP로 set
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					if(node.InnerText == "1")
						devlist.settings[(absPort-1)*38+33+Network_offset] |= 8;
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/UDP_LOCAL_PORT";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int U_LocalPort= int.Parse(node.InnerText);
					devlist.settings[(absPort - 1)*38+21+Network_offset] = (byte)((U_LocalPort) & 0xFF);  //U_Localport;
					devlist.settings[(absPort - 1)*38+22+Network_offset] = (byte)((U_LocalPort>>8)   & 0xFF);
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/UDP_REMOTE_IP";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int pos = 3;
					string[] ip =  node.InnerText.Split('.');
					if (ip.Count() == 4){
						foreach(string ipbuf in ip){
							devlist.settings[(absPort-1)*38+25+pos-- +Network_offset] =	Convert.ToByte(ipbuf);
						}
					}
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/UDP_REMOTE_PORT";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int U_remoport= int.Parse(node.InnerText);
					devlist.settings[(absPort-1)*38+23+Network_offset] = (byte)(U_remoport & 0xFF);  //U_Remoteport;
					devlist.settings[(absPort-1)*38+24+Network_offset] = (byte)((U_remoport >>8)   & 0xFF);  //U_Remoteport;
				}
				
				search = "/Device/SETTINGS[@PORT='"+absPort+"']/NETWORK/UDP_MULTICASTING_IP";
				node =  xmldoc.SelectSingleNode(search);
				if(node != null){
					int pos = 3;
					string[] ip =  node.InnerText.Split('.');
					if (ip.Count() == 4){
						foreach(string ipbuf in ip){
							devlist.settings[(absPort-1)*38+29+pos-- +Network_offset] =	Convert.ToByte(ipbuf);
						}
					}
				}
			}
			
			// The device record is stored back before the message is built, because the message
			// reads its fields through DevicesList[DEV_NUMBER].
			DevicesList[DEV_NUMBER] = devlist;
			
			// MSG refers to the same array held in RecvMSGLists, so the bytes written here stay in
			// that list. Bytes this handler does not write keep whatever the buffer already held.
			byte[] MSG = RecvMSGLists[DEV_NUMBER];
			MSG[0] = 0xff;
			MSG[1] = 0xff;
			MSG[2] = 0xc3;
			MSG[3] = 27;
			
			MSG[9] = DevicesList[DEV_NUMBER].IP[0];
			MSG[10] = DevicesList[DEV_NUMBER].IP[1];
			MSG[11] = DevicesList[DEV_NUMBER].IP[2];
			MSG[12] = DevicesList[DEV_NUMBER].IP[3];
			
			// The name fills bytes 23 to 62 as ASCII. A shorter name is zero-padded, and
			// characters past the fortieth are dropped.
			byte[] name = System.Text.Encoding.ASCII.GetBytes(DevicesList[DEV_NUMBER].Name);
			for(int i = 0; i < 40; i++){
				MSG[23+i] = 0;
				if(name.Count() > i)MSG[23+i] = name[i];
			}
			
			MSG[63] = DevicesList[DEV_NUMBER].flag;
			// The address bytes are written into the message in reverse array order, with index 3
			// first. The gateway and subnet below are written the same way.
			MSG[64] = DevicesList[DEV_NUMBER].static_IP[3]; 
			MSG[65] = DevicesList[DEV_NUMBER].static_IP[2]; 
			MSG[66] = DevicesList[DEV_NUMBER].static_IP[1]; 
			MSG[67] = DevicesList[DEV_NUMBER].static_IP[0]; 
		
			MSG[68] = DevicesList[DEV_NUMBER].gateway[3];
			MSG[69] = DevicesList[DEV_NUMBER].gateway[2];
			MSG[70] = DevicesList[DEV_NUMBER].gateway[1]; 
			MSG[71] = DevicesList[DEV_NUMBER].gateway[0]; 
			MSG[72] = DevicesList[DEV_NUMBER].subnet[3];  
			MSG[73] = DevicesList[DEV_NUMBER].subnet[2];  
			MSG[74] = DevicesList[DEV_NUMBER].subnet[1]; 
			MSG[75] = DevicesList[DEV_NUMBER].subnet[0];
			
			// All 608 settings bytes (16 ports of 38) go to message bytes 76 to 683, whatever the
			// device's actual port count.
			for(int j=0; j<608; j++)
				MSG[76 + j] = DevicesList[DEV_NUMBER].settings[j];
			
			// The checksum is the negated byte sum of bytes 0 to 782, so all 784 bytes add to zero
			// mod 256. For example, a running sum ending in 0x34 gives a checksum of 0xCC.
			MSG[783] = 0x00;
			for(int i=0; i<783; i++)
			{
				MSG[783] -= MSG[i];
			}
			string remoteIP = string.Format("{0}.{1}.{2}.{3}",DevicesList[DEV_NUMBER].IP[0],DevicesList[DEV_NUMBER].IP[1],DevicesList[DEV_NUMBER].IP[2],DevicesList[DEV_NUMBER].IP[3]);
			// Success here only means all 784 bytes were handed to the socket. No reply from the
			// device is read.
			if(SendMSG_UDP(NETInterface[DEV_NUMBER],remoteIP,MSG))
				MessageBox.Show("Import Success!!");
			else
				MessageBox.Show("Import failed!!");
		}
		
		/// <summary>
		/// Opens a UDP socket bound to the given local interface on an OS-chosen port, so the
		/// datagram leaves through that adapter. IPAddress.Parse throws if IP is not a valid
		/// address.
		/// </summary>
		private bool SendMSG_UDP(IPAddress LocalIPinterface, string IP, byte[] MSG)
		{
			IPEndPoint remote = new IPEndPoint(IPAddress.Broadcast,Constants.Locator_Port);
			
			IPEndPoint inter = new IPEndPoint(LocalIPinterface, 0);
			IPEndPoint remoteTo = new IPEndPoint(IPAddress.Parse(IP),Constants.Locator_Port);
			var UDPsocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			// Broadcast must be enabled on the socket, or sending to the broadcast endpoint fails.
			UDPsocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
			UDPsocket.Bind(inter);
			
			int n = UDPsocket.SendTo(MSG,remote);
			UDPsocket.Close();
			// The call reports success only when exactly 784 bytes were sent, which is the length
			// the import message uses.
			if(n!= 784)return false;
			return true;
		}

		//Export
		private void button_export_Click(object sender, EventArgs e){
			// Export handler. It writes the selected device's Information block and one SETTINGS
			// element per port, for PORT 1 to SERVER_PORT_CNT, in the layout the import handler
			// reads.
			if(listView_server.SelectedIndices.Count == 0){
				MessageBox.Show("Please select a device!!","NCOM Virtual Serial Port Manager");
				return;
			}
			SaveFileDialog saveConfig = new SaveFileDialog();
			saveConfig.Filter = "Xml File|*.xml";
			saveConfig.Title = "Save a configuration file";
			// The device name is offered as the default file name.
			saveConfig.FileName = DevicesList[DEV_NUMBER].Name;
			DialogResult result = saveConfig.ShowDialog();
			if(result == DialogResult.OK && saveConfig.FileName != ""){
				string str = "";
				var xmldoc = new XmlDocument();
				var rootNode = xmldoc.CreateElement("Device");
				xmldoc.AppendChild(rootNode);
				
				var Infonode = xmldoc.CreateElement("Information");
				rootNode.AppendChild(Infonode);
				
				var node = xmldoc.CreateElement("SERVER_NAME");
				node.InnerText = DevicesList[DEV_NUMBER].Name;
				Infonode.AppendChild(node);
				
				node = xmldoc.CreateElement("PRODUCT");
				string product = "";
				bool unknown = false;
				// The product string is built from two parts. The first ID byte gives the family
				// prefix, and the second ID byte appends a digit 1, 2 or 3. For example, an
				// NCOM_211 with RS422485WithSW becomes "NCOM-212".
				if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_111 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_111_487 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_111_V2){
					product = "NCOM-11";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_211 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_211_487 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_211_V2){
					product = "NCOM-21";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_411 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_411_487){
					product = "NCOM-41";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_811){
					product = "NCOM-81";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCOM_1611){
					product = "NCOM-161";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_111_487){
					product = "NCAN-11";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_211_487){
					product = "NCAN-21";
				}else if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_411_487){
					product = "NCAN-41";
				}else{
					unknown = true;
				}
				if(DevicesList[DEV_NUMBER].ID[1] == Constants.RS232WithSW || DevicesList[DEV_NUMBER].ID[1] == Constants.RS232WithoutSW){
					product+="1";
				}else if(DevicesList[DEV_NUMBER].ID[1] == Constants.RS422485WithSW || DevicesList[DEV_NUMBER].ID[1] == Constants.RS422485WithoutSW){
					product+="2";
				}else if(DevicesList[DEV_NUMBER].ID[1] == Constants.WithSW || DevicesList[DEV_NUMBER].ID[1] == Constants.WithoutSW){
					product+="3";
				}else{
					unknown = true;
				}
				// If either ID byte is unrecognised, the whole product string is replaced by
				// "Unknow", as the code spells it.
				if(unknown)
					product = "Unknow";
				node.InnerText = product;
				Infonode.AppendChild(node);
				
				node = xmldoc.CreateElement("SERIAL");
				node.InnerText = DevicesList[DEV_NUMBER].SN.ToString();
				Infonode.AppendChild(node);
				
				str = string.Format("{0}:{1}:{2}:{3}:{4}:{5}",
				DevicesList[DEV_NUMBER].MAC[0].ToString("X2"), 
				DevicesList[DEV_NUMBER].MAC[1].ToString("X2"), 
				DevicesList[DEV_NUMBER].MAC[2].ToString("X2"), 
				DevicesList[DEV_NUMBER].MAC[3].ToString("X2"), 
				DevicesList[DEV_NUMBER].MAC[4].ToString("X2"), 
				DevicesList[DEV_NUMBER].MAC[5].ToString("X2")); 
				node = xmldoc.CreateElement("MAC");
				node.InnerText = str;
				Infonode.AppendChild(node);
				
				node = xmldoc.CreateElement("ADDRESS_TYPE");
				// Only a flag exactly equal to 0x80 counts as static. Any other value, including
				// 0x80 with other bits set, is written as "1".
				if(DevicesList[DEV_NUMBER].flag == 0x80)
					node.InnerText = "0";//static
				else
					node.InnerText = "1";//DHCP
				Infonode.AppendChild(node);
				
				//STIP
				str = 
				string.Format("{0}.{1}.{2}.{3}", DevicesList[DEV_NUMBER].static_IP[3], DevicesList[DEV_NUMBER].static_IP[2], 
				DevicesList[DEV_NUMBER].static_IP[1], DevicesList[DEV_NUMBER].static_IP[0]);
				// The address text starts with static_IP[3]. The subnet and gateway below are
				// formatted in the same reversed order.
				node = xmldoc.CreateElement("STATIC_IP");
				node.InnerText = str;
				Infonode.AppendChild(node);
			
				str = 
				string.Format("{0}.{1}.{2}.{3}", DevicesList[DEV_NUMBER].subnet[3], DevicesList[DEV_NUMBER].subnet[2],
				DevicesList[DEV_NUMBER].subnet[1], DevicesList[DEV_NUMBER].subnet[0]);
				node = xmldoc.CreateElement("SUBNET");
				node.InnerText = str;
				Infonode.AppendChild(node);
				
				str = 
				string.Format("{0}.{1}.{2}.{3}", DevicesList[DEV_NUMBER].gateway[3], DevicesList[DEV_NUMBER].gateway[2],
				DevicesList[DEV_NUMBER].gateway[1], DevicesList[DEV_NUMBER].gateway[0]);
				node = xmldoc.CreateElement("GATEWAY");
				node.InnerText = str;
				Infonode.AppendChild(node);
				
				// Port numbers in the file start at 1, while SettingsDecode takes a zero-based
				// index.
				for(int i=1; i<SERVER_PORT_CNT+1; i++)
				{
					// A fresh Device_Settings is decoded for each port. The first argument is 1
					// for the NCAN types and 0 otherwise, matching the import's is_CAN layouts.
					Device_Settings	ds = new Device_Settings();
					if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_111_487 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_211_487 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_411_487){// is CAN
						SettingsDecode(1 ,DevicesList[DEV_NUMBER].settings, ref ds, i-1);
					}else{
						SettingsDecode(0, DevicesList[DEV_NUMBER].settings, ref ds, i-1);
					}
					var porttag = xmldoc.CreateElement("SETTINGS");
					porttag.SetAttribute("PORT" , i.ToString());
					rootNode.AppendChild(porttag);
					if(DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_111_487 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_211_487 || DevicesList[DEV_NUMBER].ID[0] == Constants.NCAN_411_487){ //is CAN
						var subnode = xmldoc.CreateElement("SERIAL");
						porttag.AppendChild(subnode);
		
						node = xmldoc.CreateElement("MODE");
						// CAN mode, bit rate and timestamp are written as plain decimal, which
						// import parses back with int.Parse.
						node.InnerText = ds.CAN_MODE.ToString();
						subnode.AppendChild(node);
			
						node = xmldoc.CreateElement("BIT_RATE");
						node.InnerText = ds.CAN_Bitrate.ToString();
						subnode.AppendChild(node);
		
						node = xmldoc.CreateElement("MASK");
						// X8 writes exactly eight uppercase hex digits, which import parses back
						// in base 16.
						node.InnerText = ds.CAN_Mask.ToString("X8");
						subnode.AppendChild(node);
		
						node = xmldoc.CreateElement("FILTER");
						node.InnerText = ds.CAN_Filter.ToString("X8");
						subnode.AppendChild(node);
		
						node = xmldoc.CreateElement("TIMESTAMP");
						node.InnerText = ds.CAN_Timestamp.ToString();
						subnode.AppendChild(node);
		
					}else{
						var subnode = xmldoc.CreateElement("SERIAL");
						porttag.AppendChild(subnode);
		
						node = xmldoc.CreateElement("MODE");
						// This inverts the import table. A mode code outside 8 and 0 to 3 leaves
						// MODE empty, and import turns empty text into code 8.
						if(ds.SERIAL_MODE == 8){
							node.InnerText = "0";
						}else if(ds.SERIAL_MODE == 0){
							node.InnerText = "1";
						}else if(ds.SERIAL_MODE == 1){
							node.InnerText = "2";
						}else if(ds.SERIAL_MODE == 2){
							node.InnerText = "3";
						}else if(ds.SERIAL_MODE == 3){
							node.InnerText = "4";
						}
						subnode.AppendChild(node);
			
						node = xmldoc.CreateElement("BAUDRATE");
						node.InnerText = ds.Baud.ToString();
						subnode.AppendChild(node);
			
						node = xmldoc.CreateElement("DATA_SIZE");
						node.InnerText = ds.Data_size.ToString();
						subnode.AppendChild(node);
			
						node = xmldoc.CreateElement("PARITY");
						// Subtracting 1 undoes the +1 that import adds to the parity value.
						node.InnerText = (ds.Parity - 1).ToString();
						subnode.AppendChild(node);
			
						node = xmldoc.CreateElement("STOP_BIT");
						node.InnerText = ds.Stop.ToString();
						subnode.AppendChild(node);
			
						node = xmldoc.CreateElement("FLOW_CONTROL");
						// Only device code 3 exports as flow control "1", matching import's
						// mapping of "1" to 3.
						if(ds.Flow == 3)
							node.InnerText = "1";
						else
							node.InnerText = "0";
						subnode.AppendChild(node);
					}
					var netnode = xmldoc.CreateElement("NETWORK");
					porttag.AppendChild(netnode);

					node = xmldoc.CreateElement("MODE");
					// This is the reverse of the import table. Unknown codes are written as 0. The
					// multicast flag (value 8) is written as UDP_MODE below, so it is cleared first,
					// as NET_MODE_Index does.
					ds.NET_MODE &= ~0x08;
					if(ds.NET_MODE == 32){
						node.InnerText = "0";
					}else if(ds.NET_MODE == 0){
						node.InnerText = "1";
					}else if(ds.NET_MODE == 1){
						node.InnerText = "2";
					}else if(ds.NET_MODE == 4){
						node.InnerText = "3";
					}else if(ds.NET_MODE == 5){
						node.InnerText = "4";
					}else if(ds.NET_MODE == 2){
						node.InnerText = "5";
					}else if(ds.NET_MODE == 16){
						node.InnerText = "6";
					}else if(ds.NET_MODE == 17){
						node.InnerText = "7";
					}else{
						node.InnerText = "0";
					}
					netnode.AppendChild(node);
	
					node = xmldoc.CreateElement("LOCAL_PORT");
					node.InnerText = ds.Localport.ToString();
					netnode.AppendChild(node);
	
					node = xmldoc.CreateElement("TIMEOUT");
					node.InnerText = ds.Timeout.ToString();
					netnode.AppendChild(node);
	
					// Printing from index 3 down reverses import's storage order, so the text
					// matches the address as it was originally written. The UDP remote and
					// multicast addresses below use the same order.
					str = string.Format("{0}.{1}.{2}.{3}",  ds.RemoteIP[3],  ds.RemoteIP[2], 
					ds.RemoteIP[1],  ds.RemoteIP[0]);
					node = xmldoc.CreateElement("REMOTE_IP");
					node.InnerText = str;
					netnode.AppendChild(node);
	
					node = xmldoc.CreateElement("REMOTE_PORT");
					node.InnerText = ds.RemotePort.ToString();
					netnode.AppendChild(node);

					node = xmldoc.CreateElement("KEEP_ALIVE");
					node.InnerText = ds.KeepAlive.ToString();
					netnode.AppendChild(node);

					node = xmldoc.CreateElement("UDP_MODE");
					// UDP_MODE is written separately, and import ORs bit 8 back into the mode byte
					// when it reads "1".
					node.InnerText = ds.UdpMode.ToString();
					netnode.AppendChild(node);

					node = xmldoc.CreateElement("UDP_LOCAL_PORT");
					node.InnerText = ds.UdpLocalPort.ToString();
					netnode.AppendChild(node);
	
					str = string.Format("{0}.{1}.{2}.{3}",  ds.UdpRemoteIP[3],  ds.UdpRemoteIP[2], 
					ds.UdpRemoteIP[1],  ds.UdpRemoteIP[0]);
					node = xmldoc.CreateElement("UDP_REMOTE_IP");
					node.InnerText = str;
					netnode.AppendChild(node);

					node = xmldoc.CreateElement("UDP_REMOTE_PORT");
					node.InnerText = ds.UdpRemotePort.ToString();
					netnode.AppendChild(node);
	
					str = string.Format("{0}.{1}.{2}.{3}",  ds.UdpMultiIP[3],  ds.UdpMultiIP[2], 
					ds.UdpMultiIP[1],  ds.UdpMultiIP[0]);
					node = xmldoc.CreateElement("UDP_MULTICASTING_IP");
					node.InnerText = str;
					netnode.AppendChild(node);

				}
		
				// The document is written only after every port has been added. Any exception
				// thrown earlier leaves no file saved.
				xmldoc.Save(saveConfig.FileName);
			}
		}
		/// <summary>
		/// Reads four bytes per port from SRC into DST. A negative port returns with DST unchanged,
		/// and SRC must hold at least port*4+4 bytes.
		/// </summary>
		public void SetUDPBUF(byte[] SRC, ref Device_Settings DST,int port)
		{
			if(port < 0)return;
			// Both values are two bytes, low byte first. For example, with port 1, SRC[4]=0x00 and
			// SRC[5]=0x04 give a UdpBuffer of 1024, and SRC[6] and SRC[7] give UdpTimeout the same
			// way.
			DST.UdpBuffer = SRC[port*4] | SRC[port*4+1] << 8;
			DST.UdpTimeout = SRC[port*4+2] | SRC[port*4+3] << 8;
		}
	}
}
