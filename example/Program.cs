/*
 * Demonstrates the sender-card jobs against one connected port, COM1, printing each result. It
 * sets and reads back the work type, the low-delay state, and the redundancy state of four ports.
 * It then prints the load mode after the 220w compression flag is set. The proxy is an in-memory
 * register map, so every printed read-back comes from these same calls.
 */
using System;
using LCT.Global;
using Nova.LCT.Message.Client;
using SendCardManager;
using SendCardManager._220w;
using SendCardManager.Parms;
using SendCardManager.Redu;

// One port on the in-memory stand-in of the LCT server (stubs/Nova.LCT).
var proxy = new LCTServerBaseProxy("COM1");
var parms = new SenderParms();

Console.WriteLine($"SendWorkType(2): {new SenderWorkType().SendWorkType(proxy, "COM1", 2)}");
// Offset 0xDF of the 256-byte area at 0x02000100 is where the tests expect SendWorkType's value,
// so this should print 2.
Console.WriteLine($"work type in the 0x0100 area: {parms.ReadSenderStart100(proxy, "COM1")[0xDF]}");

var lowDelay = new SendCardManager.LowDelay.LowDelay();
Console.WriteLine($"SendLowDelayState(0x78): {lowDelay.SendLowDelayState(proxy, "COM1", 0x78)}");
Console.WriteLine($"ReadLowDelayState: {lowDelay.ReadLowDelayState(proxy, "COM1")}");

var redu = new ReduManager();
// The fourth argument false marks the ports as slave; the tests expect 0x80 in each port's
// redundancy byte for that.
Console.WriteLine($"SetALLPortReduState(4 ports, slave): {redu.SetALLPortReduState(proxy, "COM1", 4, false)}");
// 0x18-0x1B falls in the first redundancy range that the tests check after SetALLPortReduState.
Console.WriteLine($"0x0200 area, bytes 0x18-0x1B: {BitConverter.ToString(parms.ReadSender0200(proxy, "COM1"), 0x18, 4)}");

var context = new MargeLoadContext(proxy, "COM1");
context.SetSourceCompressEnSender(true);
context.GetSendWorkMode(out Global.CurWorkMode mode);
Console.WriteLine($"load mode after SetSourceCompressEnSender(220w): {mode}");
