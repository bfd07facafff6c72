/*
 * Names the bucket weight types 1 through 24, from BucketType_NO_01 to BucketType_NO_24. Each
 * value is the same as the member's numeric suffix.
 */
namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 桶重量类型
    /// </summary>
    public enum BucketTypeEnum
    {        
		/// <summary>
		/// Values start at 1, not 0, so default(BucketTypeEnum) is undefined; casting an int from 1
		/// to 24 gives the member with the same number, e.g. (BucketTypeEnum)7 is BucketType_NO_07.
		/// </summary>
		BucketType_NO_01 = 1,
		BucketType_NO_02 = 2,
		BucketType_NO_03 = 3,
		BucketType_NO_04 = 4,
		BucketType_NO_05 = 5,
		BucketType_NO_06 = 6,
		BucketType_NO_07 = 7,
		BucketType_NO_08 = 8,
		BucketType_NO_09 = 9,
		BucketType_NO_10 = 10,
		BucketType_NO_11 = 11,
		BucketType_NO_12 = 12,
        BucketType_NO_13 = 13,
        BucketType_NO_14 = 14,
        BucketType_NO_15 = 15,
        BucketType_NO_16 = 16,
        BucketType_NO_17 = 17,
        BucketType_NO_18 = 18,
        BucketType_NO_19 = 19,
        BucketType_NO_20 = 20,
        BucketType_NO_21 = 21,
        BucketType_NO_22 = 22,
        BucketType_NO_23 = 23,
		BucketType_NO_24 = 24,   
    }
}
