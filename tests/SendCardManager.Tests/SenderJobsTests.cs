/*
 * Checks the sender-card jobs against an in-memory proxy that has one port, COM1. Each test writes
 * registers directly with Write, runs a job, and inspects the resulting bytes with Read or the
 * job's own reader. The name COM9 is never connected, so it drives the failure paths: null, false
 * or empty results.
 */
using System.Collections.Generic;
using LCT.Global;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using SendCardManager._220w;
using SendCardManager.Parms;
using SendCardManager.Redu;
using Xunit;

namespace SendCardManager.Tests
{
    public class SenderJobsTests
    {
        private const string Port = "COM1";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with empty registers
        /// that read as 0.
        /// </summary>
        private readonly LCTServerBaseProxy proxy = new LCTServerBaseProxy(Port);

        private void Write(uint address, params byte[] data)
        {
            // This proxy ignores the indices, the target flag and the timeout; only the port and
            // address decide where the bytes go.
            proxy.WriteData(Port, 0, 0, 0, false, address, data, 0);
        }

        private byte Read(uint address)
        {
            // Addresses never written read back as 0, so untouched bytes can be asserted as 0x00.
            return proxy.ReadData(Port, 0, 0, 0, address, 1, 0)[0];
        }

        [Fact]
        public void ReadSender0200_ReadsTheParameterArea()
        {
            // These mark the first and last bytes of the 256-byte area at 0x02000000, to prove the
            // read covers exactly that range.
            Write(0x02000000u, 0x11);
            Write(0x020000FFu, 0x22);

            byte[] area = new SenderParms().ReadSender0200(proxy, Port);

            Assert.Equal(256, area.Length);
            Assert.Equal(0x11, area[0]);
            Assert.Equal(0x22, area[255]);
            Assert.Null(new SenderParms().ReadSender0200(proxy, "COM9"));
        }

        [Fact]
        public void ReadSenderStart100_ReadsTheStatusArea()
        {
            Write(0x02000100u, 0x33);

            byte[] area = new SenderParms().ReadSenderStart100(proxy, Port);

            Assert.Equal(256, area.Length);
            Assert.Equal(0x33, area[0]);
        }

        [Fact]
        public void SendWorkType_SetsTheWorkTypeInTheStatusArea()
        {
            Assert.True(new SenderWorkType().SendWorkType(proxy, Port, 0x03));

            // The work type lands at offset 0xDF of the area at 0x02000100, which is absolute
            // address 0x020001DF.
            Assert.Equal(0x03, new SenderParms().ReadSenderStart100(proxy, Port)[0xDF]);
        }

        [Fact]
        public void LowDelay_ReadsBackWhatWasSent()
        {
            var lowDelay = new LowDelay.LowDelay();

            // After 0x78 is sent the state reads true; after 0x01 it reads false.
            Assert.True(lowDelay.SendLowDelayState(proxy, Port, 0x78));
            Assert.True(lowDelay.ReadLowDelayState(proxy, Port));
            Assert.True(lowDelay.SendLowDelayState(proxy, Port, 0x01));
            Assert.False(lowDelay.ReadLowDelayState(proxy, Port));
        }

        [Fact]
        public void SetALLPortReduState_SetsEveryPortAtItsAddress()
        {
            var redu = new ReduManager();
            // These are the last bytes expected in each range for 20 ports. The check at
            // 0x0200001C, just past the first range, proves that nothing spills over.
            uint[] lastOfEachRange = { 0x0200001Bu, 0x0200009Bu, 0x02000107u, 0x02010043u };

            Assert.True(redu.SetALLPortReduState(proxy, Port, 20, false));
            Assert.All(lastOfEachRange, address => Assert.Equal(0x80, Read(address)));
            Assert.Equal(0x00, Read(0x0200001Cu));
            // Without the fourth argument the same bytes must return to 0x00, whereas false set
            // them to 0x80.
            Assert.True(redu.SetALLPortReduState(proxy, Port, 20));
            Assert.All(lastOfEachRange, address => Assert.Equal(0x00, Read(address)));
        }

