/*
 * Extension helpers for DateTime: GetDayID counts days from a fixed reference day, Round moves a
 * value to the nearest second, minute, hour or day with halves rounding up, and GetWeekDays builds
 * a KeyValueCollection of the current UI culture's day names, keyed by a Monday-first number from
 * 1 to 7, plus a final entry keyed 0.
 */
using System;
using System.Globalization;

namespace FastReport.Reporting.Shared.Base
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// Only its date part is used, so its time of day has no effect on GetDayID.
        /// </summary>
        private static DateTime _startTimeStamp = new DateTime(2005, 1, 2, 12, 0, 0);

        public static int GetDayID(this DateTime dateTime)
        {
            if (dateTime.Date < _startTimeStamp.Date) throw new ArgumentException("Tag-ID kann nicht ermittelt werden. Datum kleiner 2.1.2005 !");

            // Subtracting the two midnights gives whole days, and the +1 makes the reference day
            // itself ID 1 and the next day ID 2.
            int id = (int)(new TimeSpan(dateTime.Date.Ticks - _startTimeStamp.Date.Ticks).TotalDays) + 1;

            return id;
        }

        public enum RoundTo
        {
            Second,
            Minute,
            Hour,
            Day
        }

        public static DateTime Round(this DateTime d, RoundTo rt)
        {
            // An unlisted RoundTo value leaves this at DateTime.MinValue. Each case drops
            // everything below its unit and then adds one unit at the half, so 10:29:30 rounded to
            // Minute gives 10:30:00, while 10:29:59 rounded to Hour gives 10:00:00 because only
            // the minute is checked.
            DateTime result = new DateTime();

            switch (rt)
            {
                case RoundTo.Second:
                    result = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
                    if (d.Millisecond >= 500) result = result.AddSeconds(1.0);
                    break;
                case RoundTo.Minute:
                    result = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0);
                    if (d.Second >= 30) result = result.AddMinutes(1.0);
                    break;
                case RoundTo.Hour:
                    result = new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0);
                    if (d.Minute >= 30) result = result.AddHours(1.0);
                    break;
                case RoundTo.Day:
                    result = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0);
                    if (d.Hour >= 12) result = result.AddDays(1.0);
                    break;
            }

            return result;
        }

        public static FastReport.Reporting.Shared.Collections.KeyValueCollection GetWeekDays()
        {
            FastReport.Reporting.Shared.Collections.KeyValueCollection collection = new FastReport.Reporting.Shared.Collections.KeyValueCollection();
            CultureInfo ci = CultureInfo.CurrentUICulture;

            for (int i = 0; i < 7; i++)
            {
                string dn = ci.DateTimeFormat.GetDayName((System.DayOfWeek)i);
                decimal wd = 0m;
                // Items are added in DayOfWeek order, so Sunday, keyed 7, comes first and
                // Saturday, keyed 6, comes last before the extra entry.
                switch ((System.DayOfWeek)i)
                {
                    case System.DayOfWeek.Monday: wd = 1m; break;
                    case System.DayOfWeek.Tuesday: wd = 2m; break;
                    case System.DayOfWeek.Wednesday: wd = 3m; break;
                    case System.DayOfWeek.Thursday: wd = 4m; break;
                    case System.DayOfWeek.Friday: wd = 5m; break;
                    case System.DayOfWeek.Saturday: wd = 6m; break;
                    case System.DayOfWeek.Sunday: wd = 7m; break;
                }
                var item = new KeyValue(wd, dn);
                collection.Add(item);
            }
            // This key is an int 0, while the day keys are decimals.
            collection.Add(new KeyValue(0, "--"));

            return collection;
        }


    }
}
