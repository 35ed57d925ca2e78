using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using RandomImage.Core.ViewModels;

namespace RandomImage.App
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.RootComponents.Add<App>("app");
            // One view model for the whole session, so the picture stays while the settings are open.
            builder.Services.AddSingleton<IndexViewModel>();

            var host = builder.Build();
            JSRuntime.Current = host.Services.GetRequiredService<IJSRuntime>();
            await host.RunAsync();
        }
    }
}
