/*
 * Fixed filesystem locations: one project directory and six data directories, each built by
 * appending a subfolder name to a single private data root.
 */
namespace ClientsShared
{
    public static class ModelPaths
    {
        /// <summary>
        /// As a public const, ProjectDir is copied into any code that uses it when that code
        /// compiles; unlike the data directories, it has no trailing slash.
        /// </summary>
        public const string ProjectDir = "/opt/DaldaTec/UltraVIS";
        private const string DirectoryDataRoot = "/data/DaldaTec/UltraVIS/";
        /// <summary>
        /// The data directories are static readonly, so they are read at run time from this
        /// assembly. Each ends in a slash so a file name can be appended directly.
        /// </summary>
        public static readonly string DirectoryConfigurations = DirectoryDataRoot + "Configurations/";
        public static readonly string DirectoryLogs = DirectoryDataRoot + "Logs/";
        public static readonly string DirectoryPreviousVersion = DirectoryDataRoot + "PreviousVersion/";
        public static readonly string DirectoryResults = DirectoryDataRoot + "Results/";
        public static readonly string DirectoryDatabase = DirectoryDataRoot + "Database/";
        public static readonly string DirectoryGraphs = DirectoryDataRoot + "Graphs/";
    }
}
