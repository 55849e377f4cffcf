using System.Collections.Generic;
using VelraTro.Model;
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.MIVAVIK.Model
{
    /// <exclude />
    public class PushCarsRequest : IRequest
    {
        /// <exclude />
        [JsonProperty("PList")]
        public IEnumerable<CarItem> Items { get; set; }
    }
}
