using LCT.Utils.Models;
using LCT.DataManager;
using Nova.LCT.Message.Client;

namespace SendCardManager
{
    /// <summary>
    /// 发送卡工作方式（Sender Work type）
    /// </summary>
    public class SenderWorkType
    {
        /// <summary>
        /// 发送卡工作方式
        /// </summary>
        /// <param name="serverProxy">The server proxy.</param>
        /// <param name="selectedPortName">Name of the selected port.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public bool SendWorkType(ILCTServerBaseProxy serverProxy, string selectedPortName, byte data)
        {
            // All three broadcast addresses are used, so every sender, port and scan board gets
            // the write.
            ScanBoardPositionNew scanBdPosition = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = (int)TGDataManager.SendSystemAddress.SENDER_BROADCAST_ADDRESS,
                PortIndex = (int)TGDataManager.SendSystemAddress.PORT_BROADCAST_ADDRESS,
                ScanBdIndex = (int)TGDataManager.SendSystemAddress.SCANBOARD_BROADCAST_ADDRESS
            };

            // Writes the given byte unchanged to 0x020001DF, with no range check.
            return TGDataManager.MarsDataSend.SendCommandBySender(serverProxy, scanBdPosition,
           0x020001DFu,string.Empty, new byte[]{data});
        }

    }
}
