/*
 * Loads one asset or all assets of a type by path, limited to UnityEngine objects.
 */
using UnityEngine;

namespace Source.Services.AssetsManagement.Contracts
{
    public interface IAssetsProvider
    {
        TAsset Load<TAsset>(string path) where TAsset : Object;
        TAsset[] LoadAll<TAsset>(string path) where TAsset : Object;
    }
}
