/*
 * These xUnit tests check that three kinds of settings come back after a save and a reload through
 * files under a TestHost root: plugin settings, the block sets of a schedule, and schedule packs.
 * They also check that missing or unreadable data gives defaults or empty lists. A file whose
 * write time moved past what an instance last read is not overwritten; the save returns false and
 * shows one message box, which Dismissing closes. Tests in the "Host" collection run one at a
 * time, because xUnit does not run tests of one collection in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using BrariDor;
using BrariDor.Objects;
using Solrovan.Plugins;
using Solrovan.Sys;
using Stubs;
using Xunit;

namespace MidaZa.Tests
{
    [Collection("Host")]
    public class SettingsStorageTests
    {
        /// <summary>
        /// Every Settings in these tests is built over a fresh ExternalSettings whose value
        /// container is a PluginSite named "x", so saved and loaded instances share that site name.
        /// </summary>
        private static ExternalSettings Node()
        {
            var node = new ExternalSettings();
            node.SetIValueContainer(new PluginSite("x"));
            return node;
        }

        // Runs the action while closing each message box it shows; counts them in shown.
        private static T Dismissing<T>(Func<T> action, out int shown)
        {
            // A Windows Forms timer raises Tick on the calling thread's message loop, so ticks
            // fire while the action is blocked inside a modal box that pumps messages. Every 50 ms
            // each open form whose type name is MessageBoxForm is counted and closed.
            int count = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The forms are copied to a list before closing, because closing a form
                    // removes it from Application.OpenForms while that collection is being walked.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        count++;
                        form.Close();
                    }
                };
                timer.Start();
                var result = action();
                // The count is read after the action returns; the using block then disposes the
                // timer so no later tick closes forms in another test.
                shown = count;
                return result;
            }
        }

        [Fact]
        public void CommonSettingsComeBackFromTheSettingsNodeAfterTheHostSavesIt()
        {
            using (var host = new TestHost())
            {
                var jingle = new AttributeValue { Name = "Jingle", ElemType = 2 };
                var song = new AttributeValue { Name = "Song", ElemType = 3 };
                var saved = new Settings(Node())
                {
                    Precision = 1.5, ProcessFilledBlocks = true, HandleType = HandleType.BinaryHandle, Order = OrderType.ProcessOrder,
                    ShowAttributeSeparationWarning = true, UseSupportSchedule = true, UseSupportScheduleForElements = true,
                    EnableTimeStretch = true, ElemMinRealtimeForStretch = 12, MaxStretchValue = 7,
                    SelectedStretchMode = StretchMode.MaxRealtimeElement, EnableMagDateLimitRule = true
                };
                // Jingle and Song are marked time-stretched and Song support-scheduled; the first
                // Save writes that state.
                saved.TimeStretchAttrs.SetAttributeTimeStretched(jingle, true);
                saved.TimeStretchAttrs.SetAttributeTimeStretched(song, true);
                saved.SupportScheduleAttrs.SetAttributeEnabled(song, true);
                saved.Save();
                // Song's stretch is cleared and saved again, so the load must reflect the latest
                // save (Song not stretched), not the first.
                saved.TimeStretchAttrs.SetAttributeTimeStretched(song, false);
                saved.Save();
                // The private parameters are written, then the settings root is pointed at the
                // test host so the new Settings reads what was just stored.
                Configuration.SavePrivateParameters();
                HostSettings.UseRoot(host.Root);

                var loaded = new Settings(Node());
                loaded.Load();

                Assert.Equal(1.5, loaded.Precision);
                Assert.True(loaded.ProcessFilledBlocks && loaded.ShowAttributeSeparationWarning && loaded.UseSupportSchedule
                    && loaded.UseSupportScheduleForElements && loaded.EnableTimeStretch && loaded.EnableMagDateLimitRule);
                Assert.Equal(HandleType.BinaryHandle, loaded.HandleType);
                Assert.Equal(OrderType.ProcessOrder, loaded.Order);
                Assert.Equal(12, loaded.ElemMinRealtimeForStretch);
                Assert.Equal(7, loaded.MaxStretchValue);
                Assert.Equal(StretchMode.MaxRealtimeElement, loaded.SelectedStretchMode);
                // The lookup with lower-case "jingle" and the same ElemType 2 still matches, so
                // the name compare ignores case. The next line shows that ElemType 3 does not
                // match, so both name and element type must agree.
                Assert.True(loaded.TimeStretchAttrs.IsAttributeTimeStretched(new AttributeValue { Name = "jingle", ElemType = 2 }));
                Assert.False(loaded.TimeStretchAttrs.IsAttributeTimeStretched(new AttributeValue { Name = "Jingle", ElemType = 3 }));
                Assert.False(loaded.TimeStretchAttrs.IsAttributeTimeStretched(song));
                Assert.True(loaded.SupportScheduleAttrs.IsAttributeEnabled(song));
                // Jingle was never enabled for the support schedule, so the two attribute lists
                // are kept apart.
                Assert.False(loaded.SupportScheduleAttrs.IsAttributeEnabled(jingle));

                // Nothing stored: the defaults stay.
                HostSettings.UseRoot(Path.Combine(host.Root, "empty"));
                var defaults = new Settings(Node());
                defaults.Load();
                // An empty root holds nothing, so Load keeps the constructor defaults: Precision
                // 0.5 and PositionOrder.
                Assert.Equal(0.5, defaults.Precision);
                Assert.Equal(OrderType.PositionOrder, defaults.Order);
                Assert.False(defaults.TimeStretchAttrs.IsAttributeTimeStretched(jingle));
            }
        }

        /// <summary>
        /// A set holds two attributes added in reverse Order: Traffic (Order 2) comes before Pop
        /// (Order 1). Pop carries one separation rule and a Music category list of Pop and Rock.
        /// </summary>
        private static BlockMeltevanType Set(string name)
        {
            var rule = new AttributeSeparationRule { IsActive = true, RelativeTime = 15, Blocks = (int)BlockMediaType.MUSIC };
            rule.Attributes.Add(new D2Attribute { Id = 3, Name = "Artist", Values = new List<D2AttributeValue> { new D2AttributeValue { Id = 31, Name = "X" } } });
            var first = new AttributeValue { Id = 7, Name = "Pop", Order = 1, ProcessOrder = 2, MaxCount = 2, CurrentPriority = Priority.NecessaryWithSpots,
                SelType = SelectType.Upper, ElemType = 4, Rules = new List<AttributeSeparationRule> { rule } };
            first.CategoryMap[AttributeType.Music] = new List<string> { "Pop", "Rock" };
            var second = new AttributeValue { Id = 8, Name = "Traffic", Order = 2 };
            return new BlockMeltevanType
            {
                BlockId = Guid.NewGuid(), MeltevanTypeName = name, UserBlockAttrib = "Drive", BlockMediaType = BlockMediaType.MUSIC,
                CommercialMediaType = AttributeType.Commercial, EnableTimePeriodRule = true, TimePeriodBegin = 10, TimePeriodEnd = 20,
                Attributes = new List<AttributeValue> { second, first }
            };
        }

        [Fact]
        public void SetsAreStoredInTheScheduleFolderAndComeBackSorted()
        {
            using (var host = new TestHost())
            {
                var folder = Path.Combine(host.Root, "Schedules", "Day");
                var set = Set("Music");
                var sets = new MeltevanSettings { CurrentSchedule = new Schedule(1, "Day", folder) };
                sets.Attributes.Add(set);
                // The set is saved into the schedule's folder, and a second instance on the same
                // schedule reads it back.
                Assert.True(sets.Save());

                var loaded = new MeltevanSettings { CurrentSchedule = new Schedule(1, "Day", folder) };
                Assert.True(loaded.Load());

                var back = loaded.Attributes.Single();
                Assert.Equal(set.BlockId, back.BlockId);
                Assert.Equal(new object[] { "Music", "Drive", BlockMediaType.MUSIC, AttributeType.Commercial, true, 10.0, 20.0 },
                    new object[] { back.MeltevanTypeName, back.UserBlockAttrib, back.BlockMediaType, back.CommercialMediaType, back.EnableTimePeriodRule, back.TimePeriodBegin, back.TimePeriodEnd });
                // Pop comes first after the load although Traffic was stored first, so loading
                // sorts attributes by Order.
                Assert.Equal(new[] { "Pop", "Traffic" }, back.Attributes.Select(x => x.Name));
                var pop = back.Attributes[0];
                // Pop's Music category list of "Pop" and "Rock" comes back as the single string
                // "Pop; Rock".
                Assert.Equal(new object[] { 7, 2, 2, Priority.NecessaryWithSpots, SelectType.Upper, 4, "Pop; Rock" },
                    new object[] { pop.Id, pop.ProcessOrder, pop.MaxCount, pop.CurrentPriority, pop.SelType, pop.ElemType, pop.Category });
                var rule = pop.Rules.Single();
                Assert.Equal(new object[] { true, 15, (int)BlockMediaType.MUSIC, "Artist", "X" },
                    new object[] { rule.IsActive, rule.RelativeTime, rule.Blocks, rule.Attributes[0].Name, rule.Attributes[0].Values[0].Name });

                // Choosing another schedule saves this one's sets and loads the other's (none).
                loaded.Attributes.Add(Set("News"));
                // Assigning another schedule saves the current sets to the Day folder and loads
                // the Other folder, which is empty. The reload from Day shows Music and News in
                // the order they were added.
                loaded.CurrentSchedule = new Schedule(2, "Other", Path.Combine(host.Root, "Schedules", "Other"));
                Assert.Empty(loaded.Attributes);
                var again = new MeltevanSettings { CurrentSchedule = new Schedule(1, "Day", folder) };
                again.Load();
                Assert.Equal(new[] { "Music", "News" }, again.Attributes.Select(x => x.MeltevanTypeName));

                // No schedule any more: its sets are saved and none are loaded.
                again.CurrentSchedule = null;
                Assert.Empty(again.Attributes);

                // A file that holds a type no set holds is not read.
                using (var file = File.Create(Path.Combine(folder, MeltevanSettings.GetMeltevanSettingsFileName())))
                    new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { "Music" });
                // The file now holds an ArrayList of a string, not sets; Load throws
                // SerializationException instead of returning false.
                Assert.Throws<SerializationException>(() => new MeltevanSettings { CurrentSchedule = new Schedule(1, "Day", folder) }.Load());
            }
        }

        [Fact]
        public void SetFileChangedBySomeoneElseIsNotOverwritten()
        {
            using (var host = new TestHost())
            {
                var schedule = new Schedule(1, "Day", Path.Combine(host.Root, "Day"));
                var mine = new MeltevanSettings { CurrentSchedule = schedule };
                mine.Attributes.Add(Set("Mine"));
                mine.Save();
                var theirs = new MeltevanSettings { CurrentSchedule = schedule };
                theirs.Load();
                theirs.Attributes.Add(Set("Theirs"));
                theirs.Save();
                // Moving the file's write time a minute ahead makes it newer than what mine last
                // read, as if another writer changed it.
                File.SetLastWriteTime(Path.Combine(schedule.Path, MeltevanSettings.GetMeltevanSettingsFileName()), DateTime.Now.AddMinutes(1));

                // The save is refused: it returns false after exactly one message box, and the
                // file still holds both sets written by theirs.
                Assert.False(Dismissing(mine.Save, out int shown));
                Assert.Equal(1, shown);
                var check = new MeltevanSettings { CurrentSchedule = schedule };
                check.Load();
                Assert.Equal(2, check.Attributes.Count);

                // After mine reloads, its view matches the file and a save goes through again.
                mine.Load();
                Assert.True(mine.Save());
            }
        }

        /// <summary>
        /// A pack holds one network group, North with id 3, and that group holds one schedule,
        /// Morning with id 5; the flags and ServiceTime 4 are checked after the reload.
        /// </summary>
        private static SchedulePack Pack(string name)
        {
            var pack = new SchedulePack { PackName = name, Description = "d", ServiceTime = 4, AssociatedProcessing = true,
                NotUseServiceTimeWithZeroRuntime = true, HandleBlockWithZeroPlanDuration = true };
            var group = new NetworkSchedules { Network = new Network(3) { Name = "North" } };
            group.Schedules.Add(new Schedule(5, "Morning", "m"));
            pack.Schedules.Add(group);
            return pack;
        }

        [Fact]
        public void PacksAreStoredInTheRootFolder()
        {
            using (var host = new TestHost())
            {
                var packs = new SchedulePackManager();
                packs.Add(Pack("P1"));
                Assert.True(packs.SavePack());

                var loaded = new SchedulePackManager();
                loaded.LoadPack();

                var pack = loaded.GetPack("P1");
                // LoadPack makes the loading manager the shared MeltevanPackages.PackManager.
                Assert.Same(loaded, MeltevanPackages.PackManager);
                // The pack Id is stored, not regenerated, so the reloaded pack keeps the saved Id.
                Assert.Equal(packs.SchedulePacks[0].Id, pack.Id);
                Assert.Equal(new object[] { "d", 4, true, true, true }, new object[] { pack.Description, pack.ServiceTime, pack.AssociatedProcessing,
                    pack.NotUseServiceTimeWithZeroRuntime, pack.HandleBlockWithZeroPlanDuration });
                Assert.Equal(new[] { "North" }, pack.GetAllNetwoksName());
                Assert.Equal(new[] { "Morning" }, pack.GetAllSchedulesName());
                Assert.Equal(5, pack.Schedules[0].Schedules[0].Id);

                // An unreadable file leaves no packs.
                File.WriteAllText(Path.Combine(host.Root, "MeltevanSchedulePacks.ds"), "broken");
                loaded.LoadPack();
                Assert.Empty(loaded.SchedulePacks);
            }
        }

        [Fact]
        public void PacksFileChangedBySomeoneElseAfterLoadIsNotOverwritten()
        {
            using (var host = new TestHost())
            {
                var first = new SchedulePackManager();
                first.Add(Pack("P1"));
                first.SavePack();

                var mine = new SchedulePackManager();
                mine.LoadPack();
                var theirs = new SchedulePackManager();
                theirs.LoadPack();
                theirs.Add(Pack("P2"));
                theirs.SavePack();
                // Both managers loaded the same file, but theirs saved P2 and the write time is
                // pushed ahead, so the file is newer than mine's load.
                File.SetLastWriteTime(Path.Combine(host.Root, "MeltevanSchedulePacks.ds"), DateTime.Now.AddMinutes(1));

                // Removing P1 is not written: the save fails with one message box. The reload then
                // shows P1 and P2 in file order, and that save succeeds.
                mine.Remove("P1");
                Assert.False(Dismissing(mine.SavePack, out int shown));
                Assert.Equal(1, shown);

                mine.LoadPack();
                Assert.Equal(new[] { "P1", "P2" }, mine.SchedulePacks.Select(x => x.PackName));
                Assert.True(mine.SavePack());
            }
        }
    }
}
