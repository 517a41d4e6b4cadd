using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A camera and how it is connected
    /// </summary>
    public class CameraPeripheralData
    {
        public CameraData CameraInfo { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: A camera as its retriever returns it
    /// </summary>
    public class CameraDataEx
    {
        public CameraData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a camera
    /// </summary>
    public class CameraData
    {
        public string DeviceInstanceId { get; set; }
    }
}
