// Stand-in for Selbera.IO.USB, the USB layer of the Selbera library, which is not shipped with this source.
// It lists the USB devices attached to this machine with a given vendor and product id, as Linux shows them
// under /sys/bus/usb/devices; it opens none of them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Selbera.IO.USB
{
    public class DeviceProperties
    {
        public DeviceProperties(string deviceLocation)
        {
            DeviceLocation = deviceLocation;
        }

        public string DeviceLocation { get; private set; }
    }

    public class USBDevice
    {
        private const string SysUsbDevices = "/sys/bus/usb/devices";

        public static bool Find(ushort vid, ushort pid, ref List<DeviceProperties> list)
        {
            if (!Directory.Exists(SysUsbDevices))
            {
                return false;
            }
            foreach (string dir in Directory.GetDirectories(SysUsbDevices))
            {
                if (ReadId(dir, "idVendor") == vid && ReadId(dir, "idProduct") == pid)
                {
                    list.Add(new DeviceProperties(Path.GetFileName(dir)));
                }
            }
            return list.Count > 0;
        }

        private static int ReadId(string dir, string name)
        {
            try
            {
                return int.Parse(File.ReadAllText(Path.Combine(dir, name)).Trim(), NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
