/*
 * Reads two 256-byte parameter blocks from a chosen sender card on the given port: one starting at
 * 0x02000000 and one at 0x02000100. Both reads use port 0 and scan board 0, so only the sender
 * index picks the device. Each method returns the bytes that ReceiveCommandBySender hands back.
 */
using LCT.Utils.Models;
using LCT.DataManager;


namespace SendCardManager.Parms
{
    /// <summary>
    /// 发送卡参数读写(0200区 参数、 0100区 状态)
    /// </summary>
    public class SenderParms
    {
        /// <summary>
        /// 读取发送卡0200参数区信息
        /// </summary>
        /// <param name="serverProxy"></param>
        /// <param name="selectedPortName"></param>
        /// <param name="senderIndex"> 0x00 </param>
        /// <returns></returns>
        public byte[] ReadSender0200(Nova.LCT.Message.Client.ILCTServerBaseProxy serverProxy, string selectedPortName, byte senderIndex = 0)
        {
            // Only the sender index varies. The redundancy, low-delay and work-type registers
            // written elsewhere (0x02000018, 0x02000074, 0x020001DF) fall inside the blocks these
            // two reads cover.
            ScanBoardPositionNew scanBdPosition = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = senderIndex,
                PortIndex = 0,
                ScanBdIndex = 0
            };
            return TGDataManager.MarsDataSend.ReceiveCommandBySender(serverProxy, scanBdPosition,
                0x02000000u,string.Empty, 256);
        }

        /// <summary>
        /// 读取发送卡0100参数区信息
        /// </summary>
        /// <param name="serverProxy"></param>
        /// <param name="selectedPortName"></param>
        /// <param name="senderIndex"> 0x00 </param>
        /// <returns></returns>
        public byte[] ReadSenderStart100(Nova.LCT.Message.Client.ILCTServerBaseProxy serverProxy, string selectedPortName,
                                      byte senderIndex = 0)
        {
            ScanBoardPositionNew scanBdPosition = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = senderIndex,
                PortIndex = 0,
                ScanBdIndex = 0
            };
            // This block starts where the first one ends (0x02000000 + 256), so the two reads
            // together span 0x02000000 to 0x020001FF.
            return TGDataManager.MarsDataSend.ReceiveCommandBySender(serverProxy, scanBdPosition,
               0x02000100u, string.Empty, 256);
        }



    }
}
