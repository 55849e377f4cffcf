namespace VelraTro.Model
{
    /// <exclude />
    public interface IRequest
    {
    }
}
