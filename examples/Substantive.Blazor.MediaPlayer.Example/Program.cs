/*
 * Runs a Blazor app with interactive server rendering, where each component gets its own media
 * player while one file injector is shared per scope.
 */
using Substantive.Blazor.JSInterop;
using Substantive.Blazor.MediaPlayer;
using Substantive.Blazor.MediaPlayer.Example.Components;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddTransient<IMediaPlayer, PlyrJSRuntime>();
builder.Services.AddScoped<IDomFileInjector, DomFileInjector>();

WebApplication app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
