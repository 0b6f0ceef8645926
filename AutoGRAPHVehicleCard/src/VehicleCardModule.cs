/*
 * Supplies the host with settings objects and otherwise does nothing. GetSettingsObject builds a
 * fresh ModComSettings for common module settings and a fresh ElmDevComSettings for common
 * settings of a device. Every other combination of settings type and element gets null. The
 * remaining interface members have empty bodies or return null or false, so calling them in any
 * order changes nothing.
 */
using AGInterfaces;
using System;
using System.Collections.Generic;

namespace AutoGRAPHVehicleCard
{
    [ModuleInfo("VehicleCard", "Basic", "none", false)]
    public sealed class VehicleCardModule : IAutoGRAPHModule
    {
        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider) { }

        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType)
        {
            return null;
        }

        /// <summary>
        /// Common module settings and common device settings; any other combination gets null.
        /// </summary>
        object IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.CommonMod:
                    // The element is not checked here, so common module settings come back for a
                    // device and for a user group alike.
                    return new ModComSettings();

                case SettingsType.CommonElm:
                    // Only a device gets common element settings. A user group falls through to
                    // the break and then to null.
                    switch (element)
                    {
                        case ElementType.Device:
                            return new ElmDevComSettings();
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
        /// Returns false without touching settingsObject or adding anything to validatingLog.
        /// </summary>
        bool IAutoGRAPHModule.SettingsObjectValidate(ref object settingsObject, List<string> validatingLog) { return false; }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, GetModuleSettings getMyPrevSettings, Guid senderGuid) { }
        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid) { }
        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo) { }
        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider) { }
    }
}
