/*
 * Loads assets from Resources folders by path behind IAssetsProvider, so callers depend on an
 * injectable interface instead of the static Resources API.
 */
using JetBrains.Annotations;
using Source.Services.AssetsManagement.Contracts;
using UnityEngine;

namespace Source.Services.AssetsManagement
{
    [UsedImplicitly]
    public class AssetsProvider : IAssetsProvider
    {
        /// <summary>
        /// Resources.Load returns null when no asset of that type sits at the path.
        /// </summary>
        public TAsset Load<TAsset>(string path) where TAsset : Object => Resources.Load<TAsset>(path);
        public TAsset[] LoadAll<TAsset>(string path) where TAsset : Object => Resources.LoadAll<TAsset>(path);
    }
}
