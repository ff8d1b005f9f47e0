using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common.Configuration;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>The texts and resources the screens load (the language file, the images).</summary>
    [Collection("Forms")]
    public class TextsTests
    {
        /// <summary>Every text key and image name the built screens (the XAML the csproj compiles) name is found by the
        /// app's own loading code: the embedded English.json that AppManager hands to TranslateHelper, read by
        /// ConfigManager, and the embedded images LoadImageHelper reads (a language variant ends in "En").</summary>
        [Fact]
        public void EveryScreenTextAndImageResolves()
        {
            MobileApp.Current.Settle();
            var assembly = typeof(LoadImageHelper).Assembly;
            var english = new ConfigManager(new StreamReader(
                assembly.GetManifestResourceStream("Alsaren.vCloud.Common.Languages.English.json")).ReadToEnd());
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Alsaren.vCloud.sln")))
                root = root.Parent;
            var screens = new[] { "007_AlsarenvCloud/src/Mobile", "003_SyncfusionXFormsCards/src" }
                .SelectMany(folder => Directory.GetFiles(Path.Combine(root.FullName, folder), "*.xaml", SearchOption.AllDirectories));
            var missing = screens.SelectMany(file =>
            {
                var xaml = File.ReadAllText(file);
                var keys = Regex.Matches(xaml, @"\{\w+:Translate (?:Text=)?(\w+)\}").Select(m => m.Groups[1].Value)
                    .Where(key => english.GetValue("Languages", key, string.Empty) == string.Empty);
                var images = Regex.Matches(xaml, @"\{\w+:ImageResource(Language)?\b[^}]*Source='?(\w+)")
                    .Select(m => m.Groups[2].Value + (m.Groups[1].Success ? "En" : ""))
                    .Where(image => LoadImageHelper.LoadImageStream(image).Length == 0);
                return keys.Concat(images).Select(k => Path.GetFileName(file) + ": " + k);
            }).ToList();
            Assert.True(missing.Count == 0, string.Join("\n", missing));
        }
    }
}
