namespace VelraTro.Security.Model
{
    /// <exclude />
    public class UpstreamResult
    {
        /// <exclude />
        public string Code { get; set; }

        /// <exclude />
        public bool IsSuccessful { get; set; }

        /// <exclude />
        public string Message { get; set; }
    }
}
