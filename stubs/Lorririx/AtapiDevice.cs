// SKELETON (issue 7 replaces it)
namespace Lorririx.API.Device
{
    public class HardDiskInfo { public string SerialNumber = ""; }
    public class AtapiDevice { public static HardDiskInfo GetHddInfo(byte driveIndex) { return new HardDiskInfo(); } }
}
