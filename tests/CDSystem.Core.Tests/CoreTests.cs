/*
 * Checks core helpers that need no database. It tests XML round trips of SignalItem lists through
 * SerializeUnits and checks that every CT_ key quoted in the src sources has a resource text. It
 * also tests converting a timestamp to run minutes and volume, and checks that the X axis enum
 * aliases collapse into three values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CDSystem.Core;
using CDSystem.Main.ViewManager.CommandViewModel;
using CDSystem.Parameter;
using CDSystem.Sensor;
using Xunit;

namespace CDSystem.Core.Tests
{
    /// <summary>
    /// SerializeUnits, the CT_* texts, the time/volume conversion and the X basis aliases.
    /// In the static-state collection because it sets PauseManager and SystemParam.
    /// </summary>
    [Collection("Static state")]
    public class CoreTests
    {
        /// <summary>
        /// One value sample with InjectIndex 1 and one text sample, so both the numeric fields and
        /// SignalString have to survive each round trip.
        /// </summary>
        private static readonly List<SignalItem> Items = new List<SignalItem>
        {
            new SignalItem { Time = 1.25f, Volume = 2.5f, CV = 0.625f, Signal = 13.7f, Kind = (int)SignalEnum.UV, InjectIndex = 1 },
            new SignalItem { Time = 3f, Volume = 6f, CV = 1.5f, SignalString = "Method A", Kind = (int)SignalEnum.MethodName }
        };

        [Fact]
        public void SignalItemsSurviveSerializeUnitsThroughStringAndFile()
        {
            // Items are compared by their ToString output, so a round trip passes when the strings
            // match, whatever the object identity.
            var expected = Items.Select(i => i.ToString()).ToList();

            string xml = SerializeUnits.Serialize(Items);
            Assert.Equal(expected, SerializeUnits.DeSerializeXml<List<SignalItem>>(xml).Select(i => i.ToString()));
            Assert.Equal(expected, SerializeUnits.Desrialize(Items, SerializeUnits.SerializeXml(Items)).Select(i => i.ToString()));

            // A unique temp file for each run; the finally block deletes it even when an assertion
            // fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                SerializeUnits.Serialize(Items, path);
                Assert.Equal(expected, SerializeUnits.DeSerialize<List<SignalItem>>(path).Select(i => i.ToString()));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EveryTextKeyInSrcHasAText()
        {
            string src = FindSrc();
            // Takes every distinct quoted string starting with CT_ from .cs and .xaml files, so
            // keys used only in XAML are checked too. NotEmpty keeps a wrong src folder from
            // passing with nothing to check.
            var keys = Directory.EnumerateFiles(src, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".cs") || f.EndsWith(".xaml"))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"(CT_[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct()
                .ToList();
            Assert.NotEmpty(keys);

            var resources = new ResourceService();
            // A key counts as missing when GetString gives null, empty or the key itself. The last
            // assertion shows that an unknown key comes back as itself.
            var missing = keys.Where(k => string.IsNullOrEmpty(resources.GetString(k)) || resources.GetString(k) == k).ToList();
            Assert.Empty(missing);
            Assert.Equal("CT_NoSuchKey", resources.GetString("CT_NoSuchKey"));
        }

        [Fact]
        public void TimestampBecomesMinutesAndVolume()
        {
            var start = new DateTime(2024, 5, 1, 10, 0, 0);
            PauseManager.RunStartTime = start;
            SystemParam.FlowRate = 2;

            // 90 seconds after the run start is 1.5 minutes, and at flow rate 2 that gives a
            // volume of 3.0. Both are compared to 9 decimal places.
            double minutes = PauseManager.Convert2MinuteX(start.AddSeconds(90));

            Assert.Equal(1.5, minutes, 9);
            Assert.Equal(3.0, SystemParam.GetVolumeByTime(minutes), 9);
        }

        [Fact]
        public void AxialXTypeAliasesShareTheirGroupsValue()
        {
            Assert.All(new[] { AxialXTypeEnum.Time0, AxialXTypeEnum.BaseOnTime }, v => Assert.Equal(AxialXTypeEnum.Time, v));
            Assert.All(new[] { AxialXTypeEnum.Rentation, AxialXTypeEnum.Volume1, AxialXTypeEnum.BaseOnVolume }, v => Assert.Equal(AxialXTypeEnum.Volume, v));
            Assert.All(new[] { AxialXTypeEnum.CV, AxialXTypeEnum.CV2, AxialXTypeEnum.BaseOnCV }, v => Assert.Equal(AxialXTypeEnum.ColumnVolume, v));
            // Three distinct values prove that the aliases fall into exactly three groups and that
            // Time, Volume and ColumnVolume differ from each other.
            Assert.Equal(3, new[] { AxialXTypeEnum.Time, AxialXTypeEnum.Volume, AxialXTypeEnum.ColumnVolume }.Distinct().Count());
        }

        /// <summary>
        /// The src folder of the repository, found upwards from the test assembly.
        /// </summary>
        private static string FindSrc()
        {
            // Walks up from the test assembly's folder, one parent at a time, until a folder holds
            // src with CDSystem.Chart.csproj. The root's Parent is null, which ends the loop and
            // reaches the throw.
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string src = Path.Combine(dir.FullName, "src");
                if (File.Exists(Path.Combine(src, "CDSystem.Chart.csproj")))
                {
                    return src;
                }
            }
            throw new DirectoryNotFoundException("src/CDSystem.Chart.csproj not found above " + AppContext.BaseDirectory);
        }
    }
}
