/*
 * Reports the local machine's network identity to the log and the UI. getIP resolves the host
 * name, picks its first IPv4 address, caches it in serverIP and fills two text blocks; the other
 * two methods only write diagnostic lines through Data.Show.Msg. Errors are caught in each public
 * method and logged rather than thrown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ControlModule.Lib
{
    //============================================================================Get PC IP Address
    class IPaddress
    {
        /// <summary>
        /// Stays null until getIP succeeds once; after a later failure it keeps the last good
        /// value.
        /// </summary>
        public static string serverIP { get; private set; }
        //==================GetIPV4
        private static IPAddress GetIPV4(IPHostEntry HostInformation)
        {
            // Picks the first IPv4 entry. If no entry is IPv4, n ends equal to the array length
            // and the return line throws; getIP catches and logs that.
            IPAddress[] addresses = HostInformation.AddressList;
            int n = 0;
            foreach (IPAddress item in addresses)
            {
                if (item.AddressFamily.Equals(AddressFamily.InterNetwork)) break;
                n = n + 1;
            }
            return HostInformation.AddressList[n];
        }
        //==================getIP
        public static string getIP(TextBlock pcIPTextBlock, TextBlock pcPortTextBlock)
        {
            try
            {
                string hostName = Dns.GetHostName();
                Data.Show.Msg("\nMy PC hostname: " + hostName);
                serverIP = GetIPV4(Dns.GetHostEntry(Dns.GetHostName())).ToString();
                Data.Show.Msg("\nMy PC IP: " + serverIP);
                pcIPTextBlock.Text = serverIP + " (" + hostName + ")";
                // The port label is fixed text, not read from any socket.
                pcPortTextBlock.Text = "51111 (Fixed)";
                return serverIP;
            }
            catch (Exception ex)
            {
                Data.Show.Msg("\n[DoResolve] Exception: " + ex.ToString());
            }
            // Reached only after an exception; the text blocks are left as they were and the
            // previous serverIP, or null, is returned.
            return serverIP;
        }
        //==================IP Address
        public static void IPAddresses(String server)
        {
            IPHostEntry Hosts;
            try
            {
                Hosts = Dns.GetHostEntry(server);
                foreach (IPAddress Current in Hosts.AddressList)
                {
                    Data.Show.Msg("\nAddressFamily: " + Current.AddressFamily.ToString());
                    Data.Show.Msg("\nPC IP Address: " + Current.ToString());
                    Data.Show.Msg("\nAddressBytes: ");
                    Byte[] bytes = Current.GetAddressBytes();
                    // Bytes are written with no separator, so an IPv4 address prints as its four
                    // decimal values run together and byte boundaries cannot be read back.
                    for (int i = 0; i < bytes.Length; i++)
                        Data.Show.Msg(bytes[i].ToString());
                    Data.Show.Msg("\n\r\n");
                }
                Data.Show.Msg("\n\n");
            }
            catch (Exception ex)
            {
                Data.Show.Msg("\n[DoResolve] Exception: " + ex.ToString());
            }
        }
        //==================AdditionalInfo
        public static void IPAddressAdditionalInfo()
        {
            try
            {
                Data.Show.Msg("\n\r\nSupportsIPv4: " + Socket.OSSupportsIPv4.ToString());
                Data.Show.Msg("\nSupportsIPv6: " + Socket.OSSupportsIPv6.ToString());
                // The IPv6 constants are logged only when the OS supports IPv6; the IPv4 loopback
                // check follows in either case.
                if (Socket.OSSupportsIPv6)
                {
                    Data.Show.Msg("\n\r\nIPv6Any: " + IPAddress.IPv6Any.ToString());
                    Data.Show.Msg("\nIPv6Loopback: " + IPAddress.IPv6Loopback.ToString());
                    Data.Show.Msg("\nIPv6None: " + IPAddress.IPv6None.ToString());
                    Data.Show.Msg("\nIsLoopback(IPv6Loopback): " + IPAddress.IsLoopback(IPAddress.IPv6Loopback).ToString());
                }
                Data.Show.Msg("\nIsLoopback(Loopback): " + IPAddress.IsLoopback(IPAddress.Loopback).ToString());

            }
            catch (Exception ex)
            {
                Data.Show.Msg("\n[IPAddresses] Exception: " + ex.ToString());
            }
        }
    }
}
