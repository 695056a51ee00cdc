// Stand-in for the Raspberry Pi's control server, which runs on a device that no machine here
// has. It takes one order a connection on port 5555 and sends each reply on a new connection to
// port 51111 of the paired address, the port on which ControlModule listens.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

const int port = 5555; //DeviceEvent.port
const int replyPort = 51111; //ControlModule's fixed port
bool[] outputs = new bool[6];
IPAddress paired = null;

TcpListener listener = new TcpListener(IPAddress.Any, port);
listener.Start();
Console.WriteLine("Raspberry Pi stand-in listening on port " + port);
while (true)
{
    using TcpClient client = await listener.AcceptTcpClientAsync();
    try
    {
        IPAddress sender = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
        string order;
        using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
        {
            order = await reader.ReadToEndAsync();
        }
        Console.WriteLine("Order from " + sender + ": " + order);
        await Handle(sender, order);
    }
    catch (IOException ex)
    {
        Console.WriteLine("Receive error: " + ex.Message);
    }
}

async Task Handle(IPAddress sender, string order)
{
    Match output = Regex.Match(order, "^(on|off)([0-5])$");
    if (order == "syn")
    {
        // A new user takes over: the one paired before is told so
        if (paired != null && !paired.Equals(sender))
        {
            await Reply(paired, "fsynoff");
        }
        paired = sender;
        await Reply(sender, sender.ToString());
    }
    else if (order == "synoff")
    {
        paired = null;
    }
    else if (order == "pinstat")
    {
        for (int n = 0; n < outputs.Length; n++)
        {
            await Reply(paired, (outputs[n] ? "on" : "off") + n);
        }
    }
    else if (output.Success)
    {
        outputs[int.Parse(output.Groups[2].Value)] = output.Groups[1].Value == "on";
        await Reply(paired, order);
    }
}

async Task Reply(IPAddress to, string text)
{
    if (to == null) return; //Not paired
    try
    {
        using TcpClient client = new TcpClient();
        await client.ConnectAsync(to, replyPort);
        await client.GetStream().WriteAsync(Encoding.UTF8.GetBytes(text));
        Console.WriteLine("Reply to " + to + ": " + text);
    }
    catch (SocketException ex)
    {
        Console.WriteLine("Reply to " + to + " failed: " + ex.Message);
    }
}
