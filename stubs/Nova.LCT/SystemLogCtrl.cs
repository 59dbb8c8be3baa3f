// Stand-in for the NovaStar SDK's system log: it writes the message to standard error.
using System;

namespace Nova.LCT.GigabitSystem.Log
{
    public static class SystemLogCtrl
    {
        public static void Error(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
