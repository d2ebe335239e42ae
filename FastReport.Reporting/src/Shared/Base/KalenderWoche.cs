/*
 * Models a calendar week. From a date it computes Year and WeekOfYear with a Julian-day week
 * formula, FirstDayOfWeek and LastDayOfWeek from the current culture's first weekday, and ID as
 * the count of weeks since a fixed reference timestamp. Every constructor except the ID 0 case
 * ends in initialize, so these values come from one date; an ID, a year and week, or a "yyyy/kw"
 * string is first turned into that date. ID 0 marks the empty week. Ordering and hashing go
 * through ID, and KalenderWocheConverter converts to and from string, int, decimal and DateTime.
 */
using System;
using System.Collections.Generic;

namespace FastReport.Reporting.Shared.Base
{
    /// <summary>
    /// TypeDescriptor.GetConverter for this type returns KalenderWocheConverter.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(KalenderWocheConverter))]
    public class KalenderWoche : IComparable, IEquatable<KalenderWoche>
    {
        private static KalenderWoche _maxValue = null;

        private static KalenderWoche _minValue = null;

        private static KalenderWoche _empty = null;

        /// <summary>
        /// Holds the date on which _now was built; Now compares it with today to decide whether to
        /// rebuild.
        /// </summary>
        private static DateTime _nowDateTime = DateTime.Now.Date;

        private static KalenderWoche _now = null;

        /// <summary>
        /// Der Referenztag für die eindeutige ID-Ermittlung der jew. Woche
        /// </summary>
        private static DateTime _startTimeStamp = new DateTime(2005, 1, 2, 12, 0, 0);



        /// <summary>
        /// Aktuelle Kalenderwoche mit Jahres und Wochenangabe
        /// </summary>
        public KalenderWoche()
        {
            initialize(DateTime.Now);
        }

        public KalenderWoche(int id)
        {
            // ID 0 is the empty week. It skips initialize, so FirstDayOfWeek and LastDayOfWeek
            // keep default(DateTime) and ToString returns the fixed text.
            if (id == 0)
            {
                this.ID = 0;
                this.asString = "Kein Termin";
                this.Year = 2005;
                this.WeekOfYear = 1;
            }
            else
            {
                // Adds id weeks to the reference timestamp, then lets initialize recompute the
                // week, its first day and the ID from that date.
                this.FirstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.Calendar.AddWeeks(_startTimeStamp, id);
                initialize(this.FirstDayOfWeek);
            }
        }

        /// <summary>
        /// The cast truncates toward zero, so 12.9m gives ID 12.
        /// </summary>
        public KalenderWoche(decimal id) : this((int)id) { }

        public KalenderWoche(DateTime date)
        {
            initialize(date);
        }

        public KalenderWoche(int year, int weekOfYear)
        {
            KalenderWoche firstWeekOfYear = GetFirstWeekOfYear(year);
            // weekOfYear is not range-checked, so a number past the year's last week carries over
            // into the next year.
            this.FirstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.Calendar.AddWeeks(
                firstWeekOfYear.FirstDayOfWeek, weekOfYear - 1);
            initialize(this.FirstDayOfWeek);
        }

        /// <summary>
        /// Nimmt den String "yyyy/kw" der z.B. von der Scuc kommt (themalistdlg)
        /// </summary>
        public KalenderWoche(string kwString)
        {
            string[] kwPart = kwString.Split('/');

            // Requires four characters, a slash and two characters, seven in all, so a week below
            // 10 needs a leading zero. Non-numeric parts of that shape then throw FormatException
            // from int.Parse.
            if (kwString.Length != 7 || kwPart.Length != 2 || kwPart[0].Length != 4 || kwPart[1].Length != 2)
            {
                throw new ArgumentException("kwString: \"yyyy/kw\" erwartet");
            }

            int year = int.Parse(kwPart[0]);
            int weekOfYear = int.Parse(kwPart[1]);

            KalenderWoche firstWeekOfYear = GetFirstWeekOfYear(year);
            this.FirstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.Calendar.AddWeeks(
                firstWeekOfYear.FirstDayOfWeek, weekOfYear - 1);
            initialize(this.FirstDayOfWeek);
        }


