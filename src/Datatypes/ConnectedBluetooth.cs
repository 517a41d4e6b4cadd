using Torritix.TechHub.Plugins;

namespace Torritix.TechHub.Datatypes
{
    /// <summary>
    /// Purpose: A connected Bluetooth device and how it is connected
    /// </summary>
    public class ConnectedBluetoothPeripheralData
    {
        public ConnectedBluetoothStaticData ConnectedBluetoothStaticData { get; set; }
        public DeviceConnection ConnectionType { get; set; }
    }

    /// <summary>
    /// Purpose: A connected Bluetooth device as its retriever returns it
    /// </summary>
    public class ConnectedBluetoothStaticDataEx
    {
        public ConnectedBluetoothStaticData Data { get; set; }
    }

    /// <summary>
    /// Purpose: The data of a connected Bluetooth device
    /// </summary>
    public class ConnectedBluetoothStaticData
    {
        public ConnectedBluetoothInfo ConnectedBluetoothInfo { get; set; }
    }

    /// <summary>
    /// Purpose: The identity of a connected Bluetooth device
    /// </summary>
    public class ConnectedBluetoothInfo
    {
        public string DeviceInstanceId { get; set; }
    }
}
