/*
 * Reads and writes the sender's low-delay byte at 0x02000074. The reader fetches the whole
 * 256-byte block from 0x02000000 on sender 0 and tests offset 116, which is that same address. The
 * writer broadcasts one byte there to every sender, port and scan board.
 */
using LCT.Utils.Models;
using LCT.DataManager;

namespace SendCardManager.LowDelay
{
    /// <summary>
    /// 读取/设置 低延时状态模式
    /// </summary>
    public class LowDelay
    {
        public bool ReadLowDelayState(Nova.LCT.Message.Client.ILCTServerBaseProxy serverProxy, string selectedPortName)
        {
            ScanBoardPositionNew pos = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = 0,
                PortIndex = 0,
                ScanBdIndex = 0
            };
            byte[] view = TGDataManager.MarsDataSend.ReceiveCommandBySender(serverProxy,
                pos,
                0x02000000u,
                "",
                256);
            // A failed or short read returns false, the same result as low delay being off, so a
            // caller cannot tell the two apart.
            if ((view == null) || (view.Length < 256))
            {
                return false;
            }
            // Only 0x78 counts as on, and any other value, including other nonzero ones, returns
            // false.
            if (view[116] == 0x78)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 发送低延时
        /// </summary>
        /// <param name="serverProxy">The server proxy.</param>
        /// <param name="selectedPortName">Name of the selected port.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public bool SendLowDelayState(Nova.LCT.Message.Client.ILCTServerBaseProxy serverProxy, string selectedPortName, byte data)
        {
            ScanBoardPositionNew scanBdPosition = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = (int)TGDataManager.SendSystemAddress.SENDER_BROADCAST_ADDRESS,
                PortIndex = (int)TGDataManager.SendSystemAddress.PORT_BROADCAST_ADDRESS,
                ScanBdIndex = (int)TGDataManager.SendSystemAddress.SCANBOARD_BROADCAST_ADDRESS
            };

            // Whatever byte is passed gets written, so passing 0x78 makes a later
            // ReadLowDelayState on sender 0 return true.
            return TGDataManager.MarsDataSend.SendCommandBySender(serverProxy, scanBdPosition,
           0x02000074u, string.Empty, new byte[] { data });
        }
    }
}
