using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A printer and how it is connected
    /// </summary>
    public class PrinterPeripheralData
    {
        public PrinterData PrinterData { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: A printer as its retriever returns it
    /// </summary>
    public class PrinterDataEx
    {
        public PrinterData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a printer
    /// </summary>
    public class PrinterData
    {
        public string DeviceInstanceId { get; set; }
    }
}
