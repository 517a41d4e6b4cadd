using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: An audio input or output and how it is connected
    /// </summary>
    public class AudioInputOutputPeripheralData
    {
        public AudioInputOutputData AudioInputOutputInfo { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: An audio input or output as its retriever returns it
    /// </summary>
    public class AudioInputOutputDataEx
    {
        public AudioInputOutputData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of an audio input or output
    /// </summary>
    public class AudioInputOutputData
    {
        public string DeviceInstanceId { get; set; }
    }
}
