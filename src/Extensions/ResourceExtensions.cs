/*
 * Creates one ResourceManager per manifest resource in an assembly, giving each the resource name
 * without its ".resources" suffix, because ResourceManager takes a base name and adds the
 * extension itself when it looks the resource up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Reflection;

namespace VALNEVIK.Huxley.BusinessLayer.Extensions
{
    internal static class ResourceExtensions
    {
        public static ResourceManager[] GetManifestResourceManagers(this Assembly asm)
        {
            string[] arrResources = asm.GetManifestResourceNames();
            // Sized up front to one slot per resource name, since every name yields exactly one
            // manager.
            List<ResourceManager> lResourceManager = new List<ResourceManager>(arrResources.Length);
            foreach (string sResource in arrResources)
            {
                string sNormalizedResource;
                if (sResource.EndsWith(".resources"))
                {
                    // Strip the ".resources" suffix to get the base name
                    sNormalizedResource = sResource.Substring(0, sResource.Length - ".resources".Length);
                }
                else
                {
                    // Names without the suffix are passed through unchanged and still get a
                    // manager.
                    sNormalizedResource = sResource;
                }
                lResourceManager.Add(new ResourceManager(sNormalizedResource, asm));
            }
            return lResourceManager.ToArray();
        }
    }
}
