/*
 * Covers player damage through HurtZone, including its HUD and sound, and the Health of an enemy
 * made by the container's factory. The first test moves a trigger zone onto the player and away on
 * alternate frames and reads health through a subscription kept for the whole test. The second
 * resolves services from GameLifetimeScope.Container and calls TakeDamage directly.
 */
using System;
using Platformer2DPackage;
using R3;
using Source.Components.Combat;
using Source.Components.Player;
using Source.Components.Player.Hud;
using Source.Data;
using Source.Infrastructure.LifetimeScopes;
using Source.Services.AssetsManagement.Constants;
using Source.Services.Factories.Contracts;
using Source.StaticData;
using UnityEngine;
using UnityEngine.UI;
using VContainer;
using Xunit;
using Object = UnityEngine.Object;

namespace Source.Tests
{
    public class HealthTests
    {
        [Fact]
        public void HurtZone_TakesOnePointPerEntry_WithTheDamageSound_AndTheHudFadesOutAtZero()
        {
            CharacterMovement2D player = Game.EnterLaboratory();
            Game.GroundUnder(player);
            Vector3 away = player.Position + new Vector2(0f, 10f);
            // Placed ten units above the player, the trigger touches it only during the frames
            // Enter moves it there.
            GameObject zone = Game.Box(away, new Vector2(1f, 1f), 0, isTrigger: true);
            zone.AddComponent<HurtZone>();
            var health = -1;
            player.GetComponent<PlayerHealth>().CurrentValue.Subscribe(value => health = value);
            Image hud = Object.FindFirstObjectByType<PlayerHealthBar>().GetComponent<Image>();
            Sprite[] states = Game.PlayerData.HealthStates;
            float fading = Resources.Load<HudStaticData>("StaticData/HudStaticData").HealthBarFadingDuration;

            // Each entry is one frame on the player, then one frame away.
            string Enter() => Game.Output(() =>
            {
                zone.transform.position = player.Position;
                Engine.Step();
                zone.transform.position = away;
                Engine.Step();
            });

            // Health starts at the sprite count, each entry takes one point, and the HUD shows the
            // sprite one below the health. With four sprites, the entries give 3, 2, 1 with
            // sprites 2, 1, 0, and the last entry gives 0 and keeps sprite 0.
            for (int expected = states.Length - 1; expected > 0; expected--)
            {
                // Each entry prints exactly one sound line and nothing else.
                Assert.Equal("sound: damage volume 1", Enter().Trim());
                Assert.Equal(expected, health);
                Assert.Same(states[expected - 1], hud.sprite);
                Assert.Equal(1f, hud.color.a);
            }

            // The last point: the fade starts in the entry's frame and lasts HealthBarFadingDuration.
            Enter();
            Assert.Equal(0, health);
            Assert.Same(states[0], hud.sprite);
            // Enter already ran two frames of the fade, the entry and the away step. N - 3 more
            // makes N - 1 of the N frames HealthBarFadingDuration spans, so alpha is strictly
            // between 0 and 1, and the next step reaches zero.
            Engine.Step(Mathf.RoundToInt(fading / Time.deltaTime) - 3);
            Assert.True(hud.color.a > 0f && hud.color.a < 1f);
            Engine.Step();
            Assert.Equal(0f, hud.color.a);

            // At zero health an entry prints no sound and changes nothing.
            Assert.Equal("", Enter());
            Assert.Equal(0, health);
            Assert.Same(states[0], hud.sprite);
            Assert.Equal(0f, hud.color.a);
        }

        [Fact]
        public void EnemyFactory_PlacesTheShippedFastRobot_AndHealthStopsAtZero()
        {
            Game.EnterLaboratory();
            IObjectResolver container = Object.FindFirstObjectByType<GameLifetimeScope>().Container;

            EnemyStaticData data = container.Resolve<IEnemyStaticDataService>().GetForMonster(MonsterType.FastRobot);
            Assert.Same(Resources.Load<EnemyStaticData>("StaticData/Enemies/FastRobotStaticData"), data);

            CharacterMovement2D enemy = container.Resolve<IEnemyFactory>().Create(data);
            Assert.Equal(data.SpawnPosition, enemy.Position);
            Assert.Equal("Enemies", enemy.transform.parent.name);
            // An enemy of its own on the Enemy layer, not a copy of the player.
            Assert.Equal(8, enemy.gameObject.layer);
            Assert.Null(enemy.GetComponent<PlayerAttacker>());
            var health = enemy.GetComponent<Health>();
            float value = -1f;
            // The subscription pushes InitialHealth at once, which the next line checks.
            health.CurrentValue.Subscribe(current => value = current);
            Assert.Equal(data.InitialHealth, value);

            health.TakeDamage(data.InitialHealth - 1f);
            Assert.Equal(1f, value);
            // An overkill hit stops at zero and marks the enemy dead.
            health.TakeDamage(5f);
            Assert.Equal(0f, value);
            Assert.True(health.IsDead);
            // Clamping alone would let a negative hit lift a dead enemy back above zero.
            health.TakeDamage(-5f);
            Assert.Equal(0f, value);

            Assert.Throws<ArgumentOutOfRangeException>(() => health.Initialize(0.5f));
        }
    }
}
