using System;

namespace VelraTro.Security.Model
{
    /// <exclude />
    public class PushVehicleItemRequest
    {
        /// <exclude />
        public string License { get; set; }

        /// <exclude />
        public string Channel { get; set; }

        /// <exclude />
        public DateTime LiftTime { get; set; }

        /// <exclude />
        public string VehicleHeadName { get; set; }

        /// <exclude />
        public string VehicleBodyName { get; set; }
    }
}
