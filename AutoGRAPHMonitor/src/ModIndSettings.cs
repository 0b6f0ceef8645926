/*
 * Per-user-group message templates, one for each RuleType, that MonitorModule fills with its
 * default texts when it creates the settings object.
 */
using System;
using System.Collections.Generic;
using AGInterfaces;
using System.Drawing;
using System.Security;

namespace AutoGRAPHMonitor
{
    public class ModIndSettings : IAutoGRAPHSettings
    {
        string[] IAutoGRAPHSettings.Descriptions { get { return new string[] { "Vehicle control|Monitoring" }; } }
        Image IAutoGRAPHSettings.Image { get { return null; } }
        SettingsCategory IAutoGRAPHSettings.Category { get { return SettingsCategory.Custom; } }

        public string TemplateLessThan { get; set; }
        public string TemplateMoreThan { get; set; }
        public string TemplateEqual { get; set; }
        public string TemplateNonEqual { get; set; }
        public string TemplateRange { get; set; }
        public string TemplateList { get; set; }

        /// <summary>
        /// Maps each rule type to its template; for example, NotEqual returns TemplateNonEqual. An
        /// int cast to RuleType outside the six members returns an empty string, and an unset
        /// template returns null.
        /// </summary>
        internal string GetTemplate(RuleType rtype)
        {
            switch (rtype)
            {
                case RuleType.Equal:
                    return TemplateEqual;
                case RuleType.NotEqual:
                    return TemplateNonEqual;
                case RuleType.LessThan:
                    return TemplateLessThan;
                case RuleType.MoreThan:
                    return TemplateMoreThan;
                case RuleType.Range:
                    return TemplateRange;
                case RuleType.List:
                    return TemplateList;
            }
            return "";
        }
    }
}
