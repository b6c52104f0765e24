/*
 * Drives the plug-in's dialogs end to end on the UI thread. Each test starts a TestHost, seeds
 * Morning's saved sets or schedule files, and opens a Window that hosts the plug-in in a plain
 * form. It then queues answers on Dialogs for each dialog or message box the clicks raise. Dialog
 * buttons are pressed through Click, which posts the press back to the form so that it runs after
 * the queued answer returns; any exception the press throws lands in errors, which Dispose checks
 * after every test. Once the UI closes, results are read back from saved settings, the database or
 * the day's schedule XML.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BrariDor;
using BrariDor.DataAccess;
using BrariDor.Forms;
using BrariDor.Objects;
using MidaZa.Forms;
using Solrovan.Plugins;
using Stubs;
using Xunit;
using static MidaZa.Tests.Ui;

namespace MidaZa.Tests
{
    /// <summary>
    /// Jobs 3, 4, 6 and 9 of PROJECT.md through their dialogs, opened from the plug-in window as a
    /// user opens them; the window starts on Morning (schedule 1 of the demo data).
    /// </summary>
    [Collection("Host")]
    public class DialogJobTests : IDisposable
    {
        /// <summary>
        /// The day filled in the last test; its yyyy-MM-dd form names the schedule file written
        /// into Morning's folder and read back afterwards.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 2);

        // What the dialogs' handlers threw when clicked.
        private readonly List<Exception> errors = new List<Exception>();

        /// <summary>
        /// xUnit disposes each test's instance after the test, so a handler exception caught by
        /// Click fails that test even when its own asserts passed.
        /// </summary>
        public void Dispose()
        {
            Assert.Empty(errors);
        }

        [Fact]
        public void SetIsAddedAfterTheChecksWithTheBlockTypesTheRightsAllow()
        {
            using (var host = new TestHost())
            {
                // Only the news and music add rights are granted, so the block type list should
                // offer just NEWS and MUSIC, which offered records.
                HostSettings.Rights.UnionWith(new[] { "RIGHT_CAN_ADD_NEWS", "RIGHT_CAN_ADD_MUSIC" });
                var offered = new List<string>();
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        dialogs.Expect<BlockMeltevanTypeSettings>(f =>
                            {
                                // The combo box items are pairs of block type and display text;
                                // only the keys are kept, to compare with the granted rights.
                                offered.AddRange(Get<ComboBox>(f, "BlockTypeComboBox").Items.Cast<KeyValuePair<BlockMediaType, string>>().Select(x => x.Key.ToString()));
                                // A name of only a space fails the empty-name check, which shows
                                // the first message; after it is answered OK, the next
                                // BlockMeltevanTypeSettings handler enters a valid set.
                                Get<TextBox>(f, "MeltevanTypeName").Text = " ";
                                Click(f, "Apply");
                            })
                            .ExpectMessage(DialogResult.OK)
                            // The content kind is left as the dialog offers it.
                            .Expect<BlockMeltevanTypeSettings>(f => { Enter(f, "News", BlockMediaType.NEWS, null); Click(f, "Apply"); })
                            // Same block type, content kind and block attribute as "News".
                            .Expect<BlockMeltevanTypeSettings>(f => { Enter(f, "Music", BlockMediaType.NEWS, null); Click(f, "Apply"); })
                            .ExpectMessage(DialogResult.OK)
                            .Expect<BlockMeltevanTypeSettings>(f => { Enter(f, "Music", BlockMediaType.MUSIC); Click(f, "Apply"); });
                        // The first AddSet uses up the empty-name attempt and the News entry; the
                        // second uses up the duplicate and the valid Music entry.
                        w.AddSet();
                        w.AddSet();
                        // No add right: no block type to choose.
                        HostSettings.Rights.Clear();
                        // With no rights the block type stays unset, so Apply raises the
                        // empty-block-type message, and Cancel then closes without adding a tab.
                        dialogs.Expect<BlockMeltevanTypeSettings>(f => Click(f, "Apply")).ExpectMessage(DialogResult.OK)
                            .Expect<BlockMeltevanTypeSettings>(f => Click(f, "Cancel"));
                        w.AddSet();
                        // Zero pending answers shows that every queued dialog and message actually
                        // appeared.
                        Assert.Equal(0, dialogs.Pending);
                        Assert.Equal(new[] { "News", "Music" }, w.Tabs.TabPages.Cast<TabPage>().Take(2).Select(x => x.Text));
                        // Two set tabs plus the add tab; the cancelled attempt added none.
                        Assert.Equal(3, w.Tabs.TabCount);
                        Assert.Equal(3, dialogs.Messages.Count);
                        // Messages are kept in the order shown: empty name, then the duplicate
                        // naming the existing News set, then empty block type.
                        Assert.Contains(Text("Str_MeltevanTypeFieldIsEmpty"), dialogs.Messages[0]);
                        Assert.Contains(string.Format(Text("Str_MeltevanTypeExists"), "News"), dialogs.Messages[1]);
                        Assert.Contains(Text("Str_BlockTypeFieldIsEmpty"), dialogs.Messages[2]);
                    }
                });
                Assert.Equal(new[] { "NEWS", "MUSIC" }, offered);
                // A fresh MeltevanSettings loaded from Morning's folder shows what Apply saved,
                // not what the window holds in memory.
                var saved = new MeltevanSettings { CurrentSchedule = new Schedule(1, "Morning", Folder(host)) };
                saved.Load();
                // News keeps the Commercial kind the dialog offered, since Enter was given no
                // kind; Music got News from Enter's default argument.
                Assert.Equal(new[] { "News:NEWS:Commercial", "Music:MUSIC:News" },
                    saved.Attributes.Select(x => x.MeltevanTypeName + ":" + x.BlockMediaType + ":" + x.CommercialMediaType));
            }
        }

        [Fact]
        public void ElementGetsTheCategoriesChosenInTheCategoryManager()
        {
            using (var host = new TestHost())
            {
                // Morning starts with one MUSIC set holding no values, so the window opens on its
                // tab with no elements.
                SaveSets(host, Set(BlockMediaType.MUSIC));
                var offered = new List<string>();
                var shown = new List<string>();
                bool kindLocked = false;
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        dialogs.Expect<MeltevanElementEditor>(f =>
                            {
                                Get<RadioButton>(f, "JingleRbtn").Checked = true;
                                var list = Get<ComboBox>(f, "elementsList");
                                // SelectedItem has to be an object from the bound list, so
                                // StationID is looked up in DataSource rather than built anew.
                                list.SelectedItem = ((List<AttributeValue>)list.DataSource).Single(x => x.Name == "StationID");
                                Click(f, "AddCategoryButton");
                            })
                            .Expect<CategoryManager>(f =>
                            {
                                var items = Get<ListView>(f, "CategoryItemsList").Items.Cast<ListViewItem>().ToList();
                                offered.AddRange(items.Select(x => x.Text));
                                // Everything but Imaging is selected, so Station and Weather go
                                // back to the editor.
                                items.Where(x => x.Text != "Imaging").ToList().ForEach(x => x.Selected = true);
                                Click(f, "SelectBtn");
                            })
                            .Expect<MeltevanElementEditor>(f =>
                            {
                                // The editor lists categories as paths, so only their endings are
                                // checked later.
                                shown.AddRange(Get<ListBox>(f, "categoriesList").Items.Cast<string>());
                                Click(f, "ApplyBtn");
                            });
                        // The add button opens the editor; the editor opens the category manager
                        // and gets control back after Select.
                        w.Button("AddMeltevanItemButton").PerformClick();

                        // Edit: the kind stays, one category is removed.
                        w.Panel.ElementsGridView.Rows[0].Selected = true;
                        dialogs.Expect<MeltevanElementEditor>(f =>
                        {
                            // A disabled Music button when editing means the element's kind can no
                            // longer be changed.
                            kindLocked = !Get<RadioButton>(f, "MusicRbtn").Enabled;
                            // Index 0 is Station, so only Weather remains after the removal.
                            Get<ListBox>(f, "categoriesList").SelectedIndex = 0;
                            Click(f, "RemoveCategoryButton");
                            Click(f, "ApplyBtn");
                        });
                        w.Button("EditMeltevanItemButton").PerformClick();
                        Assert.Equal(0, dialogs.Pending);
                        // The window's private Settings object holds the in-memory result: its
                        // single MUSIC set and that set's single element.
                        var element = Get<MeltevanSettings>(w.Ctrl, "Settings").Attributes.Single().Attributes.Single();
                        Assert.Equal("StationID", element.Name);
                        Assert.Equal((int)AttributeType.Jingle, element.ElemType);
                        // The map stores the bare category name under the Jingle kind, though the
                        // editor showed a path ending in it.
                        Assert.Equal(new[] { "Weather" }, element.CategoryMap[AttributeType.Jingle]);
                    }
                });
                Assert.True(kindLocked);
                // The manager offers all three categories; Imaging is the one left unselected.
                Assert.Equal(new[] { "Imaging", "Station", "Weather" }, offered);
                Assert.Equal(2, shown.Count);
                Assert.EndsWith("\\Station", shown[0]);
                Assert.EndsWith("\\Weather", shown[1]);
            }
        }

        [Fact]
        public void MissingMeltevanAttributesAreCreatedOnlyWhenTheUserAgrees()
        {
            // Without demo data the database has no Meltevan attributes, so the editor first asks
            // whether to create them.
            using (var host = new TestHost(demoData: false))
            {
                // Morning is added by hand with the same relative path that Folder builds under
                // the host root.
                host.Sql("insert into SCHEDULES (Name, Path) values (@p0, @p1)", "Morning", "Schedules\\Morning");
                SaveSets(host, Set(BlockMediaType.MUSIC));
                var lists = new List<int>();
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // Shared answer for both editor openings: it records how many values are
                        // offered, then leaves without an element.
                        Action<MeltevanElementEditor> none = f =>
                        {
                            lists.Add(Get<ComboBox>(f, "elementsList").Items.Count);
                            // OK without an element keeps the dialog open.
                            Click(f, "ApplyBtn");
                            Click(f, "CancelBtn");
                        };
                        // On the first click the create question is refused and the editor opens
                        // with nothing to choose; on the second it is accepted and the editor
                        // opens again.
                        dialogs.ExpectMessage(DialogResult.Cancel).Expect(none).ExpectMessage(DialogResult.OK).Expect(none);
                        w.Button("AddMeltevanItemButton").PerformClick();
                        w.Button("AddMeltevanItemButton").PerformClick();
                        Assert.Equal(0, dialogs.Pending);
                        Assert.Equal(2, dialogs.Messages.Count);
                        Assert.All(dialogs.Messages, x => Assert.Contains(Text("MeltevanElemNeed_Str"), x));
                        // Both openings were cancelled, so no element was added.
                        Assert.Empty(w.Panel.ElementsGridView.Rows);
                    }
                });
                // Then the nine values (one per DercoElemType) of the Music kind.
                Assert.Equal(new[] { 0, 9 }, lists);
                // The accepted answer wrote the attributes to the database, as a new accessor on
                // the same connection string shows.
                using (var db = new MeltevanDbAccessor(host.ConnectionString))
                    Assert.True(db.MeltevanAttributesExists());
            }
        }

        [Fact]
        public void CommonSettingsAreAppliedKeptAndShownAgainInANewWindow()
        {
            using (var host = new TestHost())
            {
                // One MUSIC set gives the window a set tab whose grid carries the order column.
                SaveSets(host, Set(BlockMediaType.MUSIC));
                var read = new List<object>();
                Ui.Run(() =>
                {
                    bool orderColumn;
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // Under the default settings the order column starts hidden.
                        Assert.False(w.OrderColumn.Visible);
                        dialogs.Expect<CmnSettings>(f =>
                            {
                                // 1.5 is formatted in the current culture, so the separator
                                // matches the culture the dialog runs under and the read-back
                                // compares against the same string.
                                Get<TextBox>(f, "PrecisionTextBox").Text = 1.5.ToString();
                                Get<CheckBox>(f, "CheckFilledBlocksCheckBox").Checked = true;
                                Get<CheckBox>(f, "\u0421heckProcessOrderType").Checked = false;
                                Get<CheckBox>(f, "CheckAttrSeparationWarning").Checked = true;
                                Get<CheckBox>(f, "UseSupportScheduleCheckbox").Checked = true;
                                // The two support schedule boxes exclude each other.
                                Get<CheckBox>(f, "UseSupportScheduleForElemsCheckbox").Checked = true;
                                Get<RadioButton>(f, "PartialRadioButton").Checked = true;
                                Get<CheckBox>(f, "EnableTimeStretchCheckbox").Checked = true;
                                Get<TextBox>(f, "ElemMinRealtimeForStretchTextBox").Text = "45";
                                // Index 1 of the stretch mode list reads back later as
                                // StretchMode.MaxRealtimeElement.
                                Get<ComboBox>(f, "StretchModeComboBox").SelectedIndex = 1;
                                Get<CheckBox>(f, "MagDateLimitRuleCheckBox").Checked = true;
                                // A non-numeric maximum stretch makes Apply show a message; once
                                // it is answered, the next handler sets 7 and applies again.
                                Get<TextBox>(f, "MaxStretchValueTextBox").Text = "seven";
                                Click(f, "ApplyButton");
                            })
                            .ExpectMessage(DialogResult.OK)
                            .Expect<CmnSettings>(f => { Get<TextBox>(f, "MaxStretchValueTextBox").Text = "7"; Click(f, "ApplyButton"); });
                        w.Click("CmnSettingsMenuItem");
                        Assert.Equal(0, dialogs.Pending);
                        Assert.Single(dialogs.Messages);
                        // Applying these settings makes the order column visible in the open
                        // window.
                        Assert.True(w.OrderColumn.Visible);
                    }
                    // A second window reads the stored settings afresh, so it shows only what
                    // Apply kept.
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // Captured here and asserted once both windows are gone.
                        orderColumn = w.OrderColumn.Visible;
                        dialogs.Expect<CmnSettings>(f =>
                        {
                            read.AddRange(new object[] { Get<TextBox>(f, "PrecisionTextBox").Text, Get<TextBox>(f, "ElemMinRealtimeForStretchTextBox").Text,
                                Get<TextBox>(f, "MaxStretchValueTextBox").Text, Get<ComboBox>(f, "StretchModeComboBox").SelectedValue });
                            read.AddRange(new[] { "CheckFilledBlocksCheckBox", "\u0421heckProcessOrderType", "CheckAttrSeparationWarning", "UseSupportScheduleCheckbox",
                                "UseSupportScheduleForElemsCheckbox", "EnableTimeStretchCheckbox", "MagDateLimitRuleCheckBox" }.Select(x => (object)Get<CheckBox>(f, x).Checked));
                            read.Add(Get<RadioButton>(f, "PartialRadioButton").Checked);
                            // Cancel leaves the stored settings as they were.
                            Click(f, "CancelButton");
                        });
                        w.Click("CmnSettingsMenuItem");
                        Assert.Equal(0, dialogs.Pending);
                    }
                    Assert.True(orderColumn);
                });
                // UseSupportScheduleCheckbox reads back false although it was checked, because
                // checking the per-element box afterwards cleared it; every other value matches
                // what was entered.
                Assert.Equal(new object[] { 1.5.ToString(), "45", "7", StretchMode.MaxRealtimeElement, true, false, true, false, true, true, true, true }, read);
            }
        }

        [Fact]
        public void FillingTheCurrentScheduleAsksAboutASeparationConflictAndKeepsToTheTimeRange()
        {
            using (var host = new TestHost())
            {
                // StationID carries an active separation rule with relative time 60, for MUSIC
                // blocks, on the Category attribute.
                var stationId = Value("StationID", AttributeType.Jingle, "Station");
                stationId.Rules.Add(new AttributeSeparationRule
                {
                    IsActive = true,
                    RelativeTime = 60,
                    Blocks = (int)BlockMediaType.MUSIC,
                    Attributes = { new D2Attribute { Id = 1, Name = "Category", Values = new List<D2AttributeValue>() } }
                });
                // The MUSIC set offers the station ID and a Pop music value, both Necessary, for
                // filling each block.
                SaveSets(host, Set(BlockMediaType.MUSIC, stationId, Value("MeltevanSong", AttributeType.Music, "Pop")));
                // Three empty music blocks at 08:00, 08:30 and 10:00 make up the day's schedule
                // file in Morning's folder.
                new XElement("Schedule", Block("m0800", "08:00:00"), Block("m0830", "08:30:00"), Block("m1000", "10:00:00"))
                    .Save(Path.Combine(Folder(host), Day.ToString("yyyy-MM-dd") + ".xml"));
                // Turning the separation warning on in the plug-in's global settings is what makes
                // the conflict dialog appear during the fill.
                new PluginSite("MidaZa").GetSettingsNode(SettingsScope.GLOBAL).SetValue("BrariDorProcessSettings\\ShowAttributeSeparationWarning", 1);
                int conflicts = 0;
                var messages = new List<string>();
                Ui.Run(() =>
                {
                    using (var w = new Window())
                    using (var dialogs = new Dialogs())
                    {
                        // The fill covers the chosen day from the start hour to the end hour
                        // picked by index, so the 10:00 block lies outside the range and stays
                        // empty.
                        dialogs.Expect<ChangeScheduleDate>(f =>
                            {
                                Get<DateTimePicker>(f, "DatePicker").Value = Day;
                                Get<ComboBox>(f, "begHourComboBox").SelectedIndex = 8;
                                Get<ComboBox>(f, "endHourComboBox").SelectedIndex = 9;
                                Get<ComboBox>(f, "endMinComboBox").SelectedIndex = 0;
                                Click(f, "ApplyBtn");
                            })
                            .Expect<SeparationConflictSolver>(f =>
                            {
                                // The conflicting rows are counted before the station ID is
                                // skipped for the block in conflict.
                                conflicts = Get<DataGridView>(f, "ConflictsDataGridView").Rows.Count;
                                Click(f, "SkipElementBtn");
                            });
                        // The fill runs from the menu, and its progress messages reach
                        // messagesList through the window's timer.
                        w.Click("FillEmptyBlocksMenuItem");
                        Assert.Equal(0, dialogs.Pending);
                        var list = Get<ListBox>(w.Ctrl, "messagesList");
                        // Lets the window's timer move messages into the list until one matches (3 s at most).
                        Action<Func<string, bool>> waitFor = shown =>
                        {
                            // Returns as soon as a message matches; if none does in time, the
                            // asserts that follow fail instead.
                            for (int i = 0; i < 300 && !list.Items.Cast<string>().Any(shown); i++)
                            {
                                Application.DoEvents();
                                Thread.Sleep(10);
                            }
                        };
                        // 08:30 is the last block in range; once its message shows, the list is
                        // copied for the checks made after the UI closes.
                        waitFor(x => x.Contains("08:30:00"));
                        messages.AddRange(list.Items.Cast<string>());

                        // Morning is no longer among the schedule folders, with the support schedule on.
                        host.Sql("delete from SCHEDULES where id = 1");
                        // The window's private algorithm settings are switched directly, without
                        // going through the settings dialog.
                        Get<Settings>(w.Ctrl, "AlgorithmSettings").UseSupportSchedule = true;
                        dialogs.Expect<ChangeScheduleDate>(f => Click(f, "ApplyBtn"));
                        w.Click("FillEmptyBlocksMenuItem");
                        // The expected message names the schedule that can no longer be found.
                        var missing = string.Format(Text("UnableGetSchedule_Str"), "Morning");
                        waitFor(x => x == missing);
                        Assert.Contains(missing, list.Items.Cast<string>());
                    }
                });
                // Both station IDs share the category of the one put in at 08:00.
                Assert.Equal(2, conflicts);
                // The day file is read back: 08:00 got both values, 08:30 got only the song
                // because its station ID was skipped, and 10:00 got nothing.
                var day = XElement.Load(Path.Combine(Folder(host), Day.ToString("yyyy-MM-dd") + ".xml"));
                Assert.Equal("Station ID Short,Filler Song Pop", Names(day, "m0800"));
                Assert.Equal("Filler Song Pop", Names(day, "m0830"));
                Assert.Equal("", Names(day, "m1000"));
                Assert.Contains(messages, x => x.Contains("08:00:00"));
                Assert.DoesNotContain(messages, x => x.Contains("10:00:00"));
            }
        }

        /// <summary>The host's window with the plug-in started in it on Morning, closed as the host closes it.</summary>
        private sealed class Window : IDisposable
        {
            /// <summary>
            /// A plain form whose handle becomes the plug-in's parent window.
            /// </summary>
            private readonly Form host = new Form { Width = 900, Height = 600 };
            private readonly BrariDor.MidaZa plugin = new BrariDor.MidaZa();

            public Window()
            {
                // Set before the child window is created, so the plug-in opens on Morning.
                HostSettings.DefaultSchedule = "Morning";
                // Showing the form creates its handle before that handle is passed to the plug-in.
                host.Show();
                // The site is given before CreateChildWnd, and the assert fails the test if
                // CreateChildWnd returns false.
                plugin.SetSite(new PluginSite("MidaZa"));
                Assert.True(plugin.CreateChildWnd(host.Handle.ToInt32()));
                // The plug-in's private settings control is reached by reflection; the other
                // members read through it.
                Ctrl = Get<BrariDorSettings>(plugin, "MeltevanSettingsCtrl");
            }

            public BrariDorSettings Ctrl { get; }

            public TabControl Tabs
            {
                get { return Get<TabControl>(Ctrl, "ElementsTabControl"); }
            }

            public ElementsPanel Panel
            {
                // The selected tab's first control is cast, so a set tab must be selected when
                // this is read.
                get { return (ElementsPanel)Tabs.SelectedTab.Controls[0]; }
            }

            public DataGridViewColumn OrderColumn
            {
                get { return Get<DataGridViewColumn>(Panel, "ProcessOrder"); }
            }

            public ToolStripItem Button(string name)
            {
                return Get<ToolStripItem>(Panel, name);
            }

            public void Click(string menuItem)
            {
                Get<ToolStripMenuItem>(Ctrl, menuItem).PerformClick();
            }

            /// <summary>A click on the last, "add" tab.</summary>
            public void AddSet()
            {
                Tabs.SelectedTab = Get<TabPage>(Ctrl, "AddNewTab");
                // TabControl's OnClick is protected, so it is invoked by reflection to raise the
                // Click that the plug-in handles while the add tab is selected.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tabs, new object[] { EventArgs.Empty });
            }

            public void Dispose()
            {
                // The plug-in's window is destroyed before its parent form is disposed.
                plugin.DestroyWindow();
                host.Dispose();
            }
        }

        /// <summary>
        /// A null kind leaves the content kind combo box as the dialog set it; the default argument
        /// picks News.
        /// </summary>
        private static void Enter(BlockMeltevanTypeSettings f, string name, BlockMediaType blocks, AttributeType? kind = AttributeType.News)
        {
            Get<TextBox>(f, "MeltevanTypeName").Text = name;
            Get<ComboBox>(f, "BlockTypeComboBox").SelectedValue = blocks;
            if (kind != null)
                Get<ComboBox>(f, "CommercialTypeComboBox").SelectedValue = kind;
        }

        private static string Folder(TestHost host)
        {
            // Morning's folder under the host root, matching the relative path stored for Morning.
            return Path.Combine(host.Root, "Schedules", "Morning");
        }

        private static void SaveSets(TestHost host, params BlockMeltevanType[] sets)
        {
            // Saves the given sets for schedule 1, Morning, so that the window loads them when it
            // opens on Morning.
            var settings = new MeltevanSettings { CurrentSchedule = new Schedule(1, "Morning", Folder(host)) };
            settings.Attributes.AddRange(sets);
            Assert.True(settings.Save());
        }

        private static BlockMeltevanType Set(BlockMediaType blocks, params AttributeValue[] values)
        {
            // Each set gets a new block id, its block type's name as its name and no block
            // attribute; the values become its element list.
            return new BlockMeltevanType { BlockId = Guid.NewGuid(), MeltevanTypeName = blocks.ToString(), UserBlockAttrib = "", BlockMediaType = blocks, Attributes = values.ToList() };
        }

        private static AttributeValue Value(string name, AttributeType type, string category)
        {
            // Every value is Necessary and selected Upper, with one category under its own kind.
            return new AttributeValue { Name = name, ElemType = (int)type, CurrentPriority = Priority.Necessary, SelType = SelectType.Upper,
                CategoryMap = { { type, new List<string> { category } } } };
        }

        private static XElement Block(string file, string time)
        {
            // Time is in milliseconds from midnight, so 08:30:00 becomes 30600000; each block is
            // MUSIC with an empty ValStorage.
            return new XElement("root", new XElement("FileName", file), new XElement("Type", (int)BlockMediaType.MUSIC),
                new XElement("Time", (int)TimeSpan.Parse(time).TotalMilliseconds), new XElement("Size", 64000), new XElement("CurId", 10), new XElement("ValStorage"));
        }

        /// <summary>The names of a block's elements, in order.</summary>
        private static string Names(XElement day, string file)
        {
            // Single throws unless exactly one block has that file name; a block with no elements
            // gives an empty string.
            return string.Join(",", day.Elements("root").Single(x => (string)x.Element("FileName") == file).Elements("ELEM")
                .Select(x => (string)x.Element("FONO_INFO").Element("FONO_STRING_INFO").Element("Name")));
        }

        /// <summary>Clicks the form's button once the dialog driver's answer has returned, so that a dialog it opens can be answered too.</summary>
        private void Click(Form form, string field)
        {
            // The control is looked up at once, inside the driver's handler, so a wrong field name
            // fails there.
            var control = Get<object>(form, field);
            // Because it is posted, the press runs after the handler returns, so a modal dialog
            // that the press opens finds the driver free to answer it.
            form.BeginInvoke((Action)(() =>
            {
                try
                {
                    if (control is ToolStripItem item)
                        item.PerformClick();
                    else
                        ((Button)control).PerformClick();
                }
                catch (Exception ex)
                {
                    // Collected rather than rethrown, so the failure reaches Dispose instead of
                    // the message loop.
                    errors.Add(ex);
                }
            }));
        }
    }
}
