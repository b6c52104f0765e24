/*
 * Runs the filling of schedules without the window and checks the day files, the database and the
 * reported results. A test starts the plug-in's settings with StartPlugin, saves sets with
 * SaveSets and a template with WriteTemplate, and builds an XmlEditorContent with Content. Fill
 * then loads the sets, applies database data, starts the algorithm and runs XmlEditor.ChangeXml.
 * SavedDay reads back the day file for the fixed Day. The sets and template must be on disk before
 * Fill, which loads them from the schedule folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using BrariDor;
using BrariDor.DataAccess;
using BrariDor.Forms;
using BrariDor.Objects;
using MidaZa.Handler;
using Solrovan.Actions;
using Solrovan.AirSchedule;
using Solrovan.Plugins;
using Xunit;
using Args = MidaZa.Handler.BatchHandlerAction.BatchHandlerActionArgs;

namespace MidaZa.Tests
{
    /// <summary>
    /// Jobs 9, 10 and 12 of PROJECT.md without the window: day files written in the test's root
    /// folder, sets saved in the schedule folders, the demo database with one more station ID.
    /// </summary>
    [Collection("Host")]
    public class ScheduleJobTests
    {
        /// <summary>
        /// Every Content and SavedDay call uses this one day, so the file read back is the one the
        /// fill wrote.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 2);

        /// <summary>
        /// Fills Morning between 08:00 and 10:00 with a music set and a commercials set. It then
        /// checks each block, the new element ids, the played count written back to the database
        /// and the counts in ProcResult.
        /// </summary>
        [Fact]
        public void FillingOneScheduleFillsTheBlocksInTheRangeOnly()
        {
            using (var host = new TestHost())
            {
                // Gives the music set a second 4 s station ID to choose from.
                AddStationId(host);
                var settings = StartPlugin();
                SaveSets("Morning",
                    Set(BlockMediaType.MUSIC, Attr("StationID", AttributeType.Jingle, "Station"), Attr("MeltevanSong", AttributeType.Music, "Pop", "Jazz")),
                    Set(BlockMediaType.COMMERCIALS, Attr("Opener", AttributeType.Jingle, "Station"), Attr("Traffic", AttributeType.Commercial),
                        Attr("Closer", AttributeType.Jingle, "Station")));
                WriteTemplate(host, "Morning",
                    Block("m0700", BlockMediaType.MUSIC, "07:00:00", 64, Elem("Station ID Long", 2, 9.8, filler: true)),
                    Block("m0800", BlockMediaType.MUSIC, "08:00:00", 64, Elem("Station ID Long", 2, 9.8, filler: true)),
                    Block("m0830", BlockMediaType.COMMERCIALS, "08:30:00", 47, Elem("Auto Dealer 30s", 1, 29)),
                    Block("m0900", BlockMediaType.NEWS, "09:00:00", 60),
                    // 30 s from samples and 30 s from Size leave 64 s to fill.
                    Block("m0930", BlockMediaType.MUSIC, "09:30:00", 124, Elem("Live Read", 3, 30),
                        new XElement("ELEM", new XElement("ID", 2), new XElement("Size", 30000), new XElement("FONO_INFO", new XElement("Type", 3),
                            new XElement("FONO_STRING_INFO", new XElement("Name", "Sponsor"))))));
                var messages = new List<string>();

                // Only blocks starting between 08:00:00 and 10:00:00 are processed.
                var editor = Fill(Content(host, settings, "Morning", messages, "08:00:00", "10:00:00"));

                var day = SavedDay(host, "Morning");
                // Out of the range, and without a set: kept as they were.
                Assert.Equal("Station ID Long*", Names(day, "m0700"));
                Assert.Equal("", Names(day, "m0900"));
                // Old filler out; the least played 4 s station ID and the song fill 64 s.
                Assert.Equal("Station ID Short 2*,Filler Song Pop*", Names(day, "m0800"));
                // New elements are numbered from the block's CurId of 10, and CurId then moves
                // past the last id used, to 12.
                Assert.Equal(new[] { 10, 11 }, Block(day, "m0800").Elements("ELEM").Select(x => (int)x.Element("ID")));
                Assert.Equal(12, (int)Block(day, "m0800").Element("CurId"));
                // Filler before the traffic entry goes in front of the commercials, the rest after.
                Assert.Equal("Morning Opener*,Auto Dealer 30s,Evening Closer*", Names(day, "m0830"));
                Assert.Equal("Station ID Short*,Filler Song Pop*,Live Read,Sponsor", Names(day, "m0930"));
                // Played count: one more than the most played spot of the same runtime.
                Assert.Equal(6L, Convert.ToInt64(host.Sql("select SCH_ORDER from PH_TO_ATTRVALS where PH_Id = @p0 and AttrVal_Id = @p1", 14, 29)));
                // All three music blocks are counted, but only the two in range are processed. The
                // news block is never recorded as processed.
                Assert.Equal(3, editor.ProcResult.BlocksCount[BlockMediaType.MUSIC]);
                Assert.Equal(2, editor.ProcResult.BlocksProc[BlockMediaType.MUSIC]);
                Assert.Equal(1, editor.ProcResult.BlocksProc[BlockMediaType.COMMERCIALS]);
                Assert.False(editor.ProcResult.BlocksProc.ContainsKey(BlockMediaType.NEWS));
                // Algorithm events name the processed blocks by start time and never the block out
                // of range.
                Assert.Contains(messages, x => x.Contains("08:00:00"));
                Assert.Contains(messages, x => x.Contains("08:30:00"));
                Assert.DoesNotContain(messages, x => x.Contains("07:00:00"));
            }
        }

        /// <summary>
        /// The two music blocks start 30 minutes apart, inside the rule's 60 minutes, so the
        /// station ID placed in m0800 keeps m0830 from taking one.
        /// </summary>
        [Fact]
        public void SeparationRuleKeepsACategoryAwayFromFillerOfTheBlocksAround()
        {
            using (var host = new TestHost())
            {
                AddStationId(host);
                var settings = StartPlugin();
                SaveSets("Morning", SeparatedStationIdSet());
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 64), Block("m0830", BlockMediaType.MUSIC, "08:30:00", 64));

                Fill(Content(host, settings, "Morning", new List<string>()));

                var day = SavedDay(host, "Morning");
                Assert.Equal("Station ID Short 2*,Filler Song Pop*", Names(day, "m0800"));
                Assert.Equal("Filler Song Pop*", Names(day, "m0830"));
            }
        }

        /// <summary>
        /// The only nearby station ID is in the support schedule North Day, 10 minutes after m0800.
        /// The rule counts it, so Morning's block gets the song alone.
        /// </summary>
        [Fact]
        public void SupportScheduleElementsCountForTheSeparationRules()
        {
            using (var host = new TestHost())
            {
                AddStationId(host);
                var settings = StartPlugin();
                // Must be set before Content runs, because Content picks the support folder from
                // this flag.
                settings.UseSupportSchedule = true;
                SaveSets("Morning", SeparatedStationIdSet());
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 64));
                // North Day names Morning as its main schedule, so it is Morning's support schedule.
                WriteTemplate(host, "NorthDay", Block("n0810", BlockMediaType.MUSIC, "08:10:00", 4, Elem("Station ID Short", 2, 4, category: "Station")));

                Fill(Content(host, settings, "Morning", new List<string>()));

                Assert.Equal("Filler Song Pop*", Names(SavedDay(host, "Morning"), "m0800"));
            }
        }

        /// <summary>
        /// North Day is filled while looking at Morning's block at the same time. The station ID
        /// whose reference id it finds there is taken instead of the least played one.
        /// </summary>
        [Fact]
        public void SupportScheduleForElementsTakesTheSpotsThatTheMainBlockRefersTo()
        {
            using (var host = new TestHost())
            {
                AddStationId(host);
                var settings = StartPlugin();
                settings.UseSupportScheduleForElements = true;
                var stationId = Attr("StationID", AttributeType.Jingle, "Station");
                // Only attributes enabled here take their spots from the main schedule's block.
                settings.SupportScheduleAttrs.SetAttributeEnabled(stationId, true);
                SaveSets("North Day", Set(BlockMediaType.MUSIC, stationId, Attr("MeltevanSong", AttributeType.Music, "Pop")));
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 10, Elem("Station ID Long", 2, 9.8, meltevanId: "SID")));
                WriteTemplate(host, "NorthDay", Block("n0800", BlockMediaType.MUSIC, "08:00:00", 64));

                // Content finds Morning through North Day's MainScheduleId.
                Fill(Content(host, settings, "North Day", new List<string>()));

                // The least played "Station ID Short 2" has no reference id: the referring one is taken.
                Assert.Equal("Station ID Short*,Filler Song Pop*", Names(SavedDay(host, "NorthDay"), "n0800"));
            }
        }

        [Fact]
        public void DateLimitRuleLeavesOutSpotsPastTheirLastDay()
        {
            using (var host = new TestHost())
            {
                var settings = StartPlugin();
                // Turns on the rule that drops spots past their last allowed day.
                settings.EnableMagDateLimitRule = true;
                SaveSets("Morning", Set(BlockMediaType.MUSIC, Attr("MeltevanSong", AttributeType.Music, "Pop", "Jazz")));
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 180));

                Fill(Content(host, settings, "Morning", new List<string>()));

                // The 180 s jazz song would fit exactly, but it may play only until 2020-01-01.
                Assert.Equal("Filler Song Pop*", Names(SavedDay(host, "Morning"), "m0800"));
            }
        }

        /// <summary>
        /// Lets a song stretch by up to MaxStretchValue to fill the block. The stretched copy is
        /// written under SND_TMP in the root, and the element points to it.
        /// </summary>
        [Fact]
        public void TimeStretchMakesAStretchedCopyThatFitsTheBlock()
        {
            using (var host = new TestHost())
            {
                var settings = StartPlugin();
                settings.EnableTimeStretch = true;
                settings.MaxStretchValue = 5;
                var song = Attr("MeltevanSong", AttributeType.Music, "Pop");
                settings.TimeStretchAttrs.SetAttributeTimeStretched(song, true);
                SaveSets("Morning", Set(BlockMediaType.MUSIC, song));
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 62));

                Fill(Content(host, settings, "Morning", new List<string>()));

                var elem = Block(SavedDay(host, "Morning"), "m0800").Elements("ELEM").Single();
                var file = (string)elem.Element("FileName");
                // The element's FileName points at the new copy, not at the library file.
                Assert.StartsWith(Path.Combine(host.Root, "SND_TMP"), file);
                Assert.True(File.Exists(file));
                // 60 s stretched to 62 s: every sample count grows by 62/60.
                Assert.Equal(2779770, (int)elem.Element("SmplRealSize"));
                Assert.Equal(22785, (int)elem.Element("FONO_INFO").Element("RollIn"));
            }
        }

        /// <summary>
        /// Two schedules of one pack each have a block at 08:00, and the shared BlockDictionary
        /// brings them to one common length. The flag decides whether Morning's block, with a zero
        /// planned length, is filled too.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FillingByPackBringsBlocksThatStartTogetherToOneLength(bool handleZeroPlanBlocks)
        {
            using (var host = new TestHost())
            {
                AddStationId(host);
                var settings = StartPlugin();
                SaveSets("Morning", Set(BlockMediaType.MUSIC, Attr("StationID", AttributeType.Jingle, "Station"), Attr("MeltevanSong", AttributeType.Music, "Pop")));
                SaveSets("Evening", Set(BlockMediaType.MUSIC, Attr("StationID", AttributeType.Jingle, "Station")));
                // Zero planned length: this block is filled only when the pack handles blocks with
                // a zero plan duration.
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 0, Elem("Station ID Long", 2, 9.8, filler: true)));
                WriteTemplate(host, "Evening", Block("e0800", BlockMediaType.MUSIC, "08:00:00", 64, Elem("Filler Song Pop", 3, 60, category: "Pop")));
                // The pack exists only in memory; the dictionary is built from it directly.
                var pack = new SchedulePack { AssociatedProcessing = true, ServiceTime = 4, HandleBlockWithZeroPlanDuration = handleZeroPlanBlocks };
                pack.Schedules.Add(new NetworkSchedules { Schedules = { new Schedule(Folder("Morning")), new Schedule(Folder("Evening")) } });

                // As FillSeveralShedsMenuItem_Click and MeltevanProgress do it.
                var names = pack.GetAllSchedulesName();
                var folders = new ArrayList(ScheduleManager.GetScheduleFolders(true));
                // Built once over every schedule of the pack and shared by each fill below, so it
                // must exist before the first Fill.
                var dictionary = new BlockDictionary(Day, names, folders, pack);
                dictionary.CreateDictionary();
                foreach (IScheduleFolder folder in folders)
                {
                    // Folders outside the pack, North Day here, are skipped.
                    if (!names.Contains(folder.Name))
                        continue;
                    var content = Content(host, settings, folder.Name, new List<string>());
                    content.BlockDictionary = dictionary;
                    Fill(content);
                }

                // Evening's 60 s block is the longest and gets the service time; Morning's empty
                // one, when its zero plan is handled, is filled to 64 s; else it is left out.
                Assert.Equal(handleZeroPlanBlocks ? "Station ID Short 2*,Filler Song Pop*" : "", Names(SavedDay(host, "Morning"), "m0800"));
                Assert.Equal(handleZeroPlanBlocks ? "Station ID Short*,Filler Song Pop" : "Station ID Short 2*,Filler Song Pop",
                    Names(SavedDay(host, "Evening"), "e0800"));
            }
        }

        [Fact]
        public void ScheduledTaskFillsTheNamedScheduleForTheDayOffset()
        {
            using (var host = new TestHost())
            {
                AddStationId(host);
                StartPlugin();
                SaveSets("Morning", Set(BlockMediaType.MUSIC, Attr("StationID", AttributeType.Jingle, "Station"), Attr("MeltevanSong", AttributeType.Music, "Pop")));
                WriteTemplate(host, "Morning", Block("m0800", BlockMediaType.MUSIC, "08:00:00", 64), Block("m0900", BlockMediaType.NEWS, "09:00:00", 60));
                // The handler offers one action. Its argument object is saved to a ValueContainer
                // and loaded into a fresh one, so the run also covers that round trip of Schedules
                // and DayOffset.
                var action = (BatchHandlerAction)new AutomaticScheduleHandler().GetActionsFor(null).Single();
                var args = (Args)action.CreateArgObject();
                args.Schedules.Add("Morning");
                // The day filled is today plus two days, and the file is looked up the same way
                // below.
                args.DayOffset = 2;
                var stored = new ValueContainer();
                args.SaveTo(stored, null);
                var loaded = (Args)action.CreateArgObject();
                loaded.LoadFrom(stored);
                var progress = new Progress();

                action.DoProgressive(null, loaded, progress);

                var day = XElement.Load(host.DayFile("Morning", DateTime.Now.AddDays(2)));
                Assert.Equal("Station ID Short 2*,Filler Song Pop*", Names(day, "m0800"));
                Assert.Equal(2, progress.To);
                Assert.Equal(1, progress.Position);
                Assert.Contains("Morning", progress.Text);
            }
        }

        /// <summary>
        /// Three failures each surface as ActionResultException: a schedule without a folder, a
        /// template that cannot be processed, and a run without a pack manager.
        /// </summary>
        [Fact]
        public void ScheduledTaskErrorsComeAsActionResultException()
        {
            using (var host = new TestHost())
            {
                StartPlugin();
                var action = (BatchHandlerAction)new AutomaticScheduleHandler().GetActionsFor(null).Single();
                var args = (Args)action.CreateArgObject();
                args.Schedules.Add("Evening");

                // Evening has no folder and so no sets.
                var error = Assert.Throws<ActionResultException>(() => action.Do(null, args));
                // The inner exception names the schedule that could not be found.
                Assert.Contains("Evening", error.InnerException.Message);
                // A day that fails to be processed.
                SaveSets("Morning", Set(BlockMediaType.MUSIC, Attr("MeltevanSong", AttributeType.Music, "Pop")));
                WriteTemplate(host, "Morning", BadBlock());
                args.Schedules[0] = "Morning";
                error = Assert.Throws<ActionResultException>(() => action.Do(null, args));
                Assert.Equal("Can`t schedule handle", error.InnerException.Message);
                // Without the plug-in's start there are no packs.
                MeltevanPackages.PackManager = null;
                Assert.Throws<ActionResultException>(() => action.Do(null, args));
            }
        }

        /// <summary>
        /// Runs the progress dialog twice on the UI thread. The first run goes to the end and
        /// reports the failing template as not processed. The second is closed while its worker is
        /// held, and must abort with the worker ended.
        /// </summary>
        [Fact]
        public void ProgressTellsOfAScheduleThatFailedAndStopsWhenClosed()
        {
            using (var host = new TestHost())
            {
                var settings = StartPlugin();
                SaveSets("Morning", Set(BlockMediaType.MUSIC, Attr("MeltevanSong", AttributeType.Music, "Pop")));
                WriteTemplate(host, "Morning", BadBlock());
                // One manager with its database accessor is shared by both dialogs.
                var manager = new MeltevanManager { DataAccessor = new MeltevanDbAccessor(host.ConnectionString) };
                var messages = new List<string>();
                bool stopped = false;
                Ui.Run(() =>
                {
                    // ShowDialog returns once the worker finishes. The failure reaches messages
                    // through the algorithm event that Content hooked.
                    using (var progress = new MeltevanProgress(manager, new List<XmlEditorContent> { Content(host, settings, "Morning", messages) }))
                        progress.ShowDialog();

                    // Closed with the window's close button while the worker runs.
                    using (var release = new ManualResetEventSlim())
                    using (var dialogs = new Dialogs())
                    using (var progress = new MeltevanProgress(manager, new List<XmlEditorContent> { Content(host, settings, "Morning", new List<string>()) }))
                    {
                        // The worker blocks in this handler until release is set, so the close
                        // below arrives while the worker still runs.
                        progress.OnSendTextEvent += text => release.Wait();
                        dialogs.Expect<MeltevanProgress>(f =>
                        {
                            // The release comes 200 ms later from a pool thread, after Close has
                            // been called here on the UI thread.
                            ThreadPool.QueueUserWorkItem(x => { Thread.Sleep(200); release.Set(); });
                            f.Close();
                        });
                        progress.ShowDialog();
                        // Checked after ShowDialog returns: the dialog must be marked aborted, and
                        // its private worker thread must have finished.
                        stopped = progress.Abort && !Ui.Get<Thread>(progress, "algorithmWorker").IsAlive;
                    }
                });
                Assert.Contains(string.Format(Ui.Text("ScheduleProcessFinish_Str"), "Morning", Ui.Text("ScheduleNotProcessed_Str")), messages);
                Assert.True(stopped);
                // No day file is written for a day that fails.
                Assert.False(File.Exists(host.DayFile("Morning", Day)));
            }
        }

        /// <summary>
        /// Twenty hourly blocks give random selection room to repeat. At least one pair of adjacent
        /// blocks must begin with the same element.
        /// </summary>
        [Fact]
        public void RandomSelectionTakesAnySpotOfTheChosenRuntime()
        {
            using (var host = new TestHost())
            {
                AddStationId(host);
                var settings = StartPlugin();
                var stationId = Attr("StationID", AttributeType.Jingle, "Station");
                stationId.SelType = SelectType.Random;
                SaveSets("Morning", Set(BlockMediaType.MUSIC, stationId, Attr("MeltevanSong", AttributeType.Music, "Pop")));
                // i + ":00:00" gives start times from 0:00:00 to 19:00:00, one per hour, with file
                // names m0 to m19.
                WriteTemplate(host, "Morning", Enumerable.Range(0, 20).Select(i => Block("m" + i, BlockMediaType.MUSIC, i + ":00:00", 64)).ToArray());

                Fill(Content(host, settings, "Morning", new List<string>()));

                // Always the least played of the two 4 s station IDs would alternate block by block.
                var day = SavedDay(host, "Morning");
                var picks = Enumerable.Range(0, 20).Select(i => Names(day, "m" + i).Split(',')[0]).ToList();
                Assert.Contains(true, picks.Zip(picks.Skip(1), (a, b) => a == b));
            }
        }

        // A block whose start time is not a number.
        private static XElement BadBlock()
        {
            return new XElement("root", new XElement("FileName", "m0800"), new XElement("Type", (int)BlockMediaType.MUSIC),
                new XElement("Time", "x"), new XElement("Size", 64000), new XElement("CurId", 10), new XElement("ValStorage"));
        }

        // A set of StationID, whose spots keep 60 minutes away from spots of their Category value, and a song.
        private static BlockMeltevanType SeparatedStationIdSet()
        {
            var stationId = Attr("StationID", AttributeType.Jingle, "Station");
            // Rule attribute id 1 is Category, the user attribute that Elem writes into
            // UserAttribs with id 1.
            stationId.Rules.Add(new AttributeSeparationRule
            {
                IsActive = true,
                RelativeTime = 60,
                Blocks = (int)BlockMediaType.MUSIC,
                Attributes = { new D2Attribute { Id = 1, Name = "Category", Values = new List<D2AttributeValue>() } }
            });
            return Set(BlockMediaType.MUSIC, stationId, Attr("MeltevanSong", AttributeType.Music, "Pop"));
        }

        // As the plug-in's start does it (MidaZa.SetSite, BrariDorSettings.SetMeltevanMainControl),
        // on a root where an earlier save left the packs file: LoadPack registers only a found file.
        private static Settings StartPlugin()
        {
            // The node is given the plug-in's site before Settings wraps it.
            var node = new ExternalSettings();
            node.SetIValueContainer(new PluginSite("MidaZa"));
            var settings = new Settings(node);
            new SchedulePackManager().SavePack();
            new SchedulePackManager().LoadPack();
            // Tests change flags on the returned object afterwards, before Content reads them.
            settings.Load();
            return settings;
        }

        // One schedule as MeltevanProgress.DoProcess runs it.
        private static XmlEditor Fill(XmlEditorContent content)
        {
            // The set is loaded from the content's folder, so SaveSets must have run for that
            // schedule.
            var setting = new MeltevanSettings { CurrentSchedule = new Schedule(content.ScheduleFolder) };
            setting.Load();
            // Database data is applied to the loaded sets, and the algorithm then gets a clone of
            // them, leaving setting.Attributes as loaded.
            Helper.ApplyDataToAttributes(setting.Attributes, content.DbAccessor);
            content.Algorithm.Init(content.AlgorithmSettings, content.Date, Helper.CloneAttributeValues(setting.Attributes));
            var editor = new XmlEditor(content, null);
            // The day file read by SavedDay exists only after this call succeeds; a false result
            // fails the run.
            Assert.True(editor.ChangeXml());
            return editor;
        }

        // As FillEmptyBlocksMenuItem_Click makes it.
        private static XmlEditorContent Content(TestHost host, Settings settings, string schedule, List<string> messages,
            string from = "00:00:00", string to = "23:59:59")
        {
            // Folders are read fresh from the root on each call. Single throws when no folder, or
            // more than one, has the name.
            var folders = ScheduleManager.GetScheduleFolders(true);
            var folder = folders.Single(x => x.Name == schedule);
            var content = new XmlEditorContent
            {
                DbAccessor = new MeltevanDbAccessor(host.ConnectionString),
                BegProcSpan = TimeSpan.Parse(from),
                EndProcSpan = TimeSpan.Parse(to),
                ScheduleFolder = folder,
                AlgorithmSettings = settings,
                Algorithm = new Algorithm(),
                Date = Day
            };
            // UseSupportSchedule looks for a folder that names this one as its main schedule,
            // while UseSupportScheduleForElements takes this folder's own main schedule. A DbId or
            // MainScheduleId of 0 means none, and then no support folder is set.
            if (settings.UseSupportSchedule)
                content.SupportScheduleFolder = folders.FirstOrDefault(x => x.MainScheduleId == folder.DbId && folder.DbId != 0);
            else if (settings.UseSupportScheduleForElements)
                content.SupportScheduleFolder = folders.FirstOrDefault(x => x.DbId == folder.MainScheduleId && folder.MainScheduleId != 0);
            // Each algorithm event text is collected into the caller's list.
            content.Algorithm.OnEvent += messages.Add;
            return content;
        }

        private static IScheduleFolder Folder(string name)
        {
            // Single throws for an unknown or repeated name.
            return ScheduleManager.GetScheduleFolders(true).Single(x => x.Name == name);
        }

        private static void SaveSets(string schedule, params BlockMeltevanType[] sets)
        {
            // The whole list replaces whatever sets the schedule had.
            var settings = new MeltevanSettings { CurrentSchedule = new Schedule(Folder(schedule)) };
            settings.Attributes = sets.ToList();
            Assert.True(settings.Save());
        }

        private static BlockMeltevanType Set(BlockMediaType blocks, params AttributeValue[] values)
        {
            // Each set gets a new BlockId and is named after its block type.
            return new BlockMeltevanType
            {
                BlockId = Guid.NewGuid(),
                MeltevanTypeName = blocks.ToString(),
                UserBlockAttrib = "",
                BlockMediaType = blocks,
                CommercialMediaType = AttributeType.Commercial,
                Attributes = values.ToList()
            };
        }

        private static AttributeValue Attr(string name, AttributeType type, params string[] categories)
        {
            // All categories go under the element's own type; with none given, the list is empty.
            return new AttributeValue
            {
                Name = name,
                ElemType = (int)type,
                CurrentPriority = Priority.Necessary,
                SelType = SelectType.Upper,
                CategoryMap = { { type, categories.ToList() } }
            };
        }

        // A second 4 s station ID, played less often than "Station ID Short" (id 2).
        private static void AddStationId(TestHost host)
        {
            host.Sql("insert into PH (Name, FileName, Type, SampleRate, DataSize) values (@p0, @p1, 2, 44100, 176400)",
                "Station ID Short 2", "Media\\Jingles\\StationIdShort2.wav");
            // Two rows in one INSERT, both for PH 14. The row with AttrVal 29 starts at SCH_ORDER
            // 1, which the first fill run sees rise to 6.
            host.Sql("insert into PH_TO_ATTRVALS (PH_Id, AttrVal_Id, SCH_ORDER) values (@p0, @p1, 0), (@p0, @p2, @p3)", 14, 4, 29, 1);
        }

        private static XElement Block(string file, BlockMediaType type, string time, int seconds, params XElement[] elems)
        {
            // Time is the start in milliseconds and Size the planned length: "08:30:00" gives
            // 30600000, and 64 s gives 64000.
            return new XElement("root", new XElement("FileName", file), new XElement("Type", (int)type),
                new XElement("Time", (int)TimeSpan.Parse(time).TotalMilliseconds), new XElement("Size", seconds * 1000),
                new XElement("CurId", 10), new XElement("ValStorage"), elems);
        }

        // An element of a block as SpotElem.ToXmlStr writes it, at 44100 Hz.
        private static XElement Elem(string name, int type, double seconds, bool filler = false, string category = null, string meltevanId = null)
        {
            // SmplRealSize is the length in samples at 44100 Hz, truncated to int, so 29 s gives
            // 1278900. Null children (no Comment, no category) are left out by LINQ to XML, while
            // a null meltevanId leaves an empty MeltevanId element.
            return new XElement("ELEM", new XElement("ID", 1), new XElement("Freq", 44100), new XElement("SmplRealSize", (int)(seconds * 44100)),
                new XElement("MeltevanId", meltevanId),
                new XElement("FONO_INFO", new XElement("Type", type),
                    new XElement("FONO_STRING_INFO", new XElement("Name", name), filler ? new XElement("Comment", XmlHelper.MeltevanElemIdentifier) : null)),
                new XElement("UserAttribs", category == null ? null
                    : new XElement("ELEM", new XElement("Id", 1), new XElement("Name", "Category"), new XElement("Value", category))));
        }

        private static void WriteTemplate(TestHost host, string folder, params XElement[] blocks)
        {
            Directory.CreateDirectory(Path.Combine(host.Root, "Schedules", folder));
            // Overwrites any template already in the folder.
            new XElement("Schedule", blocks).Save(Path.Combine(host.Root, "Schedules", folder, "template.xml"));
        }

        private static XElement SavedDay(TestHost host, string folder)
        {
            return XElement.Load(host.DayFile(folder, Day));
        }

        private static XElement Block(XElement day, string file)
        {
            // Single throws if the day has no block, or more than one, with that file name.
            return day.Elements("root").Single(x => (string)x.Element("FileName") == file);
        }

        // The block's element names in order, filler marked with '*'.
        private static string Names(XElement day, string file)
        {
            // Finds the block by file name and joins its element names; a block with no elements
            // yields an empty string.
            return string.Join(",", Block(day, file).Elements("ELEM").Select(x => x.Element("FONO_INFO").Element("FONO_STRING_INFO")).Select(x =>
                (string)x.Element("Name") + ((string)x.Element("Comment") == XmlHelper.MeltevanElemIdentifier ? "*" : "")));
        }

        /// <summary>
        /// Keeps what the action reports, so the test can read it after DoProgressive returns.
        /// </summary>
        private class Progress : IProgressCallback
        {
            public string Text { get; set; }
            public int From { get; set; }
            public int To { get; set; }
            public int Position { get; set; }
        }
    }
}
