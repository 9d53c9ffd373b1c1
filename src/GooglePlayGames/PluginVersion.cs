namespace GooglePlayGames
{
    public class PluginVersion {
        /// <summary>
        /// These are compile-time constants, so callers embed the values; rebuild dependents after
        /// changing them.
        /// </summary>
        public const int VersionInt = 2321;
		public const string VersionString = "0.9.11";
        // The minimum version of GMS core that is required by the plugin
        public const long MinGmsCoreVersionCode = 6111000;
    }
}
