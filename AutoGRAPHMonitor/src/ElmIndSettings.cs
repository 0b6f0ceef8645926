/*
 * Holds per-device monitoring rules and finds the steps in a sampled parameter series where a
 * rule's condition becomes true. ElmIndSettings carries a list of RuleSetting. Each RuleSetting
 * stores a parameter name, a condition as an int of RuleType, one or two threshold values and a
 * RuleAction. GetSwitchIndexes walks a sample array in order. It picks a comparer from
 * RuleSettingComparers by condition and by the runtime type of the first sample, then yields a
 * SwitchPointInfo wherever that comparer reports a transition between neighbouring samples. The
 * comparer tables are static, built once when RuleSettingComparers is first used, and shared by
 * every rule.
 */
using AGInterfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace AutoGRAPHMonitor
{
    /// <summary>
    /// Per-device settings object. The shell reads the three explicit interface members;
    /// MonitorModule creates an instance with an empty Rules list.
    /// </summary>
    public class ElmIndSettings : IAutoGRAPHSettings
    {
        string[] IAutoGRAPHSettings.Descriptions { get { return new string[] { "Vehicle control|Monitoring rules" }; } }
        Image IAutoGRAPHSettings.Image { get { return null; } }
        SettingsCategory IAutoGRAPHSettings.Category { get { return SettingsCategory.Custom; } }

        public List<RuleSetting> Rules { get; set; }
    }

    public class RuleSetting
    {
        public Guid ID { get; set; }
        public string Parameter { get; set; }
        public int Condition { get; set; } // Type of RuleType
        /// <summary>
        /// Value1 is the threshold, or the lower bound for Range, and is converted to the sample
        /// type at evaluation time. A Guid here turns on the Guid/Quadro handling and the
        /// linked-element lookup. Value2 is read only for Range, as the exclusive upper bound.
        /// </summary>
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public RuleAction Action { get; set; }
        public bool IsWEB { get; set; }
        public bool IsDesktop { get; set; }

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated, and conversion or lookup
        /// errors surface then. Sample 0 is only the starting baseline. dtUTC and crds are read at
        /// the same index as values, so they must be at least as long. A null or empty array, or a
        /// sample type with no comparer, yields nothing. Example: Equal with Value1 = 5 over [3, 5,
        /// 5, 7] yields only index 1.
        /// </summary>
        public IEnumerable<SwitchPointInfo> GetSwitchIndexes(Array values, DateTime[] dtUTC, Coordinates[] crds, Dictionary<Guid, GroupOrElementInfo> linkedObjects)
        {
            if (values != null && values.Length > 0)
            {
                var prevValue = values.GetValue(0);
                // Condition must be a defined RuleType value, or this lookup throws
                // KeyNotFoundException.
                var comparerByCondition = RuleSettingComparers.Comparers[(RuleType)Condition];
                // The Guid mode is chosen either by the rule value or by the first sample, so
                // plain Guid samples and Quadro<Guid> samples both go through the Guid comparer.
                var isGF = (this.Value1 is Guid || prevValue is Quadro<Guid>);
                // Only q1 of a Quadro<Guid> takes part in the comparison; any other value passes
                // through unchanged.
                Func<object, object> fixGFType = o => o is Quadro<Guid> ? ((Quadro<Guid>)o).q1 : o;

                if (isGF)
                    prevValue = fixGFType(prevValue);

                // The thresholds take the sample's type, so the comparers' casts succeed; for
                // example, an int Value1 becomes a double 10.0 for double samples. A value that
                // cannot be converted throws here.
                var v1 = Convert.ChangeType(Value1, prevValue.GetType());
                // Only Range reads a second bound; every other comparer receives null.
                var v2 = Condition == (int)RuleType.Range ? Convert.ChangeType(Value2, prevValue.GetType()) : null;

                // Only byte, int, double, DateTime and Guid have entries; for example, float or
                // string samples make the method yield nothing.
                if (comparerByCondition.ContainsKey(prevValue.GetType()))
                {
                    var comparer = comparerByCondition[prevValue.GetType()];

                    // Starts at 1 because every comparer needs a previous sample, so index 0 can
                    // never be reported.
                    for (int i = 1; i < values.Length; ++i)
                    {
                        var current = values.GetValue(i);
                        if (isGF)
                            current = fixGFType(current);

                        if (comparer(current, prevValue, v1, v2, linkedObjects))
                        {
                            // Time and coordinates come from index i, the first sample after the
                            // change; ValuePrev is the already unwrapped previous value.
                            yield return new SwitchPointInfo(i, dtUTC[i], prevValue, current, crds[i]);
                        }

                        // The baseline moves on every step, fired or not, so each test compares
                        // direct neighbours and a condition that stays true fires only once.
                        prevValue = current;
                    }
                }
            }
        }

        /// <summary>
        /// For example, Parameter "Speed", Condition 3 and Value1 90 give "Speed: MoreThan, 90
        /// =&gt;" once the trailing space is trimmed, because RuleAction.ToString returns an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return ((Parameter + ": " + (RuleType)Condition + ", " + Value1 + " => " + (Action != null ? Action.ToString() : "")).Trim());
        }

        /// <summary>
        /// When Value1 is a Guid, it must be a key of elements, or the indexer throws. The
        /// flattened elements must also have distinct GUIDs, or ToDictionary throws. Any other
        /// Value1 gives an empty map, so Guid comparers then match only on Value1 itself.
        /// </summary>
        internal Dictionary<Guid, GroupOrElementInfo> GetLinkedElements(Dictionary<Guid, GroupOrElementInfo> elements)
        {
            if (Value1 is Guid)
            {
                return elements[(Guid)Value1].Flatten().ToDictionary(p => p.GUID, p => p);
            }

            return new Dictionary<Guid, GroupOrElementInfo>();
        }
    }

    /// <summary>
    /// One detected transition: the sample index, the values on both sides of it, and its UTC time
    /// and position.
    /// </summary>
    public class SwitchPointInfo
    {
        public readonly int Index;
        public readonly object Value;
        public readonly object ValuePrev;
        public readonly DateTime DTUTC;
        public readonly Coordinates Point;
        /// <summary>
        /// The only writable field; the constructor leaves it null.
        /// </summary>
        public string Address;

        internal SwitchPointInfo(int index, DateTime dtutc, object valuePrevious, object valueCurrent, Coordinates point)
        {
            Index = index;
            DTUTC = dtutc;
            Value = valueCurrent;
            ValuePrev = valuePrevious;
            Point = point;
        }
    }

    /// <summary>
    /// Each table maps a sample type to a delegate that fires on entering its condition, not on
    /// being in it. Example for Range [10, 20): prev 5 and current 12 fires; prev 12 and current 15
    /// does not; prev 25 and current 19 fires.
    /// </summary>
    internal static class RuleSettingComparers
    {
        /// <summary>
        /// Fires when the value becomes Value1 (for example, 3 then 5 with Value1 = 5). For Guid it
        /// also fires when the current Guid is in linkedObjects and the previous one was not.
        /// </summary>
        static readonly Dictionary<Type, RuleSettingComparers.ComparerDelegate> ComparerEqual = new Dictionary<Type, RuleSettingComparers.ComparerDelegate>()
            {
                {typeof(byte), (current, prev, paramValue, paramValue2, linkedObjects) => (byte)current == (byte)paramValue && (byte)paramValue != (byte)prev},
                {typeof(int), (current, prev, paramValue, paramValue2, linkedObjects) => (int)current == (int)paramValue && (int)paramValue != (int)prev},
                {typeof(double), (current, prev, paramValue, paramValue2, linkedObjects) => (double)current == (double)paramValue && (double)paramValue != (double)prev},
                {typeof(DateTime), (current, prev, paramValue, paramValue2, linkedObjects) => (DateTime)current == (DateTime)paramValue && ((DateTime)paramValue) != ((DateTime)prev)},
                {typeof(Guid), (current, prev, paramValue, paramValue2, linkedObjects) => ((Guid)current == (Guid)paramValue && ((Guid)paramValue) != ((Guid)prev)) || (linkedObjects.ContainsKey((Guid)current) && !linkedObjects.ContainsKey((Guid)prev))}
            };
        /// <summary>
        /// Mirror of Equal: fires when the previous value equalled Value1 and the current one
        /// differs. For Guid it also fires when the value leaves the linkedObjects set.
        /// </summary>
        static readonly Dictionary<Type, RuleSettingComparers.ComparerDelegate> ComparerNonEqual = new Dictionary<Type, RuleSettingComparers.ComparerDelegate>()
            {
                {typeof(byte), (current, prev, paramValue, paramValue2, linkedObjects) => (byte)current != (byte)paramValue && (byte)paramValue == (byte)prev},
                {typeof(int), (current, prev, paramValue, paramValue2, linkedObjects) => (int)current != (int)paramValue && (int)paramValue == (int)prev},
                {typeof(double), (current, prev, paramValue, paramValue2, linkedObjects) => (double)current != (double)paramValue && (double)paramValue == (double)prev},
                {typeof(DateTime), (current, prev, paramValue, paramValue2, linkedObjects) => (DateTime)current != (DateTime)paramValue && ((DateTime)paramValue) == ((DateTime)prev)},
                {typeof(Guid), (current, prev, paramValue, paramValue2, linkedObjects) => ((Guid)current != (Guid)paramValue && ((Guid)paramValue) == ((Guid)prev)) || (!linkedObjects.ContainsKey((Guid)current) && linkedObjects.ContainsKey((Guid)prev))}
            };
        /// <summary>
        /// Fires on crossing upward: current &gt; Value1 &gt;= prev. With Value1 = 10 over [8, 12,
        /// 15, 9, 11], this fires at 12 and at 11, but not at 15. Guid never matches.
        /// </summary>
        static readonly Dictionary<Type, RuleSettingComparers.ComparerDelegate> ComparerMoreThan = new Dictionary<Type, RuleSettingComparers.ComparerDelegate>()
            {
                {typeof(byte), (current, prev, paramValue, paramValue2, linkedObjects) => (byte)current > (byte)paramValue && (byte)paramValue >= (byte)prev},
                {typeof(int), (current, prev, paramValue, paramValue2, linkedObjects) => (int)current > (int)paramValue && (int)paramValue >= (int)prev},
                {typeof(double), (current, prev, paramValue, paramValue2, linkedObjects) => (double)current > (double)paramValue && (double)paramValue >= (double)prev},
                {typeof(DateTime), (current, prev, paramValue, paramValue2, linkedObjects) => (DateTime)current > (DateTime)paramValue && ((DateTime)paramValue) >= ((DateTime)prev)},
                {typeof(Guid), (current, prev, paramValue, paramValue2, linkedObjects) => false}
            };
        /// <summary>
        /// Fires on crossing downward: current &lt; Value1 &lt;= prev. Guid never matches.
        /// </summary>
        static readonly Dictionary<Type, RuleSettingComparers.ComparerDelegate> ComparerLessThan = new Dictionary<Type, RuleSettingComparers.ComparerDelegate>()
            {
                {typeof(byte), (current, prev, paramValue, paramValue2, linkedObjects) => (byte)current < (byte)paramValue && (byte)paramValue <= (byte)prev},
                {typeof(int), (current, prev, paramValue, paramValue2, linkedObjects) => (int)current < (int)paramValue && (int)paramValue <= (int)prev},
                {typeof(double), (current, prev, paramValue, paramValue2, linkedObjects) => (double)current < (double)paramValue && (double)paramValue <= (double)prev},
                {typeof(DateTime), (current, prev, paramValue, paramValue2, linkedObjects) => (DateTime)current < (DateTime)paramValue && ((DateTime)paramValue) <= ((DateTime)prev)},
                {typeof(Guid), (current, prev, paramValue, paramValue2, linkedObjects) => false}
            };
        /// <summary>
        /// Every entry returns false, so a List rule never yields a switch point.
        /// </summary>
        static readonly Dictionary<Type, RuleSettingComparers.ComparerDelegate> ComparerList = new Dictionary<Type, RuleSettingComparers.ComparerDelegate>()
            {
                {typeof(byte), (current, prev, paramValue, paramValue2, linkedObjects) => false},
                {typeof(int), (current, prev, paramValue, paramValue2, linkedObjects) => false},
                {typeof(double), (current, prev, paramValue, paramValue2, linkedObjects) => false},
                {typeof(DateTime), (current, prev, paramValue, paramValue2, linkedObjects) => false},
                {typeof(Guid), (current, prev, paramValue, paramValue2, linkedObjects) => false}
            };
        /// <summary>
        /// The range is value &gt;= paramValue and value &lt; paramValue2.
        /// </summary>
        static readonly Dictionary<Type, RuleSettingComparers.ComparerDelegate> ComparerRange = new Dictionary<Type, RuleSettingComparers.ComparerDelegate>()
            {
                {typeof(byte), (current, prev, paramValue, paramValue2, linkedObjects) => (byte)current >= (byte)paramValue && (byte)current < (byte)paramValue2 && !((byte)prev >= (byte)paramValue && (byte)prev < (byte)paramValue2)},
                {typeof(int), (current, prev, paramValue, paramValue2, linkedObjects) => (int)current >= (int)paramValue && (int)current < (int)paramValue2 && !((int)prev >= (int)paramValue && (int)prev < (int)paramValue2)},
                {typeof(double), (current, prev, paramValue, paramValue2, linkedObjects) => (double)current >= (double)paramValue && (double)current < (double)paramValue2 && !((double)prev >= (double)paramValue && (double)prev < (double)paramValue2)},
                {typeof(DateTime), (current, prev, paramValue, paramValue2, linkedObjects) => (DateTime)current >= (DateTime)paramValue && (DateTime)current < (DateTime)paramValue2 && !((DateTime)prev >= (DateTime)paramValue && (DateTime)prev < (DateTime)paramValue2)},
                {typeof(Guid), (current, prev, paramValue, paramValue2, linkedObjects) => false}
            };

        /// <summary>
        /// Every RuleType member has a table here, so a lookup with any defined Condition succeeds.
        /// </summary>
        internal static readonly Dictionary<RuleType, Dictionary<Type, RuleSettingComparers.ComparerDelegate>> Comparers = new Dictionary<RuleType, Dictionary<Type, RuleSettingComparers.ComparerDelegate>>
        {
            {RuleType.Equal, ComparerEqual}, 
            {RuleType.NotEqual, ComparerNonEqual},
            {RuleType.LessThan, ComparerLessThan},
            {RuleType.MoreThan, ComparerMoreThan},
            {RuleType.List, ComparerList},
            {RuleType.Range, ComparerRange}
        };

        /// <summary>
        /// Arguments must already be of the table's key type, or the delegate's casts throw
        /// InvalidCastException. paramValue2 is non-null only for Range. Only the Guid entries read
        /// linkedObjects.
        /// </summary>
        internal delegate bool ComparerDelegate(
            object current, object prev,
            object paramValue, object paramValue2,
            Dictionary<Guid, GroupOrElementInfo> linkedObjects);
    }

    public enum RuleType
    {
        /// <summary>
        /// RuleSetting.Condition stores these positions (LessThan 0 through List 5), so reordering
        /// the members changes the meaning of stored rules.
        /// </summary>
        LessThan, Equal, NotEqual, MoreThan, Range, List
    }
}
