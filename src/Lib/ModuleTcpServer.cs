using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ControlModule.Controller;

namespace ControlModule.Lib
{
    /// <summary>
    /// Takes the Raspberry Pi's replies on this PC's fixed port. Each connection carries one
    /// message, as ModuleTcpClient sends one a connection. Errors go to the log only.
    /// </summary>
    class ModuleTcpServer
    {
        //============================================================================TcpServer
        internal const int port = 51111;

        /// <summary>
        /// The listener is started before the first await, so it listens when this returns.
        /// </summary>
        public async static Task ServerAsync()
        {
            try
            {
                TcpListener listener = new TcpListener(IPAddress.Any, port);
                listener.Start();
                Data.Show.Msg("\nTcpServer listening on port " + port);
                while (true)
                {
                    // One at a time, so the replies are handled in the order they came
                    using (TcpClient client = await listener.AcceptTcpClientAsync())
                    {
                        await ServerProcess(client);
                    }
                }
            }
            catch (Exception ex)
            {
                Data.Show.Msg("\nTcpServer error: " + ex.Message);
            }
        }
        //==================Server Process
        private async static Task ServerProcess(TcpClient client)
        {
            try
            {
                string data;
                string peer = client.Client.RemoteEndPoint.ToString();
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    data = await reader.ReadToEndAsync();
                }
                Data.Show.Msg("\nServer: " + peer + ": " + data);
                // Blinks output 9 as a receive indicator without waiting for it.
                _ = BlinkLed.RxLedBlink(9);
                await DeviceControl.DeviceOperation(data);
            }
            catch (Exception ex)
            {
                Data.Show.Msg("\nTcpServer receive error: " + ex.Message);
            }
        }
    }
}
