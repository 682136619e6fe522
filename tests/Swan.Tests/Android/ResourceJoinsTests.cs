using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Swan.Tests.Android
{
    public class ResourceJoinsTests
    {
        [Fact]
        public void Every_layout_id_and_menu_the_views_name_exists_in_the_resource_files()
        {
            var root = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "Swan.sln"))) root = root.Parent;
            var app = Path.Combine(root.FullName, "Swan.Android.Client.MvvmCross");
            var resources = Path.Combine(app, "Resources");

            var code = string.Join("\n", Directory.GetFiles(Path.Combine(app, "src"), "*.cs", SearchOption.AllDirectories)
                .Where(f => Path.GetFileName(f) != "Resource.Designer.cs")
                .Select(File.ReadAllText));
            string[] Named(string kind) => Regex.Matches(code, @"\bResource\." + kind + @"\.(\w+)")
                .Select(m => m.Groups[1].Value).Distinct().ToArray();

            // Ids are declared with "@+id/" in both layout and menu files, so a view may name an
            // id from either.
            var ids = Directory.GetFiles(Path.Combine(resources, "layout"), "*.xml")
                .Concat(Directory.GetFiles(Path.Combine(resources, "menu"), "*.xml"))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"@\+id/(\w+)").Select(m => m.Groups[1].Value))
                .ToHashSet();

            // Without this, a wrong path or a regex that matches nothing would leave the checks
            // below with no names, and they would pass.
            Assert.NotEmpty(Named("Layout"));
            Assert.DoesNotContain(Named("Layout"), n => !File.Exists(Path.Combine(resources, "layout", n + ".xml")));
            Assert.DoesNotContain(Named("Menu"), n => !File.Exists(Path.Combine(resources, "menu", n + ".xml")));
            Assert.DoesNotContain(Named("Id"), n => !ids.Contains(n));
        }
    }
}
