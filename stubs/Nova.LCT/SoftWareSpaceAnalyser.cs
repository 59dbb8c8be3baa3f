// Stand-in for the NovaStar SDK's reader of the stored sender redundancy record.
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>
    /// One redundancy entry: the slave port that backs up a master port.
    /// </summary>
    public class SenderRedundancyInfo
    {
        public byte MasterSenderIndex { get; set; }
        public byte MasterPortIndex { get; set; }
        public byte SlaveSenderIndex { get; set; }
        public byte SlavePortIndex { get; set; }
    }

    public static class SoftWareSpaceAnalyser
    {
        /// <summary>
        /// Reads the record: bytes 0-3 the flag, 4-5 the check key, 6-7 reserved, 8-9 the info length N,
        /// then N bytes of 4-byte entries (master sender, master port, slave sender, slave port).
        /// </summary>
        public static bool ArrayToSenderRedundanceInfo(byte[] data, ref List<SenderRedundancyInfo> infoList,
                                                       out ushort checkKey)
        {
            checkKey = 0;
            if (data == null || data.Length < 10)
            {
                return false;
            }
            int infoLen = data[8] | (data[9] << 8);
            if (data.Length < 10 + infoLen || infoLen % 4 != 0)
            {
                return false;
            }
            checkKey = (ushort)(data[4] | (data[5] << 8));
            for (int i = 10; i < 10 + infoLen; i += 4)
            {
                infoList.Add(new SenderRedundancyInfo
                {
                    MasterSenderIndex = data[i],
                    MasterPortIndex = data[i + 1],
                    SlaveSenderIndex = data[i + 2],
                    SlavePortIndex = data[i + 3]
                });
            }
            return true;
        }
    }
}
