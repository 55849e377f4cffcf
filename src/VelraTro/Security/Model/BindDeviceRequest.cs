namespace VelraTro.Security.Model
{
    /// <exclude />
    public class BindDeviceRequest
    {
    }
}