        [Fact]
        public void SetALLPortReduState_FailsOnAPortNotConnected()
        {
            Assert.False(new ReduManager().SetALLPortReduState(proxy, "COM9", 4));
        }

        /// <summary>
        /// Builds a record in the layout that ArrayToSenderRedundanceInfo parses. The ASCII flag
        /// fills bytes 0-3, the check key and reserved bytes stay 0, and the entry length is stored
        /// little-endian in bytes 8-9. Entry i has master sender i and slave port i+1, with its
        /// other bytes 0.
        /// </summary>
        private void WriteReduRecord(string flag, int entries)
        {
            byte[] record = new byte[10 + 4 * entries];
            System.Text.Encoding.ASCII.GetBytes(flag).CopyTo(record, 0);
            // For 70 entries the length is 280, which is 0x118, so byte 8 is 0x18 and byte 9 is
            // 0x01. This is why the theory also runs 70, making the length need both bytes.
            record[8] = (byte)(4 * entries);
            record[9] = (byte)((4 * entries) >> 8);
            for (int i = 0; i < entries; i++)
            {
                record[10 + 4 * i] = (byte)i;
                record[13 + 4 * i] = (byte)(i + 1);
            }
            // The record is stored at 0x05065000, the address GetSenderReduInfoList must read it
            // from.
            Write(0x05065000u, record);
        }

        [Theory]
        [InlineData(2)]
        [InlineData(70)]
        public void GetSenderReduInfoList_ReadsTheStoredEntries(int entries)
        {
            WriteReduRecord("REDU", entries);

            List<SenderRedundancyInfo> list = new ReduManager().GetSenderReduInfoList(proxy, Port);

            Assert.Equal(entries, list.Count);
            // The last entry was written with i = entries - 1, so its master sender is entries - 1
            // and its slave port is entries.
            Assert.Equal(entries - 1, list[entries - 1].MasterSenderIndex);
            Assert.Equal(entries, list[entries - 1].SlavePortIndex);
        }

        [Fact]
        public void GetSenderReduInfoList_IsEmptyForAWrongFlagOrAShortRead()
        {
            var redu = new ReduManager();
            // A flag other than REDU must yield an empty list, not an exception, and so must a
            // port that returns no data.
            WriteReduRecord("XXXX", 2);
            Assert.Empty(redu.GetSenderReduInfoList(proxy, Port));
            Assert.Empty(redu.GetSenderReduInfoList(proxy, "COM9"));
        }

        [Theory]
        [InlineData(8, Global.CurWorkMode.LINK)]
        [InlineData(4, Global.CurWorkMode.NOLOADMODE)]
        public void GetSendWorkMode_ReadsTheLoadMode(byte value, Global.CurWorkMode expected)
        {
            // 0x1300002C holds the load mode: 8 reads as LINK and 4 as NOLOADMODE.
            Write(0x1300002Cu, value);

            Assert.True(new MargeLoadContext(proxy, Port).GetSendWorkMode(out Global.CurWorkMode mode));
            Assert.Equal(expected, mode);
            Assert.False(new MargeLoadContext(proxy, "COM9").GetSendWorkMode(out mode));
        }

        [Fact]
        public void SetSourceCompressEnScan_WritesTheScannerRegister()
        {
            new MargeLoadContext(proxy, Port).SetSourceCompressEnScan();

            // The scanner job must leave 0x05 at 0x010000DC.
            Assert.Equal(0x05, Read(0x010000DCu));
        }

        [Fact]
        public void SetSourceCompressEnSender_Writes220wOrNot()
        {
            var context = new MargeLoadContext(proxy, Port);

            // true writes 0x08, the same value GetSendWorkMode reads as LINK, and false writes
            // 0x00.
            context.SetSourceCompressEnSender(true);
            Assert.Equal(0x08, Read(0x1300002Cu));
            context.SetSourceCompressEnSender(false);
            Assert.Equal(0x00, Read(0x1300002Cu));
        }
    }
}
