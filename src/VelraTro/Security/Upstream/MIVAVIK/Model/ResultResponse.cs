using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.MIVAVIK.Model
{
    /// <exclude />
    public class ResultResponse
    {
        /// <exclude />
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <exclude />
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <exclude />
        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}
