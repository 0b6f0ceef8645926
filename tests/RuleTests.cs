/*
 * Tests rule evaluation over sample series. GetSwitchIndexes must report the indexes where a
 * series enters a rule's condition, together with the values, time and point there. The tests also
 * cover how RuleContainer expands a geofence group into its members, and the text of a rule.
 * Finally they check the throttling of repeated rule hits and the template lookup per rule type.
 * The helpers build rules on the parameter "Speed" and give sample i the time Start plus i
 * minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AGInterfaces;
using AutoGRAPHMonitor;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        static readonly DateTime Start = new DateTime(2026, 1, 1, 8, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Values are objects, so tests pass strings, numbers, DateTimes and Guids as rule bounds.
        /// </summary>
        static RuleSetting Rule(RuleType condition, object value1, object value2 = null)
        {
            return new RuleSetting() { ID = Guid.NewGuid(), Parameter = "Speed", Condition = (int)condition, Value1 = value1, Value2 = value2 };
        }

        /// <summary>
        /// A null series gets length 0 and empty times. Missing coordinates become nulls of the
        /// same length. ToList runs the whole enumeration inside the call, so an exception surfaces
        /// within Assert.Throws.
        /// </summary>
        static List<SwitchPointInfo> Switches(RuleSetting rule, Array values, Coordinates[] crds = null, Dictionary<Guid, GroupOrElementInfo> linked = null)
        {
            var length = values == null ? 0 : values.Length;
            var times = Enumerable.Range(0, length).Select(i => Start.AddMinutes(i)).ToArray();
            return rule.GetSwitchIndexes(values, times, crds ?? new Coordinates[length], linked).ToList();
        }

        static int[] Indexes(List<SwitchPointInfo> points)
        {
            return points.Select(p => p.Index).ToArray();
        }

        [Fact]
        public void GetSwitchIndexes_MoreThan_YieldsEachCrossingWithItsValuesTimeAndPoint()
        {
            var crds = Enumerable.Range(0, 5).Select(i => new Coordinates()).ToArray();

            // With 40, 60, 70, 45 and 55 against "more than 50", 40 to 60 enters the condition at
            // index 1. Staying at 70 and leaving at 45 are not reported. 45 to 55 enters again at
            // index 4.
            var points = Switches(Rule(RuleType.MoreThan, "50"), new[] { 40, 60, 70, 45, 55 }, crds);

            Assert.Equal(new[] { 1, 4 }, Indexes(points));
            Assert.Equal(40, points[0].ValuePrev);
            Assert.Equal(60, points[0].Value);
            Assert.Equal(45, points[1].ValuePrev);
            Assert.Equal(55, points[1].Value);
            Assert.Equal(Start.AddMinutes(4), points[1].DTUTC);
            Assert.Same(crds[4], points[1].Point);
        }

        /// <summary>
        /// Each series enters its condition at 1 and again at 4. For Range 50–60, for example, 40
        /// is out, 55 is in, 58 stays in, 65 is out and 52 is in again.
        /// </summary>
        [Theory]
        [InlineData(RuleType.LessThan, "50", null, new[] { 60, 40, 30, 55, 45 })]
        [InlineData(RuleType.Equal, "50", null, new[] { 40, 50, 50, 60, 50 })]
        [InlineData(RuleType.NotEqual, "50", null, new[] { 50, 40, 50, 50, 60 })]
        [InlineData(RuleType.Range, "50", "60", new[] { 40, 55, 58, 65, 52 })]
        public void GetSwitchIndexes_YieldsTransitionsIntoTheCondition(RuleType condition, string value1, string value2, int[] samples)
        {
            Assert.Equal(new[] { 1, 4 }, Indexes(Switches(Rule(condition, value1, value2), samples)));
        }

        [Fact]
        public void GetSwitchIndexes_ComparesByteDoubleAndDateTimeSamples()
        {
            // The byte series enters "equal to 3" once, at index 1. With doubles, 2.5 is not less
            // than 2.5, so the entry comes at index 2. The date range enters at index 1, which
            // means its lower bound counts as inside.
            Assert.Equal(new[] { 1 }, Indexes(Switches(Rule(RuleType.Equal, "3"), new byte[] { 1, 3, 3, 2 })));
            Assert.Equal(new[] { 2 }, Indexes(Switches(Rule(RuleType.LessThan, 2.5), new[] { 3.0, 2.5, 2.0, 1.0 })));
            var dates = new[] { Start, Start.AddHours(1), Start.AddHours(2), Start.AddHours(3) };
            Assert.Equal(new[] { 1 }, Indexes(Switches(Rule(RuleType.Range, dates[1], dates[3]), dates)));
        }

        [Fact]
        public void GetSwitchIndexes_YieldsNothingOrThrows_ForSeriesItCannotCompare()
        {
            // A null or empty series gives nothing. A string series gives nothing even where a
            // value matches. A bound that is not a number against int samples throws
            // FormatException.
            Assert.Empty(Switches(Rule(RuleType.MoreThan, "50"), null));
            Assert.Empty(Switches(Rule(RuleType.MoreThan, "50"), new int[0]));
            Assert.Empty(Switches(Rule(RuleType.Equal, "b"), new[] { "a", "b" }));
            Assert.Throws<FormatException>(() => Switches(Rule(RuleType.MoreThan, "fifty"), new[] { 40, 60 }));
        }

        [Fact]
        public void GeofenceRule_KeepsItsGroupAndFindsEntriesAndExits()
        {
            var first = new GroupOrElementInfo() { GUID = Guid.NewGuid() };
            var second = new GroupOrElementInfo() { GUID = Guid.NewGuid() };
            var other = new GroupOrElementInfo() { GUID = Guid.NewGuid() };
            var group = new GroupOrElementInfo() { GUID = Guid.NewGuid(), Children = { first, second } };
            // The map holds the group, its two children and an unrelated element that must not
            // join the geofence.
            var map = new[] { group, first, second, other }.ToDictionary(e => e.GUID);

            var container = new RuleContainer(Rule(RuleType.Equal, group.GUID), null, map);

            Assert.Equal(new[] { group.GUID, first.GUID, second.GUID }.OrderBy(g => g), container.Geofences.Keys.OrderBy(g => g));
            // q1 carries the element each sample lies in. q2 is random and does not affect the
            // result.
            var track = new[] { other, first, second, other, second }.Select(e => new Quadro<Guid>() { q1 = e.GUID, q2 = Guid.NewGuid() }).ToArray();
            // Being in first or second counts as being in the group. So other to first enters at
            // 1, and other to second enters at 4. For NotEqual the only entry is the move back to
            // other at 3.
            Assert.Equal(new[] { 1, 4 }, Indexes(Switches(container.Rule, track, linked: container.Geofences)));
            Assert.Equal(new[] { 3 }, Indexes(Switches(Rule(RuleType.NotEqual, group.GUID), track, linked: container.Geofences)));
        }

        [Fact]
        public void RuleSetting_ToString_NamesParameterConditionAndValue()
        {
            // A null Value2 leaves nothing after the arrow, and the int 50 is printed as 50.
            Assert.Equal("Speed: MoreThan, 50 =>", Rule(RuleType.MoreThan, 50).ToString());
        }

        [Fact]
        public void ItemContainer_isTooFast_HoldsBackTheSameRuleWithin30Seconds()
        {
            var item = new ItemContainer();
            var rule = Guid.NewGuid();

            // The first call for a rule is not held back. An immediate repeat for the same rule
            // is, while a different rule is not.
            Assert.False(item.isTooFast(rule));
            Assert.True(item.isTooFast(rule));
            Assert.False(item.isTooFast(Guid.NewGuid()));
        }

        [Fact]
        public void ModIndSettings_GetTemplate_GivesTheTemplateOfEachRuleType()
        {
            var settings = new ModIndSettings()
            {
                TemplateLessThan = "less", TemplateMoreThan = "more", TemplateEqual = "equal",
                TemplateNonEqual = "non-equal", TemplateRange = "range", TemplateList = "list"
            };

            Assert.Equal("less", settings.GetTemplate(RuleType.LessThan));
            Assert.Equal("more", settings.GetTemplate(RuleType.MoreThan));
            Assert.Equal("equal", settings.GetTemplate(RuleType.Equal));
            Assert.Equal("non-equal", settings.GetTemplate(RuleType.NotEqual));
            Assert.Equal("range", settings.GetTemplate(RuleType.Range));
            Assert.Equal("list", settings.GetTemplate(RuleType.List));
            // A value outside the defined rule types gives an empty string rather than an
            // exception.
            Assert.Equal("", settings.GetTemplate((RuleType)99));
        }
    }
}
