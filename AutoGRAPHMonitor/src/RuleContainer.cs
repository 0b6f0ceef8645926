/*
 * Runtime pairing of a monitored item with its rules. Each RuleContainer resolves the linked
 * elements of its rule once, at construction. ItemContainer rate-limits alarms for each rule ID.
 */
using System;
using System.Collections.Generic;
using AGInterfaces;

namespace AutoGRAPHMonitor
{
    public class ItemContainer
    {
        public Guid SchemaID;
        public GroupOrElementInfo Item;
        public DateTime? lastDateTime;
        public List<RuleContainer> Rules;
        public Dictionary<string, DevPrmInfo> AllParms;

        /// <summary>
        /// alarm generation delay for rules
        /// </summary>
        internal Dictionary<Guid, DateTime> RuleDelay = new Dictionary<Guid, DateTime>();

        TimeSpan TS_PAUSE = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Returns true when the same rule fired less than 30 seconds earlier, by local
        /// DateTime.Now. Example: calls at 12:00:00, 12:00:20 and 12:00:31 return false, true and
        /// false. The call at 12:00:20 does not reset the timer.
        /// </summary>
        public bool isTooFast(Guid ruleID)
        {
            var now = DateTime.Now;

            if (RuleDelay.ContainsKey(ruleID))
            {
                if (now.Subtract(RuleDelay[ruleID]) >= TS_PAUSE)
                {
                    RuleDelay[ruleID] = now;
                    return false;
                }
                else
                {
                    return true;
                }
            }

            RuleDelay.Add(ruleID, now);
            return false;
        }
    }

    public sealed class RuleContainer
    {
        public readonly RuleSetting Rule;
        public readonly DevPrmInfo prmInfo;
        public Dictionary<Guid, GroupOrElementInfo> Geofences;

        /// <summary>
        /// The linked set is taken from geofences through GetLinkedElements, so a Guid Value1 must
        /// be a key of geofences.
        /// </summary>
        public RuleContainer(RuleSetting rule, DevPrmInfo prmInfo, Dictionary<Guid, GroupOrElementInfo> geofences)
        {
            this.Rule = rule;
            this.prmInfo = prmInfo;
            this.Geofences = rule.GetLinkedElements(geofences);
        }
    }
}
