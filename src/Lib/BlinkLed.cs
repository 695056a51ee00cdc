/*
 * Drives LED light patterns. Some methods switch entries of the shared Device array directly,
 * pausing with Task.Delay between steps, while the Running methods send command strings through
 * DeviceEvent.Send instead. Each pattern is a sequence of awaited steps, so a caller that awaits
 * it gets the whole pattern in order.
 */
using ControlModule.Controller;
using System.Threading.Tasks;

namespace ControlModule.Lib
{
    class BlinkLed
    {
        /// <summary>
        /// Must be assigned before any method here runs; OffSeriesBlink and OnSeriesBlink reach
        /// indices 0 to 9, so at least ten entries are needed.
        /// </summary>
        public static Model.ISwitch[] Device;

        /// <summary>
        /// Switches entries 9 down to 0 off with 30 ms before each, toggles entry 7 off and on four
        /// times so it ends on, then pulses entries 9 and 8, which TxLedBlink leaves off.
        /// </summary>
        public static async Task OffSeriesBlink()
        {
            int timer = 30;
            for (int i = 9; i >= 0; i--)
            {
                await Task.Delay(timer);
                await Device[i].OFF();
            }
            for (int i = 0; i < 4; i++)
            {
                await Device[7].OFF();
                await Task.Delay(timer);
                await Device[7].ON();
                await Task.Delay(timer);
            }
            await TxLedBlink(9);
            await TxLedBlink(8);

        }
        public static async Task OnSeriesBlink()
        {
            int timer = 30;
            for (int i = 0; i < 10; i++)
            {
                await Task.Delay(timer);
                await Device[i].ON();
            }
        }
        /// <summary>
        /// Two passes that each turn entry n on, hold it 25 ms and turn it off; nothing pauses
        /// between the OFF and the next ON.
        /// </summary>
        public static async Task RxLedBlink(int n)
        {
            int timer = 25;
            for (int i = 0; i < 2; i++)
            {
                await Device[n].ON();
                await Task.Delay(timer);
                await Device[n].OFF();
            }
        }
        /// <summary>
        /// Each of the two passes goes off, on for 25 ms, then off, so the LED ends off after about
        /// 100 ms of delays in all.
        /// </summary>
        public static async Task TxLedBlink(int n)
        {
            int timer = 25;
            for (int i = 0; i < 2; i++)
            {
                await Device[n].OFF();
                await Task.Delay(timer);
                await Device[n].ON();
                await Task.Delay(timer);
                await Device[n].OFF();
            }
        }
        /*
         * ####################################Running Light 
         */
        public static async Task RunningON()
        {
            int timer = 25;
            for (int i = 0; i < 7; i++)
            {
                // Send is not awaited; only the 25 ms delay spaces the commands, giving on0 to on6
                // over about 175 ms.
                DeviceEvent.Send("on" + i.ToString());
                await Task.Delay(timer);
            }
        }
        public static async Task RunningOFF()
        {
            int timer = 25;
            for (int i = 0; i < 7; i++)
            {
                DeviceEvent.Send("off" + i.ToString());
                await Task.Delay(timer);
            }
        }
        public static async Task RunningBackForth()
        {
            for (int i = 0; i < 4; i++)
            {
                await RunningON();
                await RunningOFF();
            }
        }
        /// <summary>
        /// Lights symmetric pairs from the middle outward, 2 and 3, then 1 and 4, then 0 and 5,
        /// with 10 ms inside a pair and 15 ms between pairs; three on-sweeps then three off-sweeps
        /// make one of four rounds.
        /// </summary>
        public static async Task RunningOutside()
        {

            int timer = 15;
            for (int i = 0; i < 4; i++)
            {
                for (int x = 0; x < 3; x++)
                {
                    DeviceEvent.Send("on2");
                    await Task.Delay(10);
                    DeviceEvent.Send("on3");
                    await Task.Delay(timer);
                    DeviceEvent.Send("on1");
                    await Task.Delay(10);
                    DeviceEvent.Send("on4");
                    await Task.Delay(timer);
                    DeviceEvent.Send("on0");
                    await Task.Delay(10);
                    DeviceEvent.Send("on5");
                    await Task.Delay(timer);
                }
                for (int y = 0; y < 3; y++)
                {
                    DeviceEvent.Send("off2");
                    await Task.Delay(10);
                    DeviceEvent.Send("off3");
                    await Task.Delay(timer);
                    DeviceEvent.Send("off1");
                    await Task.Delay(10);
                    DeviceEvent.Send("off4");
                    await Task.Delay(timer);
                    DeviceEvent.Send("off0");
                    await Task.Delay(10);
                    DeviceEvent.Send("off5");
                    await Task.Delay(timer);
                }
            }
        }
    }
}
