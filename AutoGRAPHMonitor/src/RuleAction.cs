/*
 * Describes what to do when a rule fires: on/off flags for each notification channel with its
 * target string, plus a severity, an ignore period and a message template.
 */
using System;

namespace AutoGRAPHMonitor
{
    public class RuleAction
    {
        public bool IsJournal { get; set; }

        public bool IsPopup { get; set; }
        public int PopupSeverity { get; set; }

        public bool IsMail { get; set; }
        public string Mail { get; set; }

        public bool IsICQ { get; set; }
        public string ICQ { get; set; }

        public bool IsJabber { get; set; }
        public string Jabber { get; set; }

        public bool IsSMS { get; set; }
        public string SMS { get; set; }

        public DateTime IgnorePeriod { get; set; }

        public string MessageTemplate { get; set; }

        /// <summary>
        /// Always empty, which is why RuleSetting.ToString ends in "=&gt;".
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }
}
