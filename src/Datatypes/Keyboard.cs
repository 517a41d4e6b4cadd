using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A keyboard and how it is connected
    /// </summary>
    public class KeyboardPeripheralData
    {
        public KeyboardData KeyboardData { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: A keyboard as its retriever returns it
    /// </summary>
    public class KeyboardDataEx
    {
        public KeyboardData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a keyboard
    /// </summary>
    public class KeyboardData
    {
        public string DeviceID { get; set; }
    }
}
