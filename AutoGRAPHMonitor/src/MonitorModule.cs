/*
 * Monitor module entry point for the host shell. Its main job is to supply settings objects: a
 * per-device rule list and a per-user-group set of message templates seeded from translatable
 * defaults. It also tells the web side which settings it supports. The other interface members are
 * empty bodies or return null, false, Guid.Empty or empty collections, so the module keeps no
 * state of its own beyond the template strings.
 */
using AGInterfaces;
using System;
using System.Collections.Generic;

namespace AutoGRAPHMonitor
{
    [ModuleInfo("Monitor", "Basic", "none", false)]
    public sealed class MonitorModule : IViewer, IAutoGRAPHModule, IWebProvider
    {
        /// <summary>
        /// The default texts use brace placeholders ({value}, {config.value}, {config.value-to},
        /// {device.name}, {device.group}, {config.parameter-name}). They are copied into
        /// ModIndSettings, so edits here affect only newly created settings objects.
        /// </summary>
        [Translatable]
        public string str_DefaultLessThan = "{config.parameter-name} value is less ({value}) than the threshold ({config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public string str_DefaultMoreThan = "{config.parameter-name} value is greater ({value}) than the threshold ({config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public string str_DefEqual = "{config.parameter-name} value is equal threshold ({value}={config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public string str_DefNonEqual = "{config.parameter-name} value is non-equal threshold ({value}={config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public string str_DefRange = "{config.parameter-name} value falls in the range ({value}>={config.value} and {value}<{config.value-to}), device {device.name}, group {device.group}";
        [Translatable]
        public string str_DefList = "{config.parameter-name} value in list, device {device.name}, group {device.group}";

        /// <summary>
        /// Stores nothing from the shell; no other member of this module uses it.
        /// </summary>
        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider) { }

        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType)
        {
            return null;
        }

        /// <summary>
        /// IndividualElm with Device returns an empty rule list. IndividualMod with UserGroup
        /// returns templates pre-filled from the str_ fields. Any other combination falls through
        /// to null.
        /// </summary>
        object IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.IndividualElm:
                    switch (element)
                    {
                        case ElementType.Device:
                            // Rules is initialized to a list so callers can add to it without a
                            // null check.
                            return new ElmIndSettings()
                            {
                                Rules = new List<RuleSetting>()
                            };
                    }
                    break;

                case SettingsType.IndividualMod:
                    switch (element)
                    {
                        case ElementType.UserGroup:
                            // Each RuleType gets its matching default text, including List, whose
                            // comparer never fires.
                            return new ModIndSettings()
                            {
                                TemplateEqual = this.str_DefEqual,
                                TemplateLessThan = this.str_DefaultLessThan,
                                TemplateList = this.str_DefList,
                                TemplateMoreThan = this.str_DefaultMoreThan,
                                TemplateNonEqual = this.str_DefNonEqual,
                                TemplateRange = this.str_DefRange
                            };
                    }
                    break;
            }

            return null;
        }

        AGInterfaces.ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object elmComSettingsObject)
        {
            return null;
        }

        /// <summary>
        /// True for CommonElm with any element, or for IndividualElm only on Device. This is
        /// narrower than GetSettingsObject, which also serves IndividualMod for UserGroup.
        /// </summary>
        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        {
            return type == SettingsType.CommonElm || (type == SettingsType.IndividualElm && element == ElementType.Device);
        }

        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        {
            // Returns a resource object with no controls.
            return new ModuleResourceObject(this, new ModuleControl[0]);
        }

        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        {
            return null;
        }

        /// <summary>
        /// Leaves settingsObject and validatingLog untouched and always reports false.
        /// </summary>
        bool IAutoGRAPHModule.SettingsObjectValidate(ref object settingsObject, List<string> validatingLog) { return false; }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, GetModuleSettings getMyPrevSettings, Guid senderGuid) { }
        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid) { }
        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo) { }
        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider) { }

        #region Interface IViewer

        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider) { return Guid.Empty; }
        Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider) { return Guid.Empty; }
        void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid) { }
        void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, Int32 fileID, DateTime udt, PositionType type, Boolean playerSync, Boolean canPassUpdates, ReportTimeSpanAndType skipTSandType) { }
        /// <summary>
        /// Returns a new empty set on each call.
        /// </summary>
        SortedSet<Guid> IViewer.GetMessageArray(IAutoGRAPHShell shellProvider) { return new SortedSet<Guid>(); }

        #endregion
    }
}
