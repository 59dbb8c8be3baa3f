// Stand-in for the NovaStar SDK's accessor of the stored redundancy record: only its flag.
namespace Nova.LCT.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor
{
    public class RedundancyInfoAccessor
    {
        /// <summary>
        /// The 4-character ASCII flag that opens a valid redundancy record.
        /// </summary>
        public const string ReduFlag = "REDU";
    }
}
