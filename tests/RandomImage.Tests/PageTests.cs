/*
 * Renders the Index and Configuration pages with bUnit and checks what clicks and field changes do
 * to the static settings, the markup and the JavaScript calls. The constructor points
 * JSRuntime.Current at bUnit's JS runtime and registers the view model as the app does. Dispose
 * restores the default settings, because the pages write to the shared Configuration.
 */
using System.Linq;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using RandomImage.App.Pages;
using RandomImage.Core.ViewModels;
using Xunit;
using CoreConfiguration = RandomImage.Core.Configuration;

namespace RandomImage.Tests
{
    public class PageTests : BunitContext
    {
        // Lower case, as the parser stores it on the svg element too; the id shows only on an
        // element's first render.
        private const string Reference = "blazor:elementreference";

        public PageTests()
        {
            // Loose mode answers JS calls that no test set up with default results instead of
            // failing. The pages' other script calls therefore pass, while VerifyInvoke still
            // records each call.
            JSInterop.Mode = JSRuntimeMode.Loose;
            JSRuntime.Current = JSInterop.JSRuntime;
            Services.AddSingleton<IndexViewModel>();
        }

        protected override void Dispose(bool disposing)
        {
            ConfigurationTests.RestoreDefaults();
            base.Dispose(disposing);
        }

        [Fact]
        public void AClickOnThePictureRedrawsIt()
        {
            // Setting CountMin to 8 drags CountMax up to 8, giving eight shapes, so the svg has
            // markup that a new draw changes.
            CoreConfiguration.CountMin = 8;
            var page = Render<Index>();
            string before = page.Find("svg").InnerHtml;

            page.Find("svg").Click();

            Assert.NotEqual(before, page.Find("svg").InnerHtml);
        }

        [Fact]
        public void SaveHandsTheSvgAndTheCanvasToTheScript()
        {
            var page = Render<Index>();
            // The ids are read before the click, while the first render still shows them. The call
            // must pass the svg and then the canvas, in that order.
            var elements = new[] { page.Find("svg").GetAttribute(Reference), page.Find("canvas").GetAttribute(Reference) };

            page.Find("button").Click();

            var call = JSInterop.VerifyInvoke("riSaveImage");
            Assert.Equal(elements, call.Arguments.Select(a => ((ElementReference)a).Id));
        }

        [Fact]
        public void ANumberFieldSetsItsSetting()
        {
            var page = Render<Configuration>();

            // 40 is above RadiusMin's default of 1, so neither bound drags the other in this
            // check.
            page.Find("#Radius-max").Change("40");

            Assert.Equal(40, CoreConfiguration.RadiusMax);
        }

        [Fact]
        public void ASwatchTogglesItsCheckAndTheSelection()
        {
            var page = Render<Configuration>();
            string color = CoreConfiguration.AllColors[3];

            // Every color starts selected, so a click on swatch 3 unselects AllColors[3] and
            // removes its check icon. The remaining count of 15 assumes sixteen swatches. A second
            // click restores both the selection and the icon.
            page.FindAll(".ri-config__color-option")[3].Click();
            Assert.DoesNotContain(color, CoreConfiguration.SelectedColors);
            Assert.Empty(page.FindAll(".ri-config__color-option")[3].Children);
            Assert.Equal(15, page.FindAll(".ri-config__color-icon").Count);

            page.FindAll(".ri-config__color-option")[3].Click();
            Assert.Contains(color, CoreConfiguration.SelectedColors);
            Assert.Single(page.FindAll(".ri-config__color-option")[3].Children);
        }

        [Fact]
        public void ASwitchSetsItsFlag()
        {
            var page = Render<Configuration>();

            // The second switch is the polygons switch. Turning it off must leave the circles
            // switch on.
            page.FindAll("input[type=checkbox]")[1].Change(false);

            Assert.True(CoreConfiguration.CirclesEnabled);
            Assert.False(CoreConfiguration.PolygonsEnabled);
            Assert.False(page.FindAll("input[type=checkbox]")[1].HasAttribute("checked"));
        }

        [Fact]
        public void ASectionHeaderFlipsItsArrowAndTogglesItsContent()
        {
            var page = Render<Configuration>();
            // Section 2 is the circles section. After the click, expand_more shows only on its
            // arrow, and the script receives that section's content element.
            string content = page.FindAll(".ri-config__collapsible-content")[2].GetAttribute(Reference);

            page.FindAll(".ri-config__collapsible-toggle")[2].Click();

            Assert.True(CoreConfiguration.CirclesExpanded);
            Assert.Equal(
                new[] { "expand_less", "expand_less", "expand_more", "expand_less" },
                page.FindAll(".ri-config__collapsible-toggle .material-icons").Select(e => e.TextContent));
            var call = JSInterop.VerifyInvoke("riToggleCollapsible");
            Assert.Equal(content, ((ElementReference)call.Arguments[0]).Id);
        }

        [Fact]
        public void TheFirstRenderSetsUpThePageAndOpensTheStoredSections()
        {
            // The colors section, index 1, is stored as open, and that state must reach both the
            // script and the arrow.
            CoreConfiguration.ColorsExpanded = true;
            var page = Render<Configuration>();
            string content = page.FindAll(".ri-config__collapsible-content")[1].GetAttribute(Reference);

            page.Render();

            JSInterop.VerifyInvoke("riInit");
            var call = JSInterop.VerifyInvoke("riToggleCollapsible");
            Assert.Equal(content, ((ElementReference)call.Arguments[0]).Id);
            Assert.Equal("expand_more", page.FindAll(".ri-config__collapsible-toggle .material-icons")[1].TextContent);
        }
    }
}
