namespace VelraTro.AutoMapper
{
    /// <exclude />
    public abstract class AutoMapperConfiguration
    {
        /// <exclude />
        public abstract void Configure();
    }
}
