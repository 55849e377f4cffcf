/*
 * Derives from AutoMapperConfiguration with an empty Configure, so no mappings are added. It also
 * keeps a lazily cached reference to the assembly that holds the ThisAssembly marker type.
 */
using System.Reflection;
using VelraTro.AutoMapper;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream.MIVAVIK;
using VelraTro.Security.Upstream.MIVAVIK.Model;

namespace Microsoft.Extensions.DependencyInjection
{
    /// <exclude />
    internal class AutoMapperConfigure : AutoMapperConfiguration
    {
        private static Assembly _thisAssembly;

        /// <exclude />
        public override void Configure()
        {
        }

        private static Assembly ThisAssembly
        {
            get
            {
                // The first read stores the assembly, and later reads return the stored value.
                if (_thisAssembly == null)
                {
                    _thisAssembly = typeof(ThisAssembly).Assembly;
                }

                return _thisAssembly;
            }
        }
    }
}
