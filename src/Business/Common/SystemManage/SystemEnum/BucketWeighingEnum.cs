/*
 * Names the in-bucket material weight entries 1 through 24, from Bucket_NO_01 to Bucket_NO_24.
 * Each value equals its two-digit suffix.
 */
namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 桶内料重
    /// </summary>
    public enum BucketWeighingEnum
    {
		/// <summary>
		/// There is no zero member, so a default value is not defined; (BucketWeighingEnum)12 is
		/// Bucket_NO_12.
		/// </summary>
		Bucket_NO_01 = 1,
		Bucket_NO_02 = 2,
		Bucket_NO_03 = 3,
		Bucket_NO_04 = 4,
		Bucket_NO_05 = 5,
		Bucket_NO_06 = 6,
		Bucket_NO_07 = 7,
		Bucket_NO_08 = 8,
		Bucket_NO_09 = 9,
		Bucket_NO_10 = 10,
		Bucket_NO_11 = 11,
		Bucket_NO_12 = 12,
        Bucket_NO_13 = 13,
        Bucket_NO_14 = 14,
        Bucket_NO_15 = 15,
        Bucket_NO_16 = 16,
        Bucket_NO_17 = 17,
        Bucket_NO_18 = 18,
        Bucket_NO_19 = 19,
        Bucket_NO_20 = 20,
        Bucket_NO_21 = 21,
        Bucket_NO_22 = 22,
        Bucket_NO_23 = 23,
		Bucket_NO_24 = 24,   
    }
}
