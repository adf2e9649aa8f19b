namespace Eltavo.DependencyCheck.Models
{
    /// <summary>
    /// One component loaded in the running service.
    /// </summary>
    public class DependencyInfo
    {
        public string Name { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Left null until a check fills it.
        /// </summary>
        public string Status { get; set; }
    }
}
