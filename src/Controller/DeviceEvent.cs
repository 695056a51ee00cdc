using System.Threading.Tasks;
using System.Net.Sockets;
using System.Windows.Controls;
using ControlModule.Lib;
using static ControlModule.Lib.Data;
using ControlModule.Model;

namespace ControlModule.Controller
{
    /// <summary>
    /// Static hub for sync state and UI handles; every field is shared, so only one pairing exists
    /// at a time and the UI fields must be assigned before any method runs.
    /// </summary>
    class DeviceEvent
    {
        internal static bool ipConfirmed; // check if tcpserver IP is confirmed
        internal const int port = 5555; //Server listen port
        /// <summary>
        /// Set to 1 only by ipConfirmMethod; Synchronize clears it after a success, which is what
        /// lets unSynchronize proceed.
        /// </summary>
        internal static int SyncState = 0; //Synchronize = 1 else 0
        internal static string ip = "127.0.0.1"; //Server IP Adress 
        internal static string clientIP = "127.0.0.1";//Initialized Server IP Adress 
        internal static string returnedIP;//Server IP Adress to synchronize  at Sync button clicked
        internal static bool usedIP;
        internal static ISwitch[] Device;
        internal static TextBlock clientIPTextBlock;//Control client ip
        internal static TextBlock clientPortTextBlock;
        internal static System.Windows.Controls.Primitives.StatusBarItem statBar;
        internal static Label SyncStatus;
        internal static TextBox ipTextBox;//Get input client IP from MainWindow text box


        /// <summary>
        /// x indexes Device directly, so it must be within the array's bounds; only
        /// InvalidOperationException is caught and shown.
        /// </summary>
        public static async Task OnEvent(int x)
        {
            try
            {
                await Device[x].ON();
            }
            catch (System.InvalidOperationException e)
            {
                Show.Msg("\nOnEvent Error: " + e.Message);
            }
        }
        public static async Task OffEvent(int x)
        {
            try
            {
                await Device[x].OFF();
            }
            catch (System.InvalidOperationException e)
            {
                Show.Msg("\nOffEvent Error: " + e.Message);
            }
        }
        public static void Send(string data)// Send messages to server
        {
            try
            {
                // ip adress set by Synchronize or unsynchBundle
                ModuleTcpClient.ClientAsync(ip, port, data);
            }
            catch (System.InvalidOperationException e)
            {
                Show.Msg("\nDeviceEvent Send Error: " + e.Message);
            }
        }
        /// <summary>
        /// Handles non-pin replies from the server: an echo of our address confirms pairing, and
        /// "fsynoff" means another user has taken over.
        /// </summary>
        public static void OtherEvent(string ipdata)
        {
            try
            {
                if (IPaddress.serverIP == ipdata) //Return the server IP                 
                {                    
                    ipConfirmMethod(ipdata);
                }// Remote server notifies of unsynchronization
                else if (ipdata == "fsynoff")
                {
                    System.Windows.MessageBox.Show("Another user is accessing the remote Raspberry Pi.\nYou are now unsynchronized!");
                    unsynchBundle();
                }
            }
            catch (System.InvalidOperationException e)
            {
                Show.Msg("OtherEvent Error: " + e.Message);
            }
        }
        /// <summary>
        /// The result is stored in statics that Synchronize reads after its delay, not returned to
        /// the caller.
        /// </summary>
        private static void ipConfirmMethod(string ipdata)
        {
            ipConfirmed = false; //Reset before loop
            SyncState = 0;
            // Always true when called from OtherEvent, because the same comparison has already
            // passed there.
            ipConfirmed = Equals(ipdata, IPaddress.serverIP); //Confirm or reject                           
            if (ipConfirmed)
            {
                SyncState = 1;
                returnedIP = ipdata;
            }
        }
        /// <summary>
        /// async void: the caller cannot await this or see its exceptions. Success depends on the
        /// server's reply arriving within the fixed wait.
        /// </summary>
        internal static async void Synchronize()
        {
           //ipTextBox Get Synchronization IP from ipTextBox
            clientIP = ipTextBox.Text;
            // The default loopback address counts as "no IP entered", so nothing is sent.
            if (ipTextBox.Text == "127.0.0.1")
            {
                System.Windows.MessageBox.Show("IP is set to default " + clientIP + "\nTo synchronize,  provide the remote server IP");
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                }
                );
                ModuleTcpClient.ClientAsync(clientIP, port, "syn"); //Send Sync Flag to server
                // The confirmation comes back through OtherEvent; if it comes later than 3
                // seconds, this attempt is reported as a failure.
                await Task.Delay(3000); //Wait 3 seconds 
                
