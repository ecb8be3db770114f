/*
 * Asset holding the health bar fade duration that UiFactory passes to the HUD health bar.
 */
using UnityEngine;

namespace Source.StaticData
{
    [CreateAssetMenu(
        fileName = "HudStaticData",
        menuName = "StaticData/Hud")]
    public class HudStaticData : ScriptableObject
    {
        [Min(0f)] public float HealthBarFadingDuration;
    }
}
