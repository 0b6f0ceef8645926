// Does the host program's part, and no more: loads the parts beside it, creates their modules and
// drives them the way the host does, printing what they hand back.
using AGInterfaces;
using AutoGRAPHMonitor;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Example
{
    /// <summary>
    /// Runs without a host in two modes. With no arguments it lists the modules and their settings.
    /// With arguments it evaluates one monitoring rule over samples given on the command line.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Printed whenever the condition is missing, unknown or lacks its values, and then the
        /// program stops.
        /// </summary>
        const string Usage = "usage: Example [<parameter> <condition> <value1> [<value2>, for Range only] <sample>...]\n" +
            "conditions: LessThan, Equal, NotEqual, MoreThan, Range, List";

        static void Main(string[] args)
        {
            if (args.Length == 0)
                ShowModules();
            else
                ShowSwitchPoints(args);
        }

        /// <summary>
        /// Creates each module of every part and prints the settings objects it hands the host.
        /// </summary>
        static void ShowModules()
        {
            // Only files named AutoGRAPH*.dll in the application's base directory are loaded.
            // Sorting by path keeps the printed order the same from run to run.
            foreach (var path in Directory.GetFiles(AppContext.BaseDirectory, "AutoGRAPH*.dll").OrderBy(p => p))
            {
                foreach (var type in Assembly.LoadFrom(path).GetTypes())
                {
                    // A type needs both the attribute and the interface. Either one alone is
                    // skipped, which keeps the cast below from failing.
                    if (type.GetCustomAttribute<ModuleInfoAttribute>() == null || !typeof(IAutoGRAPHModule).IsAssignableFrom(type))
                        continue;

                    var module = (IAutoGRAPHModule)Activator.CreateInstance(type);
                    // A null shell is passed because there is no host. The shown VehicleCardModule
                    // ignores it.
                    module.Initialize(null);
                    Console.WriteLine(type.FullName);

                    // Every settings type is paired with every element type, so each module prints
                    // one line per pair, with null where it offers nothing.
                    foreach (var settingsType in Enum.GetValues<SettingsType>())
                    {
                        foreach (var element in Enum.GetValues<ElementType>())
                        {
                            var settings = module.GetSettingsObject(null, settingsType, element);
                            // Web support is shown only for modules that also implement
                            // IWebProvider.
                            var web = module is IWebProvider ? ", web: " + ((IWebProvider)module).IsSupportSettings(settingsType, element) : "";
                            Console.WriteLine("  " + settingsType + " / " + element + ": " + (settings == null ? "null" : settings.GetType().Name) + web);
                            if (settings == null)
                                continue;

                            var page = settings as IAutoGRAPHSettings;
                            if (page != null)
                                Console.WriteLine("    " + string.Join(", ", page.Descriptions) + " (" + page.Category + ")");
                            foreach (var property in settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                            {
                                var value = property.GetValue(settings);
                                // Collections are printed as their item count rather than their
                                // contents, so a device's rule list shows a number.
                                Console.WriteLine("    " + property.Name + " = " + (value is ICollection ? ((ICollection)value).Count : value));
                            }
                        }
                    }

                    // Closed only after every pair has been queried.
                    module.Close(null);
                }
            }
        }

        /// <summary>
        /// Puts one rule into a device's settings and prints the switch points it finds in the samples.
        /// </summary>
        static void ShowSwitchPoints(string[] args)
        {
            RuleType condition;
            // Enum.TryParse also accepts numbers, so "99" would parse as an undefined RuleType.
            // IsDefined rejects such values.
            if (args.Length < 2 || !Enum.TryParse(args[1], out condition) || !Enum.IsDefined(condition))
            {
                Console.WriteLine(Usage);
                return;
            }
            // first is the index of the first sample, after parameter, condition, value1 and, for
            // Range, value2. For example, "Speed Range 50 60 40 55" gives first = 4 and the
            // samples 40 and 55. Exactly first arguments passes the check with no samples at all.
            var first = condition == RuleType.Range ? 4 : 3;
            if (args.Length < first)
            {
                Console.WriteLine(Usage);
                return;
            }

            IAutoGRAPHModule module = new MonitorModule();
            // The cast relies on MonitorModule returning ElmIndSettings for a device's individual
            // settings, which MonitorModuleTests also checks.
            var settings = (ElmIndSettings)module.GetSettingsObject(null, SettingsType.IndividualElm, ElementType.Device);
            settings.Rules.Add(new RuleSetting()
            {
                ID = Guid.NewGuid(),
                Parameter = args[0],
                Condition = (int)condition,
                Value1 = args[2],
                Value2 = condition == RuleType.Range ? args[3] : null
            });

            var texts = args.Skip(first).ToArray();
            var invariant = CultureInfo.InvariantCulture;
            Array samples;
            // One element type is chosen for all samples. If every text is an integer, the samples
            // are int[]. Otherwise, if every text is a number, they are double[], so "40 60.5"
            // becomes 40.0 and 60.5. Otherwise every text must be a date, or DateTime.Parse
            // throws. The invariant culture makes "." the decimal separator.
            if (texts.All(t => int.TryParse(t, NumberStyles.Integer, invariant, out _)))
                samples = texts.Select(t => int.Parse(t, invariant)).ToArray();
            else if (texts.All(t => double.TryParse(t, NumberStyles.Float, invariant, out _)))
                samples = texts.Select(t => double.Parse(t, invariant)).ToArray();
            else
                samples = texts.Select(t => DateTime.Parse(t, invariant)).ToArray();
            // Sample times run one minute apart, starting at today's UTC midnight.
            var start = DateTime.UtcNow.Date;
            var times = Enumerable.Range(0, texts.Length).Select(i => start.AddMinutes(i)).ToArray();

            foreach (var rule in settings.Rules)
            {
                Console.WriteLine(rule);
                // Coordinates are an array of nulls and no linked geofences are given, so only
                // value rules are meaningful here.
                foreach (var point in rule.GetSwitchIndexes(samples, times, new Coordinates[texts.Length], null))
                    Console.WriteLine(string.Format(invariant, "  {0}: {1} -> {2} at {3:u}", point.Index, point.ValuePrev, point.Value, point.DTUTC));
            }
        }
    }
}