        public static KalenderWoche MaxValue
        {
            get
            {
                // Built on first access and reused afterwards.
                if (_maxValue == null) _maxValue = new KalenderWoche(3130);
                return _maxValue;
            }
        }

        public static KalenderWoche MinValue
        {
            get
            {
                // MinValue and Empty are separate instances, both with ID 0, and they compare
                // equal.
                if (_minValue == null) _minValue = new KalenderWoche(0);
                return _minValue;
            }
        }

        public static KalenderWoche Empty
        {
            get
            {
                if (_empty == null) _empty = new KalenderWoche(0);
                return _empty;
            }
        }

        public static KalenderWoche Now
        {
            get
            {
                // Cached per calendar day: the first call after the date changes builds a new
                // instance.
                if (_now == null || !_nowDateTime.Equals(DateTime.Now.Date))
                {
                    _nowDateTime = DateTime.Now.Date;
                    _now = new KalenderWoche(_nowDateTime);
                }
                return _now;
            }
        }

        public bool isEmpty { get { return ID == 0; } }

        /// <summary>
        /// Eindeutiger Referenzwert der KW anhand des Anfangsdatums der jew. KW
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Jahr, in dem die Woche endet
        /// </summary>
        public int Year { get; private set; }

        /// <summary>
        /// Nummer der Woche im Jahr, im dem die Woche endet
        /// </summary>
        public int WeekOfYear { get; private set; }

        public string asString { get; private set; }

        public DateTime FirstDayOfWeek { get; private set; }

        public DateTime LastDayOfWeek { get; private set; }

        public override string ToString()
        {
            return this.asString;
        }


        public override bool Equals(object obj)
        {
            KalenderWoche other = obj as KalenderWoche;

            if (other == null) return false;

            // Two weeks are equal when ID, week number and year all match. GetHashCode uses only
            // ID, which equal weeks share.
            return other.ID == this.ID && other.WeekOfYear == this.WeekOfYear && other.Year == this.Year;
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }


        public static KalenderWoche GetFirstWeekOfYear(int year)
        {
            // Returns the week right after the previous year's last week, found by ID.
            return new KalenderWoche(GetLastWeekOfYear(year - 1).ID + 1);
        }

        public static KalenderWoche GetLastWeekOfYear(int year)
        {
            // Walks forward one day at a time from late December until the week number drops,
            // which happens when the new year's week 1 starts. It then returns the week just
            // before the drop, such as week 52.
            DateTime date = new DateTime(year, 12, 25);
            KalenderWoche kw = new KalenderWoche(date);
            while (true)
            {
                date = date.AddDays(1.0);
                KalenderWoche prevKW = kw;
                kw = new KalenderWoche(date);
                if (kw.WeekOfYear < prevKW.WeekOfYear) return prevKW;
            }
        }

        public static List<int> GetOfWeeksOfYear(int year)
        {
            List<int> result = new List<int>();
            KalenderWoche lastKW = GetLastWeekOfYear(year);
            // Produces 1 through the last week number, so a year ending in week 53 gives 53
            // entries.
            for (int i = 0; i < lastKW.WeekOfYear; i++)
            {
                result.Add(i + 1);
            }

            return result;
        }

        private static DateTime GetMondayByCalendarWeek(int year, int weekOfYear)
        {
            DateTime newYear = new DateTime(year, 1, 1);
            int offset = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek - (int)newYear.DayOfWeek;
            DateTime firstWeekStart = newYear.AddDays(offset);
            int CalendarWeek = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(firstWeekStart,
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule,
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);

            if (CalendarWeek <= 1)
            {
                weekOfYear -= 1;
            }
            return firstWeekStart.AddDays(weekOfYear * 7);
        }

