/*
 * Sends one text message to a TCP server per call and then closes the connection. ClientAsync
 * records the target in static fields and runs the blocking send on a thread-pool task; a failure
 * to connect or write is logged and shown in a message box, and a successful write blinks LED 8.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace ControlModule.Lib
{
    class ModuleTcpClient
    {
        //============================================================================TcpClient
        private static string ip;
        private static int port;

        /// <summary>
        /// async void: callers cannot await it or see its errors, and it returns to them at the
        /// first await.
        /// </summary>
        public async static void ClientAsync(string serverIP, int serverPort, string data)
        {
            ip = serverIP;
            port = serverPort;
            await Task.Run(() =>
            {
                try
                {
                    ClientProcess(data);
                }
                catch (Exception ex)
                {
                    Data.Show.Msg("\nTcpClient connection error: " + ex.Message);
                    Data.Show.Msg("\nCheck your local or remote server status.");
#pragma warning disable CA1416 // Validate platform compatibility
                    MessageBox.Show("Can't connect to remote Raspberry.\nCheck if WebControl app is running on your Raspberry.");
#pragma warning restore CA1416 // Validate platform compatibility
                }
            });
        }
        //==================Client Process
        private static void ClientProcess(string data)
        {
            // Connect and write errors throw here and are handled in ClientAsync.
            using (TcpClient client = new TcpClient(ip, port))
            using (NetworkStream stream = client.GetStream())
            {
                client.NoDelay = true;
                client.SendBufferSize = 512;
                client.SendTimeout = 100;
                Data.Show.Msg("\nClient: " + ip + ":" + port + ": " + data);
                // The whole UTF-8 encoding of data is written in one call; no reply is read before
                // the using blocks dispose the stream and client.
                stream.Write(Encoding.UTF8.GetBytes(data), 0, Encoding.UTF8.GetBytes(data).Length);
                stream.WriteTimeout = 1000;
                TxLedStatus();
            }
        }
        //==================TxLedStatus
        private async static void TxLedStatus()
        {
            await BlinkLed.TxLedBlink(8);
        }
    }
}
