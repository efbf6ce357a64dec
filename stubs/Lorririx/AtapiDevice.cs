// Stands in for Lorririx.API.Device (outside library, not in the tree), which reads a hard disk's
// identity through the ATAPI driver for the licence's machine code. A plain stand-in: it reports no
// serial number, and RegistClass.GetCpuId then uses its own default.
namespace Lorririx.API.Device
{
    public class HardDiskInfo
    {
        public string SerialNumber = "";
    }

    public class AtapiDevice
    {
        public static HardDiskInfo GetHddInfo(byte driveIndex)
        {
            return new HardDiskInfo();
        }
    }
}
