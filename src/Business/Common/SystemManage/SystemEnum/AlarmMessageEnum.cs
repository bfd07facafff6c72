namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// Each per-station alarm is a block base plus the station number in its name: metering timeout
    /// 0, metering overproof 100, weight-check overproof 200, motor overload 300, abnormal 400,
    /// stable timeout 500, low level 600. Example: 107 is 100 + 7, MeteringOverproof_NO_7.
    /// </summary>
    public enum AlarmMessageEnum
    {            
        /// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_1 = 1,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_2 = 2,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_3 = 3,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_4 = 4,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_5 = 5,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_6 = 6,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_7 = 7,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_8 = 8,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_9 = 9,

		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_10 = 10,
		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_11 = 11,
		/// <summary>
		/// 计量超时
		/// </summary>
		MeteringTimeout_NO_12 = 12,
        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_13 = 13,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_14 = 14,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_15 = 15,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_16 = 16,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_17 = 17,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_18 = 18,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_19 = 19,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_20 = 20,

        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_21 = 21,
        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_22 = 22,
        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_23 = 23,
        /// <summary>
        /// 计量超时
        /// </summary>
        MeteringTimeout_NO_24 = 24,
        

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_1 = 101,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_2 = 102,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_3 = 103,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_4 = 104,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_5 = 105,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_6 = 106,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_7 = 107,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_8 = 108,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_9 = 109,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_10 = 110,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_11 = 111,

		/// <summary>
		/// 计量超差
		/// </summary>
		MeteringOverproof_NO_12 = 112,
        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_13 = 113,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_14 = 114,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_15 = 115,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_16 = 116,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_17 = 117,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_18 = 118,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_19 = 119,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_20 = 120,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_21 = 121,

        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_22 = 122,
        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_23 = 123,
        /// <summary>
        /// 计量超差
        /// </summary>
        MeteringOverproof_NO_24 = 124,
       

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_1 = 201,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_2 = 202,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_3 = 203,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_4 = 204,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_5 = 205,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_6 = 206,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_7 = 207,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_8 = 208,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_9 = 209,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_10 = 210,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_11 = 211,

		/// <summary>
		/// 计重超差
		/// </summary>
		WeightCheckingOverproof_NO_12 = 212,
        
		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_1 = 301,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_2 = 302,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_3 = 303,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_4 = 304,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_5 = 305,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_6 = 306,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_7 = 307,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_8 = 308,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_9 = 309,

		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_10 = 310,
		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_11 = 311,
		/// <summary>
		/// 电机过载
		/// </summary>
		MotorOverload_NO_12 = 312,        
		
		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_1 = 401,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_2 = 402,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_3 = 403,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_4 = 404,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_5 = 405,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_6 = 406,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_7 = 407,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_8 = 408,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_9 = 409,

		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_10 = 410,	
		
		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_11 = 411,
		
		/// <summary>
		/// 异常报警
		/// </summary>
		Abnormal_NO_12 = 412,       
		
		
		
		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_1 = 501,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_2 = 502,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_3 = 503,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_4 = 504,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_5 = 505,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_6 = 506,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_7 = 507,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_8 = 508,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_9 = 509,

		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_10 = 510,	
		
		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_11 = 511,
		
		/// <summary>
		/// 称重稳定超时
		/// </summary>
		StableTimeOut_12 = 512,

        /// <summary>
        /// 低料位
        /// </summary>
		Low_Level_NO_01 = 601,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_02 = 602,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_03 = 603,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_04 = 604,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_05 = 605,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_06 = 606,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_07 = 607,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_08 = 608,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_09 = 609,

		/// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_10 = 610,
        /// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_11 = 611,
        /// <summary>
		/// 低料位
		/// </summary>
		Low_Level_NO_12 = 612,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_13 = 613,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_14 = 614,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_15 = 615,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_16 = 616,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_17 = 617,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_18 = 618,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_19 = 619,

        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_20 = 620,
        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_21 = 621,
        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_22 = 622,
        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_23 = 623,
        /// <summary>
        /// 低料位
        /// </summary>
        Low_Level_NO_24 = 624,
		/// <summary>
		/// PC报警
		/// </summary>
		PCAlarm = 2001,
		/// <summary>
		/// 急停超时
		/// </summary>        
		EmergencyStop=1001,

		/// <summary>
		/// 小车上升异常
		/// </summary>          
		AbnormalLifting=1002,

		/// <summary>
		/// 称量总重超差
		/// </summary>    
		TotalWeightOverproof=1003,

        /// <summary>
        /// PLC与视窗设备通讯异常
        /// </summary>    
        PLC_Communication_PLC=1004,

        /// <summary>
        /// 系统电机热保护
        /// </summary>
        MotorOverload=1005,
        /// <summary>
        /// 空桶不足
        /// </summary>
        BarrelInsufficient = 1006,
        /// <summary>
        /// 小车上方倾翻桶倾翻超时
        /// </summary>
        BarrelDischarge = 1007,
        /// <summary>
        /// 小车到达配送位置超时
        /// </summary>
        DeliveryLocation = 1008,
        /// <summary>
        /// 手动倾倒违规
        /// </summary>
        ManualIllegal = 1009,
        /// <summary>
        /// 倾翻桶倾倒
        /// </summary>
        FailureBarrel = 1010,
        /// <summary>
        /// 空桶堆垛链条电机过载
        /// </summary>
        ConveyorOverload = 1011,
        /// <summary>
        /// 小车辊道电机过载
        /// </summary>
        RollerConveyorOverload = 1012,
        /// <summary>
        /// 小车顶升传送带运行异常
        /// </summary>
        AbnormalRollerConveyorOverload = 1013,
        /// <summary>
        /// 小车顶升液压缸超时
        /// </summary>
        TroubleshootingPushRodCylinder = 1014,
        /// <summary>
        /// 堆垛超时
        /// </summary>
        StackingTimeout = 1015,
    }
}
