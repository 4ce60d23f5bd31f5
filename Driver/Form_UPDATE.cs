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
        /// The client is bound to the adapter address and a free port, as SendMSG_UDP binds its
        /// socket.
        /// </summary>
        protected override TcpClient NewClient()
        {
            return new TcpClient(new IPEndPoint(adapter, 0));
        }
    }
}
