/*
 * Tests of MeltevanDbAccessor, run through the connection string of a TestHost that has demo data
 * unless demoData is false. They cover creating the Meltevan attributes; adding, renaming and
 * flag-removing values; category lookups; spot and reference queries; storing played counts;
 * schedules and networks; and logging a failed query. The last test applies MagRule's rotation
 * filter to spots read through the accessor. Each test opens its own host and accessor in using
 * blocks so both are disposed at the end. Scalar binds its values as @p0, @p1 and so on and
 * returns the first cell of the first row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BrariDor.DataAccess;
using BrariDor.Objects;
using MidaZa.Objects;
using Xunit;

namespace MidaZa.Tests
{
    /// <summary>
    /// Every public call of MeltevanDbAccessor through a real connection to the SQL Server stand-in,
    /// and the host's media database reading the same rows.
    /// </summary>
    [Collection("Host")]
    public class DbAccessorTests
    {
        /// <summary>
        /// The values every Meltevan attribute gets, in this order. Five types times nine names
        /// gives the 45 rows checked below.
        /// </summary>
        static readonly string[] ElemTypes = { "Opener", "Promo", "In", "Traffic", "Out", "MeltevanSong", "Torti", "StationID", "Closer" };

        static object Scalar(MeltevanDbAccessor db, string sql, params object[] values)
        {
            return db.Select(sql, values.Select((v, i) => new { v, i }).ToDictionary(x => "@p" + x.i, x => x.v)).Rows[0][0];
        }

        static AttributeValue Value(string name, AttributeType type, params string[] categories)
        {
            // A CategoryMap entry is made only when categories are given. A value built with none
            // returns no spots.
            var value = new AttributeValue { Name = name, ElemType = (int)type };
            if (categories.Length > 0)
                value.CategoryMap[type] = categories.ToList();
            return value;
        }

        static string[] Names(IEnumerable<SpotElem> spots)
        {
            // Ordinal sorting makes the comparison independent of the row order the query returns.
            return spots.Select(s => s.SpotName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void MeltevanAttributes_AreAddedOnceWithAValuePerElemType()
        {
            using (var host = new TestHost(demoData: false))
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                db.CheckConnection();
                // The empty database has no Meltevan attributes until AddMeltevanAttributes runs.
                Assert.False(db.MeltevanAttributesExists());

                db.AddMeltevanAttributes();

                Assert.True(db.MeltevanAttributesExists());
                var attributes = db.GetMeltevanAttributes();
                // One Meltevan attribute is created per AttributeType 1 to 5.
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, attributes.Select(a => (int)a.Type));
                Assert.All(attributes, a => Assert.Equal("Meltevan", a.Name));
                var jingle = attributes.Single(a => a.Type == AttributeType.Jingle);
                var values = db.GetMeltevanAttributeValues(jingle.Id);
                Assert.Equal(ElemTypes, values.Select(v => v.Name));
                Assert.All(values, v => Assert.Equal((int)AttributeType.Jingle, v.ElemType));
                // Listing values by type returns the same ids as listing them by the attribute's
                // id.
                Assert.Equal(values.Select(v => v.Id), db.GetMeltevanAttributesByType(AttributeType.Jingle).Select(v => v.Id));

                // A second call adds nothing: there are still 5 attributes and 45 values.
                db.AddMeltevanAttributes();

                Assert.Equal(5, db.GetMeltevanAttributes().Count);
                Assert.Equal(45, Scalar(db, "select count(*) from ATTRIB_VALS"));
            }
        }

        [Fact]
        public void AttributeValue_IsAddedToItsTypesAttribute_Renamed_AndSoftRemoved()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // The new value is placed under the Meltevan attribute of the Music type, as the
                // lookup below confirms.
                var added = db.AddAttributeValue("Drive", AttributeType.Music);

                var music = db.GetMeltevanAttributes().Single(a => a.Type == AttributeType.Music);
                var stored = db.GetMeltevanAttributeValues(music.Id).Single(v => v.Id == added.Id);
                Assert.Equal("Drive", stored.Name);
                Assert.Equal((int)AttributeType.Music, stored.ElemType);

                // A name with apostrophes is stored and read back unchanged.
                added.Name = "Drive 'n' Talk";
                db.UpdateAttributeValue(added);
                // The result holds the demo value with id 1 and the renamed one, in the order of
                // the given ids.
                var available = db.GetAvailableUserAttributes(new[] { 1, added.Id });
                Assert.Equal(new[] { "1 Auto", added.Id + " Drive 'n' Talk" }, available.Select(v => v.Id + " " + v.Name));

                // Removing sets the row's Deleted flag instead of deleting the row. Both lookups
                // then leave the value out.
                db.RemoveAttributeValue(added);

                Assert.Empty(db.GetAvailableUserAttributes(new[] { added.Id }));
                Assert.DoesNotContain(db.GetMeltevanAttributesByType(AttributeType.Music), v => v.Id == added.Id);
                Assert.Equal(true, Scalar(db, "select Deleted from ATTRIB_VALS where id = @p0", added.Id));
            }
        }

        [Fact]
        public void Categories_AreTheValuesOfTheCategoryAttribute()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                var jingles = new[] { "Station", "Weather", "Imaging" };
                Assert.Equal(jingles, db.GetCategoryNames(AttributeType.Jingle));
                var attributes = db.GetCategoryAttributes(AttributeType.Jingle);
                Assert.Equal(jingles, attributes.Select(a => a.Name));
                Assert.All(attributes, a => Assert.Equal(AttributeType.Jingle, a.Type));

                // The spot Weather In is linked to the Weather category only.
                var weatherIn = (int)Scalar(db, "select id from PH where Name = @p0", "Weather In");
                Assert.Equal(new[] { "Weather" }, db.GetCategoryNames(weatherIn, AttributeType.Jingle));
            }
        }

        [Fact]
        public void GetSpots_GivesTheLiveSpotsWithTheValueAndAChosenCategory()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // Besides returning spots, GetSpots sets traffic.Id to the Traffic row of type 1
                // whose Attr_Id is not 1.
                var traffic = Value("Traffic", AttributeType.Commercial, "Auto", "Food");
                var spots = db.GetSpots(traffic);

                Assert.Equal(new[] { "Auto Dealer 30s", "Pizza House 20s" }, Names(spots));
                Assert.Equal(Scalar(db, "select id from ATTRIB_VALS where Name = @p0 and Type = 1 and Attr_Id <> 1", "Traffic"), traffic.Id);
                var auto = spots.Single(s => s.SpotName == "Auto Dealer 30s");
                Assert.Equal(traffic.Id, auto.MeltevanAttrId);
                // The spot keeps the SchOrder of its Traffic link, and its file name is resolved
                // under the host root.
                Assert.Equal(7, auto.SchOrderAttribute.SchOrder);
                Assert.Equal(29.0, auto.RuntimeDuration);
                Assert.Equal(Path.Combine(host.Root, @"Media\Ads\AutoDealer.wav"), auto.FileName);

                // The archived "Old Promo" carries the same value and category.
                Assert.Equal(new[] { "Weekend Promo" }, Names(db.GetSpots(Value("Promo", AttributeType.Jingle, "Imaging"))));
            }
        }

        [Fact]
        public void UpdatePlayedCount_StoresTheOrderOfTheSpotsValueLinkOnly()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // Only the Auto category is given, so the single spot is Auto Dealer 30s.
                var spot = db.GetSpots(Value("Traffic", AttributeType.Commercial, "Auto")).Single();
                spot.SchOrderAttribute.SchOrder = 12;

                db.UpdatePlayedCount(spot);

                var orders = db.GetSpots(Value("Traffic", AttributeType.Commercial, "Auto", "Food"))
                    .ToDictionary(s => s.SpotName, s => s.UserAttributes.Select(a => a.Value + "=" + a.SchOrder));
                // Only the spot's Traffic link takes the new order 12. Its Auto category link
                // stays 0, and Pizza House keeps order 2 on its Traffic link.
                Assert.Equal(new[] { "Auto=0", "Traffic=12" }, orders["Auto Dealer 30s"]);
                Assert.Equal(new[] { "Food=0", "Traffic=2" }, orders["Pizza House 20s"]);
            }
        }

        [Fact]
        public void GetRefSpots_GroupsLiveSpotsByTheirReferenceId()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // A reference id containing an apostrophe is looked up like any other.
                host.Sql("insert into PH (Name, FileName, Type, MeltevanId) values (@p0, @p1, 2, @p2)", "Quoted", "Quoted.wav", "Q'1");

                var refs = db.GetRefSpots(new List<string> { "SID", "Q'1", "PROMO-OLD", "NONE" });

                // PROMO-OLD and NONE produce no key.
                Assert.Equal(new[] { "Q'1", "SID" }, refs.Keys.OrderBy(k => k, StringComparer.Ordinal));
                Assert.Equal(new[] { "Station ID Long", "Station ID Short" }, Names(refs["SID"]));
                Assert.Equal(new[] { "Quoted" }, Names(refs["Q'1"]));
            }
        }

        [Fact]
        public void EmptyLists_SendNoQuery_AndCheckConnectionFailsWithoutServer()
        {
            using (var host = new TestHost(demoData: false))
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // Disposing the server first proves the empty inputs below never reach the
                // database. They return empty results without an error or a debug.log.
                host.Server.Dispose();

                Assert.Empty(db.GetAvailableUserAttributes(new int[0]));
                Assert.Empty(db.GetSpots(Value("Traffic", AttributeType.Commercial)));
                Assert.Empty(db.GetRefSpots(new List<string>()));
                Assert.False(File.Exists(Path.Combine(host.Root, "debug.log")));
                // Once a query is actually sent, CheckConnection throws.
                Assert.ThrowsAny<SqlException>(() => db.CheckConnection());
            }
        }

        [Fact]
        public void GetAllUserAttributes_GroupsTheTypesValuesByAttribute_WithoutCategories()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // Adds a Mood attribute of type 2 with a Calm value, linked through IDENT_CURRENT
                // to the new ATTRIBS row. The Jingle query picks it up.
                host.Sql("insert into ATTRIBS (Name, Type) values (@p0, 2) insert into ATTRIB_VALS (Name, Type, Attr_Id) values (@p1, 2, IDENT_CURRENT('ATTRIBS'))", "Mood", "Calm");

                var attributes = db.GetAllUserAttributes(AttributeType.Jingle);

                // Only Meltevan and Mood appear; the Jingle categories checked in
                // Categories_AreTheValuesOfTheCategoryAttribute are not listed here.
                Assert.Equal(new[] { "Meltevan", "Mood" }, attributes.Select(a => a.Name));
                Assert.Equal(ElemTypes, attributes[0].Values.Select(v => v.Name));
                Assert.Equal(new[] { "Calm" }, attributes[1].Values.Select(v => v.Name));
                // The attribute's id, and each value's own id.
                Assert.Equal(Scalar(db, "select id from ATTRIBS where Name = @p0", "Mood"), attributes[1].Id);
                Assert.Equal(Scalar(db, "select id from ATTRIB_VALS where Name = @p0", "Calm"), attributes[1].Values[0].Id);
            }
        }

        [Fact]
        public void SchedulesAndNetworks_AreReadWithTheirLinks()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                Assert.Equal(new[] { "1 Morning", "2 Evening", "3 North Day" }, db.GetSchedules().Select(s => s.Id + " " + s.Name));
                Assert.Equal(new[] { "Morning", "Evening" }, db.GetSchedulesByNetwork(new Network(1)).Select(s => s.Name));
                Assert.Equal("Evening", db.GetScheduleById(2).Name);
                // Id 0 and an id with no row both give null.
                Assert.Null(db.GetScheduleById(0));
                Assert.Null(db.GetScheduleById(9));
                Assert.Equal(new[] { "1 City FM", "2 Radio North" }, db.GetNetworks().Select(n => n.Id + " " + n.Name));
                Assert.Equal("Radio North", db.GetNetwork(2).Name);
                // Each schedule leads to its network: schedule 3 to Radio North, schedule 2 to
                // City FM.
                Assert.Equal("Radio North", db.GetNetworkBySchedule(db.GetScheduleById(3)).Name);
                Assert.Equal("City FM", db.GetNetworkBySchedule(db.GetScheduleById(2)).Name);
            }
        }

        [Fact]
        public void Select_LogsABadQuery_AndThrows()
        {
            using (var host = new TestHost(demoData: false))
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // A query on a missing table throws, and its text is written to debug.log under
                // the host root.
                Assert.ThrowsAny<SqlException>(() => db.Select("select id from NOWHERE"));

                Assert.Contains("NOWHERE", File.ReadAllText(Path.Combine(host.Root, "debug.log")));
            }
        }

        [Fact]
        public void MagRule_DropsSpotsPastTheirRotationDateOrInARestrictedHour()
        {
            using (var host = new TestHost())
            using (var db = new MeltevanDbAccessor(host.ConnectionString))
            {
                // Loads the spots of five reference ids into one attribute value and lets MagRule
                // remove in place the spots that may not play at that date and hour. It then
                // returns the names that remain.
                Func<DateTime, int, string[]> kept = (date, hour) =>
                {
                    var value = new AttributeValue();
                    value.Spots = db.GetRefSpots(new List<string> { "OPEN-1", "AD-PIZZA", "AD-MARKET", "PROMO-WE", "SONG-JAZZ" }).Values.SelectMany(s => s).ToList();
                    new MagRule().CheckItemsWithRotationRules(date, TimeSpan.FromHours(hour), new List<AttributeValue> { value });
                    return Names(value.Spots);
                };

                // Pizza House may not play on weekdays from 6 to 9; Supermarket not on Sundays;
                // Filler Song Jazz's last day was 2020-01-01; Weekend Promo's is 2030-12-31.
                Assert.Equal(new[] { "Morning Opener", "Supermarket 15s", "Weekend Promo" }, kept(new DateTime(2024, 6, 3), 7));
                Assert.Equal(new[] { "Morning Opener", "Pizza House 20s", "Weekend Promo" }, kept(new DateTime(2024, 6, 9), 7));
                // On Weekend Promo's last rotation day it is still kept at noon, along with all
                // other spots that have references.
                Assert.Equal(new[] { "Morning Opener", "Pizza House 20s", "Supermarket 15s", "Weekend Promo" }, kept(new DateTime(2030, 12, 31), 12));
                // One day later Weekend Promo has passed its rotation date and is dropped.
                Assert.Equal(new[] { "Morning Opener", "Pizza House 20s", "Supermarket 15s" }, kept(new DateTime(2031, 1, 1), 12));
            }
        }
    }
}
