/*
 * Implements IAutoGRAPHSettings with one boolean flag, a single description entry, no image and
 * the Settings category.
 */
using AGInterfaces;
using System.ComponentModel;
using System.Drawing;

namespace AutoGRAPHVehicleCard
{
    public sealed class ModComSettings : IAutoGRAPHSettings
    {
        string[] IAutoGRAPHSettings.Descriptions => new string[] { "Properties|Autoset settings of vehicle card" };
        Image IAutoGRAPHSettings.Image => null;
        SettingsCategory IAutoGRAPHSettings.Category => SettingsCategory.Settings;

        public bool autosetSettings { get; set; }

        public ModComSettings() 
        {
            // Default is true, so a new instance has autoset enabled until changed.
            autosetSettings = true;
        }
    }
}
