using System.Collections.Generic;
using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A USB device and how it is connected
    /// </summary>
    public class UsbPeripheralData
    {
        public UsbData UsbData { get; set; }
        public DeviceConnection ConnectionType { get; set; }
        public List<UsbPeripheralData> UsbPorts { get; } = new();
    }

    /// <summary>
    /// Purpose: A USB device as its retriever returns it
    /// </summary>
    public class UsbDataEx
    {
        public UsbData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a USB device
    /// </summary>
    public class UsbData
    {
        public string DeviceInstanceId { get; set; }
        public List<UsbData> UsbPorts { get; } = new();
    }
}
