/*
 * Builds the root page: a top app bar with a save button and a settings link, above a full-size
 * SVG that draws the injected view model's shapes. Clicking the SVG asks the view model to
 * generate new shapes, and Blazor re-renders the component once the handler returns, so the new
 * list is drawn. Rendering captures references to the SVG and to a hidden canvas, and SaveImage
 * hands both to the JavaScript function riSaveImage. Saving therefore depends on at least one
 * render having run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Blazor;
using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.Layouts;
using Microsoft.AspNetCore.Blazor.RenderTree;
using Microsoft.AspNetCore.Blazor.Routing;
using Microsoft.JSInterop;
using RandomImage.Core.Shapes;

namespace RandomImage.App.Pages
{
    [Layout(typeof(RandomImage.App.Shared.MainLayout))]
    [Route("/")]
    public class Index : BlazorComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);

            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "class", "mdc-top-app-bar mdc-top-app-bar--fixed ri-top-app-bar");
            builder.AddContent(2, "\n  ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "mdc-top-app-bar__row");
            builder.AddContent(5, "\n      ");
            builder.OpenElement(6, "section");
            builder.AddAttribute(7, "class", "mdc-top-app-bar__section mdc-top-app-bar__section--align-end");
            builder.AddAttribute(8, "role", "toolbar");
            builder.AddContent(9, "\n          ");
            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "class", "mdc-icon-button material-icons");
            builder.AddAttribute(12, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(new Func<Task>(SaveImage)));
            builder.AddContent(13, "save");
            builder.CloseElement();
            builder.AddContent(14, "\n          ");
            // NavLink renders an anchor to /Configuration, and its child text "settings" is shown
            // as an icon by the material-icons font class.
            builder.OpenComponent<NavLink>(15);
            builder.AddAttribute(16, "class", "mdc-icon-button material-icons");
            builder.AddAttribute(17, "href", "/Configuration");
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(19, "settings")));
            builder.CloseComponent();
            builder.AddContent(20, "\n      ");
            builder.CloseElement();
            builder.AddContent(21, "\n  ");
            builder.CloseElement();
            builder.AddContent(22, "\n");
            builder.CloseElement();
            builder.AddContent(23, "\n");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "ri-body__full");
            builder.AddContent(26, "\n    ");
            builder.OpenElement(27, "svg");
            builder.AddAttribute(28, "class", "ri-svg");
            // The viewBox maps shape coordinates onto a 100 by 100 square scaled to the element's
            // size, so a circle at cx 50 sits at the horizontal centre at any on-screen size.
            builder.AddAttribute(29, "viewBox", "0 0 100 100");
            builder.AddAttribute(30, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(new Action(mViewModel.GenerateShapes)));
            builder.AddElementReferenceCapture(31, value => Svg = value);
            builder.AddContent(32, "\n");
            // Only Circle and Polygon produce markup, and a shape of any other type matches no
            // case in the switch and is not drawn.
            foreach (var shape in mViewModel.Shapes)
            {
                switch (shape)
                {
                    case Circle circle:
                        builder.AddContent(33, "                    ");
                        builder.OpenElement(34, "circle");
                        builder.AddAttribute(35, "cx", circle.X);
                        builder.AddAttribute(36, "cy", circle.Y);
                        builder.AddAttribute(37, "r", circle.Radius);
                        builder.AddAttribute(38, "stroke-width", circle.StrokeWidth);
                        builder.AddAttribute(39, "fill", circle.FillColor);
                        builder.AddAttribute(40, "stroke", circle.StrokeColor);
                        builder.CloseElement();
                        builder.AddContent(41, "\n");
                        break;
                    case Polygon polygon:
                        builder.AddContent(42, "                    ");
                        builder.OpenElement(43, "polygon");
                        builder.AddAttribute(44, "stroke-linejoin", "round");
                        // Points become the SVG list format of space-separated x,y pairs, so the
                        // points (10,20) and (30,40) give "10,20 30,40".
                        builder.AddAttribute(45, "points", String.Join(" ", polygon.Points.Select(p => $"{p.X},{p.Y}")));
                        builder.AddAttribute(46, "stroke-width", polygon.StrokeWidth);
                        builder.AddAttribute(47, "fill", polygon.FillColor);
                        builder.AddAttribute(48, "stroke", polygon.StrokeColor);
                        builder.CloseElement();
                        builder.AddContent(49, "\n");
                        break;
                }
            }
            builder.AddContent(50, "    ");
            builder.CloseElement();
            builder.AddContent(51, "\n    ");
            builder.OpenElement(52, "canvas");
            // The canvas stays hidden and is reached only through the reference captured below,
            // which goes to riSaveImage along with the SVG.
            builder.AddAttribute(53, "hidden", true);
            builder.AddAttribute(54, "width", "1920");
            builder.AddAttribute(55, "height", "1080");
            builder.AddElementReferenceCapture(56, value => Canvas = value);
            builder.CloseElement();
            builder.AddContent(57, "\n");
            builder.CloseElement();
        }

        /// <summary>
        /// These are set by the element reference captures while rendering and hold default values
        /// until the first render has completed.
        /// </summary>
        ElementRef Svg { get; set; }
        ElementRef Canvas { get; set; }

        async Task SaveImage()
        {
            // Sends both captured element references to the JavaScript function riSaveImage and
            // waits for that call to finish.
            await JSRuntime.Current.InvokeAsync<string>("riSaveImage", Svg, Canvas);
        }

        /// <summary>
        /// The framework injects this from the service container before rendering, and
        /// BuildRenderTree reads Shapes from it while the SVG click calls its GenerateShapes.
        /// </summary>
        [Inject]
        RandomImage.Core.ViewModels.IndexViewModel mViewModel { get; set; }
    }
}
