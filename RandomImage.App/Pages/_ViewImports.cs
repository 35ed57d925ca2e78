/*
 * Declares a component that renders nothing beyond its base class and only carries a Layout
 * attribute naming MainLayout.
 */
using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.Layouts;
using Microsoft.AspNetCore.Blazor.RenderTree;

namespace RandomImage.App.Pages
{
    [Layout(typeof(RandomImage.App.Shared.MainLayout))]
    public class _ViewImports : BlazorComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
        }
    }
}
