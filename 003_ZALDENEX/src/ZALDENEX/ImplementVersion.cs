/*
 * Holds two static jagged tables of unsigned integers, each row three values wide. Client is
 * filled with fixed numbers when the type is initialized, while every row of OS starts as zeros.
 * The class has no methods and only stores the tables, so callers do every lookup by row and
 * column.
 */
namespace ZALDENEX
{
    public static class ImplementVersion
    {
        /// <summary>
        /// Client has 45 rows. readonly protects only the field reference: any code can still
        /// overwrite an element such as Client[0][1], and because the array is static that change
        /// is seen everywhere.
        /// </summary>
        public readonly static uint[][] Client = new uint[][]
        {
            new uint[]{ 10000028, 10010031, 10040015 },
            new uint[]{ 10020028, 10030031, 10050015 },
            new uint[]{ 10000106, 10010107, 90010107 },
            new uint[]{ 10020106, 10030107, 90030107 },
            new uint[]{ 10000029, 10010032, 99999995 },
            new uint[]{ 10020029, 10030032, 99999994 },
            new uint[]{ 99999999, 99999998, 10040016 },
            new uint[]{ 99999997, 99999996, 10050016 },
            new uint[]{ 20060000, 20070000, 70070000 },
            new uint[]{ 20080000, 20090000, 70090000 },
            new uint[]{ 20220000, 20230000, 70180000 },
            new uint[]{ 20240000, 20250000, 70190000 },
            new uint[]{ 20100000, 20110000, 70110000 },
            new uint[]{ 20120000, 20130000, 70130000 },
            new uint[]{ 20140000, 20150000, 70140000 },
            new uint[]{ 20160000, 20170000, 70150000 },
            new uint[]{ 20180000, 20190000, 70160000 },
            new uint[]{ 20200000, 20210000, 70170000 },
            new uint[]{ 30000000, 30010000, 90000000 },
            new uint[]{ 30020001, 30030001, 90030001 },
            new uint[]{ 20000000, 20010000, 90010000 },
            new uint[]{ 30040000, 30050000, 90050000 },
            new uint[]{ 30060000, 30070000, 90070000 },
            new uint[]{ 30080000, 30090000, 90090000 },
            new uint[]{ 30100000, 30110000, 90110000 },
            new uint[]{ 30220000, 30230000, 90230000 },
            new uint[]{ 30240000, 30250000, 90250000 },
            new uint[]{ 30260000, 30270000, 90270000 },
            new uint[]{ 30280000, 30290000, 90290000 },
            new uint[]{ 30300000, 30310000, 90310000 },
            new uint[]{ 30320000, 30330000, 90330000 },
            new uint[]{ 30340000, 30350000, 90350000 },
            new uint[]{ 30360000, 30370000, 90370000 },
            new uint[]{ 30380000, 30390000, 90390000 },
            new uint[]{ 30400000, 30410000, 90410000 },
            new uint[]{ 30420000, 30430000, 90430000 },
            new uint[]{ 30440000, 30450000, 90450000 },
            new uint[]{ 30460000, 30470000, 90470000 },
            new uint[]{ 30480000, 30490000, 90490000 },
            new uint[]{ 30500000, 30510000, 90510000 },
            new uint[]{ 40060000, 40070000, 80070000 },
            new uint[]{ 30520000, 30530000, 90530000 },
            new uint[]{ 30540000, 30550000, 90550000 },
            new uint[]{ 30560000, 30570000, 90570000 },
            new uint[]{ 30580000, 30590000, 90590000 }
        };

        /// <summary>
        /// OS has 47 rows. Each row is its own new uint[3], so all three elements default to 0 and
        /// a write to one row leaves the others unchanged.
        /// </summary>
        public readonly static uint[][] OS = new uint[][]
        {
            new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3],
            new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3],
            new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3],
            new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3], new uint[3]
        };

    }
}
