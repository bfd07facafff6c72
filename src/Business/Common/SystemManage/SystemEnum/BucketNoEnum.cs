/*
 * Gives the numbered IDs 1 through 24 names, from NO_01 to NO_24. Each member's value equals its
 * two-digit suffix.
 */
using OPC.FendaFen.Business.Common.SystemManage.SystemEnum;

namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 对应的编号ID
    /// </summary>
    public enum BucketNoEnum
    {        
        /// <summary>
        /// No member has the value 0, so an unset field of this type holds 0, which matches no
        /// member name; (BucketNoEnum)5 is NO_05.
        /// </summary>
        NO_01 = 1,
        NO_02 = 2,
        NO_03 = 3,
        NO_04 = 4,
        NO_05 = 5,
        NO_06 = 6,
        NO_07 = 7,
        NO_08 = 8,
        NO_09 = 9,
        NO_10 = 10,
        NO_11 = 11,
        NO_12 = 12,
        NO_13 = 13,
        NO_14 = 14,
        NO_15 = 15,
        NO_16 = 16,
        NO_17 = 17,
        NO_18 = 18,
        NO_19 = 19,
        NO_20 = 20,
        NO_21 = 21,
        NO_22 = 22,
        NO_23 = 23,
		NO_24 = 24,
    }
}
