/*
 * Checks the settings objects both modules hand the host, including the defaults VehicleCardModule
 * sets. For each offered pair, the settings must show a single caption, the expected category and
 * no image.
 */
using System;
using AGInterfaces;
using AutoGRAPHMonitor;
using AutoGRAPHVehicleCard;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void VehicleCardModule_GivesCommonModuleAndDeviceSettings()
        {
            IAutoGRAPHModule module = new VehicleCardModule();

            // Common module settings are given even for a user group. Their autosetSettings must
            // start out true.
            Assert.True(Assert.IsType<ModComSettings>(module.GetSettingsObject(null, SettingsType.CommonMod, ElementType.UserGroup)).autosetSettings);
            Assert.IsType<ElmDevComSettings>(module.GetSettingsObject(null, SettingsType.CommonElm, ElementType.Device));
            Assert.Null(module.GetSettingsObject(null, SettingsType.CommonElm, ElementType.UserGroup));
        }

        /// <summary>
        /// Each caption is one string with a "|" separator, not two descriptions. MonitorModule's
        /// pages are Custom and VehicleCardModule's pages are Settings.
        /// </summary>
        [Theory]
        [InlineData(typeof(MonitorModule), SettingsType.IndividualElm, ElementType.Device, "Vehicle control|Monitoring rules", SettingsCategory.Custom)]
        [InlineData(typeof(MonitorModule), SettingsType.IndividualMod, ElementType.UserGroup, "Vehicle control|Monitoring", SettingsCategory.Custom)]
        [InlineData(typeof(VehicleCardModule), SettingsType.CommonMod, ElementType.Device, "Properties|Autoset settings of vehicle card", SettingsCategory.Settings)]
        [InlineData(typeof(VehicleCardModule), SettingsType.CommonElm, ElementType.Device, "Properties|Vehicle properties", SettingsCategory.Settings)]
        public void Settings_ShowCaptionAndCategoryWithNoImage(Type moduleType, SettingsType type, ElementType element, string caption, SettingsCategory category)
        {
            var module = (IAutoGRAPHModule)Activator.CreateInstance(moduleType);

            // The cast requires every listed pair to yield an object that implements
            // IAutoGRAPHSettings.
            var settings = (IAutoGRAPHSettings)module.GetSettingsObject(null, type, element);

            Assert.Equal(new[] { caption }, settings.Descriptions);
            Assert.Equal(category, settings.Category);
            Assert.Null(settings.Image);
        }
    }
}
