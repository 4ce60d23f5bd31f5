/*
 * Plain value holder for one port's settings: nothing here checks or converts values, so their
 * ranges come only from whatever fills the fields.
 */
namespace NCOM_CONFIG
{
    /// <summary>
    /// One port's serial or CAN settings and its network block, as SettingsDecode decodes them.
    /// </summary>
    public struct Device_Settings
    {
        public byte SERIAL_MODE;
        public int Baud;
        public int Data_size;
        public int Parity;
        public int Stop;
        public int Flow;
        public int CAN_MODE;
        public int CAN_Bitrate;
        public int CAN_Mask;
        public int CAN_Filter;
        public int CAN_Timestamp;
        public int NET_MODE;
        public int UdpMode;
        public int Timeout;
        public int Localport;
        public int RemotePort;
        /// <summary>
        /// Copying the struct copies only the array reference, so copies share RemoteIP,
        /// UdpRemoteIP and UdpMultiIP, and a default instance leaves all three null.
        /// </summary>
        public byte[] RemoteIP;
        public int UdpLocalPort;
        public int UdpRemotePort;
        public byte[] UdpRemoteIP;
        public byte[] UdpMultiIP;
        public int KeepAlive;
        public int UdpBuffer;
        public int UdpTimeout;
    }
}
