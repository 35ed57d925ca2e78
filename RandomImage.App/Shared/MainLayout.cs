using Microsoft.AspNetCore.Blazor.Layouts;
using Microsoft.AspNetCore.Blazor.RenderTree;

namespace RandomImage.App.Shared
{
    /// <summary>
    /// Renders the page alone: each page carries its own app bar.
    /// </summary>
    public class MainLayout : BlazorLayoutComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);

            builder.AddContent(0, Body);
        }
    }
}
