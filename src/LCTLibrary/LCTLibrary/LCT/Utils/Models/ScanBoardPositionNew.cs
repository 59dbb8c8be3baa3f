/*
 * Holds the port name and three indices that MarsDataSend passes, unchanged, into every proxy read
 * and write.
 */
namespace LCT.Utils.Models
{
    /// <summary>
    /// 命令的目标位置：通讯口、发送卡、网口、接收卡
    /// </summary>
    public class ScanBoardPositionNew
    {
        public string SelectedPortName { get; set; }

        public int SenderIndex { get; set; }

        public int PortIndex { get; set; }

        public int ScanBdIndex { get; set; }
    }
}
