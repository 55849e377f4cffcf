using System.Diagnostics.CodeAnalysis;

namespace VelraTro.Security.Upstream.MIVAVIK
{
    /// <exclude />
    internal class ThisAssembly
    {
    }
}
