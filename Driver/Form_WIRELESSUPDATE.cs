/*
 * Drives a firmware update of a networked device from a small dialog. Loading the form posts a
 * start command to the device's web server, a timer then polls for a TCP connection on port 1325,
 * and the Update button streams the chosen file over that connection. The file must begin with the
 * two bytes copied from the main form's device ID, and the rest is a sequence of named entries,
 * each sent by File_upload as a name frame, a first data frame and continuation frames. Every
 * request is a 1024-byte frame built in WriteReportBuffer and sent by WriteData, and every reply
 * is read by ReadData into ReadReportBuffer. All exchanges share the g_packno counter, and
 * continuation replies and the final 16-bit data sum are checked against it and the data.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using NCOM_CONFIG;

namespace Driver
{
    /// <summary>
    /// Numeric command codes and limits for the update protocol. A command goes into a frame as a
    /// 4-byte int written by BitConverter in the machine's byte order, and MAX_PACKET is both the
    /// frame length WriteData sends and the most ReadData asks for.
    /// </summary>
    internal class Update_Constants
    {
        public const int CMD_UPDATE_APROM = 160;
        public const int CMD_UPDATE_CONFIG = 161;
        public const int CMD_READ_CONFIG = 162;
        public const int CMD_ERASE_ALL = 163;
        public const int CMD_SYNC_PACKNO = 164;
        public const int CMD_GET_FWVER = 166;
        public const int CMD_SET_APPINFO = 167;
        public const int CMD_GET_APPINFO = 168;
        public const int CMD_RUN_APROM = 171;
        public const int CMD_RUN_LDROM = 172; //from APROM run ldrom(updater),not work to rom
        public const int CMD_RESET = 173;
        public const int CMD_CONNECT = 174;
        public const int CMD_DISCONNECT = 175;
        public const int CMD_GET_DEVICEID = 177;
        public const int CMD_GET_SN = 240;
        public const int CMD_SET_SN = 250;

        public const int CMD_GET_FILESIZE = 178;
        public const int CMD_GET_FILENAME = 179;
        public const int CMD_GET_FILEDATA = 180;

        public const int CMD_UPDATE_DATAFLASH = 195;
        public const int CMD_WRITE_CHECKSUM = 201;

        public const int CMD_GET_FLASHMODE = 202;
        public const int CMD_RESEND_PACKET = 255;

        public const int V6M_AIRCR_VECTKEY_DATA = 0x05FA0000;
        public const int V6M_AIRCR_SYSRESETREQ = 4;
        public const int DISCONNECTED = 0;
        public const int CONNECTING = 1;
        public const int CONNECTED = 2;
        public const int MAX_PACKET = 1024;


        public Update_Constants()
        {
        }
    }
    
    public partial class Form_WIRELESSUPDATE : System.Windows.Forms.Form
    {
        /// <summary>
        /// Device address taken from the main form; it is used both as the HTTP host and as the TCP
        /// host.
        /// </summary>
        String IPSTR;
        TcpClient clientSocket;
        NetworkStream serverStream;
        /// <summary>
        /// Shared packet sequence number. Each frame sent takes the current value and then
        /// increments it, and each ReadData increments it again, so one request/reply exchange
        /// advances it by 2.
        /// </summary>
        int g_packno;

        ushort tranBufCheckSum;  // For 6M only
        ushort uCodeFileCheckSum;
        uint tranBufStartAddr;

        int tranBufSize;  // For 6M only
        int uCodeFileSize;
        /// <summary>
        /// Last command sent through CmdWriteAndReadOne; a CMD_RESEND_PACKET leaves it unchanged.
        /// </summary>
        int m_curCmd;

        /// <summary>
        /// Both buffers are larger than MAX_PACKET. Byte 0 of WriteReportBuffer is never sent, so
        /// frame offset n is buffer index n + 1.
        /// </summary>
        byte[] ReadReportBuffer = new byte[1516];
        byte[] WriteReportBuffer = new byte[1516];
        /// <summary>
        /// Firmware image with its two-byte ID header removed; button_UPDATE_Click sets it, and
        /// UpdateAprom and the entry parser read it.
        /// </summary>
        byte[] tempbuf;
       
        /// <summary>
        /// Failed connection attempts counted by timer1_Tick: at 5 the start command is sent again,
        /// and past 10 polling gives up.
        /// </summary>
        int CNT = 0;
        Form_main mainForm;
        byte[] DEVICEID = new byte[2];
        /// <summary>
        /// Set once a TCP connection succeeds; button_UPDATE_Click uploads entries only when it is
        /// true.
        /// </summary>
        bool Connected=false;

        /// <summary>
        /// Copies the address and the first two ID bytes from the main form before building the
        /// controls. The Update and Close buttons start disabled and the form has no control box,
        /// so Close stays unavailable until a later step enables it.
        /// </summary>
        public Form_WIRELESSUPDATE(Form_main searchform)
        {

            mainForm = searchform;
            IPSTR = mainForm.UPDATEIP;
            System.Array.Copy(mainForm.UPDATEID, 0, DEVICEID, 0, 2);
            InitializeComponent();
        }
        
        /// <summary>
        /// Lets the user pick the firmware file, starting in the last folder used or else the
        /// current directory. Cancelling leaves FileName empty, which clears the text box and keeps
        /// LastFWPATH unchanged.
        /// </summary>
        void button_FILE_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            
            if(mainForm.LastFWPATH != string.Empty)
            {
                openFileDialog.InitialDirectory = mainForm.LastFWPATH;
            }
            else
            {
                openFileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory(); 
            }
            openFileDialog.Filter = "BIN Files (*.bin)|*.bin|All files (*.*)|*.*";

            openFileDialog.ShowDialog();
            textBox_file.Text = openFileDialog.FileName;
            if (openFileDialog.FileName != string.Empty)
                mainForm.LastFWPATH = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
        } //Button_FILE
              
        /// <summary>
        /// 16-bit sum of the first len bytes, wrapping mod 65536; e.g. 0xFF, 0x01 gives 0x0100.
        /// </summary>
        ushort Checksum(byte[] buf, int len)
        {
            int i;
            ushort chksum = 0;

            for (i = 0; i < len; i++)
            {
                chksum += buf[i];
            }

            return chksum;
        }

        /// <summary>
        /// Receives one reply into ReadReportBuffer and advances g_packno whether or not the read
        /// succeeds. The first 256 bytes are cleared beforehand, so a short reply leaves zeros
        /// rather than earlier data in the fields read later.
        /// </summary>
        Boolean ReadData()
        {
            bool isok = true;

            System.Array.Clear(ReadReportBuffer, 0, 256);

            try
            {
                // A reply is 64 bytes and may come in pieces; a connection that closes first
                // fails the read.
                int got = 0, n;
                while (got < 64 && (n = serverStream.Read(ReadReportBuffer, got, Update_Constants.MAX_PACKET - got)) > 0)
                    got += n;
                isok = got >= 64;
            }
            catch
            {
                isok = false;
            }

            g_packno++;
            return isok;
        }

        /// <summary>
        /// Sends bytes 1 through 1024 of WriteReportBuffer as one 1024-byte frame. It returns true
        /// in every case: a send that throws is caught here, so callers see a broken link only
        /// through the ReadData that follows.
        /// </summary>
        Boolean WriteData()
        {
            byte[] tbuf = new byte[1516];
            System.Buffer.BlockCopy(WriteReportBuffer, 1, tbuf, 0, Update_Constants.MAX_PACKET);

            int len = Update_Constants.MAX_PACKET;
            
            try
            { serverStream.Write(tbuf, 0, len); }
            catch{}
            return true;
        }

        /// <summary>
        /// Sends a command-only frame, with the command at frame offset 0, the packet number at 4
        /// and zeros after that, then waits for its reply. It returns false only if the reply read
        /// fails.
        /// </summary>
        Boolean CmdWriteAndReadOne(int cmd)
        {
            if (cmd != Update_Constants.CMD_RESEND_PACKET)
                m_curCmd = cmd;
           
            System.Array.Clear(WriteReportBuffer, 0, 1024);
           
            Byte[] CMDcode = BitConverter.GetBytes(cmd);
            System.Array.Copy(CMDcode, 0, WriteReportBuffer, 1, CMDcode.Length);
          
            Byte[] PACKEcode = System.BitConverter.GetBytes(g_packno);
            System.Array.Copy(PACKEcode, 0, WriteReportBuffer, 5, PACKEcode.Length);
            g_packno++;
         
            if (WriteData()==false) return false;
      
            return ReadData();
        }

        /// <summary>
        /// Sends CMD_SYNC_PACKNO carrying the current packet number twice, at frame offsets 4 and
        /// 8, and reads the reply. Each upload routine calls it before its first command frame.
        /// </summary>
        Boolean CmdSyncPackno()
        {
            System.Array.Clear(WriteReportBuffer, 0, 1025);
            Boolean status;

            byte[] CMDcode = BitConverter.GetBytes(Update_Constants.CMD_SYNC_PACKNO);
            System.Array.Copy(CMDcode, 0, WriteReportBuffer, 1, CMDcode.Length);

            byte[] PACKEcode = BitConverter.GetBytes(g_packno);
            System.Array.Copy(PACKEcode, 0, WriteReportBuffer, 5, PACKEcode.Length);
            System.Array.Copy(PACKEcode, 0, WriteReportBuffer, 9, PACKEcode.Length);

            g_packno++;
            status = WriteData();
            if (status == false)
                return status;
           
            status = ReadData();
            return status;
        }

        /// <summary>
        /// Closing reports OK to the caller whether or not an update ran.
        /// </summary>
        private void button_CLOSE_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The handshake starts as soon as the form loads, before the user can act.
        /// </summary>
        private void Form_WIRELESSUPDATE_Load(object sender, EventArgs e)
        {
            SendCMDstartUpdate();
        }

        /// <summary>
        /// Asks the device over HTTP to start an update by posting the field __SL_P_FWU=1, first
        /// with built-in credentials and a 500 ms timeout. A 401 reply opens Form_httpAuth and
        /// repeats the post with the entered name and password. Any other failure enables Close,
        /// restores the cursor and stops. If the post goes through, or the login dialog is not
        /// confirmed, timer1 starts polling for the TCP link.
        /// </summary>
        private void SendCMDstartUpdate()
        {
           this.Cursor = Cursors.WaitCursor;
            System.Net.HttpWebRequest req = System.Net.WebRequest.Create("http://" + IPSTR) as System.Net.HttpWebRequest;

            req.Method = "POST";
            req.KeepAlive = false;
            req.Credentials = new System.Net.NetworkCredential("admin", "admin");//set Username and password
            req.Timeout = 500;
            string postData = "__SL_P_FWU=1";//cmd
            bool needauth = false;
            
            byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(postData);
          
            try
            {
                using (System.IO.Stream dataStream = req.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }
            }
            catch (System.Net.WebException)
            {
                // The post was never sent, so Close becomes the only way out.
                button_CLOSE.Enabled = true;
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                using (System.Net.WebResponse response = req.GetResponse())
                using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    reader.ReadToEnd();
                }
            }
            catch (System.Net.WebException ex)
            {
                // Only an HTTP 401 leads to the login prompt. A timeout carries no response and so
                // ends the attempt, as does any other status.
                if (ex.Response != null && ((System.Net.HttpWebResponse)ex.Response).StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    needauth = true;
                }
                else 
                {
                    MessageBox.Show("Error");
                    button_CLOSE.Enabled = true;
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            if (needauth) 
            {
                Form_httpAuth authform = new Form_httpAuth();

                if (authform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    String msgname = authform.GetMsgname();
                    String msgpass = authform.GetMsgpass();
                    req = System.Net.WebRequest.Create("http://" + IPSTR) as System.Net.HttpWebRequest;


                    req.Method = "POST";
                    req.KeepAlive = false;
                    req.Credentials = new System.Net.NetworkCredential(msgname, msgpass);//set Username and password
                    req.Timeout = 500;
                    postData = "__SL_P_FWU=1";

                    byteArray = System.Text.Encoding.ASCII.GetBytes(postData);
                    try
                    {
                        using (System.IO.Stream dataStream = req.GetRequestStream())
                        {
                            dataStream.Write(byteArray, 0, byteArray.Length);
                        }
                        using (System.Net.WebResponse response = req.GetResponse())
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            reader.ReadToEnd();
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Connect failed!!");
                        button_CLOSE.Enabled = true;
                        this.Cursor = Cursors.Default;
                        return;
                    }
                } //show form
            }

            // Polling begins here; timer1 fires every 5000 ms, as set in the designer.
            timer1.Start();
           
        }
        
        /// <summary>
        /// The client for the update connection; a wired model's dialog binds it to its adapter.
        /// </summary>
        protected virtual TcpClient NewClient()
        {
            return new TcpClient();
        }

        /// <summary>
        /// Opens a fresh client to the device on port 1325 and keeps its stream in serverStream for
        /// all later reads and writes. On failure the client is closed and false is returned, so
        /// the next tick starts over with a new client.
        /// </summary>
        Boolean DetectDevice()
        {
            clientSocket = NewClient();

            try 
            {
                clientSocket.Connect(IPSTR, 1325);
            }
            catch
            {
                clientSocket.Close();
                return false;
            }
            serverStream = clientSocket.GetStream();

            return true;
        }

        /// <summary>
        /// Each tick tries one connection. Success enables both buttons and stops polling. Failures
        /// are counted: on the 5th the HTTP start command is sent again, and on the 11th polling
        /// stops with only Close enabled. At the 5 s interval, that is about 55 s of waiting in
        /// total.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if(DetectDevice() ==true)
            {
                Connected=true;
                button_UPDATE.Enabled = true;
                button_CLOSE.Enabled = true;
                timer1.Stop();
                this.Cursor = Cursors.Default;
                return;
            }
            else
            {
                CNT++;
                if (CNT > 10)
                {
                    timer1.Stop();
                    button_CLOSE.Enabled = true;
                    this.Cursor = Cursors.Default;
                    return;
                }
                else if (CNT == 5)
                {
                    // A failed post here enables Close but leaves the timer running, so the
                    // remaining attempts still take place.
                    SendCMDstartUpdate();
                }
            }
        }

        /// <summary>
        /// Sends the whole image in tempbuf as one APROM update. It begins with a sync, then a
        /// first frame holding CMD_UPDATE_APROM, with start address 0 and the size at frame offsets
        /// 8 and 12 and up to 1008 data bytes from offset 16. Continuation frames follow, with
        /// command 0 and up to 1016 data bytes from offset 8. Each continuation reply must echo the
        /// expected packet number, and the last reply must carry uCodeFileCheckSum.
        /// </summary>
        Boolean UpdateAprom()
        {
            Boolean status;
          
            long lenTotal, ulCheckLen;
            long idxBlockNo = 0;
            long cmd;
       
            cmd = Update_Constants.CMD_UPDATE_APROM; //start update firmware

            ushort checksum;

            //first sends 60 bytes.
            tranBufStartAddr = 0;
            tranBufSize = uCodeFileSize;
            tranBufCheckSum = uCodeFileCheckSum;

            status = CmdSyncPackno();
            if (status == false)
            {
                return false;
            }

            System.Array.Clear(WriteReportBuffer, 0, 1025);

            //cmd
            System.Array.Copy(BitConverter.GetBytes(cmd), 0, WriteReportBuffer, 1, 4);
            //packet no
            System.Array.Copy(BitConverter.GetBytes(g_packno), 0, WriteReportBuffer, 5, 4);
            g_packno++;

            //update aprom parameter (this section is different from previous versions.)
            System.Array.Copy(BitConverter.GetBytes(tranBufStartAddr), 0, WriteReportBuffer, 9, 4);
            System.Array.Copy(BitConverter.GetBytes(tranBufSize), 0, WriteReportBuffer, 13, 4);

            //load new f/w data
            lenTotal = tranBufSize;//Aprom length
            // 16 header bytes plus 1008 data bytes fill the 1024-byte frame. An image of 1008
            // bytes or fewer goes in the first frame alone, and the loop never runs.
            ulCheckLen = 1008;

            if (ulCheckLen > lenTotal)
            {
                ulCheckLen = lenTotal;
            }

            System.Array.Copy(tempbuf, 0, WriteReportBuffer, 17, ulCheckLen);
            status = WriteData();

            if (status == false)
            {
                return false;
            }

            status = ReadData();
            if (status == false)
            {
                return false;
            }
            progressBar1.Value++;

            byte[] tbuf;
            
            while (ulCheckLen < lenTotal)
            {
                cmd = 0;
                System.Array.Copy(BitConverter.GetBytes(cmd), 0, WriteReportBuffer, 1, 4);

                //packet no
                System.Array.Copy(BitConverter.GetBytes(g_packno), 0, WriteReportBuffer, 5, 4);
                g_packno++;

                idxBlockNo++;

                // Continuation frames have an 8-byte header, which leaves room for 1016 data
                // bytes. For 3000 bytes: 1008 go in the first frame, then 1016, then the remaining
                // 976, with ulCheckLen set to 3000.
                if (lenTotal - ulCheckLen < 1016)
                {
                    Array.Copy(tempbuf, ulCheckLen, WriteReportBuffer, 9, lenTotal - ulCheckLen);
                    ulCheckLen = lenTotal;
                }
                else
                {
                    Array.Copy(tempbuf, ulCheckLen, WriteReportBuffer, 9, 1016);
                    ulCheckLen += 1016;
                }
                
                Thread.Sleep(10);
                
                status = WriteData();
                if (status == false)
                {
                    return false;
                }

                status = ReadData();
                if (status == false)
                {
                    return false;
                }

                tbuf = new byte[4];

                // Reply bytes 4 to 7 hold a packet number, and only their low 16 bits are
                // compared. The reply must carry the number sent plus one: a frame sent as 10
                // leaves g_packno at 11, ReadData makes it 12, and 12 must equal the reply's 11
                // plus 1.
                Buffer.BlockCopy(ReadReportBuffer, 4, tbuf, 0, 4);
                checksum = BitConverter.ToUInt16(tbuf, 0);
                if (g_packno != checksum + 1)
                    return false;

                progressBar1.Value++;
            }
            // The bar's maximum is only an estimate, so it is filled once the loop completes.
            if (progressBar1.Maximum > progressBar1.Value)
                progressBar1.Value = progressBar1.Maximum;


            // ReadReportBuffer now holds the last reply, or the first data frame's reply if the
            // loop never ran. Its bytes 8 and 9 give the device's 16-bit sum, which must equal the
            // image's sum.
            tbuf = new byte[2];
            Buffer.BlockCopy(ReadReportBuffer, 8, tbuf, 0, 2);
            checksum = BitConverter.ToUInt16(tbuf, 0);
            if (status == true)
            {
                if ((tranBufCheckSum == checksum))
                {
                    status = true;
                }
                else
                    status = false;
            }

            return status;
        }

 
        /// <summary>
        /// Loads the chosen file, checks its two-byte header against DEVICEID and strips it into
        /// tempbuf. It then walks the remaining bytes as entries and uploads each one through
        /// File_upload, retrying a failed entry once before giving up and closing the socket.
        /// </summary>
        private void button_UPDATE_Click(object sender, EventArgs e)
        {

            int Maxprogress;
            byte[] NEWFWbuff;
          
            try
            {
                NEWFWbuff = System.IO.File.ReadAllBytes(textBox_file.Text);
            }
            catch
            {
                MessageBox.Show("Please Select Firmware File!");
                return;
            }
            
            // This check also rejects files under 2 bytes, so the slice below never gets a
            // negative length.
            if(NEWFWbuff.Length < 2 || NEWFWbuff[0].Equals(DEVICEID[0]) ==false || NEWFWbuff[1].Equals(DEVICEID[1]) == false)
            {
                MessageBox.Show("Firmware file is not match!\nPlease select the correct one.");
                return;
            }
            
            tempbuf = new byte[NEWFWbuff.Length - 2];
            Array.Copy(NEWFWbuff, 2, tempbuf, 0, NEWFWbuff.Length - 2);
           
            uCodeFileSize = tempbuf.Length;
            uCodeFileCheckSum = Checksum(tempbuf, uCodeFileSize);
            
            // A file holding only the 2 header bytes leaves tempbuf empty and is refused here; the
            // checksum computed above is then 0.
            if (tempbuf.Length == 0)
            {
                MessageBox.Show("Please Select Correct Firmware File!");
                return;
            }
            
            this.Cursor = Cursors.WaitCursor;
            // The bar's maximum is one step per 1016-byte frame plus 5; a 5000-byte image gives 4
            // + 5 = 9.
            int maxcount = uCodeFileSize / 1016;
            //update aprom firmware
            
            Maxprogress = maxcount + 5;

            progressBar1.Maximum = Maxprogress;
            progressBar1.Value = 0;
          
           
            int idx = 0;
            if (Connected == true)
            {
                while (idx < tempbuf.Length)
                {
                    int filenamelen = 0;
                    byte[] filename = new byte[256];
                    int lenTotal = 0;

                    // Entry layout: one length byte, that many name bytes, a 4-byte little-endian
                    // data length, then the data. For 03 'a' 'b' 'c' 10 00 00 00 followed by 16
                    // data bytes, filenamelen is 3, lenTotal is 16 and idx moves on by 24. A
                    // one-byte length always fits the 256-byte filename buffer.
                    filenamelen = tempbuf[idx++];
                    System.Buffer.BlockCopy(tempbuf, idx, filename, 0, filenamelen);
                    idx += filenamelen;

                    lenTotal = (tempbuf[idx]) + (tempbuf[idx + 1] * 256) + (tempbuf[idx + 2] * 256 * 256) + (tempbuf[idx + 3] * 256 * 256 * 256);
                    idx += 4;

                    byte[] filedata = new byte[lenTotal];
                    System.Buffer.BlockCopy(tempbuf, idx, filedata, 0, lenTotal);
                    idx += lenTotal;
                    
                    // Each attempt begins with its own CmdSyncPackno, so the retry sends the entry
                    // again from its name frame.
                    if (File_upload(filedata, lenTotal, filename, filenamelen) == false)
                    {	
                        if (File_upload(filedata, lenTotal, filename, filenamelen) == false)
                        {
                            MessageBox.Show("Update failed!!");
                            this.Cursor = Cursors.Default;
                            clientSocket.Close();
                            return;
                        }
                    }
                    try
                    {
                        // Each entry advances the bar by its size in 1024-byte units plus one. If
                        // that passes Maximum, the setter throws and the catch fills the bar
                        // instead.
                        progressBar1.Value += ((lenTotal / 1024) + 1);
                    }
                    catch
                    {
                        progressBar1.Value = progressBar1.Maximum;
                    }
                }
                // The steps above follow the entry sizes and can fall short of Maximum, so a
                // finished update fills the bar, as in UpdateAprom.
                if (progressBar1.Maximum > progressBar1.Value)
                    progressBar1.Value = progressBar1.Maximum;
                this.Cursor = Cursors.Default;
            
            }
           // Afterwards, packet numbers are synchronized once more, CMD_RUN_LDROM is sent and the
           // socket is closed.
           CmdSyncPackno();
           ResetToBootloader();
           clientSocket.Close();
        }

        /// <summary>
        /// Sends CMD_RUN_LDROM and waits for the reply, then resets g_packno to 1 whatever the
        /// outcome, so the counter starts over for any later session.
        /// </summary>
        Boolean ResetToBootloader()
        {
            Boolean status;
            status = CmdWriteAndReadOne(Update_Constants.CMD_RUN_LDROM);
            g_packno = 1;
            return status;
        }

        /// <summary>
        /// Uploads one entry. It sends a sync, then a CMD_GET_FILENAME frame with the name length
        /// at frame offset 8 and the name from 12. A CMD_GET_FILEDATA frame follows, with the data
        /// length at 12 and up to 1008 data bytes from 16, then command-0 continuation frames of up
        /// to 1016 bytes, as in UpdateAprom. Continuation replies are checked for the expected
        /// packet number, and the last reply's bytes 8 and 9 for buf_checksum.
        /// </summary>
        Boolean File_upload(byte[] buf, int len, byte[] filename, int name_len)
        {

            Boolean status;
            long lenTotal, ulCheckLen;
            long idxBlockNo = 0;
            ushort checksum,buf_checksum;


            long cmd;
            byte[] recvbuf;

            // The sum is computed before sending. An empty entry sums to 0 and sends only the two
            // command frames, whose last reply must then report 0.
            buf_checksum = Checksum(buf, len);

            cmd = Update_Constants.CMD_GET_FILENAME;


            status = CmdSyncPackno();
            if (status == false)
            {
                return status;
            }

            System.Array.Clear(WriteReportBuffer, 0, 1025);

            //cmd
            System.Array.Copy(BitConverter.GetBytes(cmd), 0, WriteReportBuffer, 1, 4);
            //packet no
            System.Array.Copy(BitConverter.GetBytes(g_packno), 0, WriteReportBuffer, 5, 4);
            g_packno++;
       
            System.Array.Copy(BitConverter.GetBytes(name_len), 0, WriteReportBuffer, 9, 4);
            System.Array.Copy(filename, 0, WriteReportBuffer, 13, name_len);

            status = WriteData();
            if (status == false)
            {
                return status;
            }

            status = ReadData();
            if (status == false)
            {
                return status;
            }

            cmd = Update_Constants.CMD_GET_FILEDATA;

            // Clearing again removes the name bytes from the data frame's header area, leaving
            // frame offsets 8 to 11 zero.
            System.Array.Clear(WriteReportBuffer, 0, 1025);

            //cmd
            System.Array.Copy(BitConverter.GetBytes(cmd), 0, WriteReportBuffer, 1, 4);
            //packet no
            System.Array.Copy(BitConverter.GetBytes(g_packno), 0, WriteReportBuffer, 5, 4);
            g_packno++;

            System.Array.Copy(BitConverter.GetBytes(len), 0, WriteReportBuffer, 13, 4);
            
            //load new f/w data
            lenTotal = len;
            ulCheckLen = 1008;

            if (ulCheckLen > lenTotal)
            {
                ulCheckLen = lenTotal;
            }

            System.Array.Copy(buf, 0, WriteReportBuffer, 17, ulCheckLen);
            status = WriteData();

            if (status == false)
            {
                return status;
            }

            status = ReadData();
            if (status == false)
            {
                return status;
            }
         
            while (ulCheckLen < lenTotal)
            {
               
                cmd = 0;
                System.Array.Copy(BitConverter.GetBytes(cmd), 0, WriteReportBuffer, 1, 4);

                //packet no
                System.Array.Copy(BitConverter.GetBytes(g_packno), 0, WriteReportBuffer, 5, 4);
                g_packno++;

                idxBlockNo++;

                if (lenTotal - ulCheckLen < 1016)
                {
                    Array.Copy(buf, ulCheckLen, WriteReportBuffer, 9, lenTotal - ulCheckLen);
                    ulCheckLen = lenTotal;
                }
                else
                {
                    Array.Copy(buf, ulCheckLen, WriteReportBuffer, 9, 1016);
                    ulCheckLen += 1016;
                }
                Thread.Sleep(10);

                status = WriteData();
                if (status == false)
                {
                    return status;
                }

                status = ReadData();
                if (status == false)
                {
                    return status;
                }

                recvbuf = new byte[4];

                Buffer.BlockCopy(ReadReportBuffer, 4, recvbuf, 0, 4);
                checksum = BitConverter.ToUInt16(recvbuf, 0);
                // This is the same echo check as in UpdateAprom: the reply's low 16 bits must
                // equal g_packno - 1.
                if (g_packno != checksum + 1)
                    return false;
            
            }
            recvbuf = new byte[2];
            Buffer.BlockCopy(ReadReportBuffer, 8, recvbuf, 0, 2);
            checksum = BitConverter.ToUInt16(recvbuf, 0);
            // Reaching this point means every read succeeded, so the outcome depends on whether
            // the device's sum matches buf_checksum.
            if (status == true)
            {
                if ((buf_checksum == checksum))
                {
                    status = true;
                }
                else
                {
                    status = false;
                    return status;
                }

            }
            else 
            {
                MessageBox.Show("Get checksum error");
                return status;
            }

            return status;
        }
    } 
}
