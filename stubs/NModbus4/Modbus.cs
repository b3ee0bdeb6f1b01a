// SKELETON - to be replaced
namespace Modbus.Device
{
    public interface IModbusMaster { Transport Transport { get; } void WriteMultipleCoils(byte s, ushort a, bool[] d); }
    public class Transport { public int Retries; public int ReadTimeout; }
    public static class ModbusSerialMaster { public static IModbusMaster CreateRtu(System.IO.Ports.SerialPort p) => null; }
}
