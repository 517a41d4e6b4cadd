using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Identifiers;
using Torritix.TechHub.Sdk.Common.Utilities.Extensions;
using Torritix.TechHub.Sdk.Common.Utilities.Helpers;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    /// <summary>
    /// Purpose: To get a list of peripheral data devices
    /// </summary>
    public class PeripheralRetriever : DebugExProperty, IPeripheralRetriever
    {
        private readonly IDtpLog _log;

        /// <summary>
        /// Replaced in the constructor; the initial empty list is never used for lookups.
        /// </summary>
        private List<Device> allDevices = new List<Device>();

        /// <summary>
        /// Purpose: C'tor
        /// </summary>
        /// <param name="log">Debug Logging</param>
        public PeripheralRetriever(IDtpLog log)
        {
            // The device list is read once, here, and every later lookup in this instance uses
            // this snapshot, so devices attached after construction resolve as unknown.
            allDevices = DeviceManagement.GetDevices("", null).ToList();

            _log = log;
        }

        /// <summary>
        /// Purpose: This function will refer to different query/code to check which product is current using and return a full list of product data.
        /// </summary>
        /// <returns>List that stores the collected peripheral information</returns>
        public List<PeripheralInfoEx> GetAllPeripheralData()
        {
            // Always returns a list of exactly one snapshot.
            List<PeripheralInfoEx> peripheralInfos = new()
            {
                CreatePeripheralInformation()
            };
            return peripheralInfos;
        }

        /// <summary>
        /// Purpose: Helper function to create a peripheral item information
        /// </summary>
        /// <returns>The collected peripheral information</returns>
        private PeripheralInfoEx CreatePeripheralInformation()
        {
            var connectedBluetoothItems = new List<ConnectedBluetoothPeripheralData>();
            try
            {
                // Each category sits in its own try block, so one retriever throwing leaves that
                // category empty and the rest still collected. A null result is treated the same
                // as an empty one.
                List<ConnectedBluetoothStaticDataEx> connectedBluetoothStaticDataExItems = new ConnectedBluetoothRetriever(_log).GetAllConnectedBluetoothData();
                if (connectedBluetoothStaticDataExItems != null)
                {
                    connectedBluetoothItems = connectedBluetoothStaticDataExItems.Select(bluetooth => new ConnectedBluetoothPeripheralData
                    {
                        ConnectedBluetoothStaticData = bluetooth.Data,
                        ConnectionType = GetDeviceConnection(bluetooth.Data.ConnectedBluetoothInfo.DeviceInstanceId)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "ConnectedBluetoothRetriever: Fail to get this product, skip to next.");
            }
            

            var monitors = new List<MonitorPeripheralData>();
            try
            {
                var monitorExs = new MonitorInfoRetriever(_log).GetAllMonitors();
                if (monitorExs != null)
                {
                    monitors = monitorExs.Select(monitor => new MonitorPeripheralData()
                    {
                        MonitorInfo = monitor.Info,
                        ConnectionType = GetDeviceConnection(monitor.Info.DeviceKey)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "MonitorInfoRetriever: Fail to get this product, skip to next.");
            }

            var audioInputOutputItems = new List<AudioInputOutputPeripheralData>();
            try
            {
                List<AudioInputOutputDataEx> audioInputOutputDataExItems = new AudioInputOutputRetriever(_log).GetAllAudioInputOutputData();
                if (audioInputOutputDataExItems != null)
                {
                    audioInputOutputItems = audioInputOutputDataExItems.Select(audio => new AudioInputOutputPeripheralData
                    {
                        AudioInputOutputInfo = audio.Data,
                        ConnectionType = GetDeviceConnection(audio.Data.DeviceInstanceId)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "AudioInputOutputRetriever: Fail to get this product, skip to next.");
            }

            var cameraItems = new List<CameraPeripheralData>();
            try
            {
                List<CameraDataEx> cameraDataExItems = new CameraRetriever(_log).GetAllCameraData();
                if (cameraDataExItems != null)
                {
                    cameraItems = cameraDataExItems.Select(camera => new CameraPeripheralData
                    {
                        CameraInfo = camera.Data,
                        ConnectionType = GetDeviceConnection(camera.Data.DeviceInstanceId)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "CameraRetriever: Fail to get this product, skip to next.");
            }

            var keyboardItems = new List<KeyboardPeripheralData>();
            try
            {
                List<KeyboardDataEx> keyboardDataExItems = new KeyboardRetriever(_log).GetAllKeyboardData();
                if (keyboardDataExItems != null)
                {
                    keyboardItems = keyboardDataExItems.Select(keyboard => new KeyboardPeripheralData()
                    {
                        KeyboardData = keyboard.Data,
                        ConnectionType = GetDeviceConnection(keyboard.Data.DeviceID)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "KeyboardRetriever: Fail to get this product, skip to next.");
            }

            var mouseItems = new List<MousePeripheralData>();
            try
            {
                List<MouseDataEx> mouseDataExItems = new MouseRetriever(_log).GetAllMouseData();
                if (mouseDataExItems != null)
                {
                    mouseItems = mouseDataExItems.Select(mouse => new MousePeripheralData()
                    {
                        MouseData = mouse.Data,
                        ConnectionType = GetDeviceConnection(mouse.Data.DeviceID)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "MouseRetriever: Fail to get this product, skip to next.");
            }

            var printerItems = new List<PrinterPeripheralData>();
            try
            {
                List<PrinterDataEx> printerDataExItems = new PrinterRetriever(_log).GetAllPrinterData();
                if (printerDataExItems != null)
                {
                    printerItems = printerDataExItems.Select(printer => new PrinterPeripheralData
                    {
                        PrinterData = printer.Data,
                        ConnectionType = GetDeviceConnection(printer.Data.DeviceInstanceId)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "PrinterRetriever: Fail to get this product, skip to next.");
            }

            var usbItems = new List<UsbPeripheralData>();
            try
            {
                List<UsbDataEx> usbDataExItems = new UsbRetriever(_log).GetAllUSBData();
                if (usbDataExItems != null)
                {
                    usbItems = usbDataExItems.Select(usbData => new UsbPeripheralData
                    {
                        UsbData = usbData.Data,
                        ConnectionType = GetDeviceConnection(usbData.Data.DeviceInstanceId)
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failure during the collection of peripheral information.").Debug(ex, "UsbRetriever: Fail to get this product, skip to next.");
            }

            // The collection time is taken after all retrievers have run, not before.
            PeripheralInfoEx peripheralInfo = new()
            {
                ItemId = new ItemId("PeripheralInfo"),
                CollectionTime = DateTimeOffset.UtcNow
            };

            // Repeated fields are filled with collection initializers, which add every element;
            // empty lists give empty fields.
            peripheralInfo.Data = new PeripheralInfo()
            {
                MonitorPeripheralData = { monitors },
                ConnectedBluetoothPeripheralData = { connectedBluetoothItems },
                AudioInputOutputPeripheralData = { audioInputOutputItems },
                CameraPeripheralData = { cameraItems },
                KeyboardPeripheralData = { keyboardItems },
                MousePeripheralData = { mouseItems },
                PrinterPeripheralData = { printerItems },
                UsbPeripheralData = { usbItems },
            };

            // Cycle through each usb and set the connection for all of the ports
            peripheralInfo.Data.UsbPeripheralData.ForEach(usb =>
            {
                SetUsbPortConnectionType(usb);
            });

            // Runs only after every port tree has been built, because flattening clears
            // UsbData.UsbPorts, which SetUsbPortConnectionType reads to create the child entries.
            // Swapping the two passes would leave every device with no ports.
            peripheralInfo.Data.UsbPeripheralData.ForEach(usbPort =>
            {
                // Only a top level usb will have a port so anything less will clear the port and remove it
                if (usbPort.UsbData.UsbPorts.Count > 0 && usbPort.UsbData.UsbPorts.Any())
                    ClearUsbPorts(usbPort);
            });

            return peripheralInfo;
        }

        /// <summary>
        /// Purpose: Helper function to match up the connection for each ports of a usb device.
        /// </summary>
        private void SetUsbPortConnectionType(UsbPeripheralData usbPeripheralData)
        {
            // Use the first root devices connection to call the rest of the helper and iterate over the ports
            usbPeripheralData.ConnectionType = GetDeviceConnection(usbPeripheralData.UsbData.DeviceInstanceId);

            // A leaf device keeps the connection set above and gets no child entries.
            if (!usbPeripheralData.UsbData.UsbPorts.Any())
                return;

            // There are possibly more than 1 port associated but they use the same connection so just cycle through and match all of them
            foreach (var port in usbPeripheralData.UsbData.UsbPorts)
            {
                UsbPeripheralData portData = new UsbPeripheralData()
                {
                    ConnectionType = GetDeviceConnection(port.DeviceInstanceId),
                    UsbData = port,
                };

                // Appends rather than replaces, so calling this twice on the same item would
                // duplicate its ports.
                usbPeripheralData.UsbPorts.Add(portData);
            }

            // There may also be ports within ports so look through them as well
            usbPeripheralData.UsbPorts.ForEach(u => SetUsbPortConnectionType(u));
        }

        /// <summary>
        /// Purpose: For the usb devices, it will aggregate all the port into a list as it go through, so the nested port in 1 port is store inside the list on its parent and as this repeat it won't clear them
        /// However this is messy and too much data for the ME to handle, so it will clear all found ports so that the list is completely flat and no ports within ports is included
        /// </summary>
        private void ClearUsbPorts(UsbPeripheralData usbPeripheralData)
        {
            // Only the raw nested list in UsbData is emptied; the UsbPorts list on the wrapper
            // built earlier keeps its entries, so the recursion still reaches every level. For
            // example, a hub with two ports each holding one device ends with all five UsbData
            // port lists empty.
            usbPeripheralData.UsbData.UsbPorts.Clear();
            foreach (var port in usbPeripheralData.UsbPorts)
            {
                ClearUsbPorts(port);
            }

        }

        /// <summary>
        /// Purpose: Determine how a device is connected by looking it up by its instance id or name
        /// </summary>
        /// <param name="deviceInstanceID">The instance id or name of the device</param>
        /// <returns>The connection of the device</returns>
        private DeviceConnection GetDeviceConnection(string deviceInstanceID)
        {
            // Matches on instance id first or display name, both compared case-insensitively, and
            // takes the first hit in device-list order. Monitors pass a device key and keyboards
            // or mice a device id here, so those only match when the string equals one of the two
            // properties. A null id throws on ToLower, which surfaces in the caller's try block
            // and drops that whole category.
            Device matchingDevice = allDevices.Where(x => (x.AvailableProperties.ContainsKey("DevicePropKeyDeviceInstanceId") && Convert.ToString(x.AvailableProperties["DevicePropKeyDeviceInstanceId"]).ToLower().Equals(deviceInstanceID.ToLower())) ||
            (x.AvailableProperties.ContainsKey("DevicePropKeyName") && Convert.ToString(x.AvailableProperties["DevicePropKeyName"]).ToLower().Equals(deviceInstanceID.ToLower()))).FirstOrDefault();

            if (matchingDevice == null)
                return DeviceConnection.UnknownDevice;

            // A matched device lacking this property is taken as outside the local machine container.
            if (!Convert.ToBoolean(matchingDevice.AvailableProperties.GetValueOrDefault("DevicePropKeyDeviceInLocalMachineContainer")))
            {
                // A device outside the local machine container counts as virtual only when its
                // configuration id contains "NO_DRV_LOCAL"; otherwise it is external.
                if (matchingDevice.AvailableProperties.ContainsKey("DevicePropKeyDeviceConfigurationId") && Convert.ToString(matchingDevice.AvailableProperties["DevicePropKeyDeviceConfigurationId"]).Contains("NO_DRV_LOCAL"))
                    return DeviceConnection.VirtualDevice;

                return DeviceConnection.ExternalDevice;
            }

            // Reached only when the device is in the local machine container.
            return DeviceConnection.InternalDevice;
        }
    }


    /// <summary>
    ///  This is the Win32 SetupDiGetClassDevs function collection of enums uses.
    ///  Use this enum to determine a type of Win32 device 
    /// </summary>
    public enum DeviceClass : uint
    {
        /// <summary>
        /// The members take consecutive values from 0 in declaration order, so inserting or
        /// reordering one shifts every value after it.
        /// </summary>
        GuidDevClass1394 = 0,
        GuidDevClass1394Debug,
        GuidDevClass61883,
        GuidDevClassAdapter,
        GuidDevClassAPMSupport,
        GuidDevClassAVC,
        GuidDevClassBattery,
        GuidDevClassBiometric,
        GuidDevClassBluetooth,
        GuidDevClassCDROM,
        GuidDevClassComputer,
        GuidDevClassDecoder,
        GuidDevClassDiskDrive,
        GuidDevClassDisplay,
        GuidDevClassDOT4,
        GuidDevClassDOT4Print,
        GuidDevClassEnum1394,
        GuidDevClassFDC,
        GuidDevClassFloppyDisk,
        GuidDevClassGps,
        GuidDevClassHDC,
        GuidDevClassHIDClass,
        GuidDevClassImage,
        GuidDevClassInfiniband,
        GuidDevClassInfrared,
        GuidDevClassKeyboard,
        GuidDevClassLegacyDriver,
        GuidDevClassMedia,
        GuidDevClassMediumChanger,
        GuidDevClassMemory,
        GuidDevClassModem,
        GuidDevClassMonitor,
        GuidDevClassMouse,
        GuidDevClassMTD,
        GuidDevClassMultifunction,
        GuidDevClassMultiportserial,
        GuidDevClassNet,
        GuidDevClassNetClient,
        GuidDevClassNetService,
        GuidDevClassNetTrans,
        GuidDevClassNoDriver,
        GuidDevClassPCMCIA,
        GuidDevClassPNPPrinters,
        GuidDevClassPorts,
        GuidDevClassPrinter,
        GuidDevClassPrinterupGrade,
        GuidDevClassProcessor,
        GuidDevClassSBP2,
        GuidDevClassSCSIAdapter,
        GuidDevClassSecurityAccelerator,
        GuidDevClassSensor,
        GuidDevClassSideShow,
        GuidDevClassSmartCardreader,
        GuidDevClassSound,
        GuidDevClassSystem,
        GuidDevClassTapeDrive,
        GuidDevClassUnknown,
        GuidDevClassUSB,
        GuidDevClassVolume,
        GuidDevClassVolumeSnapshot,
        GuidDevClassWCEUSBS,
        GuidDevClassWPD,
        GuidDevClassEHStorageSILO
    };

    /// <summary>
    /// The connection of the peripheral device
    /// </summary>
    public enum DeviceConnection
    {
        /// <summary>
        /// Unknown device
        /// </summary>
        UnknownDevice,
        /// <summary>
        /// On board device
        /// </summary>
        InternalDevice,
        /// <summary>
        /// Removable device
        /// </summary>
        ExternalDevice,
        /// <summary>
        /// Virtual device
        /// </summary>
        VirtualDevice
    }

    /// <summary>
    /// Purpose: The descriptions of "flags" which are referenced in the "SetupDiGetClassDevs" function
    /// There are more, but those are unused, this is needed for using the SetupDiGetClassDevs() function
    /// </summary>
    [Flags]
    public enum SetupDiGetClassDevsFlags
    {
        /// <summary>
        /// No flags
        /// </summary>
        Null = 0, 
        
        /// <summary>
        /// Return only the device that is associated with the system default device interface
        /// </summary>
        Default = 1,

        /// <summary>
        /// Return only currently present devices
        /// </summary>
        Present = 2, 

        /// <summary>
        /// Return a list of installed devices for all device setup classes or all device interface classes
        /// </summary>
        AllClasses = 4, 
        
        /// <summary>
        /// Return only devices that are part of the current hardware profile
        /// </summary>
        Profile = 8,

        /// <summary>
        /// Return devices that support device interfaces for the specified device interface classes
        /// </summary>
        DeviceInterface = 16
    };
}
