using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A mouse and how it is connected
    /// </summary>
    public class MousePeripheralData
    {
        public MouseData MouseData { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: A mouse as its retriever returns it
    /// </summary>
    public class MouseDataEx
    {
        public MouseData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a mouse
    /// </summary>
    public class MouseData
    {
        public string DeviceID { get; set; }
    }
}
