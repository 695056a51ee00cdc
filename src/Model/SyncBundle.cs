/*
 * Links a chosen server IP to the WPF controls that show sync state. Synchronize reads the IP from
 * the text box, sends a "synch" order through ModuleTcpClient, waits three seconds, and then
 * judges success from DeviceEvent's returned IP and confirmation flag before updating the labels
 * and status bar. unSynchronize sends "unsynch" only when a previous sync matched, then resets the
 * display through DeviceEvent.unsynchBundle and starts the LED off-blink. unsynchBundle puts every
 * IP field back to the loopback default.
 */
using ControlModule.Controller;
using ControlModule.Lib;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ControlModule.Model
{
    class SyncBundle : IVisualIndicator
    {
        public string clientIP { get; set; }
        public bool ipConfirmed { get; private set; }
        public bool usedIP { get; private set; }
        public string returnedIP { get; private set; }
        public string ip { get; private set; }
        public StatusBarItem statBar { get; set; }
        public TextBlock serverIPTextBlock { get; set; }
        public TextBlock serverPortTextBlock { get; set; }
        public TextBlock clientIPTextBlock { get; set; }
        public TextBlock clientPortTextBlock { get; set; }
        public TextBox ipTextBox { get; set; }
        public Label SynchroStatus { get; set; }

        /// <summary>
        /// Only stores the control references. Nothing is written to them until a sync or reset
        /// method runs, and those methods use them without null checks.
        /// </summary>
        public SyncBundle(string clientIP, Label SynchroStatus, TextBox ipTextBox,
        TextBlock serverIPTextBlock, StatusBarItem statBar,
        TextBlock serverPortTextBlock, TextBlock clientIPTextBlock, TextBlock clientPortTextBlock)
        {
            this.clientIP = clientIP;
            this.clientIPTextBlock = clientIPTextBlock;
            this.clientPortTextBlock = clientPortTextBlock;
            this.serverIPTextBlock = serverIPTextBlock;
            this.serverPortTextBlock = serverPortTextBlock;
            this.ipTextBox = ipTextBox;
            this.SynchroStatus = SynchroStatus;
            this.statBar = statBar;
        }

        /// <summary>
        /// As an async void method, it returns to the caller at its first await, so callers cannot
        /// wait for the three-second check to finish.
        /// </summary>
        internal async void Synchronize()
        {
            clientIP = ipTextBox.Text;
            // The loopback address stands for the unsynchronized default, so it is refused before
            // any order is sent and the cursor is never changed.
            if (ipTextBox.Text == "127.0.0.1")
            {
                MessageBox.Show("IP is set to default " + clientIP + "\nTo synchronize,  provide the remote server IP");
            }
            else
            {
                // Cursor changes go through the dispatcher so they run on the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                });

                //TcpClient for synch order
                ModuleTcpClient.ClientAsync(clientIP, DeviceEvent.port, "synch");
                //Timer
                await Task.Delay(3000);
                //Checking status
                if (object.Equals(IPaddress.serverIP, DeviceEvent.returnedIP) & DeviceEvent.ipConfirmed)
                {
                    // The success test reads DeviceEvent.returnedIP and DeviceEvent.ipConfirmed
                    // after the delay. This line only clears the bundle's own ipConfirmed flag,
                    // which that test does not read.
                    ipConfirmed = false;
                    Data.Show.Msg("\nTcpClient server IP adress changed to " + clientIP + ":5555");
                    ip = clientIP;
                    clientIPTextBlock.Text = clientIP;
                    statBar.Content = "I/O Module is synchronized with your Raspberry Pi";
                    SynchroStatus.Content = "Synchronized";
                    // Checks DeviceEvent's flag again. The wait cursor is reset inside this block
                    // on the success path, and on the failure path below.
                    if (DeviceEvent.ipConfirmed)
                    {
                        MessageBox.Show("Synchronization Done! " + clientIP);

                        Application.Current.Dispatcher.Invoke(() =>
                        { Mouse.OverrideCursor = null; });
                    }

                }
                else
                {
                    // On the failure path the message box and the cursor reset both run on the UI
                    // thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("Can't synchronize with your Raspberry Pi server!" +
                        "\n\nDid you enter the correct ip? " + ipTextBox.Text +
                        "\n\nCheck server status or your network connections.");
                        Mouse.OverrideCursor = null;
                    });
                }
            }
        }

        /// <summary>
        /// Unlike Synchronize, this sends an order only when the last returned IP equals
        /// IPaddress.serverIP, which is what a completed sync leaves behind.
        /// </summary>
        internal async void unSynchronize()
        {
            clientIP = ipTextBox.Text;
            if (clientIP == "127.0.0.1")
            {
                MessageBox.Show("To unsynchronize, provide the remote server IP");
            }
            else
            {
                usedIP = object.Equals(IPaddress.serverIP, DeviceEvent.returnedIP);
                if (usedIP)
                {
                    //TcpClient unsynch
                    ModuleTcpClient.ClientAsync(clientIP, DeviceEvent.port, "unsynch");
                    //Timer
                    await Task.Delay(100);
                    //Changing visualstatus
                    DeviceEvent.unsynchBundle();
                    // resetBtn is async void and is not awaited, so the "Done" message can appear
                    // while the LED off-series is still running.
                    resetBtn();
                    MessageBox.Show("Unsynchronize Done!");
                }
                else
                {
                    MessageBox.Show("Nothing to unsynchronize");
                }
            }
        }

        internal void unsynchBundle()
        {
            usedIP = false;
            clientIP = "127.0.0.1";
            ip = clientIP;
            returnedIP = clientIP;
            clientIPTextBlock.Text = clientIP;
            Data.Show.Msg("\nTcpClient server IP adress set to default: " + clientIP + ":5555");
            statBar.Content = "I/O Module is not synchronized with your Raspberry Pi";
            SynchroStatus.Content = "Not Synchronized";
        }

        /// <summary>
        /// Wraps the awaitable blink so synchronous code can start it without waiting for it.
        /// </summary>
        static async void resetBtn()
        {
            await BlinkLed.OffSeriesBlink();
        }
    }
}
