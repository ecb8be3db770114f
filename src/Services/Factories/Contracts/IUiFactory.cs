/*
 * Builds the UI root canvas and the HUD. The canvas that CreateUiRoot returns can be passed to
 * CreateHud along with player health and static data.
 */
using Source.Components.Player;
using Source.StaticData;
using UnityEngine;

namespace Source.Services.Factories.Contracts
{
    public interface IUiFactory
    {
        Canvas CreateUiRoot();
        void CreateHud(Canvas canvas, PlayerHealth playerHealth, PlayerStaticData playerStaticData,
            HudStaticData hudStaticData);
    }
}
