using System.Threading.Tasks;

namespace VelraTro.Security.Model
{
    /// <exclude />
    public interface IUpstreamParkService
    {
        /// <exclude />
        Task<bool> BindDeviceAsync(BindDeviceRequest request, AuthInfo auth);

        /// <exclude />
        Task<UpstreamResult> PushVehicleAsync(PushVehicleItemRequest request, AuthInfo auth);

        /// <exclude />
        Task<bool> UpdateStatusAsync(PushParkStatusRequest request, AuthInfo auth);
    }
}
