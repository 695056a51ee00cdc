/*
 * Exercises the controllers with ten windowless switches and a captured log. xUnit makes a new
 * JobTests for each test, and its constructor puts fresh switches into the static Device fields of
 * DeviceEvent and BlinkLed and a new Data.Show whose NewInfo appends to a list; the assembly
 * attribute runs the tests one at a time because those statics are shared.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ControlModule.Controller;
using ControlModule.Lib;
using ControlModule.Model;
using Xunit;

// The tests share the static Device arrays and Data.Show
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControlModule.Tests
{
    /// <summary>
    /// An output with no window, in place of the window's Modules.
    /// </summary>
    class TestSwitch : ISwitch
    {
        public string Name { get; set; }
        public bool State { get; set; }
        public int Condition() => State ? 1 : 0;
        /// <summary>
        /// Any value other than 1 turns it off: Control(2) returns 0.
        /// </summary>
        public int Control(int x) { State = x == 1; return Condition(); }
        /// <summary>
        /// ON and OFF finish at once, so State is set as soon as the call returns.
        /// </summary>
        public Task ON() { State = true; return Task.CompletedTask; }
        public Task OFF() { State = false; return Task.CompletedTask; }
    }

    public class JobTests
    {
        private readonly TestSwitch[] device = new TestSwitch[10];
        /// <summary>
        /// Locked on every use, since the listener test logs from pool threads.
        /// </summary>
        private readonly List<string> log = new List<string>();

        public JobTests()
        {
            for (int i = 0; i < device.Length; i++) device[i] = new TestSwitch();
            DeviceEvent.Device = device;
            BlinkLed.Device = device;
            Data.Show = new Data();
            Data.Show.NewInfo += (sender, e) => { lock (log) log.Add(e.Data); };
        }

        private string Log()
        {
            // Joined with no separator; the messages carry their own newlines.
            lock (log) return string.Concat(log);
        }

        [Fact]
        public async Task PinStatesFromThePiSwitchTheOutput()
        {
            // All four pairings of on or h with off or l, so both spellings of each state must
            // switch output 4.
            foreach (string on in new[] { "on", "h" })
                foreach (string off in new[] { "off", "l" })
                {
                    await DeviceControl.DeviceOperation(on + "4");
                    Assert.True(device[4].State, on + "4");
                    await DeviceControl.DeviceOperation(off + "4");
                    Assert.False(device[4].State, off + "4");
                }
            Assert.Contains("\nDeviceControl: l4", Log());
        }

        [Fact]
        public async Task SeriesBlinkLeavesTheLedPattern()
        {
            await BlinkLed.OnSeriesBlink();
            Assert.All(device, d => Assert.True(d.State));
            await BlinkLed.OffSeriesBlink();
            for (int i = 0; i < 10; i++)
                Assert.Equal(i == 7, device[i].State);
        }

        [Fact]
        public void IPAddressesLogsAddressesOrTheLookupError()
        {
            IPaddress.IPAddresses("localhost");
            Assert.Matches("PC IP Address: (127.0.0.1|::1)", Log());
            // Names under .invalid never resolve, so the lookup fails and IPAddresses must log the
            // exception instead of throwing.
            IPaddress.IPAddresses("no-such-host.invalid");
            Assert.Contains("[DoResolve] Exception: System.Net.Sockets.SocketException", Log());
        }

        [Fact]
        public async Task ListenerPassesThePiRepliesOn()
        {
            // Not awaited; the listener is running when this call returns, so the first connect
            // succeeds.
            _ = ModuleTcpServer.ServerAsync();
            foreach (string reply in new[] { "on2", "l2" })
            {
                using (TcpClient client = new TcpClient("127.0.0.1", 51111))
                    client.GetStream().Write(Encoding.UTF8.GetBytes(reply));
                bool on = reply == "on2";
                // Replies are handled on another task, so this polls up to 100 times at 20 ms,
                // about 2 s.
                for (int i = 0; i < 100 && device[2].State != on; i++)
                    await Task.Delay(20);
                Assert.Equal(on, device[2].State);
            }
            Assert.Contains(": on2", Log());
        }
    }
}
