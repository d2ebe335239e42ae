/*
 * Runs the discovery tool end to end. A DiscoverServer and a DiscoverAsyncFetcher report boxes
 * through OnDiscover, and MainForm keeps its list, acts on it from the context menu, writes
 * discover.xml into the current directory and reads it back. WaitFor keeps the message loop
 * running while a test waits for events. Answer must be called before the action that opens a
 * modal dialog, because its timer ticks inside that dialog's loop. The tests change the
 * process-wide current directory and look through Application.OpenForms, so the assembly attribute
 * runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OEEBox.Discover;
using OEEBox.Discover.Business;
using VelbeNia.OEEBox.Base;
using VelbeNia.OEEBox.Service;
using Xunit;
using static Tests.ControlTests;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DiscoverTests
    {
        /// <summary>Pumps the UI until the condition holds or the seconds have passed.</summary>
        public static bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            // The deadline comes from the wall clock, and the loop sleeps 20 ms between rounds of
            // pumped messages.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checks once more after the loop so a condition that turned true at the deadline
            // still counts; a timeout returns false instead of throwing, and callers wrap the
            // result in Assert.True.
            return condition();
        }

        /// <summary>Answers the next dialog of type T that opens: act fills it in, then it closes with OK.</summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, even while ShowDialog runs its own
            // loop, so it sees a dialog opened after Answer returns.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // MainForm is excluded because with T = Form the main window itself would match.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => !(f is MainForm));
                if (dialog == null) return;
                // Disposing before act lets each call answer exactly one dialog; until a matching
                // dialog appears, the timer keeps polling every 100 ms.
                timer.Dispose();
                act(dialog);
                // Setting DialogResult on a modal form closes it, so the ShowDialog call in the
                // form's code returns OK.
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        static void Click(MainForm form, string item)
        {
            // Calls the form's private menu handler with the item stored in the named field and a
            // null sender, as a menu click would.
            form.GetType().GetMethod("onContextMenuStripItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, new ToolStripItemClickedEventArgs(Field<ToolStripItem>(form, item)) });
        }

        static void Select(MainForm form, OEEBoxItem item)
        {
            // Selection is cleared first so the context-menu action sees only this one row; First
            // throws if no row is bound to the item.
            DataGridView grid = Field<DataGridView>(form, "discoverBox");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == item).Selected = true;
        }

        static string NewWorkingDirectory()
        {
            // A GUID name gives each test an empty folder, so no list saved by an earlier run is
            // loaded.
            string dir = Path.Combine(Path.GetTempPath(), "discover-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // MainForm reads and writes discover.xml relative to the current directory, which is
            // why the tests later look for the file in dir.
            Environment.CurrentDirectory = dir;
            return dir;
        }

        [Fact]
        public void BoxesAreFoundByAnnouncementAndByPolling()
        {
            using (new Box("127.0.0.41", "dns=box41", "name=Line41", "version=4.1"))
            using (new Box("127.0.0.44", "dns=box44", "version="))
            using (var server = new DiscoverServer(false))
            {
                var found = new List<DiscoverEventArgs>();
                // Every access to found goes through one lock, as the handler may run on another
                // thread while WaitFor reads the list.
                server.OnDiscover += (s, e) => { lock (found) found.Add(e); };
                server.Start(false);
                Assert.True(WaitFor(() => { lock (found) return found.Any(e => e.Dns == "box41"); }));
                DiscoverEventArgs announced;
                lock (found) announced = found.First(e => e.Dns == "box41");
                Assert.Equal(new object[] { "127.0.0.41", "Line41", "OEEBox", "4.1", true }, new object[] { announced.IP, announced.Name, announced.Typ, announced.Version, announced.Alive });

                // Three entries cover the polling cases: a stale host name at an address where a
                // box answers, an address where no Box is set up, and a box whose version line is
                // empty.
                var list = new BindingList<OEEBoxItem> { new OEEBoxItem("old41", "", "", "", "127.0.0.41", DateTime.Now, false), new OEEBoxItem("gone", "1", "Gone", "OEEBox", "127.0.0.49", DateTime.Now, true), new OEEBoxItem("box44", "0.9", "", "", "127.0.0.44", DateTime.Now, false) };
                var polled = new List<DiscoverEventArgs>();
                using (var fetcher = new DiscoverAsyncFetcher(list, SynchronizationContext.Current))
                {
                    fetcher.OnDiscover += (s, e) => { lock (polled) polled.Add(e); };
                    fetcher.Start();
                    // One event per list entry is awaited, up to 15 s; disposing the fetcher
                    // before the checks stops further events.
                    Assert.True(WaitFor(() => { lock (polled) return polled.Count >= 3; }, 15));
                }
                lock (polled)
                {
                    Assert.Contains(polled, e => e.Dns == "box41" && e.IP == "127.0.0.41" && e.Name == "Line41" && e.Alive);
                    // An entry that does not answer is still reported, with its stored version and
                    // Alive false.
                    Assert.Contains(polled, e => e.Dns == "gone" && e.Version == "1" && !e.Alive);
                    Assert.Contains(polled, e => e.Dns == "box44" && e.Version == "" && e.Alive);
                }
            }
        }

        [Fact]
        public void WindowKeepsSavesAndActsOnItsList()
        {
            string dir = NewWorkingDirectory();
            using (var box = new Box("127.0.0.42", "dns=box42", "name=Line42"))
            {
                var form = new MainForm();
                form.Show();
                // The form fills its private BindingList from discovery once it is shown.
                BindingList<OEEBoxItem> list = Field<BindingList<OEEBoxItem>>(form, "discoverList");
                Assert.True(WaitFor(() => list.Any(i => i.HostName == "box42" && i.IsAlive)));
                OEEBoxItem box42 = list.First(i => i.HostName == "box42");
                Assert.Equal("127.0.0.42", box42.IP);

                // The add dialog's host name becomes the new entry's IP as well, and a hand-added
                // entry starts out not alive.
                Answer<OEEBox.Discover.UI.AddDeviceDialog>(d => d.HostName = "byhand");
                Click(form, "addMenuItem");
                OEEBoxItem byHand = list.Single(i => i.HostName == "byhand");
                Assert.Equal("byhand", byHand.IP);
                Assert.False(byHand.IsAlive);

                Select(form, box42);
                // The Box records the settings it receives in Output; the test waits for the
                // gateway line and then checks the ip line, both under the same lock.
                Answer<OEEBox.Discover.UI.IPSettingsDialog>(d => { d.IPAddress = "127.0.0.43"; d.GatewayAddress = "127.0.0.1"; });
                Click(form, "menuItemIPSettings");
                Assert.True(WaitFor(() => { lock (box.Output) return box.Output.Any(l => l == "gateway=127.0.0.1"); }));
                lock (box.Output) Assert.Contains("ip=127.0.0.43", box.Output);

                Select(form, byHand);
                Click(form, "deleteMenuItem");
                Assert.DoesNotContain(byHand, list);

                // a box not seen for 30 s turns inactive when the next discovery arrives
                box42.LastSeen = DateTime.Now.AddSeconds(-31);
                // The six arguments match the form's private OnDiscover overload by runtime type;
                // this discovery of "other" is also what adds it to the list saved below.
                Call(form, "OnDiscover", "other", "", "", "", "other", false);
                Assert.False(box42.IsAlive);
                // Closing the form is what writes discover.xml; byhand is absent from it because
                // it was deleted.
                form.Close();
                Application.DoEvents();
            }

            var saved = FastReport.Reporting.Base.XML.SerialisationBase<BindingList<OEEBoxItem>>.FromFile(Path.Combine(dir, "discover.xml"));
            Assert.Equal(new[] { "box42", "other" }, saved.Select(i => i.HostName));

            var again = new MainForm();
            again.Show();
            BindingList<OEEBoxItem> loaded = Field<BindingList<OEEBoxItem>>(again, "discoverList");
            Assert.Equal(new[] { "box42", "other" }, loaded.Select(i => i.HostName));
            // Reloading keeps the order and the name learned from the box.
            Assert.Equal("Line42", loaded[0].Name);
            again.Close();
        }

        [Fact]
        public void UnreadableListIsReportedAndDeleted()
        {
            string dir = NewWorkingDirectory();
            // Text that is not a serialised list makes loading fail when the form starts.
            File.WriteAllText(Path.Combine(dir, "discover.xml"), "not a list");
            string shown = null;
            // Registered before the form exists because the error dialog opens while the form is
            // being shown; the first control text containing "Fehler beim laden" is kept, or the
            // dialog title if none has it.
            Answer<Form>(d => shown = d.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Contains("Fehler beim laden")) ?? d.Text);
            var form = new MainForm();
            form.Show();
            Assert.Contains("Fehler", shown);
            // After the error the unreadable file is deleted and the form starts with an empty
            // list.
            Assert.False(File.Exists(Path.Combine(dir, "discover.xml")));
            Assert.Empty(Field<BindingList<OEEBoxItem>>(form, "discoverList"));
            form.Close();
        }

        [Fact]
        public void UnhandledExceptionShowsTheErrorDialog()
        {
            string shown = null;
            Answer<OEEBox.Discover.UI.WhoopsDialog>(d => shown = string.Join("|", d.Controls.Cast<Control>().Select(c => c.Text)));
            // The unhandled-exception handler is private and static on Program, so it is invoked
            // directly with a test exception; the dialog's control texts are joined with "|" to
            // check both message and type name.
            typeof(MainForm).Assembly.GetType("OEEBox.Discover.Program").GetMethod("processException", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new InvalidOperationException("boom") });
            Assert.Contains("boom", shown);
            Assert.Contains("InvalidOperationException", shown);
        }
    }
}
