/*
 * Drives the real plug-in window inside a TestHost on the shared UI thread that Ui.Run provides.
 * Each test seeds schedule set files with SaveSet, sets the host's default schedule and builds a
 * Window, which starts the plug-in in a host form. It then clicks menus, toolstrip buttons and
 * context items, and checks the window's labels, tabs and grid rows, the set files read back by
 * LoadSets, and the values in the plug-in's settings node. Answers to modal dialogs are queued on
 * a Dialogs object before the click that opens them, because that click does not return until the
 * dialogs have closed. After the window is gone, Dialogs.Pending is 0 only when every queued
 * answer was used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrariDor;
using BrariDor.DataAccess;
using BrariDor.Forms;
using BrariDor.Objects;
using MidaZa.Objects;
using Solrovan.Plugins;
using Stubs;
using Xunit;

namespace MidaZa.Tests
{
    /// <summary>
    /// The plug-in window as the host drives it: start, schedule choice, MELTEVAN values, saving,
    /// closing, and the elements of a set (ElementsPanel).
    /// </summary>
    [Collection("Host")]
    public class WindowTests
    {
        private const string ScheduleIdPath = "BrariDorSettings\\SelectedScheduleId";

        /// <summary>
        /// SaveSet and LoadSets both build the schedule with this folder, so the window and the
        /// helpers read and write the same set file.
        /// </summary>
        private static string Folder(TestHost host, string schedule)
        {
            return Path.Combine(host.Root, "Schedules", schedule);
        }

        /// <summary>Writes a schedule's set file as the window does: one set of commercial MELTEVAN values (an unknown name gets an id the database lacks).</summary>
        private static void SaveSet(TestHost host, int id, string schedule, string setName, params string[] values)
        {
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // Values are matched by exact name against the database's commercial values.
                var known = db.GetMeltevanAttributesByType(AttributeType.Commercial);
                var set = new BlockMeltevanType { BlockId = Guid.NewGuid(), MeltevanTypeName = setName };
                set.Attributes.AddRange(values.Select(v => known.FirstOrDefault(x => x.Name == v) ?? new AttributeValue { Id = 9999, Name = v }));
                var settings = new MeltevanSettings { CurrentSchedule = new Schedule(id, schedule, Folder(host, schedule)) };
                settings.Attributes.Add(set);
                // A failed save stops the test before any window opens.
                Assert.True(settings.Save());
            }
        }

        /// <summary>
        /// Reads a schedule's set file back through MeltevanSettings, the same way SaveSet wrote
        /// it; the tests expect exactly one set in it.
        /// </summary>
        private static List<BlockMeltevanType> LoadSets(TestHost host, int id, string schedule)
        {
            var settings = new MeltevanSettings { CurrentSchedule = new Schedule(id, schedule, Folder(host, schedule)) };
            settings.Load();
            return settings.Attributes;
        }

        /// <summary>
        /// The plug-in's global settings node, read and written by the tests in the same way as by
        /// the window (schedule id, column widths, precision).
        /// </summary>
        private static IValueContainer Node()
        {
            return new PluginSite("MidaZa").GetSettingsNode(SettingsScope.GLOBAL);
        }

        /// <summary>
        /// Types the text into the dialog and presses its OK button once the answer has returned, so
        /// that a message box it opens is answered too.
        /// </summary>
        private static void Enter(EditStringItemForm form, string text)
        {
            // Find searches nested controls too, and Single throws unless exactly one control has
            // that name.
            form.Controls.Find("StringTextBox", true).Single().Text = text;
            form.BeginInvoke((Action)(() => ((Button)form.AcceptButton).PerformClick()));
        }

        /// <summary>The host's window with the plug-in started in it as the host starts it.</summary>
        private sealed class Window : IDisposable
        {
            public readonly Form Host = new Form { Width = 900, Height = 600 };
            public readonly BrariDor.MidaZa Plugin = new BrariDor.MidaZa();

            /// <summary>
            /// The order follows the host: show the form, give the plug-in its site, create its
            /// child window under the form's handle (passed as an Int32), then size it.
            /// CreateChildWnd must return true.
            /// </summary>
            public Window()
            {
                Host.Show();
                Plugin.SetSite(new PluginSite("MidaZa"));
                Assert.True(Plugin.CreateChildWnd(Host.Handle.ToInt32()));
                Plugin.SetWindowPosSize(0, 0, Host.ClientSize.Width, Host.ClientSize.Height);
            }

            public T Find<T>(string name) where T : Control
            {
                // Single makes a renamed or doubled control fail at once rather than pick the
                // wrong one.
                return (T)Host.Controls.Find(name, true).Single();
            }

            /// <summary>An item of the window's menus.</summary>
            public ToolStripItem Menu(string name)
            {
                // Menu items are private fields of the BrariDorSettings control, read by
                // reflection; an unknown name gives a null field and so a NullReferenceException.
                return (ToolStripItem)typeof(BrariDorSettings).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Find<BrariDorSettings>("MeltevanSettingsCtrl"));
            }

            public string Schedule
            {
                get { return Find<Label>("CurSheduleLabel").Text; }
            }

            public string[] Tabs
            {
                // The tab texts include the trailing "+ Добавить" tab, which is there even when no
                // schedule is open.
                get { return Find<TabControl>("ElementsTabControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray(); }
            }

            public ElementsPanel Panel
            {
                // The elements panel is the first control of the selected tab.
                get { return (ElementsPanel)Find<TabControl>("ElementsTabControl").SelectedTab.Controls[0]; }
            }

            public DataGridView Grid
            {
                get { return Panel.ElementsGridView; }
            }

            public ToolStripItem Button(string name)
            {
                // The panel has exactly one ToolStrip; an unknown item name gives null.
                return Panel.Controls.OfType<ToolStrip>().Single().Items[name];
            }

            public string[] Names
            {
                // Each row's AttrValue cell holds the element's name.
                get { return Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["AttrValue"].Value).ToArray(); }
            }

            /// <summary>The element that a row shows.</summary>
            public AttributeValue Element(int row)
            {
                // DataBoundItem is a row view whose AttributeValue property is read by reflection,
                // which returns the element object itself, so its Order and other fields can be
                // checked.
                object view = Grid.Rows[row].DataBoundItem;
                return (AttributeValue)view.GetType().GetProperty("AttributeValue").GetValue(view);
            }

            public void Dispose()
            {
                // Disposing the host form ends the window for the next test.
                Host.Dispose();
            }
        }

        [Theory]
        [InlineData(0, "Morning", "Morning")]   // nothing stored: the host's default
        [InlineData(2, "Morning", "Evening")]   // the stored schedule
        [InlineData(99, "Morning", "Morning")]  // stored but no longer in the database: the default
        [InlineData(0, null, "")]               // neither: no schedule, only the "add" tab
        public void StartsOnTheStoredOrTheDefaultScheduleWithItsSets(int storedId, string defaultSchedule, string expected)
        {
            // Each case gets its own TestHost, so the stored id and the set files of one case do
            // not reach the next.
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Promo", "Closer");
                SaveSet(host, 2, "Evening", "Evening set", "StationID");
                HostSettings.DefaultSchedule = defaultSchedule;
                // A stored id of 0 stands for no stored schedule id at all.
                if (storedId != 0)
                    Node().SetValue(ScheduleIdPath, storedId);
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    {
                        Assert.Equal(expected, w.Schedule);
                        // With no schedule only the add tab exists and there is no elements panel
                        // to check, so the case ends here.
                        if (expected == "")
                        {
                            Assert.Single(w.Tabs);
                            return;
                        }
                        // Each set gets a tab named after it, followed by the add tab.
                        Assert.Equal(new[] { expected + " set", "+ Добавить" }, w.Tabs);
                        Assert.Equal(expected == "Morning" ? new[] { "Promo", "Closer" } : new[] { "StationID" }, w.Names);
                    }
                });
            }
        }

        [Theory]
        [InlineData("Morning")]
        [InlineData(null)]  // the window started without a schedule
        public void ChoosingAScheduleShowsItsSets(string defaultSchedule)
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Promo");
                SaveSet(host, 2, "Evening", "Evening set", "StationID", "Closer");
                HostSettings.DefaultSchedule = defaultSchedule;
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // The first answer cancels the Schedules dialog, and the second picks
                        // Evening and presses OK. They are used by the two menu clicks below, in
                        // that order.
                        dialogs.Expect<Schedules>(f => ((Button)f.CancelButton).PerformClick())
                            .Expect<Schedules>(f =>
                            {
                                var list = (ListBox)f.Controls.Find("SchedulesListBox", true).Single();
                                // Single throws if the list holds no schedule named Evening, or
                                // more than one.
                                list.SelectedItem = list.Items.Cast<Schedule>().Single(s => s.Name == "Evening");
                                ((Button)f.AcceptButton).PerformClick();
                            });
                        w.Menu("SheduleMenuItem").PerformClick();
                        // After the cancel the window keeps its schedule: the default, or "" when
                        // it started without one.
                        Assert.Equal(defaultSchedule ?? "", w.Schedule);
                        w.Menu("SheduleMenuItem").PerformClick();
                        // Zero pending answers shows that both dialogs opened and were answered.
                        Assert.Equal(0, dialogs.Pending);
                        Assert.Equal("Evening", w.Schedule);
                        Assert.Equal(new[] { "Evening set", "+ Добавить" }, w.Tabs);
                        Assert.Equal(new[] { "StationID", "Closer" }, w.Names);
                    }
                });
            }
        }

        [Fact]
        public void MeltevanValuesAreListedAddedRenamedAndRemoved()
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Promo");
                HostSettings.DefaultSchedule = "Morning";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        string[] before = null, after = null;
                        bool trafficRemovable = true;
                        Exception error = null;
                        // The session runs once the answer has returned, so the dialogs it opens are answered too.
                        dialogs.Expect<MeltevanValues>(f => f.BeginInvoke((Action)(() =>
                        {
                            // These helpers look up controls by name inside the MeltevanValues
                            // dialog each time they are called.
                            Func<string, Button> button = name => (Button)f.Controls.Find(name, true).Single();
                            var list = (ListBox)f.Controls.Find("ValuesListBox", true).Single();
                            Func<string[]> names = () => list.Items.Cast<AttributeValue>().Select(v => v.Name).ToArray();
                            Action<string> select = name => list.SelectedItem = list.Items.Cast<AttributeValue>().Single(v => v.Name == name);
                            // A failure is stored rather than thrown, so the dialog is still
                            // cancelled below and the failure shows up in Assert.Null(error).
                            try
                            {
                                before = names();
                                // Traffic is selected to check that its Remove button is disabled.
                                select("Traffic");
                                trafficRemovable = button("RemoveBtn").Enabled;
                                // Add takes "Sweeper". Renaming Sweeper to " closer " is refused
                                // with a message, and the dialog then takes "Sweeper 2". Promo
                                // becomes "Promo spot", and Sweeper 2 is removed last.
                                button("AddBtn").PerformClick();
                                select("Sweeper");
                                button("RenameBtn").PerformClick();
                                select("Promo");
                                button("RenameBtn").PerformClick();
                                select("Sweeper 2");
                                button("RemoveBtn").PerformClick();
                                after = names();
                            }
                            catch (Exception ex)
                            {
                                error = ex;
                            }
                            ((Button)f.CancelButton).PerformClick();
                        })))
                            .Expect<EditStringItemForm>(f => Enter(f, "Sweeper"))
                            .Expect<EditStringItemForm>(f => Enter(f, " closer "))  // the name of another value: refused
                            .ExpectMessage(DialogResult.OK)
                            .Expect<EditStringItemForm>(f => Enter(f, "Sweeper 2"))
                            .Expect<EditStringItemForm>(f => Enter(f, "Promo spot"))
                            .ExpectMessage(DialogResult.OK);
                        w.Menu("RditMeltevanAttributeValuesMenuItem").PerformClick();
                        Assert.Null(error);
                        Assert.Equal(0, dialogs.Pending);
                        // The list is sorted and holds every commercial value in the database, not
                        // only the seeded Promo.
                        Assert.Equal(new[] { "Closer", "In", "MeltevanSong", "Opener", "Out", "Promo", "StationID", "Torti", "Traffic" }, before);
                        Assert.False(trafficRemovable);
                        // The added value is gone again, and only Promo changed its name.
                        Assert.Equal(new[] { "Closer", "In", "MeltevanSong", "Opener", "Out", "Promo spot", "StationID", "Torti", "Traffic" }, after);
                        // Even with spaces around it and in lower case, " closer " clashes with
                        // Closer, and the refusal message names it.
                        Assert.Contains("closer", dialogs.Messages[0]);
                        // The set's elements show the new name.
                        Assert.Equal(new[] { "Promo spot" }, w.Names);
                    }
                });
                // Checked after the window has closed: no Sweeper value is left in the database,
                // so the add and the remove both reached it.
                using (var db = new MeltevanDbAccessor(host.ConnectionString))
                    Assert.DoesNotContain(db.GetMeltevanAttributesByType(AttributeType.Commercial), v => v.Name.StartsWith("Sweeper"));
            }
        }

        [Fact]
        public void SavingWritesTheSetFileThePacksFileAndTheScheduleId()
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 2, "Evening", "Evening set", "Promo", "Closer");
                HostSettings.DefaultSchedule = "Evening";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    {
                        // This removes the first element, Promo, before saving.
                        DataGridViewHelper.SelectRow(w.Grid, 0);
                        w.Button("RemoveMeltevanItemButton").PerformClick();
                        w.Menu("SaveChangesMenuItem").PerformClick();
                    }
                });
                // The set file now holds only Closer.
                Assert.Equal(new[] { "Closer" }, LoadSets(host, 2, "Evening").Single().Attributes.Select(a => a.Name));
                // Saving also writes the packs file at the host root.
                Assert.True(File.Exists(Path.Combine(host.Root, "MeltevanSchedulePacks.ds")));
                // Schedule id 2 is stored in settings.xml under the global MidaZa section.
                Assert.Equal(2, ValueContainer.LoadFile(Path.Combine(host.Root, "settings.xml")).GetValue("GLOBAL\\MidaZa\\" + ScheduleIdPath));
            }
        }

        [Fact]
        public void SavingLeavesASetFileChangedByOthersAndReloadsIt()
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Promo", "Closer");
                HostSettings.DefaultSchedule = "Morning";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // While the window is open, another writer replaces the set file with a
                        // different set.
                        SaveSet(host, 1, "Morning", "Their set", "Opener");
                        // The write time is moved a minute ahead, so the file reads as changed
                        // since the window loaded it.
                        File.SetLastWriteTime(Path.Combine(Folder(host, "Morning"), MeltevanSettings.GetMeltevanSettingsFileName()), DateTime.Now.AddMinutes(1));
                        DataGridViewHelper.SelectRow(w.Grid, 0);
                        w.Button("RemoveMeltevanItemButton").PerformClick();
                        // This answer is queued before the save click, because the message opens
                        // during that click.
                        dialogs.ExpectMessage(DialogResult.OK);
                        w.Menu("SaveChangesMenuItem").PerformClick();
                        Assert.Equal(0, dialogs.Pending);
                        // The message names the schedule whose file was changed.
                        Assert.Contains("Morning", dialogs.Messages.Single());
                        // The window reloads the file and shows the other writer's set instead of
                        // its own.
                        Assert.Equal(new[] { "Their set", "+ Добавить" }, w.Tabs);
                    }
                });
                // The file keeps the other writer's Opener, so the window's removal of Promo was
                // not written.
                Assert.Equal(new[] { "Opener" }, LoadSets(host, 1, "Morning").Single().Attributes.Select(a => a.Name));
                // No schedule id was stored by this save.
                Assert.Null(Node().GetValue(ScheduleIdPath));
            }
        }

        [Fact]
        public void ClosingSavesTheSetsTheLayoutTheScheduleAndTheSettings()
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Promo", "Closer");
                HostSettings.DefaultSchedule = "Morning";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    {
                        // Closing has to store the removal of Promo and a new AttrValue column
                        // width of 222.
                        DataGridViewHelper.SelectRow(w.Grid, 0);
                        w.Button("RemoveMeltevanItemButton").PerformClick();
                        w.Grid.Columns["AttrValue"].Width = 222;
                        // DestroyWindow does the saving and disposes the plug-in.
                        w.Plugin.DestroyWindow();
                        Assert.True(w.Plugin.IsDisposed);
                    }
                });
                Assert.Equal(new[] { "Closer" }, LoadSets(host, 1, "Morning").Single().Attributes.Select(a => a.Name));
                Assert.Equal(1, Node().GetValue(ScheduleIdPath));
                Assert.Equal(222, Node().GetValue("BrariDorTableSettings\\AttrValue"));
                // With no precision stored before, closing writes 0.5.
                Assert.Equal(0.5, Node().GetValue("BrariDorProcessSettings\\Precision"));
                Assert.True(File.Exists(Path.Combine(host.Root, "MeltevanSchedulePacks.ds")));
            }
        }

        [Fact]
        public void ClosingWithoutAScheduleKeepsThePacksAndTheSettings()
        {
            using (var host = new TestHost())
            {
                // A pack and a precision of 0.9 are stored before the window starts, to check that
                // closing leaves both as they were.
                var packs = new SchedulePackManager();
                packs.Add(new SchedulePack { PackName = "Weekdays" });
                Assert.True(packs.SavePack());
                Node().SetValue("BrariDorProcessSettings\\Precision", 0.9);
                Ui.Run(() =>
                {
                    using (var w = new Window())
                        w.Plugin.DestroyWindow();
                });
                // Reloading the packs still finds Weekdays, so closing did not overwrite the packs
                // file.
                packs.LoadPack();
                Assert.Equal(new[] { "Weekdays" }, packs.SchedulePacks.Select(p => p.PackName));
                Assert.Equal(0.9, Node().GetValue("BrariDorProcessSettings\\Precision"));
            }
        }

        [Fact]
        public void ElementsAreAddedEditedRemovedAndRefreshed()
        {
            using (var host = new TestHost())
            {
                // Gone is not a commercial value in the database, so SaveSet gives it the id 9999.
                SaveSet(host, 1, "Morning", "Morning set", "Promo", "Gone");
                HostSettings.DefaultSchedule = "Morning";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // Add: the commercial value "Closer".
                        dialogs.Expect<MeltevanElementEditor>(f =>
                        {
                            ((RadioButton)f.Controls.Find("AdvertismentRbtn", true).Single()).Checked = true;
                            var list = (ComboBox)f.Controls.Find("elementsList", true).Single();
                            list.SelectedItem = ((List<AttributeValue>)list.DataSource).Single(v => v.Name == "Closer");
                            ((Button)f.Controls.Find("ApplyBtn", true).Single()).PerformClick();
                        });
                        // Add opens the element editor, answered above. Closer is appended as the
                        // third element with Order 3.
                        w.Button("AddMeltevanItemButton").PerformClick();
                        Assert.Equal(new[] { "Promo", "Gone", "Closer" }, w.Names);
                        Assert.Equal(3, w.Element(2).Order);

                        // Edit the element that the database lacks: told so, then a replacement is picked.
                        DataGridViewHelper.SelectRow(w.Grid, 1);
                        // Editing Gone first shows a message that names it; the editor then opens
                        // and Out is picked in its place.
                        dialogs.ExpectMessage(DialogResult.OK).Expect<MeltevanElementEditor>(f =>
                        {
                            var list = (ComboBox)f.Controls.Find("elementsList", true).Single();
                            list.SelectedItem = ((List<AttributeValue>)list.DataSource).Single(v => v.Name == "Out");
                            ((Button)f.Controls.Find("ApplyBtn", true).Single()).PerformClick();
                        });
                        w.Button("EditMeltevanItemButton").PerformClick();
                        Assert.Equal(0, dialogs.Pending);
                        Assert.Contains("Gone", dialogs.Messages.Single());
                        Assert.Equal(new[] { "Promo", "Out", "Closer" }, w.Names);

                        // Removing Promo renumbers the orders of the remaining elements to 1 and
                        // 2.
                        DataGridViewHelper.SelectRow(w.Grid, 0);
                        w.Button("RemoveMeltevanItemButton").PerformClick();
                        Assert.Equal(new[] { "Out", "Closer" }, w.Names);
                        Assert.Equal(new[] { 1, 2 }, new[] { w.Element(0).Order, w.Element(1).Order });

                        // Refresh reads the names from the database again.
                        var closer = w.Element(1);
                        // The name is changed directly in the database, so only a refresh can
                        // bring it into the grid.
                        using (var db = new MeltevanDbAccessor(host.ConnectionString))
                            db.UpdateAttributeValue(new AttributeValue { Id = closer.Id, Name = "Closer 2" });
                        w.Button("RefreshContentButton").PerformClick();
                        Assert.Equal(new[] { "Out", "Closer 2" }, w.Names);
                    }
                });
            }
        }

        /// <summary>Ends a drag of the row's element over a point of the grid, as a drop there does.</summary>
        private static void Drop(Window w, int row, Point target)
        {
            // DragEventArgs carries screen coordinates, so the grid point is turned into a screen
            // point first.
            var screen = w.Grid.PointToScreen(target);
            // The dragged data is the row's bound item, wrapped in a DataObject, as a real drag
            // carries it.
            var args = new DragEventArgs(new DataObject(w.Grid.Rows[row].DataBoundItem), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
            // The private drop handler is invoked by reflection, with the grid as sender.
            typeof(ElementsPanel).GetMethod("OnMeltevanElementsGridViewDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(w.Panel, new object[] { w.Grid, args });
        }

        [Fact]
        public void DroppingARowOnAnotherMovesItsElementThere()
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Opener", "Promo", "Closer");
                HostSettings.DefaultSchedule = "Morning";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    {
                        // This is column 1 of row 2, the Closer row.
                        Rectangle cell = w.Grid.GetCellDisplayRectangle(1, 2, false);
                        // Dropping Opener from row 0 onto Closer moves it to the end: Promo,
                        // Closer, Opener, with orders renumbered 1 to 3.
                        Drop(w, 0, new Point(cell.X + 5, cell.Y + 5));
                        Assert.Equal(new[] { "Promo", "Closer", "Opener" }, w.Names);
                        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => w.Element(i).Order));
                        // Below the last row: nothing moves.
                        Drop(w, 0, new Point(cell.X + 5, cell.Bottom + 3 * cell.Height));
                        Assert.Equal(new[] { "Promo", "Closer", "Opener" }, w.Names);
                    }
                });
            }
        }

        [Fact]
        public void ContextMenuSetsPrioritySelectionRepeatAndProcessOrder()
        {
            using (var host = new TestHost())
            {
                SaveSet(host, 1, "Morning", "Morning set", "Opener", "Promo");
                HostSettings.DefaultSchedule = "Morning";
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // Only row 1, Promo, is selected, so the context menu changes only that
                        // element.
                        DataGridViewHelper.SelectRow(w.Grid, 1);
                        var menu = w.Grid.ContextMenuStrip;
                        // A drop-down item is found by the value in its Tag; tag.Equals compares
                        // boxed values, so the int 3 matches a boxed 3.
                        Func<string, object, ToolStripItem> item = (name, tag) =>
                            ((ToolStripMenuItem)menu.Items[name]).DropDownItems.Cast<ToolStripItem>().Single(x => tag.Equals(x.Tag));
                        item("priorityMenuItem", Priority.Necessary).PerformClick();
                        item("selectionMethodMenuItem", SelectType.Upper).PerformClick();
                        item("repeatMenuItem", 3).PerformClick();
                        // Process order is typed into a text dialog: "x" is refused with a
                        // message, and the dialog then takes "4".
                        dialogs.Expect<EditStringItemForm>(f => Enter(f, "x"))  // not a number: refused
                            .ExpectMessage(DialogResult.OK)
                            .Expect<EditStringItemForm>(f => Enter(f, "4"));
                        menu.Items["processOrderMenuItem"].PerformClick();
                        Assert.Equal(0, dialogs.Pending);

                        var promo = w.Element(1);
                        Assert.Equal(new object[] { Priority.Necessary, SelectType.Upper, 3, 4 },
                            new object[] { promo.CurrentPriority, promo.SelType, promo.MaxCount, promo.ProcessOrder });
                        // The grid's MaxCount cell shows the new repeat count as "3".
                        Assert.Equal("3", w.Grid.Rows[1].Cells["MaxCount"].FormattedValue);
                        // Row 0, Opener, keeps Unnecessary, so the menu changed only the selected
                        // row.
                        Assert.Equal(Priority.Unnecessary, w.Element(0).CurrentPriority);
                    }
                });
            }
        }
    }
}
