/*
 * Drives the plug-in window through its pack and separation-rule dialogs, then checks what reached
 * the window or the files on disk. Each test opens a TestHost, seeds packs, sets or templates with
 * the helpers at the end, and runs its steps inside Run, which builds the window on the UI thread.
 * Every modal dialog is answered by a Dialogs chain that Within registers before the click that
 * opens it, with one Dialogs per nesting level. Private controls are reached by field name through
 * Get, and ClickRow picks grid rows so that the dialog's own mouse handler reacts as it would to a
 * user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using BrariDor;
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
    /// Jobs 7 and 10 and the separation rules of job 4 (PROJECT.md) in the plug-in window, on the
    /// demo data: City FM (id 1) has Morning (1) and Evening (2), Radio North (2) has North Day (3).
    /// </summary>
    [Collection("Host")]
    public class PackAndSeparationTests
    {
        /// <summary>
        /// Builds a pack entirely through the dialogs, saves it from the main menu and reads it
        /// back with a fresh SchedulePackManager, so the check covers the file written to the root
        /// and not only the window's copy.
        /// </summary>
        [Fact]
        public void PackIsAddedWithANetworkAndItsSchedulesAndSaved()
        {
            using (var host = new TestHost())
            {
                Run(window =>
                {
                    // Settings, pack editor and network editor nest three deep. Each level is
                    // answered by the Dialogs of its own Within, and each inner Within runs inside
                    // the outer answer.
                    Within(() => window.Click("PackSettingsMenuItem"), d => d.Expect<SchedulePackSettings>(f =>
                    {
                        Within(() => Click(f, "AddBatchButton"), d2 => d2.Expect<SchedulePackEditor>(e =>
                        {
                            // The padded text comes back as "Weekday" after reloading, so the name
                            // is trimmed before it is stored.
                            Get<TextBox>(e, "BatchNameTextBox").Text = " Weekday ";
                            Get<TextBox>(e, "DescriptionTextBox").Text = "Working days";
                            Get<CheckBox>(e, "AssociatedProcCheckBox").Checked = true;
                            // Parsed into ServiceTime, which the reloaded pack reports as 10.
                            Get<TextBox>(e, "BlockServiceTimeTextBox").Text = "10";
                            Within(() => Click(e, "AddNetworkButton"), d3 => d3.Expect<NetworkShedulesEditor>(n =>
                            {
                                // City FM is the network offered first, and its schedules are
                                // listed in the order Morning, Evening.
                                var list = Get<CheckedListBox>(n, "SchedulesListBox");
                                Assert.Equal(new[] { "Morning", "Evening" }, list.Items.Cast<string>());
                                // Only index 1, Evening, is checked, so the saved pack holds
                                // Evening and not Morning.
                                list.SetItemChecked(1, true);
                                Click(n, "ApplyBtn");
                            }));
                            // The network row appears in the pack editor's grid as soon as the
                            // network editor applies, before the pack itself is applied.
                            Assert.Equal("City FM", Get<DataGridView>(e, "NetworksDataGridView").Rows[0].Cells[0].FormattedValue);
                            Click(e, "ApplyBtn");
                        }));
                        Click(f, "ApplyBtn");
                    }));
                    // Writes the packs to the root. The reload below reads them from there after
                    // the window is gone.
                    window.Click("SaveChangesMenuItem");
                });

                // A new manager shares no state with the window, so LoadPack must find the pack in
                // the saved file.
                var saved = new SchedulePackManager();
                saved.LoadPack();
                var pack = Assert.Single(saved.SchedulePacks);
                Assert.Equal("Weekday", pack.PackName);
                Assert.Equal("Working days", pack.Description);
                Assert.True(pack.AssociatedProcessing);
                Assert.Equal(10, pack.ServiceTime);
                Assert.Equal(new[] { "City FM" }, pack.GetAllNetwoksName());
                Assert.Equal(new[] { "Evening" }, pack.GetAllSchedulesName());
            }
        }

        /// <summary>
        /// Four refusals are captured: an empty name, a name another pack holds, a service time
        /// that is not a number, and an empty service time while renaming. A negative time passes
        /// without a message and is stored as 0. Reapplying a pack under its own name is not
        /// refused.
        /// </summary>
        [Fact]
        public void PackEditorRefusesAnEmptyOrTakenNameButLetsAPackKeepItsOwn()
        {
            using (var host = new TestHost())
            {
                // Two packs on disk give the editor names to collide with. Weekend is the one
                // tried below.
                SavePacks(Pack("Weekday", 1, "Morning"), Pack("Weekend", 2, "North Day"));
                var messages = new List<string>();
                Run(window =>
                {
                    Within(() => window.Click("PackSettingsMenuItem"), d => d.Expect<SchedulePackSettings>(f =>
                    {
                        Within(() => Click(f, "AddBatchButton"), d2 => d2.Expect<SchedulePackEditor>(e =>
                        {
                            // With the name still empty, Apply shows a message, answered OK, and
                            // the editor stays open for the next attempt.
                            messages.AddRange(Within(() => Click(e, "ApplyBtn"), d3 => d3.ExpectMessage(DialogResult.OK)));
                            Get<TextBox>(e, "BatchNameTextBox").Text = "Weekend";
                            messages.AddRange(Within(() => Click(e, "ApplyBtn"), d3 => d3.ExpectMessage(DialogResult.OK)));
                            Get<TextBox>(e, "BatchNameTextBox").Text = "Holiday";
                            Get<TextBox>(e, "BlockServiceTimeTextBox").Text = "ten";
                            messages.AddRange(Within(() => Click(e, "ApplyBtn"), d3 => d3.ExpectMessage(DialogResult.OK)));
                            // Accepted without any message, since this plain Click has no Within
                            // to answer one. The pack ends with ServiceTime 0, as asserted below.
                            Get<TextBox>(e, "BlockServiceTimeTextBox").Text = "-5";
                            Click(e, "ApplyBtn");
                        }));
                        // Selects row 0, Weekday, so that EditBatchButton opens that pack.
                        ClickRow(f, "PacksDataGridView", 0);
                        // Cancelled after a refused service time: the pack stays as it was.
                        Within(() => Click(f, "EditBatchButton"), d2 => d2.Expect<SchedulePackEditor>(e =>
                        {
                            // An empty service time is refused even though the new name is free.
                            // This is the fourth captured message.
                            Get<TextBox>(e, "BatchNameTextBox").Text = "Workdays";
                            Get<TextBox>(e, "BlockServiceTimeTextBox").Text = "";
                            messages.AddRange(Within(() => Click(e, "ApplyBtn"), d3 => d3.ExpectMessage(DialogResult.OK)));
                            // Cancelling drops the rename, so the pack list below still reads
                            // Weekday.
                            Click(e, "CancelBtn");
                        }));
                        // Applying Weekday unchanged must not trip the taken-name check, because
                        // the only pack with that name is the one being edited.
                        Within(() => Click(f, "EditBatchButton"), d2 => d2.Expect<SchedulePackEditor>(e => Click(e, "ApplyBtn")));
                        Click(f, "ApplyBtn");
                    }));
                    // Holiday is appended after the two saved packs, keeping their order.
                    Assert.Equal(new[] { "Weekday", "Weekend", "Holiday" }, window.Packs.SchedulePacks.Select(x => x.PackName));
                    Assert.Equal(0, window.Packs.SchedulePacks[2].ServiceTime);
                });

                Assert.Contains(Text("FieldNameIsEmpty"), messages[0]);
                Assert.Contains(string.Format(Text("PackWithNameExists_Str"), "Weekend"), messages[1]);
                Assert.Equal(4, messages.Count);
            }
        }

        /// <summary>
        /// Checks that removing a pack or changing a network counts only once the dialog that made
        /// the change is applied. It also checks that a removal confirmation answered Cancel keeps
        /// the pack.
        /// </summary>
        [Fact]
        public void EditsAndRemovalsReachTheWindowOnlyOnApply()
        {
            using (var host = new TestHost())
            {
                SavePacks(Pack("Weekday", 1, "Morning"), Pack("Weekend", 2, "North Day"));
                var messages = new List<string>();
                Run(window =>
                {
                    // Removed, then the whole dialog cancelled.
                    Within(() => window.Click("PackSettingsMenuItem"), d => d.Expect<SchedulePackSettings>(f =>
                    {
                        // Row 1 is Weekend. Its removal is confirmed with OK, but the settings
                        // dialog's Cancel discards it, so two packs remain.
                        ClickRow(f, "PacksDataGridView", 1);
                        Within(() => Click(f, "RemoveBatchButton"), d2 => d2.ExpectMessage(DialogResult.OK));
                        Click(f, "CancelBtn");
                    }));
                    Assert.Equal(2, window.Packs.SchedulePacks.Count);

                    Within(() => window.Click("PackSettingsMenuItem"), d => d.Expect<SchedulePackSettings>(f =>
                    {
                        ClickRow(f, "PacksDataGridView", 0);
                        Within(() => Click(f, "EditBatchButton"), d2 => d2.Expect<SchedulePackEditor>(e =>
                        {
                            // Radio North, the only network left, is added and removed again.
                            Within(() => Click(e, "AddNetworkButton"), d3 => d3.Expect<NetworkShedulesEditor>(n =>
                            {
                                // City FM is already in Weekday, so the network editor offers only
                                // Radio North.
                                Assert.Equal(new[] { "Radio North" }, Get<ComboBox>(n, "NetworksComboBox").Items.Cast<Network>().Select(x => x.Name));
                                Click(n, "ApplyBtn");
                            }));
                            // With every network in the pack, the add button stays disabled until
                            // one is removed again.
                            Assert.False(Get<ToolStripButton>(e, "AddNetworkButton").Enabled);
                            ClickRow(e, "NetworksDataGridView", 1);
                            Click(e, "RemoveNetworkButton");
                            Assert.True(Get<ToolStripButton>(e, "AddNetworkButton").Enabled);
                            ClickRow(e, "NetworksDataGridView", 0);
                            // Editing an existing network row locks the network choice and shows
                            // the schedules already checked.
                            Within(() => Click(e, "EditNetworkButton"), d3 => d3.Expect<NetworkShedulesEditor>(n =>
                            {
                                var list = Get<CheckedListBox>(n, "SchedulesListBox");
                                Assert.False(Get<ComboBox>(n, "NetworksComboBox").Enabled);
                                Assert.Equal(new[] { "Morning" }, list.CheckedItems.Cast<string>());
                                // Checking Evening beside Morning gives the pack grid its
                                // comma-joined value "Morning,Evening".
                                list.SetItemChecked(1, true);
                                Click(n, "ApplyBtn");
                            }));
                            Click(e, "ApplyBtn");
                        }));
                        Assert.Equal("Morning,Evening", Get<DataGridView>(f, "PacksDataGridView").Rows[0].Cells[2].FormattedValue);
                        ClickRow(f, "PacksDataGridView", 1);
                        // The first confirmation is answered Cancel and keeps Weekend; its text,
                        // which names the pack, is checked at the end. The second confirmation,
                        // answered OK, removes it.
                        messages.AddRange(Within(() => Click(f, "RemoveBatchButton"), d2 => d2.ExpectMessage(DialogResult.Cancel)));
                        Within(() => Click(f, "RemoveBatchButton"), d2 => d2.ExpectMessage(DialogResult.OK));
                        Click(f, "ApplyBtn");
                    }));
                    // Radio North was removed again in the editor, so only City FM with its two
                    // schedules reaches the window.
                    var pack = Assert.Single(window.Packs.SchedulePacks);
                    Assert.Equal(new[] { "City FM" }, pack.GetAllNetwoksName());
                    Assert.Equal(new[] { "Morning", "Evening" }, pack.GetAllSchedulesName());
                });

                Assert.Contains("Weekend", messages[0]);
            }
        }

        /// <summary>
        /// Fills a pack over a two-day range from the fill menu. Only the chosen pack's schedules
        /// get day files, and each day of the range gets one. With associated processing, the
        /// station ID each block receives follows the common length rather than the block's own
        /// length.
        /// </summary>
        [Fact]
        public void PackFillsItsSchedulesForEachDayOfTheRange()
        {
            using (var host = new TestHost())
            {
                // Weekday covers both City FM schedules. Weekend, with North Day, is saved only so
                // that it can be left out.
                var pack = Pack("Weekday", 1, "Morning", "Evening");
                pack.AssociatedProcessing = true;
                pack.ServiceTime = 4;
                SavePacks(pack, Pack("Weekend", 2, "North Day"));
                // Played alone, Morning's block would take the long station ID and Evening's the
                // short one; filled to one length (60 s + 4 s), it is the other way round.
                SaveSet(host, "Morning", Attr());
                SaveSet(host, "Evening", Attr());
                // Block and song lengths differ per schedule, so the per-block choice of station
                // ID and the common-length choice disagree.
                WriteTemplate(host, "Morning", 70, 60);
                WriteTemplate(host, "Evening", 58, 54);
                // North Day gets the same template as Morning but is not in Weekday, so no day
                // file may appear for it.
                WriteTemplate(host, "NorthDay", 70, 60);
                var day = new DateTime(2030, 1, 7);
                Run(window =>
                {
                    Within(() => window.Click("FillSeveralShedsMenuItem"), d => d.Expect<SchedulePackProcess>(f =>
                    {
                        // The start button stays disabled until a pack is chosen.
                        Assert.False(Get<Button>(f, "StartProcessButton").Enabled);
                        Get<ComboBox>(f, "PacketsDropDown").SelectedItem = "Weekday";
                        Get<DateTimePicker>(f, "ProcessStartPicker").Value = day;
                        // The stop date is included: both days get a file, and the day after gets
                        // none, as checked below.
                        Get<DateTimePicker>(f, "ProcessStopPicker").Value = day.AddDays(1);
                        Click(f, "StartProcessButton");
                    }));
                    // The next time, the pack is chosen already.
                    Within(() => window.Click("FillSeveralShedsMenuItem"), d => d.Expect<SchedulePackProcess>(f =>
                    {
                        // The chosen pack is remembered between openings of the dialog within one
                        // window.
                        Assert.Equal("Weekday", Get<ComboBox>(f, "PacketsDropDown").SelectedItem);
                        Assert.True(Get<Button>(f, "StartProcessButton").Enabled);
                        Click(f, "CancelButton");
                    }));
                });

                // Both days of the range must show the same result.
                foreach (var date in new[] { day, day.AddDays(1) })
                {
                    Assert.Equal("Station ID Short*,Filler Song Pop", Names(host, "Morning", date));
                    Assert.Equal("Station ID Long*,Filler Song Pop", Names(host, "Evening", date));
                }
                Assert.False(File.Exists(host.DayFile("NorthDay", day)));
                Assert.False(File.Exists(host.DayFile("Morning", day.AddDays(2))));
            }
        }

        /// <summary>
        /// Builds a separation rule through the three-level dialog chain opened from the elements
        /// grid's context menu, then checks the rule saved in Morning's set on disk.
        /// </summary>
        [Fact]
        public void SeparationRuleIsMadeFromAnAttributeValueAndSavedWithTheElement()
        {
            using (var host = new TestHost())
            {
                // The window's elements grid needs one element to open the context menu on, and
                // Attr supplies it.
                SaveSet(host, "Morning", Attr());
                Run(window => Within(() => window.ClickElementsMenu("attrSeparationMenuItem"), d => d.Expect<AttributesSeparation>(f =>
                {
                    Assert.False(Get<ToolStripButton>(f, "EditRuleButton").Enabled);
                    Within(() => Click(f, "AddRuleButton"), d2 => d2.Expect<EditAttributeSeparation>(e =>
                    {
                        Within(() => Click(e, "AddAttributeBtn"), d3 => d3.Expect<AttributeSelector>(s =>
                        {
                            // The type combo is indexed by the enum value minus one, so this picks
                            // the jingle type. Its user attribute then defaults to Meltevan.
                            Get<ComboBox>(s, "AttributeTypesComboBox").SelectedIndex = (int)AttributeType.Jingle - 1;
                            Assert.Equal("Meltevan", ((D2Attribute)Get<ComboBox>(s, "UserAttributesComboBox").SelectedItem).Name);
                            // The filter "PRO" leaves only "Promo", so the match ignores case.
                            Get<TextBox>(s, "AttrValueFilterTextBox").Text = "PRO";
                            var values = Get<CheckedListBox>(s, "AttributeValuesListBox");
                            Assert.Equal(new[] { "Promo" }, values.Items.Cast<string>());
                            values.SetItemChecked(0, true);
                            // button1 is the selector's confirming button; clicking it adds the
                            // checked value to the rule.
                            Click(s, "button1");
                        }));
                        Get<NumericUpDown>(e, "PeriodUpDown").Value = 30;
                        // The music check box sets the rule's Blocks to the MUSIC value, which is
                        // asserted after loading.
                        Get<CheckBox>(e, "MusicCheckBox").Checked = true;
                        Get<CheckBox>(e, "ActiveCheckBox").Checked = true;
                        Click(e, "OkBtn");
                    }));
                    // The new rule's first column shows its attribute name.
                    Assert.Equal("Meltevan", Get<DataGridView>(f, "RulesDataGridView").Rows[0].Cells[0].FormattedValue);
                    Click(f, "OkButton");
                })));

                // LoadSet reads the set file that OkButton wrote, not the window's memory.
                var rule = Assert.Single(LoadSet("Morning").Rules);
                var attribute = Assert.Single(rule.Attributes);
                Assert.Equal("Meltevan", attribute.Name);
                Assert.Equal(new[] { "Promo" }, attribute.Values.Select(x => x.Name));
                Assert.Equal(30, rule.RelativeTime);
                Assert.Equal((int)BlockMediaType.MUSIC, rule.Blocks);
                Assert.True(rule.IsActive);
            }
        }

        /// <summary>
        /// Runs the same edit and removal twice. Under Cancel nothing is saved, so the second pass,
        /// under OK, still finds both rules and saves the result of the same steps.
        /// </summary>
        [Fact]
        public void SeparationRulesAreEditedAndRemovedOnlyOnOk()
        {
            using (var host = new TestHost())
            {
                var value = Attr();
                // The rules are in the order Category, then Meltevan. Each pass changes row 0 and
                // removes row 1.
                value.Rules.Add(Rule(10, "Category"));
                value.Rules.Add(Rule(20, "Meltevan"));
                SaveSet(host, "Morning", value);
                Run(window =>
                {
                    foreach (var button in new[] { "CancelButton", "OkButton" })
                    {
                        Within(() => window.ClickElementsMenu("attrSeparationMenuItem"), d => d.Expect<AttributesSeparation>(f =>
                        {
                            var grid = Get<DataGridView>(f, "RulesDataGridView");
                            // Clearing the selection first makes row 0 the only selected row,
                            // which is the row EditRuleButton acts on.
                            grid.ClearSelection();
                            grid.Rows[0].Selected = true;
                            Within(() => Click(f, "EditRuleButton"), d2 => d2.Expect<EditAttributeSeparation>(e =>
                            {
                                Get<NumericUpDown>(e, "PeriodUpDown").Value = 45;
                                Click(e, "OkBtn");
                            }));
                            // The grid already shows 45 while the dialog is open. Whether the
                            // change is kept depends on the button clicked below.
                            Assert.Equal("45", grid.Rows[0].Cells[1].FormattedValue);
                            grid.ClearSelection();
                            grid.Rows[1].Selected = true;
                            Click(f, "RemoveRuleButton");
                            Assert.Equal(1, grid.Rows.Count);
                            // CancelButton on the first pass, OkButton on the second.
                            Click(f, button);
                        }));
                    }
                });

                // Only the OK pass is saved: Category remains with a period of 45, and Meltevan is
                // gone.
                var rule = Assert.Single(LoadSet("Morning").Rules);
                Assert.Equal("Category", rule.Attributes.Single().Name);
                Assert.Equal(45, rule.RelativeTime);
            }
        }

        /// <summary>
        /// Creates the window on the UI thread that Ui.Run provides and disposes it after the
        /// action. Disposal destroys the plug-in window before its host form.
        /// </summary>
        private static void Run(Action<Window> action)
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                    action(window);
            });
        }

        /// <summary>
        /// Answers the dialogs that open while open() runs. Each nesting level needs its own
        /// Dialogs: under Mono a timer does not tick again while its Tick handler, the outer
        /// answer, is still running.
        /// </summary>
        private static List<string> Within(Action open, Func<Dialogs, Dialogs> answers)
        {
            // The answers are registered before open() runs, because open() blocks on the modal
            // dialog it shows.
            using (var dialogs = answers(new Dialogs()))
            {
                open();
                // Every expected dialog must have appeared and been answered.
                Assert.Equal(0, dialogs.Pending);
                // Returned so that callers can check the texts of the answered message boxes.
                return dialogs.Messages;
            }
        }

        /// <summary>The plug-in window in a host form, started as the host does it.</summary>
        private sealed class Window : IDisposable
        {
            /// <summary>
            /// A plain form serves as the host window that the plug-in attaches its child window
            /// to.
            /// </summary>
            private readonly Form form = new Form();
            private readonly BrariDor.MidaZa plugin = new BrariDor.MidaZa();
            private readonly BrariDorSettings settings;

            public Window()
            {
                // Set before the plug-in is started, whereas TestHost leaves it null.
                HostSettings.DefaultSchedule = "Morning";
                plugin.SetSite(new PluginSite("MidaZa"));
                form.Show();
                // The form's handle is passed as an int, the type the plug-in's call takes.
                Assert.True(plugin.CreateChildWnd(form.Handle.ToInt32()));
                // The settings control is a private field of the plug-in, and every other lookup
                // starts from it.
                settings = Get<BrariDorSettings>(plugin, "MeltevanSettingsCtrl");
            }

            public SchedulePackManager Packs
            {
                // Read afresh on each call, so assertions see the manager the control holds at
                // that moment.
                get { return Get<SchedulePackManager>(settings, "PackManager"); }
            }

            public void Click(string menuItem)
            {
                Get<ToolStripMenuItem>(settings, menuItem).PerformClick();
            }

            /// <summary>Clicks an item of the elements grid's context menu on the first element.</summary>
            public void ClickElementsMenu(string menuItem)
            {
                // GetCurrentPanel is not public, so it is called through reflection to get the
                // panel the menu items live on.
                var panel = (ElementsPanel)settings.GetType().GetMethod("GetCurrentPanel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings, null);
                panel.ElementsGridView.ClearSelection();
                // The context menu acts on the selected row, here the first element.
                panel.ElementsGridView.Rows[0].Selected = true;
                Get<ToolStripMenuItem>(panel, menuItem).PerformClick();
            }

            public void Dispose()
            {
                // The plug-in's window is destroyed before the form that hosts it.
                plugin.DestroyWindow();
                form.Dispose();
            }
        }

        /// <summary>
        /// Clicks a control held in a private field. Anything that is neither a ToolStripItem nor a
        /// Button throws InvalidCastException.
        /// </summary>
        private static void Click(object owner, string field)
        {
            var control = Get<object>(owner, field);
            if (control is ToolStripItem item)
                item.PerformClick();
            else
                ((Button)control).PerformClick();
        }

        /// <summary>A left click on a grid row, as the dialog's MouseDown handler sees it.</summary>
        private static void ClickRow(Form form, string grid, int row)
        {
            var view = Get<DataGridView>(form, grid);
            view.ClearSelection();
            view.Rows[row].Selected = true;
            // The click point is two pixels inside the row's first cell, so a hit test on these
            // coordinates lands on that row.
            var cell = view.GetCellDisplayRectangle(0, row, false);
            // The form's handler takes (object, MouseEventArgs), which separates it from
            // Control.OnMouseDown(MouseEventArgs). The grid is passed as the sender.
            form.GetType().GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(MouseEventArgs) }, null)
                .Invoke(form, new object[] { view, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0) });
        }

        /// <summary>
        /// Builds an unsaved pack with one network: id 1 is named City FM and any other id Radio
        /// North. Schedule names map to the demo ids, and an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        private static SchedulePack Pack(string name, int network, params string[] schedules)
        {
            var ids = new Dictionary<string, int> { { "Morning", 1 }, { "Evening", 2 }, { "North Day", 3 } };
            var group = new NetworkSchedules { Network = new Network(network) { Name = network == 1 ? "City FM" : "Radio North" } };
            group.Schedules.AddRange(schedules.Select(x => new Schedule(ids[x], x, null)));
            return new SchedulePack { PackName = name, Schedules = { group } };
        }

        /// <summary>
        /// Writes the packs with a new manager, so a window started afterwards loads them from the
        /// file.
        /// </summary>
        private static void SavePacks(params SchedulePack[] packs)
        {
            var manager = new SchedulePackManager();
            manager.SchedulePacks.AddRange(packs);
            Assert.True(manager.SavePack());
        }

        /// <summary>The station IDs (4 s and 9.8 s) as an element.</summary>
        private static AttributeValue Attr()
        {
            // Uses Necessary priority and Upper selection, with the Station category under the
            // jingle type.
            return new AttributeValue
            {
                Name = "StationID",
                ElemType = (int)AttributeType.Jingle,
                CurrentPriority = Priority.Necessary,
                SelType = SelectType.Upper,
                CategoryMap = { { AttributeType.Jingle, new List<string> { "Station" } } }
            };
        }

        private static AttributeSeparationRule Rule(int minutes, string attribute)
        {
            // An active rule for the given minutes whose one attribute has no values.
            return new AttributeSeparationRule { RelativeTime = minutes, IsActive = true, Attributes = { new D2Attribute { Name = attribute, Values = new List<D2AttributeValue>() } } };
        }

        /// <summary>One set for the music blocks, with the element.</summary>
        private static void SaveSet(TestHost host, string schedule, AttributeValue value)
        {
            // The folder is given explicitly, so the set is saved under Schedules/<schedule> in
            // the host's root.
            var folder = Path.Combine(host.Root, "Schedules", schedule);
            var settings = new MeltevanSettings { CurrentSchedule = new Schedule(0, schedule, folder) };
            settings.Attributes.Add(new BlockMeltevanType
            {
                BlockId = Guid.NewGuid(),
                MeltevanTypeName = "Music",
                UserBlockAttrib = "",
                BlockMediaType = BlockMediaType.MUSIC,
                CommercialMediaType = AttributeType.Commercial,
                Attributes = { value }
            });
            Assert.True(settings.Save());
        }

        private static AttributeValue LoadSet(string schedule)
        {
            // HostSettings.RootPath is the root that TestHost set, so this reads the file written
            // by SaveSet or by the window.
            var settings = new MeltevanSettings { CurrentSchedule = new Schedule(0, schedule, Path.Combine(HostSettings.RootPath, "Schedules", schedule)) };
            Assert.True(settings.Load());
            // Expects exactly one set holding exactly one element; Single throws otherwise.
            return settings.Attributes.Single().Attributes.Single();
        }

        /// <summary>A day with one music block at 08:00 holding a song that plays the given seconds.</summary>
        private static void WriteTemplate(TestHost host, string folder, int blockSeconds, int songSeconds)
        {
            // The sample count is the length times the 44100 Hz rate, so 60 s gives 2646000
            // samples.
            var song = new XElement("ELEM", new XElement("ID", 1), new XElement("Freq", 44100), new XElement("SmplRealSize", songSeconds * 44100),
                new XElement("FONO_INFO", new XElement("Type", (int)AttributeType.Music), new XElement("FONO_STRING_INFO", new XElement("Name", "Filler Song Pop"))));
            // Time and Size are in milliseconds: 8 * 3600 * 1000 is 08:00, and a 70 s block
            // becomes 70000.
            var block = new XElement("root", new XElement("FileName", "b0800"), new XElement("Type", (int)BlockMediaType.MUSIC),
                new XElement("Time", 8 * 3600 * 1000), new XElement("Size", blockSeconds * 1000), new XElement("CurId", 10), new XElement("ValStorage"), song);
            Directory.CreateDirectory(Path.Combine(host.Root, "Schedules", folder));
            // Overwrites any template already in the folder.
            new XElement("Schedule", block).Save(Path.Combine(host.Root, "Schedules", folder, "template.xml"));
        }

        /// <summary>The block's element names in order, filler marked with '*'.</summary>
        private static string Names(TestHost host, string folder, DateTime date)
        {
            // Reads only the first root element, which is enough for the one-block templates
            // written above. A filler element carries the Meltevan identifier as its comment.
            return string.Join(",", XElement.Load(host.DayFile(folder, date)).Element("root").Elements("ELEM").Select(x => x.Element("FONO_INFO").Element("FONO_STRING_INFO"))
                .Select(x => (string)x.Element("Name") + ((string)x.Element("Comment") == XmlHelper.MeltevanElemIdentifier ? "*" : "")));
        }
    }
}
