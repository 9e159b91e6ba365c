using System;
using System.Runtime.InteropServices;
namespace HID
{
    /// <summary>
    /// 列表控制标志。
    /// </summary>
    /// <remarks>See SetupDiGetClassDevs in the DDK.</remarks>
    public enum DIGCF//枚举
    {
        /// <summary>
        /// Return only the device that is associated with the system default device interface, if one is set, for 
        /// the specified device interface classes.
        /// </summary>
        /// <remarks> This value is listed in the SetupAPI.h header file, but is not  found in the DDK online documentation.</remarks>
        /// <remarks>Only valid with DIGCF_DEVICEINTERFACE</remarks>
        ///仅返回指定设备接口类的系统默认设备接口 与DIGCF_DEVICEINTERFACE一起使用
        DIGCF_DEFAULT = 0x00000001, // only valid with DIGCF_DEVICEINTERFACE
        //返回当前设备 
        DIGCF_PRESENT = 0x00000002,
        //返回任何设备 
        DIGCF_ALLCLASSES = 0x00000004,
        //返回当前硬件配置文件中的一个设备
        DIGCF_PROFILE = 0x00000008,
        //需要接口支持 
        DIGCF_DEVICEINTERFACE = 0x00000010,
    }

    /// <summary>
    /// 定义了应用程序如何打开文件或设备。
    /// </summary>
    internal static class CREATIONDISPOSITION//应用程序如何打开文件 或者设备/USB
    {
        /// <summary>
        /// 创建一个新文件。如果文件已经存在，则函数失败。
        /// </summary>
        public const uint CREATE_NEW = 1;

        /// <summary>
        /// 创建一个新文件。如果文件已经存在，函数将覆盖文件及其属性。
        /// </summary>
        public const uint CREATE_ALWAYS = 2;

        /// <summary>
        /// 打开文件(如果存在)。如果文件不存在，则函数失败。
        /// </summary>
        public const uint OPEN_EXISTING = 3;

        /// <summary>
        /// 打开文件(如果存在)。如果该文件不存在，则该功能创建一个具有指定属性的文件;
        /// </summary>
        public const uint OPEN_ALWAYS = 4;

        /// <summary>
        /// 打开文件。文件必须已经存在。操作系统截短现有的文件，使其大小为零个字节，保持文件属性。调用进程必须打开文件的GENERIC_WRITE访问权限。
        /// </summary>
        public const uint TRUNCATE_EXISTING = 5;
    }
    /// <summary>
    /// Win32 CreateFile flag bits, combined with OR in dwFlagsAndAttributes. FILE_FLAG_OVERLAPPED
    /// is required for asynchronous reads and writes on the handle.
    /// </summary>
    static class FLAGSANDATTRIBUTES
    {
        public const uint FILE_FLAG_WRITE_THROUGH = 0x80000000u;
        public const uint FILE_FLAG_OVERLAPPED = 0x40000000u;
        public const uint FILE_FLAG_NO_BUFFERING = 0x20000000u;
        public const uint FILE_FLAG_RANDOM_ACCESS = 0x10000000u;
        public const uint FILE_FLAG_SEQUENTIAL_SCAN = 0x08000000u;
        public const uint FILE_FLAG_DELETE_ON_CLOSE = 0x04000000u;
        public const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000u;
        public const uint FILE_FLAG_POSIX_SEMANTICS = 0x01000000u;
        public const uint FILE_FLAG_OPEN_REPARSE_POINT = 0x00200000u;
        public const uint FILE_FLAG_OPEN_NO_RECALL = 0x00100000u;
        public const uint FILE_FLAG_FIRST_PIPE_INSTANCE = 0x00080000u;
    }
    /// <summary>
    /// 访问设备的请求的权限，普遍这个参数都是GENERIC_READ | GENERIC_WRITE
    /// </summary>
    static class DESIREDACCESS
    {
        /// <summary>
        /// 读
        /// </summary>
        public const uint GENERIC_READ = 0x80000000u;
        /// <summary>
        /// 写
        /// </summary>
        public const uint GENERIC_WRITE = 0x40000000u;
        /// <summary>
        /// 执行操作
        /// </summary>
        public const uint GENERIC_EXECUTE = 0x20000000u;
        /// <summary>
        /// 全部权限
        /// </summary>
        public const uint GENERIC_ALL = 0x10000000u;
    }
    /// <summary>
    /// MSDN===>DEV_BROADCAST_DEVICEINTERFACE
    /// </summary>
    public struct DEV_BROADCAST_DEVICEINTERFACE
    {
        /// <summary>
        /// The dbcc_size member must be set to the size of the structure, in bytes.
        /// </summary>
        public int dbcc_size;
        /// <summary>
        /// The device type, which determines what follows this structure.
        /// </summary>
        public int dbcc_devicetype;
        /// <summary>
        /// Native reserved field. It keeps dbcc_classguid at its native offset.
        /// </summary>
        public int dbcc_reserved;
        /// <summary>
        /// The device interface class GUID for the device interface that is being added or removed.
        /// </summary>
        public Guid dbcc_classguid;
        /// <summary>
        /// A zero-terminated string that names the device.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string dbcc_name;
    }
    /// <summary>
    /// Common prefix of every device broadcast. Check dbcc_devicetype here before marshalling the
    /// message as a larger struct.
    /// </summary>
    public struct DEV_BROADCAST_HDR
    {
        public int dbcc_size;// The dbcc_size member must be set to the size of the structure, in bytes.
        public int dbcc_devicetype;// The device type, which determines what follows this structure.
        public int dbcc_reserved;// reserved
    }
    /// <summary>
    /// The SP_DEVICE_INTERFACE_DETAIL_DATA structure contains the path for a device interface.
    /// 设备接口对象
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
    {
        /// <summary>
        /// The cbSize member must be set to the number of bytes in the fixed portion of the structure.
        /// </summary>
        internal int cbSize; //注意，这里的cbSize来自C++特性，指针一般空间是8字节，但是这里只按照指定大小为2提取参数 -8+ 2= 6
        /// <summary>
        /// A NULL-terminated string that contains the device interface path.
        /// </summary>
        internal short devicePath;
    }

