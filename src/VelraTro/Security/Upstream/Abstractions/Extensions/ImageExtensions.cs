using System;

namespace VelraTro.Security.Upstream.Abstractions.Extensions
{
    /// <exclude />
    public static class ImageExtensions
    {
        /// <summary>
        /// The image server's base address, given by the back end at its start.
        /// </summary>
        public static string ImageBaseUri { get; set; }

        /// <exclude />
        public static string ImageAbsoluteUri(this string imageName)
        {
            return new Uri(new Uri(ImageBaseUri), imageName).AbsoluteUri;
        }
    }
}
