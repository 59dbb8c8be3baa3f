/*
 * Sets each output port's redundancy role on all senders and reads back the sender redundancy
 * table. SetALLPortReduState broadcasts one master/slave byte to a per-port address that
 * GetMasterAddr derives from four fixed bases. GetSenderReduInfoList reads a flagged,
 * length-prefixed block at 0x05065000 in one or two reads, then hands the assembled bytes to
 * SoftWareSpaceAnalyser for parsing. The two public methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Nova.LCT.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor;
using LCT.Utils.Models;
using LCT.DataManager;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;

namespace SendCardManager.Redu
{
    /// <summary>
    /// 冗余设置 冗余类型
    /// </summary>
    public class ReduManager
    {
        /// <summary>
        /// 设置冗余类型
        /// </summary>
        /// <param name="serverProxy">The server proxy.</param>
        /// <param name="selectedPortName">Name of the selected port.</param>
        /// <param name="isMaster">主将，默认为true</param>
        /// <returns></returns>
        public bool SetALLPortReduState(ILCTServerBaseProxy serverProxy, string selectedPortName,int PortCount, bool isMaster = true)
        {
            byte[] reduState = new byte[1];
            // 0 marks master and 0x80 marks slave, and the same byte goes to every port.
            reduState[0] = (isMaster ? (byte)0 : (byte)0x80);
            // The sender index is the broadcast address, so every sender takes the write. The port
            // is chosen by the address from GetMasterAddr, not by PortIndex.
            ScanBoardPositionNew position = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = (int)TGDataManager.SendSystemAddress.SENDER_BROADCAST_ADDRESS,
                PortIndex = 0,
                ScanBdIndex = 0
            };

            // Ports are written in order and the loop stops at the first failure, returning false
            // with the earlier ports already changed. A PortCount of 0 writes nothing and returns
            // true.
            for (int i = 0; i < PortCount; i++)
            {

                if (TGDataManager.MarsDataSend.SendCommandBySender(serverProxy, position,
                 GetMasterAddr(i),string.Empty, reduState) == false)
                {
                    return false;
                }
            }

            return true;

        }
        /// <summary>
        /// 获取冗余区域状态
        /// </summary>
        /// <param name="serverProxy">The server proxy.</param>
        /// <param name="selectedPortName">Name of the selected port.</param>
        /// <returns></returns>
        public List<SenderRedundancyInfo> GetSenderReduInfoList(ILCTServerBaseProxy serverProxy, string selectedPortName)
        {
            List<SenderRedundancyInfo> nowReduInfoList = new List<SenderRedundancyInfo>();
            ScanBoardPositionNew position = new ScanBoardPositionNew
            {
                SelectedPortName = selectedPortName,
                SenderIndex = 0,
                PortIndex = 0,
                ScanBdIndex = 0
            };
            byte[] view = TGDataManager.MarsDataSend.ReceiveCommandBySender(serverProxy, position,
                0x05065000u, "", 256);
            // A missing or short first read yields an empty list rather than null, as does every
            // later failure.
            if ((view == null) || (view.Length < 256))
            {
                return nowReduInfoList;
            }
            byte[] reduFlag = new byte[4];

            // The first 4 bytes, read as ASCII, must equal RedundancyInfoAccessor.ReduFlag before
            // anything else is parsed.
            Array.Copy(view, 0, reduFlag, 0, reduFlag.Length);
            string reduFlagStr = Encoding.ASCII.GetString(reduFlag);
            if (reduFlagStr != RedundancyInfoAccessor.ReduFlag)
            {
                return nowReduInfoList;
            }

            // Bytes 8 and 9 hold the payload length, low byte first, after a 10-byte header. For
            // example, view[8]=0x20 and view[9]=0x01 give 288, which makes a 298-byte record.
            int infoLen = (view[9] << 8) + view[8];

            byte[] needReceiveArray = new byte[infoLen + 10];

            // A record of up to 256 bytes is already in the first read. A longer one needs the
            // rest fetched from 0x05065000 + 256, for example 42 more bytes for a 298-byte record.
            if (infoLen + 10 <= 256)
            {
                Array.Copy(view, 0, needReceiveArray, 0, needReceiveArray.Length);
            }
            else
            {
                byte[] recLeftArr = TGDataManager.MarsDataSend.ReceiveCommandBySender(serverProxy, position,
               0x05065000u + 256, "", infoLen + 10 - 256);
                if ((recLeftArr == null) || (recLeftArr.Length < needReceiveArray.Length - view.Length))
                {
                    return nowReduInfoList;
                }
                //将第一批数据复制过来
                Array.Copy(view, 0, needReceiveArray, 0, view.Length);
                //将第二批的数据复制过来
                Array.Copy(recLeftArr, 0, needReceiveArray, view.Length, needReceiveArray.Length - view.Length);
            }

            // The parser fills reduCheckKey, but this method ignores it.
            ushort reduCheckKey;
            List<SenderRedundancyInfo> reduInfoList = new List<SenderRedundancyInfo>();
            bool getInfoFlag = SoftWareSpaceAnalyser.ArrayToSenderRedundanceInfo(needReceiveArray, ref reduInfoList, out reduCheckKey);
            if (getInfoFlag)
            {
                return reduInfoList;
            }
            else
            {
                return nowReduInfoList;
            }


        }

        /// <summary>
        /// Maps a port index to its register. Ports 0-3 use 0x02000018 + i, 4-7 use 0x02000098 +
        /// (i-4), 8-15 use 0x02000100 + (i-8), and 16 upward use 0x02010040 + (i-16). For example,
        /// port 5 gives 0x02000099, port 13 gives 0x02000105 and port 17 gives 0x02010041.
        /// </summary>
        private uint GetMasterAddr(int portIndex)
        {
            uint masterAddr = 0x02000018u; //回送设置起始地址	
            if (portIndex >= 16)
            {
                masterAddr = 0x02010040u;
            }
            else if (portIndex >= 8)
            {
                masterAddr = 0x02000100u;
            }
            else if (portIndex >= 4)
            {
                masterAddr = 0x02000098u;
            }

            switch (portIndex)
            {
                case 0:
                    break;//回送设置起始地址	
                case 1:
                    masterAddr += 1;
                    break;
                case 2:
                    masterAddr += 2;
                    break;
                case 3:
                    masterAddr += 3;
                    break;
                case 4:
                    break;//回送设置起始地址	
                case 5:
                    masterAddr += 1;
                    break;
                case 6:
                    masterAddr += 2;
                    break;
                case 7:
                    masterAddr += 3;
                    break;
                case 8:
                    break;//回送设置起始地址	
                case 9:
                    masterAddr += 1;
                    break;
                case 10:
                    masterAddr += 2;
                    break;
                case 11:
                    masterAddr += 3;
                    break;
                case 12:
                    masterAddr += 4;
                    break;
                case 13:
                    masterAddr += 5;
                    break;
                case 14:
                    masterAddr += 6;
                    break;
                case 15:
                    masterAddr += 7;
                    break;
                default:
                    // For indices 16 and above the base is 0x02010040, so the offset counts from
                    // port 16.
                    masterAddr += (uint)(portIndex - 16);
                    break;
            }

            return masterAddr;
        }
    }
}
