/*
 * Helpers that send reads and writes to sender and receiving cards through the LCT server proxy.
 * Each call passes the four coordinates of a ScanBoardPositionNew and a timeout to the proxy. When
 * a read returns null or a write returns false, the command name and address go to the system
 * error log. The proxy's result is then handed back unchanged. The three public write overloads
 * differ only in the scanner flag and the timeout, and all of them go through Send.
 */
using LCT.Utils.Models;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.Message.Client;

namespace LCT.DataManager
{
    public static class TGDataManager
    {
        /// <summary>
        /// 广播地址
        /// </summary>
        public enum SendSystemAddress
        {
            SENDER_BROADCAST_ADDRESS = 0xFF,
            /// <summary>
            /// Equal to SENDER_BROADCAST_ADDRESS, so converting 0xFF back to this enum cannot tell
            /// the two names apart.
            /// </summary>
            PORT_BROADCAST_ADDRESS = 0xFF,
            SCANBOARD_BROADCAST_ADDRESS = 0xFFFF
        }

        /// <summary>
        /// 命令超时(ms)
        /// </summary>
        public enum SendTimeOut
        {
            /// <summary>
            /// Timeout in milliseconds that every MarsDataSend call uses, unless a caller supplies
            /// a multiplier.
            /// </summary>
            SENDER_SIMPLYCOMMAND_TIMEOUT = 500
        }

        /// <summary>
        /// 超时倍数
        /// </summary>
        public enum SendTimeOutMulyiple
        {
            TIMEOUT_MULTIPLE_TWO = 2
        }

        /// <summary>
        /// 通过服务读写发送卡、接收卡
        /// </summary>
        public static class MarsDataSend
        {
            /// <summary>
            /// A null result means the read failed; it is logged and still returned as null, so
            /// callers must check it. On success the array holds length bytes from address onward.
            /// </summary>
            public static byte[] ReceiveCommandBySender(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position,
                                                        uint address, string name, int length)
            {
                byte[] data = serverProxy.ReadData(position.SelectedPortName, position.SenderIndex, position.PortIndex,
                    position.ScanBdIndex, address, length, (int)SendTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT);
                if (data == null)
                {
                    LogFailure(name, address);
                }
                return data;
            }

            public static bool SendCommandBySender(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position,
                                                   uint address, string name, byte[] data)
            {
                return Send(serverProxy, position, false, address, name, data,
                    (int)SendTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT);
            }

            /// <summary>
            /// The effective timeout is the product of the two enum values; for example, 500 × 2
            /// gives 1000 ms.
            /// </summary>
            public static bool SendCommandBySender(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position,
                                                   uint address, string name, byte[] data,
                                                   SendTimeOut timeOut, SendTimeOutMulyiple multiple)
            {
                return Send(serverProxy, position, false, address, name, data, (int)timeOut * (int)multiple);
            }

            public static bool SendCommandByScanner(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position,
                                                    uint address, string name, byte[] data)
            {
                return Send(serverProxy, position, true, address, name, data,
                    (int)SendTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT);
            }

            /// <summary>
            /// toScanner is passed to the proxy to pick the write target: false from the sender
            /// overloads, true from SendCommandByScanner.
            /// </summary>
            private static bool Send(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew position, bool toScanner,
                                     uint address, string name, byte[] data, int timeout)
            {
                bool sent = serverProxy.WriteData(position.SelectedPortName, position.SenderIndex, position.PortIndex,
                    position.ScanBdIndex, toScanner, address, data, timeout);
                if (!sent)
                {
                    LogFailure(name, address);
                }
                return sent;
            }

            private static void LogFailure(string name, uint address)
            {
                // X8 pads the address to eight hex digits, so 0x1300002C logs as 0x1300002C and
                // 0x100 logs as 0x00000100.
                SystemLogCtrl.Error(string.Format("MarsDataSend >> {0} >> 0x{1:X8} 命令失败", name, address));
            }
        }
    }
}
