/*
 * Holds a server proxy and a port name so that work-mode reads and source-compression writes all
 * reach the same device. GetSendWorkMode reads one byte at 0x1300002C from sender 0 and maps it to
 * a CurWorkMode. SetSourceCompressEnSender writes that same address on all senders, and
 * SetSourceCompressEnScan writes 0x010000DC on all receiving cards. Both setters discard the send
 * result, so callers get no sign of failure.
 */
using LCT.DataManager;
using LCT.Utils.Models;
using Nova.LCT.Message.Client;
using LCT.Global;
using Nova.LCT.GigabitSystem.Log;

namespace SendCardManager._220w
{
    /// <summary>   A marge load context. </summary>
    public class MargeLoadContext
    {
        public ILCTServerBaseProxy ServerProxy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the selected prot.
        /// </summary>
        /// <value>
        /// The name of the selected prot.
        /// </value>
        public string SelectedProtName
        {
            get;
            set;
        }

        public MargeLoadContext(ILCTServerBaseProxy serverProxy, string selectedPortName)
        {
            this.ServerProxy = serverProxy;
            this.SelectedProtName = selectedPortName;
        }

        /// <summary>
        /// 读取载连接模式(负载模式或者级联模式)
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool GetSendWorkMode(out Global.CurWorkMode loadMode)
        {
            // loadMode is set first so that it holds NOLOADMODE on every false return.
            loadMode = Global.CurWorkMode.NOLOADMODE;
            // The port must be a key in the proxy's EquipmentTable. Otherwise the failure is
            // logged with the port name and no read is sent.
            if (!this.ServerProxy.EquipmentTable.ContainsKey(SelectedProtName))
            {
                SystemLogCtrl.Error("MargeLoadContext >> GetSendWorkMode >>获取带载模式失败，通讯口列表不包含此设备"+SelectedProtName);
                return false;
            }

            ScanBoardPositionNew position = new ScanBoardPositionNew
            {
                SelectedPortName = this.SelectedProtName,
                SenderIndex = 0,
                PortIndex = 0,
                ScanBdIndex = 0
            };
            byte[] read = TGDataManager.MarsDataSend.ReceiveCommandBySender(this.ServerProxy, position, 0x1300002Cu, "WorkMode", 1);

            if ((read == null) || (read.Length != 1))
            {
                return false;
            }
            // 0 and 4 map to NOLOADMODE and 8 maps to LINK. Any other byte is logged and treated
            // as NOLOADMODE, yet the method still returns true, so true only means one byte was
            // read.
            switch (read[0])
            {
                case 0://实际数据:outputmode//普通模式
                case 4:
                    loadMode = Global.CurWorkMode.NOLOADMODE;
                    break;
                case 8://实际数据:站点带方舱方法
                    loadMode = Global.CurWorkMode.LINK;
                    break;
                default:
                    SystemLogCtrl.Error(string.Format("220w:GetCurWorkMode获取带载模式:{0}", read[0]));
                    loadMode = Global.CurWorkMode.NOLOADMODE;
                    break;
            }

            return true;
        }

        /// <summary>
        /// 220w接收卡源压缩使能
        /// </summary>
        public void SetSourceCompressEnScan()
        {
            // Broadcasts 0x05 through the scanner path to every receiving card on every port of
            // every sender.
            TGDataManager.MarsDataSend.SendCommandByScanner(this.ServerProxy,
                new ScanBoardPositionNew
                {
                    SelectedPortName = SelectedProtName,
                    SenderIndex = (int)TGDataManager.SendSystemAddress.SENDER_BROADCAST_ADDRESS,
                    PortIndex = (int)TGDataManager.SendSystemAddress.PORT_BROADCAST_ADDRESS,
                    ScanBdIndex = (int)TGDataManager.SendSystemAddress.SCANBOARD_BROADCAST_ADDRESS
                }, 0x010000DCu, "SourceCompressEn", new byte[] { 0x05 });
        }

        /// <summary>
        /// Writes 0x08 when is220w is true and 0x00 otherwise to 0x1300002C, the address
        /// GetSendWorkMode reads. There 0x08 maps to LINK and 0x00 maps to NOLOADMODE.
        /// </summary>
        public void SetSourceCompressEnSender(bool is220w)
        {
            //[220w]:0x08
            //[非220w]:0x00
            byte[] dataByte = is220w ? new byte[] { 0x08 } : new byte[] { 0x00 };

            // This is the only call in this class that passes a timeout: the simple-command
            // timeout with multiple two.
            TGDataManager.MarsDataSend.SendCommandBySender(this.ServerProxy,
                new ScanBoardPositionNew
                {
                    SelectedPortName = SelectedProtName,
                    SenderIndex = (int)TGDataManager.SendSystemAddress.SENDER_BROADCAST_ADDRESS,
                    PortIndex = (int)TGDataManager.SendSystemAddress.PORT_BROADCAST_ADDRESS,
                    ScanBdIndex = (int)TGDataManager.SendSystemAddress.SCANBOARD_BROADCAST_ADDRESS
                },
                0x1300002Cu,
                "SetSendCard",
                dataByte,
                TGDataManager.SendTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                TGDataManager.SendTimeOutMulyiple.TIMEOUT_MULTIPLE_TWO);
        }
    }
}
