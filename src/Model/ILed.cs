/*
 * Describes a switch that is also drawn on screen, with three brushes for on, off and error, plus
 * its ellipse, text box and button.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ControlModule.Controller;
using static ControlModule.Lib.Data;

namespace ControlModule.Model
{
    /// <summary>
    /// Because it extends ISwitch, any ILed can be stored in DeviceEvent.Device.
    /// </summary>
    public interface ILed : ISwitch
    {
        SolidColorBrush ledON { get; set; }
        SolidColorBrush ledOFF { get; set; }
        SolidColorBrush ledError { get; set; }
        Ellipse led { get; set; }
        TextBox inTxt { get; set; }
        Button btn { get; set; }
        int LedIndex { get; set; }

        int switchLed(int x); //btn state ON or OFF
        int getLedState();
    }
}
