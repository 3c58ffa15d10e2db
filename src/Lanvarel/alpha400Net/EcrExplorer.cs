using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Sockets;
using System.Threading;

namespace Lanvarel.alpha400Net
{
    public delegate void DeviceChangedEventHandler(object sender, DeviceChangedEventArgs e);

    public class DeviceChangedEventArgs : EventArgs
    {
        public DeviceChangedEventArgs(DeviceInfo device)
        {
            Device = device;
        }

        public DeviceInfo Device { get; private set; }
    }

    /// <summary>
    /// The address of a register, written as host:port.
    /// </summary>
    public class DeviceInfo
    {
        public DeviceInfo(string address)
        {
            Address = address;
            int colon = address.LastIndexOf(':');
            Host = address.Substring(0, colon);
            Port = int.Parse(address.Substring(colon + 1));
        }

        public string Address { get; private set; }

        public string Host { get; private set; }

        public int Port { get; private set; }

        public bool IsDeviceInfoOf(EcrDevice device)
        {
            return device.DeviceName == Address;
        }

        public override string ToString()
        {
            return Address;
        }
    }

    public class DeviceCollection : List<DeviceInfo>
    {
    }

    /// <summary>
    /// Finds the registers among the addresses listed in the application's configuration (the
    /// appSettings key "Registers", host:port pairs separated by spaces). After the first Refresh
    /// the addresses are looked at again on a timer, and DeviceAddedEvent and DeviceRemovedEvent
    /// are raised from the timer's thread when a register starts or stops answering.
    /// </summary>
    public class EcrExplorer
    {
        public const string AddressesKey = "Registers";
        private const int PollInterval = 2000;
        private const int ConnectTimeout = 1000;

        private readonly string[] addresses;
        private readonly Timer timer;
        private readonly object sync = new object();
        private DeviceCollection devices = new DeviceCollection();

        public event DeviceChangedEventHandler DeviceAddedEvent;
        public event DeviceChangedEventHandler DeviceRemovedEvent;

        public EcrExplorer()
        {
            string list = ConfigurationManager.AppSettings[AddressesKey] ?? "";
            addresses = list.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            timer = new Timer(Poll);
        }

        /// <summary>
        /// Keeps the configured registers that answer now.
        /// </summary>
        public void Refresh()
        {
            lock (sync)
            {
                devices = Find();
            }
            timer.Change(PollInterval, Timeout.Infinite);
        }

        public DeviceCollection GetDevices()
        {
            lock (sync)
            {
                return devices;
            }
        }

        public EcrDevice CreateInstance(DeviceInfo di)
        {
            return new EcrDevice(di);
        }

        private DeviceCollection Find()
        {
            DeviceCollection found = new DeviceCollection();
            foreach (string address in addresses)
            {
                DeviceInfo di = new DeviceInfo(address);
                using (TcpClient client = new TcpClient())
                {
                    try
                    {
                        if (client.ConnectAsync(di.Host, di.Port).Wait(ConnectTimeout))
                            found.Add(di);
                    }
                    catch (Exception)
                    {
                        // A register that cannot be reached is not found.
                    }
                }
            }
            return found;
        }

        private void Poll(object state)
        {
            try
            {
                lock (sync)
                {
                    DeviceCollection found = Find();
                    DeviceChangedEventHandler removed = DeviceRemovedEvent;
                    DeviceChangedEventHandler added = DeviceAddedEvent;
                    foreach (DeviceInfo di in devices)
                    {
                        if (!found.Exists(d => d.Address == di.Address) && removed != null)
                            removed(this, new DeviceChangedEventArgs(di));
                    }
                    foreach (DeviceInfo di in found)
                    {
                        if (!devices.Exists(d => d.Address == di.Address) && added != null)
                            added(this, new DeviceChangedEventArgs(di));
                    }
                    devices = found;
                }
            }
            finally
            {
                timer.Change(PollInterval, Timeout.Infinite);
            }
        }
    }
}
