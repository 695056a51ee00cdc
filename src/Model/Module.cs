using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ControlModule.Model
{
    /// <summary>
    /// One LED of the window, drawn on its ellipse; an output also has a button and a text box
    /// that shows ON or OFF, while the panel LEDs 6-9 have neither.
    /// </summary>
    class Module : ILed
    {
        public string Name { get; set; }
        public bool State { get; set; }
        public SolidColorBrush ledON { get; set; } = Brushes.Lime;
        public SolidColorBrush ledOFF { get; set; } = Brushes.Gray;
        public SolidColorBrush ledError { get; set; } = Brushes.Red;
        public Ellipse led { get; set; }
        public TextBox inTxt { get; set; }
        public Button btn { get; set; }
        public int LedIndex { get; set; }

        public Module(string Name, int LedIndex, Ellipse led, TextBox inTxt, Button btn)
        {
            this.Name = Name;
            this.LedIndex = LedIndex;
            this.led = led;
            this.inTxt = inTxt;
            this.btn = btn;
            led.Fill = ledOFF;
        }

        public Task ON()
        {
            State = true;
            return Draw(ledON, "ON");
        }
        public Task OFF()
        {
            State = false;
            return Draw(ledOFF, "OFF");
        }
        // ON and OFF are called from pool threads too, so the drawing goes through the dispatcher
        private async Task Draw(SolidColorBrush brush, string text)
        {
            await led.Dispatcher.InvokeAsync(() =>
            {
                led.Fill = brush;
                if (inTxt != null) inTxt.Text = text;
            });
        }
        public int switchLed(int x) //1 ON, 0 OFF
        {
            _ = x == 1 ? ON() : OFF();
            return getLedState();
        }
        public int getLedState()
        {
            return State ? 1 : 0;
        }
        public int Condition()
        {
            return getLedState();
        }
        public int Control(int x)
        {
            return switchLed(x);
        }
    }
}
