using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A monitor and how it is connected
    /// </summary>
    public class MonitorPeripheralData
    {
        public MonitorInfo MonitorInfo { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: A monitor as its retriever returns it
    /// </summary>
    public class MonitorInfoEx
    {
        public MonitorInfo Info { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a monitor
    /// </summary>
    public class MonitorInfo
    {
        public string DeviceKey { get; set; }
    }
}
