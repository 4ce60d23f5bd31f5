using System;
using System.Net;
using System.Net.Sockets;
using NCOM_CONFIG;

namespace Driver
{
    /// <summary>
    /// The update dialog for wired models. It runs the flow of Form_WIRELESSUPDATE and differs in
    /// one point: the update connection leaves from the adapter the device was found through.
    /// </summary>
    public class Form_UPDATE : Form_WIRELESSUPDATE
    {
        IPAddress adapter;

        public Form_UPDATE(Form_main searchform, IPAddress adapterIP) : base(searchform)
        {
            adapter = adapterIP;
        }

        /// <summary>
        /// Same connect as the base, with the client bound to the adapter address and a free port,
        /// as SendMSG_UDP binds its socket.
        /// </summary>
        protected override Boolean DetectDevice()
        {
            clientSocket = new TcpClient(new IPEndPoint(adapter, 0));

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
    }
}
