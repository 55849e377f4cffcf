using System;
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.MIVAVIK.Model
{
    /// <exclude />
    public class CarItem
    {
        /// <exclude />
        [JsonProperty("carId")]
        public string CarId { get; set; }

        /// <exclude />
        [JsonProperty("exitName")]
        public string ExitName { get; set; }

        /// <exclude />
        [JsonProperty("travelTime")]
        public string travelTime => TravelTime.ToString("yyyy-MM-dd HH:mm:ss");

        /// <exclude />
        [JsonIgnore]
        public DateTime TravelTime { get; set; }

        /// <exclude />
        [JsonProperty("travelType")]
        public string TravelType { get; set; }

        /// <exclude />
        [JsonProperty("dutyPerson")]
        public string DutyPerson { get; set; }

        /// <exclude />
        [JsonProperty("docId")]
        public string DocId { get; set; }
    }
}