        private void initialize(DateTime date)
        {
            // The lines through jd compute the Julian day number of the date, using floored
            // arithmetic on doubles.
            double a = Math.Floor((14 - date.Month) / 12.0);
            double y = date.Year + 4800 - a;
            double m = date.Month + 12 * a - 3;

            double jd = date.Day + Math.Floor((153 * m + 2) / 5) + 365 * y + Math.Floor(y / 4) - Math.Floor(y / 100) + Math.Floor(y / 400) - 32045;

            // Now we need to determine what Julian day this week started on 
            double d4 = (jd + 31741 - (jd % 7)) % 146097 % 36524 % 1461;
            double L = Math.Floor(d4 / 1460);
            double d1 = ((d4 - L) % 365) + L;

            // A d1 value from 0 to 6 gives week 1, from 7 to 13 gives week 2, and so on.
            int week = (int)Math.Floor(d1 / 7) + 1;

            int year = date.Year;
            // The week can belong to a neighbouring year: week 1 found in December counts for the
            // next year, and week 52 or later found in January counts for the previous one.
            if (week == 1 && date.Month == 12) year += 1;
            if (week >= 52 && date.Month == 1) year -= 1;

            this.Year = year;
            this.WeekOfYear = week;

            // Das Datum für Anfang Ende der aktuellen Woche berechnen

            DayOfWeek firstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

            // Terminkennungstag ermitteln
            DateTime tempDate = date.Date;
            while (tempDate.DayOfWeek != firstDayOfWeek) tempDate = tempDate.AddDays(-1);
            // The start day goes back at most six days to the current culture's first weekday, so
            // it depends on the culture, while Year and WeekOfYear do not.
            this.FirstDayOfWeek = tempDate;
            // LastDayOfWeek is six days later. The ID below divides the gap from the reference
            // timestamp, which is set at noon, by seven days and floors it. A first day 7 days
            // after the reference date gives 6.5/7, floored to 0, so ID 1, and one 14 days after
            // gives ID 2.
            this.LastDayOfWeek = this.FirstDayOfWeek.AddDays(6.0);

            // Wochen seit Anfang
            this.ID = (int)(1 + Math.Floor((this.FirstDayOfWeek.Ticks - _startTimeStamp.Ticks) / (double)TimeSpan.TicksPerDay / 7));

            // Year and week, zero-padded to four and two digits, which is the form the string
            // constructor accepts.
            this.asString = string.Format("{0:0000}/{1:00}", this.Year, this.WeekOfYear);
        }

        #region IComparable Members

        /// <summary>
        /// Orders by ID. A null or any object of another type makes this instance compare as
        /// greater.
        /// </summary>
        public int CompareTo(object obj)
        {
            KalenderWoche kw = obj as KalenderWoche;
            if (kw == null) return 1;
            return this.ID - kw.ID;
        }

        #endregion

        #region IEquatable<KalenderWoche> Members

        public bool Equals(KalenderWoche other)
        {
            // Unlike Equals(object), this compares only ID.
            return this.CompareTo(other) == 0;
        }

        #endregion

    }

    /// <summary>
    /// Converts each supported type through the matching KalenderWoche constructor or property, and
    /// hands other types to the base TypeConverter.
    /// </summary>
    class KalenderWocheConverter : System.ComponentModel.TypeConverter
    {


        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string) || sourceType == typeof(int) || sourceType == typeof(decimal) || sourceType == typeof(DateTime)) ||
              base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A string must be in the "yyyy/kw" form, int and decimal are IDs, and a DateTime
            // selects the week containing it.
            if ((value is String))
            {
                return new KalenderWoche((string)value);
            }
            else if (value is decimal)
            {
                return new KalenderWoche((decimal)value);
            }
            else if (value is int)
            {
                return new KalenderWoche((int)value);
            }
            else if (value is DateTime)
            {
                return new KalenderWoche((DateTime)value);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || destinationType == typeof(int) || destinationType == typeof(decimal) || destinationType == typeof(DateTime) ||
              base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            KalenderWoche kw = value as KalenderWoche;

            // Any value that is not a KalenderWoche, including null, is rejected before the
            // destination type is checked.
            if (kw == null)
            {
                throw new ArgumentException("Kalenderwoche erwartet");
            }

            if (destinationType == typeof(string))
            {
                return kw.asString;
            }
            else if (destinationType == typeof(int))
            {
                return kw.ID;
            }
            else if (destinationType == typeof(decimal))
            {
                return (decimal)kw.ID;
            }
            else if (destinationType == typeof(DateTime))
            {
                // DateTime yields FirstDayOfWeek, while int and decimal yield ID.
                return kw.FirstDayOfWeek;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
