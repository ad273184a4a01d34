/*
 * Turns Unix second counts into DateTime values and strings at a fixed nine-hour offset from the
 * epoch; two helpers first reread a value's hex digits as decimal digits.
 */
using System;
using UnityEngine;
using System.Globalization;

namespace ZALDENEX {
	public static class UnixTimeHelper {

		// 時刻下２桁を16進数→10進数にして日時に変換
		public static DateTime GetDateTimeBigInt20Decimal(ulong time)
		{
			// Hex digits are reread as decimal, e.g. 0x15 gives 15; Convert.ToUInt64 throws if any
			// digit is A–F, and ParseExact needs exactly fourteen digits forming a valid date.
			var hexStr = time.ToString("X");
			return DateTime.ParseExact(
				Convert.ToUInt64(hexStr).ToString()
				, "yyyyMMddHHmmss"
				, DateTimeFormatInfo.InvariantInfo
				, DateTimeStyles.None
			);
		}

		// 下２桁16進数のためComvXでもごまかして取得
		public static DateTime GetDateTimeJSTByConvX(ulong time)
		{
			string hexStr = time.ToString("X");
			ulong n = Convert.ToUInt64(hexStr);
			return GetDateTimeJST(n);
		}

		public static DateTime GetDateTimeJST(ulong utc)
		{
			var baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			ulong timeZone = 9 * 3600;    // （当面）日本時刻固定

			// The result's Kind is Unspecified.
			return baseTime.AddSeconds( utc + timeZone );
		}

		public static string UnixTimeToDateString( ulong utc )
		{
			return GetDateTimeJST(utc).ToString( "yyyy/MM/dd" );
		}

		public static string UnixTimeToTimeString( ulong utc )
		{
			return GetDateTimeJST(utc).ToString( "HH:mm" );
		}

		public static string UnixTimeToTimeStringWithSec(ulong utc)
		{
			return GetDateTimeJST(utc).ToString("HH:mm:ss");
		}

		public static string UnixTimeToDateTimeString( ulong utc )
		{
			// Gives yyyy/MM/dd HH:mm; the / and : follow the current culture's separators.
			return UnixTimeToDateString( utc ) + " " + UnixTimeToTimeString( utc );
		}

		public static DayOfWeek GetDayOfWeek(ulong utc)
		{
			return GetDateTimeJST(utc).DayOfWeek;
		}
	}

}
