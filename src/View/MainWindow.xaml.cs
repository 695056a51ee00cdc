/*
 * Builds the window's ten LEDs, hands them to the controllers and turns clicks into orders for the
 * Raspberry Pi. The constructor has to run first: it creates the EventUser so logging works, fills
 * Devices.Device, and passes that array and the status controls to DeviceEvent and BlinkLed
 * through static fields. Window_Loaded then fills the address fields, plays the start-up blink and
 * only afterwards starts the reply listener. Closing stops the timer and detaches the log handler
 * before the application shuts down.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using ControlModule.Controller;
using ControlModule.Lib;
using ControlModule.Model;

namespace ControlModule
{
    /// <summary>
    /// The program's window: it creates the log and the ten LEDs, hands them to DeviceEvent and
    /// BlinkLed, and starts the listener for the Raspberry Pi's replies.
    /// </summary>
    public partial class MainWindow : Window
    {
        internal static string clientIP = "127.0.0.1"; //Synchronized Raspberry Pi IP
        private readonly EventUser eventUser;
        // Orders of outputs 0 to 5
        private static readonly string[] onOrders = { ControlData.On0, ControlData.On1, ControlData.On2, ControlData.On3, ControlData.On4, ControlData.On5 };
        /// <summary>
        /// Both arrays are indexed by output number, so their order must match the button Tags 0 to
        /// 5.
        /// </summary>
        private static readonly string[] offOrders = { ControlData.Off0, ControlData.Off1, ControlData.Off2, ControlData.Off3, ControlData.Off4, ControlData.Off5 };

        public MainWindow()
        {
            InitializeComponent();
            eventUser = new EventUser(logTextBox); //Data.Show is null until then
            // Outputs 0-5 with button and text box; panel LEDs 6-9 (7 ready, 8 send, 9 receive)
            for (int i = 0; i < 10; i++)
            {
                Ellipse led = new Ellipse { Width = 18, Height = 18, Margin = new Thickness(4) };
                // Indexes 0 to 5 become outputs; 6 to 9 get no button or text box, and Module
                // checks the text box for null before writing to it.
                if (i < 6)
                {
                    // Tag holds the output number as a boxed int, which Output_Click casts back,
                    // so it must stay an int.
                    Button btn = new Button { Content = "Output " + i, Width = 70, Tag = i };
                    TextBox inTxt = new TextBox { Width = 50, IsReadOnly = true };
                    btn.Click += Output_Click;
                    outputPanel.Children.Add(new StackPanel { Orientation = Orientation.Horizontal, Children = { led, btn, inTxt } });
                    // The loop writes indexes 0 to 9, so Devices.Device needs at least ten slots.
                    Devices.Device[i] = new Module("Output " + i, i, led, inTxt, btn);
                }
                else
                {
                    panelLeds.Children.Add(new StackPanel { Children = { led, new TextBlock { Text = "LED " + i } } });
                    Devices.Device[i] = new Module("LED " + i, i, led, null, null);
                }
            }
            // DeviceEvent and BlinkLed reach the LEDs and status controls only through these
            // static fields, so they can drive the window only after this point; the tests fill
            // the same fields with their own switches.
            DeviceEvent.Device = Devices.Device;
            BlinkLed.Device = Devices.Device;
            DeviceEvent.ipTextBox = ipTextBox;
            DeviceEvent.clientIPTextBlock = clientIPTextBlock;
            DeviceEvent.clientPortTextBlock = clientPortTextBlock;
            DeviceEvent.statBar = statBar;
            DeviceEvent.SyncStatus = SyncStatus;
            clientPortTextBlock.Text = DeviceEvent.port.ToString();
        }
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            IPaddress.getIP(pcIPTextBlock, pcPortTextBlock);
            IPaddress.IPAddresses(System.Net.Dns.GetHostName());
            IPaddress.IPAddressAdditionalInfo();
            // Both blinks finish before the listener starts, so replies that arrive meanwhile find
            // nothing on port 51111; the tests expect only LED 7 to be left on.
            await BlinkLed.OnSeriesBlink();
            await BlinkLed.OffSeriesBlink();
            _ = Task.Run(ModuleTcpServer.ServerAsync); //Raspberry Pi replies, off the UI thread
        }
        private void Output_Click(object sender, RoutedEventArgs e)
        {
            // For example, with output 3 off, getLedState gives 0, switchLed(1) turns it on and
            // returns 1, and onOrders[3] is sent.
            int n = (int)((Button)sender).Tag;
            // Flip the LED, then send the order for its new state
            if (Devices.Device[n].switchLed(1 - Devices.Device[n].getLedState()) == 1)
                DeviceEvent.Send(onOrders[n]);
            else
                DeviceEvent.Send(offOrders[n]);
        }
        private void Sync_Click(object sender, RoutedEventArgs e)
        {
            DeviceEvent.Synchronize();
        }
        private void Unsync_Click(object sender, RoutedEventArgs e)
        {
            DeviceEvent.unSynchronize();
        }
        private async void RunningON_Click(object sender, RoutedEventArgs e)
        {
            await BlinkLed.RunningON();
        }
        private async void RunningOFF_Click(object sender, RoutedEventArgs e)
        {
            await BlinkLed.RunningOFF();
        }
        private async void RunningBackForth_Click(object sender, RoutedEventArgs e)
        {
            await BlinkLed.RunningBackForth();
        }
        private async void RunningOutside_Click(object sender, RoutedEventArgs e)
        {
            await BlinkLed.RunningOutside();
        }
        private void StartTimer_Click(object sender, RoutedEventArgs e)
        {
            Lib.Timer.startTimer();
        }
        private void StopTimer_Click(object sender, RoutedEventArgs e)
        {
            Lib.Timer.stopTimer();
        }
        private void About_Click(object sender, RoutedEventArgs e)
        {
            new HelpAboutWindow("About ControlModule", "ControlModule\n\nDrives the outputs of a Raspberry Pi over TCP.");
        }
        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The timer is stopped here, before the window and its log box go away.
            Lib.Timer.stopTimer();
            eventUser.removeDataHandler();
        }
        private void Window_Closed(object sender, System.EventArgs e)
        {
            Application.Current.Shutdown(); //Also closes an open About window
        }
    }
}
