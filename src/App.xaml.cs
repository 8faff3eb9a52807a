namespace ObleVel
{
    public partial class App 
    {
        /// <summary>
        /// In seconds; at 150 a request may wait two and a half minutes before HttpClient gives up
        /// with a timeout.
        /// </summary>
        private const int _downloadImageTimeoutInSeconds = 150;
        /// <summary>
        /// One static client is shared by the whole app; its Timeout can only be set before the
        /// first request is sent, so change it here and not at the call site.
        /// </summary>
        public static readonly HttpClient client = new()
        {
            Timeout = TimeSpan.FromSeconds(_downloadImageTimeoutInSeconds)
        };
	}
	
    /// <summary>
    /// Holds a version string that can be written but never read back, because only a setter is
    /// declared.
    /// </summary>
    public class VersionNumber
    {
        string currentVersionNumber;

		public string CurrentVersionNumber
		{
			set
			{
				currentVersionNumber = value;
			}
		}
    }

    public partial class App : Application
	{
		/// <summary>
		/// InitializeComponent loads App.xaml, which merges Colors.xaml and then Styles.xaml, so
		/// styles can refer to color keys defined before them.
		/// </summary>
		public App()
		{
			InitializeComponent();

		}
    }
}
