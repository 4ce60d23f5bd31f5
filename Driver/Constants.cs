/*
 * Collects fixed codes used elsewhere in the Driver namespace: serial-mode bytes, NCOM and NCAN
 * identifier bytes, switch codes, the Driver_Mode byte with its mode values, the Pair codes and
 * the locator port 3017. The serial modes and the port are compile-time constants; the rest are
 * static readonly fields set by the type initializer and never assigned again in this class.
 */
using Microsoft.Win32;
using System;

namespace Driver
{
    internal static class Constants
    {
        /// <summary>
        /// The five serial-mode codes are all distinct: RS422 through RS485_2W_NECHO take 0 to 3,
        /// and RS232 sits apart at 0x8.
        /// </summary>
        public const byte RS232 = 0x8;
        public const byte RS422 = 0x0;
        public const byte RS485_4W = 0x1;
        public const byte RS485_2W_ECHO = 0x2;
        public const byte RS485_2W_NECHO = 0x3;

        public const Int32 Locator_Port = 3017;
       

        /// <summary>
        /// Every identifier byte from here through NCOM_w1611 differs from the others in those
        /// groups. However, NCOM_111_V2 and RS232WithSW below share 0xC1, so a lookup by value
        /// alone cannot tell those two apart.
        /// </summary>
        public static readonly Byte NCOM_111 = 0xE1;
        public static readonly Byte NCOM_211 = 0xE3;
        public static readonly Byte NCOM_411 = 0xE7;
        public static readonly Byte NCOM_811 = 0xEF;
        public static readonly Byte NCOM_111_V2 = 0xC1;
        public static readonly Byte NCOM_211_V2 = 0xC3;
        
        public static readonly Byte NCOM_111_487 = 0xD1;
        public static readonly Byte NCOM_211_487 = 0xD3;
        public static readonly Byte NCOM_411_487 = 0xD7;
        public static readonly Byte NCAN_111_487 = 0x31;
        public static readonly Byte NCAN_211_487 = 0x33;
        public static readonly Byte NCAN_411_487 = 0x37;

        public static readonly Byte NCOM_1611 = 0xF1;

        public static readonly Byte NCOM_w111 = 0xA1;
        public static readonly Byte NCOM_w211 = 0xA3;
        public static readonly Byte NCOM_w411 = 0xA7;
        public static readonly Byte NCOM_w811 = 0xAF;
        public static readonly Byte NCOM_w1611 = 0xB1;

        public static readonly Byte RS232WithSW = 0xC1;
        public static readonly Byte RS232WithoutSW = 0xC6;
        public static readonly Byte RS422485WithSW = 0xC2;
        public static readonly Byte RS422485WithoutSW = 0xC7;
        public static readonly Byte WithSW = 0xC0;
        public static readonly Byte WithoutSW = 0xC5;



    /**< Configure port 1 driver mode. */
	   public static readonly Byte Driver_Mode = 0x20;
		
	    /// <summary>
	    /// The mode values are not in declaration order: UDP is 2 and the raw TCP modes are 4 and
	    /// 5, so 3 is not assigned here.
	    /// </summary>
	    public static readonly Byte RFC2217_SERVER = 0;   /**< 'RFC2217 server' driver mode */
	    public static readonly Byte RFC2217_CLIENT = 1;	 /**< 'RFC2217 client' driver mode */
	    public static readonly Byte TCP_RAW_SERVER = 4;	  /**< 'RAW TCP server' driver mode */
	    public static readonly Byte TCP_RAW_CLIENT = 5;	    /**< 'RAW TCP client' driver mode */
	    public static readonly Byte UDP = 2;	            /**< 'UDP' driver mode */
	
	    public static readonly Byte Pair_Master = 0x10; 
	    public static readonly Byte Pair_Slave = 0x11;
       }
}
