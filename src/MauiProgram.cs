using CommunityToolkit.Maui;

namespace ObleVel
{
	public static class MauiProgram
	{
		public static MauiApp CreateMauiApp()
		{
			var builder = MauiApp.CreateBuilder();
			// The toolkit registration sits on the same builder chain as the app type, so it is in
			// place before Build creates the app and its pages.
			builder
				.UseMauiApp<App>()
				.UseMauiCommunityToolkit()
				.ConfigureFonts(fonts =>
				{
					// The second argument is the alias that styles and XAML refer to; renaming it
					// breaks every FontFamily that uses the old alias.
					fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				});

			// The Email Logs page gets its view model from the container.
			builder.Services.AddTransient<EmailLogs>();
			builder.Services.AddTransient<ViewModels.EmailLogsViewModel>();

			return builder.Build();
		}
	}
}
