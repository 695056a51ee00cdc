/*
 * Contract for a named on/off device; DeviceEvent awaits ON and OFF through its Device array.
 */
using System.Threading.Tasks;

namespace ControlModule.Model
{
    public interface ISwitch
    {
        string Name { get; set; }
        bool State { get; set; }
        int Condition();
        int Control(int x);

        Task ON();
        Task OFF();

    }
}
