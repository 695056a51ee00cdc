/*
 * Turns a text command into a device action: the command names an on or off action and a channel
 * from 0 to 5, and the matching DeviceEvent call is awaited before the command is logged. "on" and
 * "h" are treated alike, as are "off" and "l". Any other string is handed to
 * DeviceEvent.OtherEvent unchanged.
 */
using ControlModule.Lib;
using System.Threading.Tasks;

namespace ControlModule.Controller
{
    class DeviceControl
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "H1" or "on 1" fall to the default branch. For
        /// example "l4" awaits OffEvent(4), and "on6" reaches OtherEvent because channels stop at
        /// 5.
        /// </summary>
        public static async Task DeviceOperation(string data)
        {
            switch (data)
            {
                case "on0":
                    await DeviceEvent.OnEvent(0);
                    break;
                case "off0":
                    await DeviceEvent.OffEvent(0);
                    break;
                case "h0":
                    await DeviceEvent.OnEvent(0);
                    break;
                case "l0":
                    await DeviceEvent.OffEvent(0);
                    break;
                case "on1":
                    await DeviceEvent.OnEvent(1);
                    break;
                case "off1":
                    await DeviceEvent.OffEvent(1);
                    break;
                case "h1":
                    await DeviceEvent.OnEvent(1);
                    break;
                case "l1":
                    await DeviceEvent.OffEvent(1);
                    break;
                case "on2":
                    await DeviceEvent.OnEvent(2);
                    break;
                case "off2":
                    await DeviceEvent.OffEvent(2);
                    break;
                case "h2":
                    await DeviceEvent.OnEvent(2);
                    break;
                case "l2":
                    await DeviceEvent.OffEvent(2);
                    break;
                case "on3":
                    await DeviceEvent.OnEvent(3);
                    break;
                case "off3":
                    await DeviceEvent.OffEvent(3);
                    break;
                case "h3":
                    await DeviceEvent.OnEvent(3);
                    break;
                case "l3":
                    await DeviceEvent.OffEvent(3);
                    break;
                case "on4":
                    await DeviceEvent.OnEvent(4);
                    break;
                case "off4":
                    await DeviceEvent.OffEvent(4);
                    break;
                case "h4":
                    await DeviceEvent.OnEvent(4);
                    break;
                case "l4":
                    await DeviceEvent.OffEvent(4);
                    break;
                case "on5":
                    await DeviceEvent.OnEvent(5);
                    break;
                case "off5":
                    await DeviceEvent.OffEvent(5);
                    break;
                case "h5":
                    await DeviceEvent.OnEvent(5);
                    break;
                case "l5":
                    await DeviceEvent.OffEvent(5);
                    break;
                // A null command also lands here, since a switch over a string sends null to
                // default. Unlike the other branches, OtherEvent is called without await.
                default:
                    DeviceEvent.OtherEvent(data);
                    break;
            }
            // Logged for every command, matched or not, after its branch has run; a null command
            // prints an empty name.
            Data.Show.Msg("\nDeviceControl: " + data);
        }

    }
}
