/*
 * Lists server targets as int enum members with no explicit values, so each member's value is its
 * position counting from zero.
 */
namespace ZALDENEX.Net
{
    public enum ZALDENEXServer : int
    {
        /// <summary>
        /// Production is 0, so inserting, removing or reordering members shifts the number of every
        /// member after that point.
        /// </summary>
        Production,
        Production_En,
        SQStg,
        SQStg_En,
        SQJudge,
        SQJudge_En,
        SQSceCheck_Vita,
        SQSceCheck_Vita_En,
        SQDev,
        SQDev_En,
        SQDev2,
        SQDev2_En,
        SQDevVita,
        SQDevVita_En,
        SQCheckVita,
        SQCheckVita_En,
        SQ_QAVita,
        SQ_QAVita_En,
        LocalHost,
        Develop,
        Debug,
        PlanDev,
        TS003,
        TS004,
        TS005,
        TS006,
        TS007,
        TS008,
        TS009,
        TS010,
        TS012,
        TS013,
        TS014,
        TS015,
        TS016,
        TS_local_001,
        TS_local_002,
        TS_local_003,
        TS_local_004,
        TS_local_005,
        TS_local_006,
        TS_local_007,
        TS_local_008,
        TS_local_009,
        TS_local_010,
        TS_local_011,
        TS_local_012,
        TS_local_013,
        TS_local_014,
        TS_local_015,
        /// <summary>
        /// nc_local_001 is 50, between TS_local_015 (49) and TS_local_016 (51), so the TS_local
        /// suffixes do not match the values.
        /// </summary>
        nc_local_001,
        TS_local_016,
        TS_local_017,
        TS_local_018,
        TS_local_019,
        TS_local_020
    }
}