                //Checking module IP and remote Server side confirmed IP are same
                usedIP = Equals(IPaddress.serverIP, returnedIP);
                // Both must hold: returnedIP matches the module IP and SyncState was raised by the
                // confirmation.
                if (usedIP && SyncState == 1) //Synchro successfull
                {
                    // Outputs are turned off before switching servers, so no LED shows a stale ON.
                    await resetBtn();
                    ipConfirmed = false; //Clear IP check before next use              
                    
                    //Update ClientIP in static class
                    MainWindow.clientIP = clientIP;
                    //Sync ip
                    ip = clientIP;                    
                    //Send count/Status refresh request
                    ModuleTcpClient.ClientAsync(clientIP, port, "pinstat");

                    // Clearing SyncState here makes unSynchronize's SyncState == 0 test pass
                    // later.
                    if (SyncState == 1) //Checking for second condition
                    {
                        //Done then confirm with dialog
                        SyncState = 0;
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            System.Windows.MessageBox.Show("Synchronization Done!\n    " + clientIP);
                            //Show IP in statusbar
                            clientIPTextBlock.Text = clientIP;
                            //Show status in infopanel
                            statBar.Content = "I/O Module is synchronized with your Raspberry Pi";
                            SyncStatus.Content = "Synchronized";
                            System.Windows.Input.Mouse.OverrideCursor = null;
                        }
                        );
                    }
                }
                else //Server IP IS not confirmed
                {
                    //Not synchronized condition
                    string ngIP = ipTextBox.Text;//For out of scope ip ref
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        System.Windows.MessageBox.Show("Can't synchronize with your Raspberry Pi server!\n\nDid you enter the correct remote IP? " + ngIP + "\n\nCheck server status or your network connections.");
                        System.Windows.Input.Mouse.OverrideCursor = null;
                    }
                    );
                    // On failure every address falls back to the loopback default.
                    unsynchBundle();
                }
            }
        }
        /// <summary>
        /// Only allowed while returnedIP still matches the server IP, which unsynchBundle clears by
        /// setting it to 127.0.0.1.
        /// </summary>
        internal static async void unSynchronize()
        {
            //ipTextBox Get Synchronization IP from ipTextBox      
            clientIP = ipTextBox.Text;
            if (clientIP == "127.0.0.1")
            {
                System.Windows.MessageBox.Show("To unsynchronize, provide the remote server IP");
            }
            else
            {
                //Checking module IPSync and server side confirmed IP are same
                usedIP = Equals(IPaddress.serverIP, returnedIP);
                if (usedIP && SyncState == 0) //unSynchro successfull
                {
                    //Send synchronization flag to server
                    ModuleTcpClient.ClientAsync(clientIP, port, "synoff");

                    // Short wait so "synoff" goes out before ip is reset to the default.
                    await Task.Delay(300); //Wait for server reply
                    unsynchBundle();
                    await resetBtn();
                    System.Windows.MessageBox.Show("Unsynchronization Done!");
                }
                else
                {
                    System.Windows.MessageBox.Show("Nothing to unsynchronize");
                }
            }
        }
        /// <summary>
        /// Resets all addresses to loopback and updates the status UI through the dispatcher, so it
        /// can be called from any thread.
        /// </summary>
        internal static void unsynchBundle()
        {
            //Update flags
            usedIP = false;
            //Update ClientIP in static class
            clientIP = "127.0.0.1";
            MainWindow.clientIP = clientIP;
            //Sync ip
            ip = clientIP;
            // Breaks the match with IPaddress.serverIP, so a later unSynchronize reports nothing
            // to unsynchronize.
            returnedIP = clientIP;
            Show.Msg("\nTcpClient server IP adress set to default: " + clientIP + ":5555");

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                //Update Status
                clientIPTextBlock.Text = clientIP;
                statBar.Content = "I/O Module is not synchronized with your Raspberry Pi";
                SyncStatus.Content = "Not Synchronized";
            }
            );

        }
        private static async Task resetBtn() // Reset button to 0 if 1
        {
            await BlinkLed.OffSeriesBlink();
        }
    }
}
