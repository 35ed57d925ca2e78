/*
 * Renders the constraints settings page as a hand-built Blazor render tree, binding number inputs,
 * switches and color tiles directly to static properties of the core configuration class.
 * BuildRenderTree emits a fixed app bar and then four collapsible sections, each made by
 * OpenSection and OpenSectionContent and ended by CloseSection. Each section's content element is
 * captured into an ElementRef so the toggle handlers and OnAfterRenderAsync can hand it to the
 * JavaScript functions riInit and riToggleCollapsible. Expanded state is kept in the core
 * configuration, and each section's icon text is derived from it when the page is created and
 * again on every toggle.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Blazor;
using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.Layouts;
using Microsoft.AspNetCore.Blazor.RenderTree;
using Microsoft.AspNetCore.Blazor.Routing;
using Microsoft.JSInterop;
using RandomImage.App.Components;
using RandomImage.App.Shared;
using CoreConfiguration = RandomImage.Core.Configuration;

namespace RandomImage.App.Pages {
    [Layout(typeof(MainLayout))]
    [Route("/Configuration")]
    public class Configuration : BlazorComponent {
        /// <summary>
        /// Material Icons ligature text shown in a section's toggle, picked from that section's
        /// expanded flag in the core configuration.
        /// </summary>
        private const string Collapsed = "expand_less";
        private const string Expanded = "expand_more";

        /// <summary>
        /// The toggle cell spans 3 columns on every device, so these spans fill the row beside it:
        /// 3+9=12 on desktop, 3+5=8 on tablet and 3+1=4 on phone.
        /// </summary>
        private const string SwitchClass = "mdc-switch mdc-layout-grid__cell mdc-layout-grid__cell mdc-layout-grid__cell--span-1-phone mdc-layout-grid__cell--span-5-tablet mdc-layout-grid__cell--span-9-desktop mdc-layout-grid__cell--align-middle";

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            base.BuildRenderTree(builder);

            // Sequence numbers are fixed literals: this method uses 0–21, and each helper reuses
            // its own block (30s, 50s, 60s, 80s, 90s) on every call, so repeated sections and loop
            // items share sequence numbers.
            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "class", "mdc-top-app-bar mdc-top-app-bar--fixed");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "mdc-top-app-bar__row");
            builder.OpenElement(4, "section");
            builder.AddAttribute(5, "class", "mdc-top-app-bar__section mdc-top-app-bar__section--align-start");
            builder.OpenComponent<NavLink>(6);
            builder.AddAttribute(7, "class", "material-icons mdc-top-app-bar__navigation-icon");
            builder.AddAttribute(8, "href", "/");
            // The child fragment gets its own builder, so its sequence restarts at 0; the text is
            // the icon ligature rendered by the Material Icons font.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(linkContent => linkContent.AddContent(0, "arrow_back")));
            builder.CloseComponent();
            builder.AddMarkupContent(10, "<span class=\"mdc-top-app-bar__title\">Constraints</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Offsets the page below the fixed app bar; this wrapper, the grid and its inner grid
            // stay open until the three closes at the end of the method.
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "mdc-top-app-bar--fixed-adjust");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "mdc-layout-grid");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "mdc-layout-grid__inner");

            // General
            OpenSection(builder, "mdc-layout-grid__cell--span-12", GeneralIcon, "General", ToggleGeneral);
            // The capture callback stores the rendered content element, which ToggleGeneral and
            // OnAfterRenderAsync later pass to JavaScript.
            OpenSectionContent(builder, value => GeneralContent = value);
            // The "lowest" argument becomes the HTML min attribute of both inputs, so Count starts
            // at 1 while Border Thickness starts at 0.
            RenderRange(builder, "Count", null, "1",
                CoreConfiguration.CountMin, value => CoreConfiguration.CountMin = value,
                CoreConfiguration.CountMax, value => CoreConfiguration.CountMax = value);
            RenderRange(builder, "Border Thickness", null, "0",
                CoreConfiguration.BorderMin, value => CoreConfiguration.BorderMin = value,
                CoreConfiguration.BorderMax, value => CoreConfiguration.BorderMax = value);
            RenderRange(builder, "Horizontal Position", "%", "0",
                CoreConfiguration.XMin, value => CoreConfiguration.XMin = value,
                CoreConfiguration.XMax, value => CoreConfiguration.XMax = value);
            RenderRange(builder, "Vertical Position", "%", "0",
                CoreConfiguration.YMin, value => CoreConfiguration.YMin = value,
                CoreConfiguration.YMax, value => CoreConfiguration.YMax = value);
            // Closes four elements: the inner grid and content div from OpenSectionContent, then
            // the inner grid and outer cell from OpenSection.
            CloseSection(builder);

            // Colors
            OpenSection(builder, "mdc-layout-grid__cell--span-3", ColorsIcon, "Colors", ToggleColors);
            OpenSectionContent(builder, value => ColorsContent = value);
            // One tile per available color; the foreach variable is fresh on each pass, so every
            // tile's handler toggles its own color.
            foreach (string color in CoreConfiguration.AllColors) {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "mdc-layout-grid__cell--span-1 ri-config__color-option");
                builder.AddAttribute(19, "style", "background-color:" + color + ";");
                // After the click handler runs the component re-renders, so the check mark below
                // reflects the updated selection.
                builder.AddAttribute(20, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(new Action<UIMouseEventArgs>(_ => ToggleColor(color))));
                if (CoreConfiguration.SelectedColors.Contains(color)) {
                    builder.AddMarkupContent(21, "<i class=\"material-icons ri-config__color-icon mdc-theme--on-secondary\">check</i>");
                }
                builder.CloseElement();
            }
            CloseSection(builder);

            // Circles
            OpenSection(builder, "mdc-layout-grid__cell--span-3", CirclesIcon, "Circles", ToggleCircles);
            // The switch goes between the toggle and the content, in the same inner grid row, so
            // it sits beside the section title; General and Colors have no switch.
            RenderSwitch(builder, CoreConfiguration.CirclesEnabled, value => CoreConfiguration.CirclesEnabled = value);
            OpenSectionContent(builder, value => CirclesContent = value);
            RenderRange(builder, "Radius", "%", "0",
                CoreConfiguration.RadiusMin, value => CoreConfiguration.RadiusMin = value,
                CoreConfiguration.RadiusMax, value => CoreConfiguration.RadiusMax = value);
            CloseSection(builder);

            // Polygons
            OpenSection(builder, "mdc-layout-grid__cell--span-3", PolygonsIcon, "Polygons", TogglePolygons);
            RenderSwitch(builder, CoreConfiguration.PolygonsEnabled, value => CoreConfiguration.PolygonsEnabled = value);
            OpenSectionContent(builder, value => PolygonsContent = value);
            RenderRange(builder, "Sides", null, "3",
                CoreConfiguration.SidesMin, value => CoreConfiguration.SidesMin = value,
                CoreConfiguration.SidesMax, value => CoreConfiguration.SidesMax = value);
            CloseSection(builder);

            // Closes the inner grid, the layout grid and the fixed-adjust wrapper opened at the
            // start of the body.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Opens the section cell and its inner grid and renders the collapsible toggle.
        private static void OpenSection(RenderTreeBuilder builder, string toggleSpan, string icon, string title, Func<UIMouseEventArgs, Task> onToggle) {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "mdc-layout-grid__cell mdc-layout-grid__cell--span-12");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "mdc-layout-grid__inner");
            builder.OpenElement(34, "div");
            // toggleSpan sets how wide the title cell is: full width for General, 3 columns for
            // sections that place a switch beside it.
            builder.AddAttribute(35, "class", "mdc-layout-grid__cell " + toggleSpan + " ri-config__collapsible-toggle");
            builder.AddAttribute(36, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(onToggle));
            builder.OpenElement(37, "span");
            builder.AddAttribute(38, "class", "material-icons");
            builder.AddContent(39, icon);
            builder.CloseElement();
            builder.AddMarkupContent(40, "<span class=\"mdc-typography--headline4\">" + title + "</span>");
            // Only the toggle cell is closed here; the outer cell and its inner grid stay open for
            // the switch and content, and CloseSection closes them later.
            builder.CloseElement();
        }

        // Opens the collapsible content and its inner grid.
        private static void OpenSectionContent(RenderTreeBuilder builder, Action<ElementRef> capture) {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "mdc-layout-grid__cell mdc-layout-grid__cell--span-12 ri-config__collapsible-content");
            builder.AddElementReferenceCapture(52, capture);
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "mdc-layout-grid__inner");
        }

        /// <summary>
        /// Must follow exactly one OpenSection and one OpenSectionContent, since it closes the four
        /// elements those two leave open.
        /// </summary>
        private static void CloseSection(RenderTreeBuilder builder) {
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private static void RenderSwitch(RenderTreeBuilder builder, bool value, Action<bool> setValue) {
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", SwitchClass);
            // Marks the element for MDC's auto-init, so the switch needs the page's JavaScript
            // setup to look and behave as a Material switch.
            builder.AddAttribute(62, "data-mdc-auto-init", "MDCSwitch");
            builder.AddMarkupContent(63, "<div class=\"mdc-switch__track\"></div>");
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "mdc-switch__thumb-underlay");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "mdc-switch__thumb");
            builder.OpenElement(68, "input");
            builder.AddAttribute(69, "type", "checkbox");
            builder.AddAttribute(70, "class", "mdc-switch__native-control");
            builder.AddAttribute(71, "role", "switch");
            builder.AddAttribute(72, "checked", BindMethods.GetValue(value));
            // The change handler turns the checkbox's new state into a bool and passes it to
            // setValue, which writes straight to the core configuration.
            builder.AddAttribute(73, "onchange", BindMethods.SetValueHandler(setValue, value));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one ConfigurationCell with a min and a max input; Modifier is only set when
        /// given, e.g. "%" for positions and radius.
        /// </summary>
        private static void RenderRange(RenderTreeBuilder builder, string heading, string modifier, string lowest,
            int minValue, Action<int> setMin, int maxValue, Action<int> setMax) {
            builder.OpenComponent<ConfigurationCell>(80);
            builder.AddAttribute(81, "Heading", heading);
            if (modifier != null) {
                builder.AddAttribute(82, "Modifier", modifier);
            }
            // Input ids come from the heading, e.g. "Border Thickness" gives "Border
            // Thickness-min"; the fragments capture the values read during this render.
            builder.AddAttribute(83, "MinInput", (RenderFragment)(input => RenderNumberInput(input, heading + "-min", lowest, minValue, setMin)));
            builder.AddAttribute(84, "MaxInput", (RenderFragment)(input => RenderNumberInput(input, heading + "-max", lowest, maxValue, setMax)));
            builder.CloseComponent();
        }

        private static void RenderNumberInput(RenderTreeBuilder builder, string id, string lowest, int value, Action<int> setValue) {
            builder.OpenElement(90, "input");
            builder.AddAttribute(91, "type", "number");
            builder.AddAttribute(92, "id", id);
            builder.AddAttribute(93, "class", "mdc-text-field__input");
            builder.AddAttribute(94, "min", lowest);
            builder.AddAttribute(95, "value", BindMethods.GetValue(value));
            // The change handler parses the typed text as an int and passes it to setValue, so
            // each edit updates the core configuration immediately.
            builder.AddAttribute(96, "onchange", BindMethods.SetValueHandler(setValue, value));
            builder.CloseElement();
        }

        /// <summary>
        /// Set by the element reference capture during rendering; it is only usable after the first
        /// render has completed.
        /// </summary>
        private ElementRef GeneralContent { get; set; }
        /// <summary>
        /// Computed once per page instance from the stored flag; later changes go through
        /// ToggleGeneral.
        /// </summary>
        private string GeneralIcon { get; set; } = CoreConfiguration.GeneralExpanded ? Expanded : Collapsed;
        /// <summary>
        /// Flips the stored flag, updates the icon, then asks JavaScript to open or close the
        /// captured content element.
        /// </summary>
        private async Task ToggleGeneral(UIMouseEventArgs args) {
            CoreConfiguration.GeneralExpanded = !CoreConfiguration.GeneralExpanded;
            GeneralIcon = CoreConfiguration.GeneralExpanded ? Expanded : Collapsed;
            await Toggle(GeneralContent);
        }

        private ElementRef ColorsContent { get; set; }
        private string ColorsIcon { get; set; } = CoreConfiguration.ColorsExpanded ? Expanded : Collapsed;
        private async Task ToggleColors(UIMouseEventArgs args) {
            CoreConfiguration.ColorsExpanded = !CoreConfiguration.ColorsExpanded;
            ColorsIcon = CoreConfiguration.ColorsExpanded ? Expanded : Collapsed;
            await Toggle(ColorsContent);
        }

        /// <summary>
        /// Adds the color when absent and removes it when present, so a click switches that color
        /// between selected and unselected.
        /// </summary>
        private void ToggleColor(string color) {
            if (CoreConfiguration.SelectedColors.Contains(color)) {
                CoreConfiguration.SelectedColors.Remove(color);
            } else {
                CoreConfiguration.SelectedColors.Add(color);
            }
        }

        private ElementRef CirclesContent { get; set; }
        private string CirclesIcon { get; set; } = CoreConfiguration.CirclesExpanded ? Expanded : Collapsed;
        private async Task ToggleCircles(UIMouseEventArgs args) {
            CoreConfiguration.CirclesExpanded = !CoreConfiguration.CirclesExpanded;
            CirclesIcon = CoreConfiguration.CirclesExpanded ? Expanded : Collapsed;
            await Toggle(CirclesContent);
        }

        private ElementRef PolygonsContent { get; set; }
        private string PolygonsIcon { get; set; } = CoreConfiguration.PolygonsExpanded ? Expanded : Collapsed;
        private async Task TogglePolygons(UIMouseEventArgs args) {
            CoreConfiguration.PolygonsExpanded = !CoreConfiguration.PolygonsExpanded;
            PolygonsIcon = CoreConfiguration.PolygonsExpanded ? Expanded : Collapsed;
            await Toggle(PolygonsContent);
        }

        /// <summary>
        /// True until the first OnAfterRenderAsync finishes, so the setup below runs only after the
        /// first render.
        /// </summary>
        bool FirstRun { get; set; } = true;

        /// <summary>
        /// Element references only exist after rendering, so setup happens here: riInit runs first,
        /// then each section stored as expanded is toggled to open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync() {
            if (FirstRun) {
                await JSRuntime.Current.InvokeAsync<object>("riInit");

                if (CoreConfiguration.GeneralExpanded) {
                    await Toggle(GeneralContent);
                }
                if (CoreConfiguration.ColorsExpanded) {
                    await Toggle(ColorsContent);
                }
                if (CoreConfiguration.CirclesExpanded) {
                    await Toggle(CirclesContent);
                }
                if (CoreConfiguration.PolygonsExpanded) {
                    await Toggle(PolygonsContent);
                }
            }

            // Set after the awaits, so later renders skip the setup and leave the section state to
            // the toggle handlers.
            FirstRun = false;
        }

        /// <summary>
        /// Passes the captured element to the page's riToggleCollapsible function; the returned
        /// object is ignored.
        /// </summary>
        private async Task Toggle(ElementRef content) {
            await JSRuntime.Current.InvokeAsync<object>("riToggleCollapsible", content);
        }
    }
}
