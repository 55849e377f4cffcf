namespace VelraTro.Security.Model
{
    /// <exclude />
    public class AuthInfo
    {
        /// <exclude />
        public string EndPoint { get; set; }
    }
}
