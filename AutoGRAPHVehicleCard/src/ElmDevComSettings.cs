/*
 * Implements IAutoGRAPHSettings with one editable string, a single description entry, no image and
 * the Settings category.
 */
using AGInterfaces;
using System.ComponentModel;
using System.Drawing;

namespace AutoGRAPHVehicleCard
{
    public sealed class ElmDevComSettings : IAutoGRAPHSettings
    {
        string[] IAutoGRAPHSettings.Descriptions => new string[]{ "Properties|Vehicle properties" };
        Image IAutoGRAPHSettings.Image => null;
        SettingsCategory IAutoGRAPHSettings.Category => SettingsCategory.Settings;

        /// <summary>
        /// Stays null until assigned; the constructor sets nothing.
        /// </summary>
        public string name { get; set; }

        public ElmDevComSettings() { }
    }
}
