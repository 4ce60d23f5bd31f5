namespace NCOM_CONFIG
{
    /// <summary>
    /// One device as its locator reply describes it. A struct, so assigning it copies the fields
    /// while the arrays stay shared.
    /// </summary>
    public struct DeviceList
    {
        public string Name;
        public byte[] ID;
        public byte[] MAC;
        public int SN;
        public byte[] IP;
        public int FW_VER;
        public byte flag;
        public byte[] static_IP;
        public byte[] subnet;
        public byte[] gateway;
        public byte[] settings;
        public byte checksum;
        public byte udp;
        public byte[] udpsettings;
    }
}
