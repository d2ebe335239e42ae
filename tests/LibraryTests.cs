/*
 * Unit tests for the shared libraries: report definitions loaded from an index file, command-line
 * arguments, file and SOAP serialisation, string and crypto helpers, ISO calendar weeks, text
 * search, key-value collections, enum helpers and the image provider. Each test builds its own
 * input. The temporary files are removed at the end of their tests, and the report index is read
 * from the directory holding the test binaries.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using FastReport.Reporting.Base;
using FastReport.Reporting.Base.XML;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Base;
using FastReport.Reporting.Shared.Collections;
using FastReport.Reporting.Shared.ComponentModel;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Resolved against the AppDomain base directory, so www/reports/index.xml has to be copied
        /// next to the test binaries.
        /// </summary>
        static readonly string Index = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www", "reports", "index.xml");

        [Fact]
        public void ReportDefinitionsLoadWithTheirIdsAndUris()
        {
            Reports reports = Reports.Load(new FileInfo(Index));
            Report report = reports.GetByID("output");

            Assert.Equal("Output per machine", report.Name);
            // Parameters keep the order in which the definition lists them.
            Assert.Equal(new[] { "machine", "line", "batch" }, report.Parameters.Select(p => p.Key));
            Assert.Equal("Output", report.DataSources.Single().Name);
            // Template names resolve against the folder of the index file, so output.frx is
            // expected beside index.xml.
            Assert.Equal(new Uri(Path.Combine(Path.GetDirectoryName(Index), "output.frx")), reports.GetReportURI(report.Template));
            // An unknown ID raises a plain Exception whose message names the ID asked for.
            Assert.Equal("Report not found. ID=none", Assert.Throws<Exception>(() => reports.GetByID("none")).Message);
        }

        [Fact]
        public void DuplicatedReportIdIsRefused()
        {
            var reports = new Reports { Folder = new[] { new Folder { Report = new[] { new Report { ID = "a" }, new Report { ID = "a" } } } } };
            // Two reports sharing ID "a" make the lookup of "a" itself fail, naming the duplicated
            // ID.
            Assert.Contains("Duplicated report-id: a", Assert.Throws<Exception>(() => reports.GetByID("a")).Message);
        }

        [Fact]
        public void ArgumentsTakeEveryForm()
        {
            // Covers single-dash, double-dash and slash keys, a quoted key=value pair, flags
            // without values, a negative number as a value and a value containing "=".
            var a = new Arguments(new[] { "-10", "-Name", "Beispiel", "--file", @"c:\x\y\z.dat", "/E=\"Ein Test\"", "-flag", "-n", "7", "-tag", "-1", "-title", "Ein Wert=1", "-last" });

            Assert.True(a.Contains("10"));
            // "-10" is followed by another key, so it becomes a flag with the value "true".
            Assert.Equal("true", a["10"]);
            // Keys are matched without regard to case, as "NAME" finds "-Name" and "e" finds "/E".
            Assert.Equal("Beispiel", a["NAME"]);
            Assert.Equal(@"c:\x\y\z.dat", a["file"]);
            // The surrounding quotes of /E="Ein Test" are stripped from the value.
            Assert.Equal("Ein Test", a["e"]);
            Assert.True(a.Get("flag", false));
            Assert.Equal(7, a.Get("n", 0));
            // "-1" after "-tag" is taken as its value, while the leading "-10" became a key
            // because no key preceded it.
            Assert.Equal(-1, a.Get("tag", 0));
            Assert.Equal("Ein Wert=1", a["title"]);
            Assert.Equal("true", a["last"]);
            Assert.Null(a["missing"]);
            Assert.Equal("x", a.Get("missing", "x"));
            // Asking for an int where the stored value is "Beispiel" throws rather than returning
            // the default.
            Assert.Throws<ArgumentException>(() => a.Get("name", 0));
            // A repeated key differing only in case keeps the last value.
            Assert.Equal("2", new Arguments(new[] { "-a", "1", "-A", "2" })["a"]);
        }

        [Fact]
        public void SerialisationRoundTripsCompressedAndEncrypted()
        {
            var table = new DataTable("rows");
            table.Columns.Add("value");
            table.Rows.Add("ä1");
            string file = Path.GetTempFileName();

            // Written compressed and encrypted with a password; the table name no longer appears
            // in the file text, showing it is not stored as plain XML.
            SerialisationBase<DataTable>.ToFile(table, file, true, "secret");
            Assert.DoesNotContain("rows", File.ReadAllText(file));
            DataTable back = SerialisationBase<DataTable>.FromFile(new FileInfo(file), true, "secret");

            Assert.Equal("ä1", back.Rows[0]["value"]);
            // A wrong password fails to read the file instead of returning data.
            Assert.ThrowsAny<Exception>(() => SerialisationBase<DataTable>.FromFile(file, true, "wrong"));
            // An empty string deserialises to null, and null serialises to an empty string.
            Assert.Null(StringSerializer.Deserialize<DataTable>(string.Empty));
            Assert.Equal(string.Empty, StringSerializer.Serialize(null));
            File.Delete(file);
        }

        [Fact]
        public void ExceptionsTravelAsSoap()
        {
            string soap = new InvalidOperationException("no such query").ToXmlString();

            Exception back = ExceptionExtension.FromXmlString(soap);
            Assert.IsType<InvalidOperationException>(back);
            Assert.Equal("no such query", back.Message);
            // Deserialising and serialising again yields the identical SOAP text.
            Assert.Equal(soap, StringSerializer.SerializeToSoap(StringSerializer.DeserializeFromSoap(soap)));
            Assert.Throws<ArgumentException>(() => StringSerializer.SOAPToObject<Exception>(string.Empty));

            string list = StringSerializer.SerializeToSoap(new System.Collections.ArrayList { 1 });
            // A SOAP graph whose root is an ArrayList is refused with SerializationException by
            // all three readers.
            Assert.Throws<SerializationException>(() => ExceptionExtension.FromXmlString(list));
            Assert.Throws<SerializationException>(() => StringSerializer.DeserializeFromSoap(list));
            Assert.Throws<SerializationException>(() => StringSerializer.SOAPToObject<Exception>(list));
        }

        [Fact]
        public void StringAndCryptoHelpers()
        {
            string text = new string('x', 200);
            string compressed = text.Compress();
            // 200 repeated characters must come out shorter once compressed.
            Assert.True(compressed.Length < text.Length);
            Assert.Equal(text, compressed.Decompress());
            Assert.Equal("klartext", "klartext".Encrypt("key").Decrypt("key"));
            Assert.Equal(12345, CryptoEngine.DecryptInteger(CryptoEngine.EncryptInteger(12345)));
            // Lower-cased so the check does not depend on the helper's hex letter case.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.CreateMD5Hash("abc").ToLower());
            Assert.Equal("a%20b%2C", "a b,".UrlEncode());
            // GetChunk counts from zero, so index 2 is the third part; index 3 is past the end and
            // yields the given default "-".
            Assert.Equal("3", "1;2;3".GetChunk(';', 2, "-"));
            Assert.Equal("-", "1;2;3".GetChunk(';', 3, "-"));
            Assert.Equal(new[] { 1m, 2.5m }, "1;2.5".SplitToDecimal(';'));
            // Each umlaut becomes its vowel plus "e" and ß becomes "ss".
            Assert.Equal("Aeoeuess", "Äöüß".RemoveGermanUmlaute());
            Assert.Equal(3, "a\nb\nc".LineCount());
            // The text between "$Revision:" and the closing "$" is replaced by the new value,
            // dropping the old trailing space.
            Assert.Equal("$Revision: 12$", "$Revision: abc $".KeywordExpansion("Revision", "12"));

            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, CryptoEngine.Encrypt(Encoding.UTF8.GetBytes("klartext"), "old", false));
            // The file is decrypted with the old password and rewritten with the new one, using
            // the same flag as the original encryption.
            CryptoEngine.ReencryptFile(file, "old", "new", false);
            Assert.Equal("klartext", Encoding.UTF8.GetString(CryptoEngine.Decrypt(File.ReadAllBytes(file), "new", false)));
            File.Delete(file);
        }

        [Fact]
        public void SplitIntoChunksEndsAChunkAfterItsLastSeparator()
        {
            // With no separator in the text, it is cut every 4 characters, leaving "ij" as the
            // short last chunk.
            Assert.Equal(new[] { "abcd", "efgh", "ij" }, StringExtension.SplitIntoChunks("abcdefghij", 4, ","));
            // The first 12 characters end with the comma after "beta", so the chunk stops before
            // that comma; the space after it is dropped, giving "gamma" and then "delta".
            Assert.Equal(new[] { "alpha, beta", "gamma", "delta" }, StringExtension.SplitIntoChunks("alpha, beta, gamma, delta", 12, ","));
        }

        [Fact]
        public void CalendarWeeksFollowIso()
        {
            // Sunday 3 January 2021 falls in ISO week 53 of 2020.
            var week = new KalenderWoche(new DateTime(2021, 1, 3));
            Assert.Equal("2020/53", week.ToString());
            Assert.Equal(week, new KalenderWoche("2020/53"));
            Assert.Equal(week, new KalenderWoche(week.ID));
            Assert.Equal(53, KalenderWoche.GetOfWeeksOfYear(2020).Count);
            Assert.Equal(52, KalenderWoche.GetOfWeeksOfYear(2021).Count);
            // Week 54 of 2020 rolls over to week 1 of 2021.
            Assert.Equal(new KalenderWoche(2021, 1), new KalenderWoche(2020, 54));
            Assert.True(KalenderWoche.Empty.isEmpty);
            // A one-digit week number is refused in the year/week text form.
            Assert.Throws<ArgumentException>(() => new KalenderWoche("2021/1"));

            // Day IDs count from 2 January 2005 as 1, ignoring the time of day; 1 January 2005
            // lies before the first ID and throws.
            Assert.Equal(1, new DateTime(2005, 1, 2, 8, 0, 0).GetDayID());
            Assert.Equal(2, new DateTime(2005, 1, 3).GetDayID());
            Assert.Throws<ArgumentException>(() => new DateTime(2005, 1, 1).GetDayID());
            // Noon rounds up to the following midnight.
            Assert.Equal(new DateTime(2020, 1, 2), new DateTime(2020, 1, 1, 12, 0, 0).Round(DateTimeExtension.RoundTo.Day));
            // The keys come back as decimals 7 and 1 to 6 followed by an int 0, and the comparison
            // includes those types.
            Assert.Equal(new object[] { 7m, 1m, 2m, 3m, 4m, 5m, 6m, 0 }, DateTimeExtension.GetWeekDays().GetKeys());
        }

        [Fact]
        public void SearchesFindAllTerms()
        {
            // Every term must occur somewhere, in any order, without regard to case or
            // punctuation.
            Assert.True(new StringSearch("hallo welt").Search("Welt, hallo!"));
            Assert.False(new StringSearch("hallo welt").Search("hallo"));
            Assert.True(new StringSearch("a*b").Search("b then a*b"));
            // The "*" separates terms like a space, so the reversed order still matches.
            Assert.True(new StringSearch("hallo*welt").Search("welt und hallo"));
            Assert.True(new StringSearch("hallo welt").Search("hallo\nwelt"));
            Assert.True(new SimpleStringSearch("WELT").Search("hallo welt"));
            // The second argument makes the search case-sensitive, so "WELT" no longer matches
            // "welt".
            Assert.False(new SimpleStringSearch("WELT", true).Search("hallo welt"));
            Assert.Equal("hallo Erde", new SimpleStringSearch("WELT").Replace("hallo welt", "Erde"));
        }

        [Fact]
        public void KeyValueCollectionsSelectAndSync()
        {
            var list = new KeyValueCollection { new KeyValue("1", "one"), new KeyValue("2", "two"), new KeyValue("3", "three") };
            // Keys not in the collection, such as 9, are ignored.
            Assert.Equal("1,3", list.Select("1,3,9").GetKeyString());
            // Results follow the collection's order, not the order of the requested keys.
            Assert.Equal("one,three", list.Select("3,1").GetValueString());
            Assert.Empty(list.Select(string.Empty));
            var decimals = new KeyValueCollection { new KeyValue(1.5m, "x"), new KeyValue(2m, "y") };
            // Decimal keys are matched against their text form "1.5".
            Assert.Equal("1.5", decimals.Select("1.5").GetKeyString());

            int events = 0;
            list.ListChanged += (s, e) => events++;
            // With both flags true, keys missing from the new list (1 and 2) are removed, 4 is
            // added and 3 keeps its old value "three" instead of "drei".
            list.Sync(new[] { new KeyValue("3", "drei"), new KeyValue("4", "four") }, true, true);
            Assert.Equal("3,4", list.GetKeyString());
            Assert.Equal("three", list.First().Value);
            // A whole Sync raises a single ListChanged.
            Assert.Equal(1, events);
            // With both flags false nothing is removed; only 5 is added, with one more event.
            list.Sync(new[] { new KeyValue("5", "five") }, false, false);
            Assert.Equal("3,4,5", list.GetKeyString());
            Assert.Equal(2, events);
        }

        [Fact]
        public void StringValueBindingListKeepsValueAndItemsInStep()
        {
            var list = new StringValueBindingList { Value = "1;2" };
            // The semicolon-separated Value is parsed into decimal items.
            Assert.Equal(new object[] { 1m, 2m }, list.Items);
            list.Items.Add(3m);
            // Adding an item rewrites Value, with a semicolon after every item including the last.
            Assert.Equal("1;2;3;", list.Value);
        }

        [Fact]
        public void EnumsStringPoolAndEnumerables()
        {
            Assert.Equal("Friday", DayOfWeek.Friday.GetEnumDescription());
            // Combined flags are described as their names joined by ", ".
            Assert.Equal("Read, Delete", (FileShare.Read | FileShare.Delete).GetEnumDescription());
            Assert.Equal(DayOfWeek.Friday, Enums.Parse<DayOfWeek>("Friday"));
            Assert.Equal(new[] { "Read", "Write" }, (FileAccess.ReadWrite).GetDescriptions().Take(2));
            Assert.Equal("Columns", StringPool.GetString("Columns@Preview"));
            // The separator follows every element, the last one included.
            Assert.Equal("1,2,", new[] { 1, 2 }.AsTokendString(","));
            Assert.Equal("text", new HelpLinkAttribute("text").Text);
        }

        [Fact]
        public void ImageProviderHoldsAnImageForEveryKey()
        {
            foreach (ImageProviderKey key in Enum.GetValues(typeof(ImageProviderKey)))
                Assert.NotNull(ImageProvider.GetImage(key));
            // The 16x16 image list holds exactly one image per ImageProviderKey value.
            Assert.Equal(Enum.GetValues(typeof(ImageProviderKey)).Length, ImageProvider.ImageList16x16.Images.Count);
            Assert.NotNull(ImageProvider.GetIcon(ImageProviderKey.Werk));
        }
    }
}
