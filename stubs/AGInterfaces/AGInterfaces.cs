// Stand-in for the host program's interface library AGInterfaces. The host program is not part of
// this project: this file holds only the types and members that the parts use, so that they build
// and run without it.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace AGInterfaces
{
    public interface IAutoGRAPHShell
    {
    }

    public interface IAutoGRAPHSettings
    {
        string[] Descriptions { get; }
        Image Image { get; }
        SettingsCategory Category { get; }
    }

    public interface IAutoGRAPHModule
    {
        void Initialize(IAutoGRAPHShell shellProvider);
        Tuple<string, string> RecommendedClassName(Type iType);
        object GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element);
        ModuleControl[] GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object elmComSettingsObject);
        bool SettingsObjectValidate(ref object settingsObject, List<string> validatingLog);
        void FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, GetModuleSettings getMyPrevSettings, Guid senderGuid);
        void ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid);
        void ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo);
        void Close(IAutoGRAPHShell shellProvider);
    }

    public interface IViewer
    {
        Guid GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider);
        Guid GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider);
        void InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid);
        void SetCurrentEntry(IAutoGRAPHShell shellProvider, Int32 fileID, DateTime udt, PositionType type, Boolean playerSync, Boolean canPassUpdates, ReportTimeSpanAndType skipTSandType);
        SortedSet<Guid> GetMessageArray(IAutoGRAPHShell shellProvider);
    }

    public interface IWebProvider
    {
        bool IsSupportSettings(SettingsType type, ElementType element);
        ModuleResourceObject GetResourceObjects(SettingsType type, ElementType element);
        object GetSettingsTemplate(SettingsType type, ElementType element);
    }

    public enum SettingsCategory
    {
        Custom, Settings
    }

    public enum SettingsType
    {
        IndividualElm, IndividualMod, CommonElm, CommonMod
    }

    public enum ElementType
    {
        Device, UserGroup
    }

    public enum ModuleControlsFlags
    {
    }

    public enum SourceChangeType
    {
    }

    public enum PositionType
    {
    }

    public class ModuleControl
    {
    }

    public class ServerLog
    {
    }

    public class HostSetting
    {
    }

    public class ReportTimeSpanAndType
    {
    }

    public class DevPrmInfo
    {
    }

    public class Coordinates
    {
    }

    public delegate object GetModuleSettings();

    public class ModuleResourceObject
    {
        public readonly object Module;
        public readonly ModuleControl[] Controls;

        public ModuleResourceObject(object module, ModuleControl[] controls)
        {
            Module = module;
            Controls = controls;
        }
    }

    public class Quadro<T>
    {
        public T q1;
        public T q2;
        public T q3;
        public T q4;
    }

    /// <summary>
    /// A geofence, device or group, with the elements under it.
    /// </summary>
    public class GroupOrElementInfo
    {
        public Guid GUID;
        public List<GroupOrElementInfo> Children = new List<GroupOrElementInfo>();

        /// <summary>
        /// Yields this element and every element under it.
        /// </summary>
        public IEnumerable<GroupOrElementInfo> Flatten()
        {
            yield return this;
            foreach (var child in Children)
                foreach (var element in child.Flatten())
                    yield return element;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleInfoAttribute : Attribute
    {
        public ModuleInfoAttribute(string name, string group, string image, bool hidden) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class TranslatableAttribute : Attribute
    {
    }
}
