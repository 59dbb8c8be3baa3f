// Stand-in for the NovaStar SDK's client of the LCT server (Nova.LCT.Message.Client), and for the
// server and the sending cards that it commands: each connected port holds its card's registers in memory.
using System.Collections.Generic;

namespace Nova.LCT.Message.Client
{
    /// <summary>
    /// The connection to the LCT server, which reads and writes the cards' registers.
    /// </summary>
    public interface ILCTServerBaseProxy
    {
        /// <summary>
        /// The connected equipment by port name: here, each port's registers, bytes by address.
        /// </summary>
        Dictionary<string, Dictionary<uint, byte>> EquipmentTable { get; }

        byte[] ReadData(string portName, int senderIndex, int portIndex, int scanBdIndex,
                        uint address, int length, int timeout);

        bool WriteData(string portName, int senderIndex, int portIndex, int scanBdIndex, bool toScanner,
                       uint address, byte[] data, int timeout);
    }

    /// <summary>
    /// In-memory LCT server: one register memory per port, 0 where nothing was written.
    /// The indices, the target and the timeout do not change where bytes go.
    /// </summary>
    public class LCTServerBaseProxy : ILCTServerBaseProxy
    {
        public Dictionary<string, Dictionary<uint, byte>> EquipmentTable { get; } =
            new Dictionary<string, Dictionary<uint, byte>>();

        public LCTServerBaseProxy(params string[] portNames)
        {
            foreach (string portName in portNames)
            {
                EquipmentTable[portName] = new Dictionary<uint, byte>();
            }
        }

        public byte[] ReadData(string portName, int senderIndex, int portIndex, int scanBdIndex,
                               uint address, int length, int timeout)
        {
            if (!EquipmentTable.TryGetValue(portName, out Dictionary<uint, byte> memory))
            {
                return null;
            }
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                memory.TryGetValue(address + (uint)i, out data[i]);
            }
            return data;
        }

        public bool WriteData(string portName, int senderIndex, int portIndex, int scanBdIndex, bool toScanner,
                              uint address, byte[] data, int timeout)
        {
            if (!EquipmentTable.TryGetValue(portName, out Dictionary<uint, byte> memory))
            {
                return false;
            }
            for (int i = 0; i < data.Length; i++)
            {
                memory[address + (uint)i] = data[i];
            }
            return true;
        }
    }
}
