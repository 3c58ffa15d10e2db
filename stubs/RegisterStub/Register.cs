// A stand-in for the cash register, which is a device and is not rebuilt here. It listens on
// 127.0.0.1 at the port given on its command line and keeps the register's memory: the options
// block (whose password field is the password it asks for), the item table with its capacity, and
// the journal, to which it adds a dated line for each change made to it. It answers the library's
// commands from that memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RegisterStub
{
    public class Register
    {
        private const int OptionsSize = 46;
        private const int RecordSize = 41;
        private const int JournalPart = 64;

        private readonly TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly int capacity;
        private readonly MemoryStream journal = new MemoryStream();
        private byte[] options = new byte[OptionsSize];
        private List<byte[]> items = new List<byte[]>();

        public Register(int port, string password, int capacity)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.capacity = capacity;
            BitConverter.GetBytes((ushort)1).CopyTo(options, 0);
            Encoding.UTF8.GetBytes("SHOP").CopyTo(options, 2);
            BitConverter.GetBytes((ushort)2000).CopyTo(options, 34);
            BitConverter.GetBytes((ushort)700).CopyTo(options, 36);
            Encoding.UTF8.GetBytes(password).CopyTo(options, 38);
            items.Add(Record(1, "Bread", 150, 0, 10000, 1500));
            items.Add(Record(2, "Milk", 220, 0, 5000, 1100));
            items.Add(Record(3, "Coffee", 480, 1, 2500, 1200));
            Log("Register switched on");
        }

        public static void Main(string[] args)
        {
            Register register = new Register(int.Parse(args[0]), args.Length > 1 ? args[1] : "", args.Length > 2 ? int.Parse(args[2]) : 100);
            register.Start();
            Console.WriteLine("Register listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Switches the register off: it stops listening and drops every connection.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // Switched off.
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                BinaryReader reader = new BinaryReader(client.GetStream());
                BinaryWriter writer = new BinaryWriter(client.GetStream());
                while (true)
                {
                    string password = reader.ReadString();
                    string command = reader.ReadString();
                    int number = reader.ReadInt32();
                    byte[] data = reader.ReadBytes(reader.ReadInt32());
                    try
                    {
                        byte[] answer;
                        lock (this)
                            answer = Answer(password, command, number, data);
                        writer.Write(true);
                        writer.Write(answer.Length);
                        writer.Write(answer);
                    }
                    catch (InvalidOperationException refusal)
                    {
                        writer.Write(false);
                        writer.Write(refusal.Message);
                    }
                    writer.Flush();
                }
            }
            catch (Exception)
            {
                // The connection is dropped.
            }
            client.Close();
        }

        private byte[] Answer(string password, string command, int number, byte[] data)
        {
            if (password != Encoding.UTF8.GetString(options, 38, 8).TrimEnd('\0'))
                throw new InvalidOperationException("Wrong password.");
            switch (command)
            {
                case "ROPT":
                    return options;
                case "WOPT":
                    if (data.Length != OptionsSize)
                        throw new InvalidOperationException("Wrong options block.");
                    options = data;
                    Log("Options written");
                    return new byte[0];
                case "PLUINFO":
                    return BitConverter.GetBytes(capacity).Concat(BitConverter.GetBytes(items.Count)).ToArray();
                case "RPLU":
                    if (number < 0 || number >= items.Count)
                        throw new InvalidOperationException("No PLU record " + number + ".");
                    return items[number];
                case "WPLU":
                    if (data.Length % RecordSize != 0)
                        throw new InvalidOperationException("Wrong PLU table.");
                    if (data.Length / RecordSize > capacity)
                        throw new InvalidOperationException("The PLU table is full.");
                    items = Enumerable.Range(0, data.Length / RecordSize).Select(i => data.Skip(i * RecordSize).Take(RecordSize).ToArray()).ToList();
                    Log("PLU table written, " + items.Count + " items");
                    return new byte[0];
                case "RJ":
                    byte[] text = journal.ToArray();
                    return BitConverter.GetBytes(text.Length).Concat(text.Skip(number).Take(JournalPart)).ToArray();
                default:
                    throw new InvalidOperationException("Unknown command " + command + ".");
            }
        }

        private void Log(string change)
        {
            byte[] line = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + change + "\n");
            journal.Write(line, 0, line.Length);
        }

        private static byte[] Record(int code, string name, int price, byte taxGroup, int quantity, int sum)
        {
            byte[] record = new byte[RecordSize];
            BitConverter.GetBytes(code).CopyTo(record, 0);
            Encoding.UTF8.GetBytes(name).CopyTo(record, 4);
            BitConverter.GetBytes(price).CopyTo(record, 28);
            record[32] = taxGroup;
            BitConverter.GetBytes(quantity).CopyTo(record, 33);
            BitConverter.GetBytes(sum).CopyTo(record, 37);
            return record;
        }
    }
}