    /// <summary>
    /// This structure identifies a device interface.
    /// 设备列表的其中一个
    /// </summary>
    public struct SP_DEVICE_INTERFACE_DATA
    {
        /// <summary>
        /// The size, in bytes, of the SP_DEVICE_INTERFACE_DATA structure.
        /// </summary>
        public int cbSize;
        /// <summary>
        /// GUID个对象
        /// </summary>
        public Guid interfaceClassGuid;
        /// <summary>
        /// 标识接口与设备的关系
        /// </summary>   
        public int flags;
        /// <summary>
        /// Reserved for future use.
        /// </summary>
        public int reserved;
    }

    /// <summary>
    /// The HIDD_ATTRIBUTES structure contains vendor information about a top-level collection.
    /// </summary>
    public struct HIDD_ATTRIBUTES
    {
        /// <summary>
        /// 结构体的大小
        /// </summary>
        public int Size;
        /// <summary>
        /// 供应商编号
        /// </summary>
        public ushort VendorID;
        /// <summary>
        /// 产品编号
        /// </summary>
        public ushort ProductID;
        /// <summary>
        /// 设备版本号
        /// </summary>
        public ushort VersionNumber;
    }

    /// <summary>
    /// The HIDP_CAPS structure contains information about a top-level collection's capabilities.
    /// </summary>
    public struct HIDP_CAPS
    {
        /// <summary>
        /// 设置该设备的功能
        /// </summary>
        public ushort Usage;

        /// <summary>
        /// Usage is meaningful only together with UsagePage.
        /// </summary>
        public ushort UsagePage;
        /// <summary>
        /// 输入报告的长度
        /// </summary>
        public ushort InputReportByteLength;
        /// <summary>
        /// 输出报告的长度
        /// </summary>
        public ushort OutputReportByteLength;
        /// <summary>
        /// 特征报告的长度
        /// </summary>
        public ushort FeatureReportByteLength;
        /// <summary>
        /// Must be exactly 17 values. A different count moves every field after this one.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]//用于扩展的
        public ushort[] Reserved;

        /// <summary>
        /// Marshalling is positional, so these fields must keep the native HIDP_CAPS order.
        /// </summary>
        public ushort NumberLinkCollectionNodes;
        public ushort NumberInputButtonCaps;
        public ushort NumberInputValueCaps;
        public ushort NumberInputDataIndices;
        public ushort NumberOutputButtonCaps;
        public ushort NumberOutputValueCaps;
        public ushort NumberOutputDataIndices;
        public ushort NumberFeatureButtonCaps;
        public ushort NumberFeatureValueCaps;
        public ushort NumberFeatureDataIndices;
    }

    /// <summary>
    /// Values of the USB bDescriptorType byte.
    /// </summary>
    public enum DESCRIPTOR
    {
        DEVICE_DESCRIPTOR = 0x01,
        CONFIGURATION_DESCRIPTOR = 0x02,
        STRING_DESCRIPTOR = 0x03,
        INTERFACE_DESCRIPTOR = 0x04,
        ENDPOINT_DESCRIPTOR = 0x05,
    }
    /// <summary>
    /// Field order follows the descriptor bytes, 9 in all. Reordering changes how bytes map to
    /// fields.
    /// </summary>
    public struct CONFIGURATION_DESCRIPTOR_STRUCT
    {
        private byte bLength;
        private byte bDescriptorType;
        /// <summary>
        /// Total length of the configuration, including the interface and endpoint descriptors that
        /// follow it.
        /// </summary>
        private UInt16 wTotalLength;
        private byte bNumInterfaces;
        private byte bConfigurationValue;
        private byte iConfiguration;
        private byte bmAttributes;
        private byte MaxPower;
    }
    /// <summary>
    /// Field order follows the 18-byte device descriptor.
    /// </summary>
    public struct DEVICE_DCESCRIPTOR_STRUCT
    {
        private byte bLength;
        private byte bDescriptorType;
        private UInt16 bcdUSB;
        private byte bDeviceClass;
        private byte bDeviceSubClass;
        private byte bDeviceProtocol;
        private byte bMaxPacketSize0;
        private UInt16 idVendor;
        private UInt16 idProduct;
        private UInt16 bcdDevice;
        private byte iManufacturer;
        private byte iProduct;
        private byte iSerialNumber;
        private byte bNumConfigurations;
    }
    /// <summary>
    /// Field order follows the 7-byte endpoint descriptor.
    /// </summary>
    public struct ENDPOINT_DESCRIPTOR_STRUCT
    {
        private byte bLength;
        private byte bDescriptorType;
        /// <summary>
        /// Bit 7 gives the direction (1 = IN), and the low bits give the endpoint number.
        /// </summary>
        private byte bEndpointAddress;
        private byte bmAttributes;
        private UInt16 wMaxPacketSize;
        private byte bInterval;
    }
}
