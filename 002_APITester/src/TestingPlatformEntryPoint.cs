/*
 * Builds a Microsoft Testing Platform host from the command-line arguments, adds the MSBuild and
 * telemetry extensions before building, and returns the run result as the exit code.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Testing.Platform.Builder;

[ExcludeFromCodeCoverage]
internal sealed class TestingPlatformEntryPoint
{
    public static async Task<int> Main(string[] args)
    {
        ITestApplicationBuilder testApplicationBuilder = await TestApplication.CreateBuilderAsync(args);
        Microsoft.Testing.Platform.MSBuild.TestingPlatformBuilderHook.AddExtensions(testApplicationBuilder, args);
        Microsoft.Testing.Extensions.Telemetry.TestingPlatformBuilderHook.AddExtensions(testApplicationBuilder, args);
        // `using` disposes the built app once RunAsync finishes.
        using var testApp = await testApplicationBuilder.BuildAsync();
        return await testApp.RunAsync();
    }
}
