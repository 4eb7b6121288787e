using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace UiNavigation.Tests
{
    public class UiNavigationTests
    {
        // The stand-in portal's page, each setting given as "NAME=value" of the module's config.
        private static async Task<string> Get(string url, params string[] settings)
        {
            using var factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
            {
                foreach (var setting in settings)
                {
                    // Turns "NumberOfMainNav=1" into the key Module:ModuleConfig:NumberOfMainNav
                    // with value "1", an entry of the ModuleConfig dictionary the home controller
                    // reads; text after a second '=' is dropped, spaces are kept, and a setting
                    // with no '=' throws IndexOutOfRangeException.
                    builder.UseSetting("Module:ModuleConfig:" + setting.Split('=')[0], setting.Split('=')[1]);
                }
            });
            var response = await factory.CreateClient().GetAsync(url);
            // The status code is not checked, so the body of a failed request comes back like any
            // other and can be searched for an exception name.
            return await response.Content.ReadAsStringAsync();
        }

        private static void AssertInOrder(string text, params string[] parts)
        {
            var positions = parts.Select(part => text.IndexOf(part)).ToList();
            Assert.DoesNotContain(-1, positions);
            // Passes only if every part is found and the positions never decrease; first
            // occurrences at 120 for "Sports" and 80 for "News" sort to 80, 120 and fail.
            Assert.Equal(positions.OrderBy(x => x), positions);
        }

        [Fact]
        public async Task MainMenuListsTopLevelItemsOfTheGroupByOrder()
        {
            var menu = (await Get("/")).Split("id=\"drawer\"")[0];
            AssertInOrder(menu, "Sports", "News", "World", "menu-icon");
            Assert.DoesNotContain("Football", menu);
            Assert.DoesNotContain("About", menu);
        }

        [Fact]
        public async Task MainNavsSetTheItemsInTheirOwnOrderAndNumberOfMainNavCutsThem()
        {
            // Expects codes to match regardless of case and surrounding spaces, with the blank and
            // unknown entries skipped.
            var menu = (await Get("/", "MainNavs= world, ,news,unknown")).Split("id=\"drawer\"")[0];
            AssertInOrder(menu, "World", "News");
            Assert.DoesNotContain("Sports", menu);
            menu = (await Get("/", "MainNavs=world,news", "NumberOfMainNav=1")).Split("id=\"drawer\"")[0];
            Assert.Contains("World", menu);
            Assert.DoesNotContain("News", menu);
            AssertInOrder(await Get("/", "NumberOfMainNav=8"), "Sports", "News", "World", "id=\"drawer\"");
        }

        [Fact]
        public async Task LanguageLinksUseTheSettingsOrTheDefaults()
        {
            var page = await Get("/", "ViPageUrl=http://vi.portal.test/", "EnPageUrl=http://en.portal.test/");
            AssertInOrder(page, "\"http://vi.portal.test/\"", "\"http://en.portal.test/\"");
            AssertInOrder(await Get("/"), "\"https://beta.newsportal.example/\"", "\"https://enbeta.newsportal.example/\"");
        }

        [Fact]
        public async Task CategoryCodeMarksItsTopLevelItemActive()
        {
            // Football appears under Sports in the drawer, so its category code is expected to
            // mark the Sports entry.
            Assert.Contains("<li class=\"active\"><a href=\"/sports\">", await Get("/?categoryCode=football"));
            Assert.DoesNotContain("active", await Get("/?categoryCode=unknown"));
        }

        [Fact]
        public async Task LayoutSettingsChangeThePageAndOtherValuesFail()
        {
            var page = await Get("/", "CenterMainNav=true", "HideIconList=true");
            Assert.Contains("class=\"main-nav center\"", page);
            Assert.DoesNotContain("menu-icon", page);
            foreach (var setting in new[] { "CenterMainNav=yes", "HideIconList=yes", "NumberOfMainNav=many" })
            {
                Assert.Contains("FormatException", await Get("/", setting));
            }
        }

        [Fact]
        public async Task TemplateSettingsNameTheViewUsed()
        {
            Assert.Contains("~/Views/UiNavigation/Plain.cshtml", await Get("/", "Style=Plain"));
            Assert.Contains("~/Views/UiNavigation/Compact.cshtml", await Get("/", "UiNavigationDrawerMobile=Compact"));
        }

        [Fact]
        public async Task DrawerShowsTopLevelItemsWithTheirChildren()
        {
            var drawer = (await Get("/")).Split("id=\"drawer\"")[1];
            AssertInOrder(drawer, "Sports", "Football", "News", "World");
            Assert.DoesNotContain("About", drawer);
        }
    }
}
