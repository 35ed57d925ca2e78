using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.RenderTree;

namespace RandomImage.App
{
    /// <summary>
    /// The root component: routes to this assembly's pages, each in the layout its attribute names.
    /// </summary>
    public class App : BlazorComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);

            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(App).Assembly);
            builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)(routeData => routeBuilder =>
            {
                routeBuilder.OpenComponent<RouteView>(3);
                routeBuilder.AddAttribute(4, "RouteData", routeData);
                routeBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
