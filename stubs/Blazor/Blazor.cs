// Stand-in for Blazor 0.7 (Microsoft.AspNetCore.Blazor), whose packages no registry serves. It holds
// only the members the App's files call, and hands each of them on to ASP.NET Core Components.
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Components.Rendering;
global using Microsoft.AspNetCore.Components.Routing;
global using ElementRef = Microsoft.AspNetCore.Components.ElementReference;
global using UIMouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Blazor.Components;

namespace Microsoft.AspNetCore.Blazor
{
}

namespace Microsoft.AspNetCore.Blazor.RenderTree
{
}

namespace Microsoft.AspNetCore.Blazor.Routing
{
}

namespace Microsoft.AspNetCore.Blazor.Components
{
    /// <summary>
    /// A component whose handlers re-render it, as in Blazor 0.7: BuildRenderTree notes the
    /// component being rendered, and BindMethods makes it the receiver of each handler.
    /// </summary>
    public abstract class BlazorComponent : ComponentBase
    {
        [ThreadStatic]
        private static BlazorComponent sRendering;

        internal static BlazorComponent Rendering
        {
            get
            {
                return sRendering;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            sRendering = this;
        }

        protected virtual Task OnAfterRenderAsync()
        {
            return Task.CompletedTask;
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return OnAfterRenderAsync();
        }
    }

    /// <summary>
    /// Handler and binding values in the forms the pages call.
    /// </summary>
    public static class BindMethods
    {
        public static EventCallback<T> GetEventHandlerValue<T>(Action handler)
        {
            return EventCallback.Factory.Create<T>(BlazorComponent.Rendering, handler);
        }

        public static EventCallback<T> GetEventHandlerValue<T>(Action<T> handler)
        {
            return EventCallback.Factory.Create<T>(BlazorComponent.Rendering, handler);
        }

        public static EventCallback<T> GetEventHandlerValue<T>(Func<Task> handler)
        {
            return EventCallback.Factory.Create<T>(BlazorComponent.Rendering, handler);
        }

        public static EventCallback<T> GetEventHandlerValue<T>(Func<T, Task> handler)
        {
            return EventCallback.Factory.Create<T>(BlazorComponent.Rendering, handler);
        }

        public static object GetValue<T>(T value)
        {
            return BindConverter.FormatValue(value);
        }

        public static EventCallback<ChangeEventArgs> SetValueHandler<T>(Action<T> setter, T existingValue)
        {
            return EventCallback.Factory.CreateBinder(BlazorComponent.Rendering, setter, existingValue);
        }
    }
}

namespace Microsoft.AspNetCore.Blazor.Layouts
{
    /// <summary>
    /// A layout: the router hands it the page as Body.
    /// </summary>
    public abstract class BlazorLayoutComponent : BlazorComponent
    {
        [Parameter]
        public RenderFragment Body { get; set; }
    }
}

namespace Microsoft.JSInterop
{
    /// <summary>
    /// JSRuntime.Current as the pages call it; the start sets it from the host's IJSRuntime.
    /// </summary>
    public static class BlazorJSRuntime
    {
        private static IJSRuntime sCurrent;

        extension(JSRuntime)
        {
            public static IJSRuntime Current
            {
                get
                {
                    return sCurrent;
                }
                set
                {
                    sCurrent = value;
                }
            }
        }
    }
}
