using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get the USB devices as a tree of ports
    /// </summary>
    public class UsbRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public UsbRetriever(IDtpLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Purpose: Get the USB devices from the machine's device list, each device in the ports of its parent
        /// </summary>
        /// <returns>One item per device whose parent is not a USB device, its ports nested to any depth</returns>
        public List<UsbDataEx> GetAllUSBData()
        {
            List<Device> devices = DeviceManagement.GetDevices("USB", null);
            List<UsbData> usbs = devices.Select(device => new UsbData { DeviceInstanceId = Convert.ToString(device.AvailableProperties["DevicePropKeyDeviceInstanceId"]) }).ToList();
            Dictionary<string, UsbData> usbById = usbs.ToDictionary(usb => usb.DeviceInstanceId, StringComparer.OrdinalIgnoreCase);

            List<UsbDataEx> usbItems = new();
            foreach ((Device device, UsbData usb) in devices.Zip(usbs))
            {
                if (device.AvailableProperties.TryGetValue("DevicePropKeyDeviceParent", out object parentId) && usbById.TryGetValue(Convert.ToString(parentId), out UsbData parent))
                    parent.UsbPorts.Add(usb);
                else
                    usbItems.Add(new UsbDataEx { Data = usb });
            }
            return usbItems;
        }
    }
}
