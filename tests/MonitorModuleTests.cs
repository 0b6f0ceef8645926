/*
 * Checks what MonitorModule hands the host through its interfaces. For a device's individual
 * settings it must give an empty rule list, and for a group's individual module settings the
 * module's default templates. It gives null where a pair is not offered. It also checks which
 * settings pairs the web provider reports as supported, and what resources and template it
 * returns.
 */
using AGInterfaces;
using AutoGRAPHMonitor;
using Xunit;

namespace Tests
{
    public class MonitorModuleTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each fact gets its own
        /// module.
        /// </summary>
        readonly MonitorModule module = new MonitorModule();

        [Fact]
        public void GetSettingsObject_GivesDeviceRulesAndGroupTemplates()
        {
            var host = (IAutoGRAPHModule)module;

            // The rule list must exist but be empty, so a host can add rules without creating the
            // list.
            var device = Assert.IsType<ElmIndSettings>(host.GetSettingsObject(null, SettingsType.IndividualElm, ElementType.Device));
            Assert.NotNull(device.Rules);
            Assert.Empty(device.Rules);

            var group = Assert.IsType<ModIndSettings>(host.GetSettingsObject(null, SettingsType.IndividualMod, ElementType.UserGroup));
            // Each template must start out equal to the matching default string field on the same
            // module instance.
            Assert.Equal(module.str_DefaultLessThan, group.TemplateLessThan);
            Assert.Equal(module.str_DefaultMoreThan, group.TemplateMoreThan);
            Assert.Equal(module.str_DefEqual, group.TemplateEqual);
            Assert.Equal(module.str_DefNonEqual, group.TemplateNonEqual);
            Assert.Equal(module.str_DefRange, group.TemplateRange);
            Assert.Equal(module.str_DefList, group.TemplateList);

            Assert.Null(host.GetSettingsObject(null, SettingsType.IndividualElm, ElementType.UserGroup));
        }

        [Fact]
        public void WebProvider_SupportsCommonElementAndDeviceSettings()
        {
            var web = (IWebProvider)module;

            // Common element settings count as supported even for a user group. Individual
            // settings count only for a device.
            Assert.True(web.IsSupportSettings(SettingsType.CommonElm, ElementType.UserGroup));
            Assert.True(web.IsSupportSettings(SettingsType.IndividualElm, ElementType.Device));
            Assert.False(web.IsSupportSettings(SettingsType.IndividualElm, ElementType.UserGroup));
            Assert.False(web.IsSupportSettings(SettingsType.IndividualMod, ElementType.Device));

            // The resources must point back to the very module instance and carry an empty,
            // non-null control array.
            var resources = web.GetResourceObjects(SettingsType.IndividualElm, ElementType.Device);
            Assert.Same(module, resources.Module);
            Assert.Empty(resources.Controls);
            Assert.Null(web.GetSettingsTemplate(SettingsType.IndividualElm, ElementType.Device));
        }
    }
}
