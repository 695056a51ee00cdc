/*
 * Repeats a running-light sweep on a System.Timers.Timer with a period picked at random once per
 * start. random doubles as the running flag: startTimer builds the timer only while random is
 * null, and stopTimer clears it.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;

namespace ControlModule.Lib
{
    class Timer
    {
        private static System.Timers.Timer aTimer;
        public static System.Random random = null;
        private static int period { get; set; }
        public static int Interval { get; set; } = 0;
        public static void startTimer()
        {
            // A sweep runs immediately on every call, even when the timer is already running.
            _ = turnON();
            if (random != null) return;
            random = new System.Random();
            // Next(1, 5) returns 1 to 4, so the period is 500, 1000, 1500 or 2000 ms, fixed for
            // the life of aTimer.
            period = random.Next(1, 5);
            period *= 500;
            aTimer = new System.Timers.Timer(period);
            aTimer.Elapsed += OnTimedEvent;
            aTimer.Start();
        }
        public static void stopTimer()
        {
            random = null;
            if (aTimer == null) return;
            aTimer.Stop();
            aTimer.Close();
            Data.Show.Msg("\nTimer Stopped:  " + DateTime.Now.ToLongTimeString());
        }
        /// <summary>
        /// Runs on a thread-pool thread each period. A sweep takes about 350 ms of delays (seven 25
        /// ms steps on, seven off), under the shortest 500 ms period.
        /// </summary>
        private static async void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            if (aTimer == null) stopTimer();
            try
            {
                Data.Show.Msg("\nTimer Activated: " + DateTime.Now.ToLongTimeString());
                await turnON();
            }
            catch (Exception ex)
            {
                Data.Show.Msg("aTimer Error: " + ex.Message);
            }
        }
        private async static Task turnON()
        {
            await BlinkLed.RunningON();
            await BlinkLed.RunningOFF();
        }
    }
}
