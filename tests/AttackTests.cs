/*
 * Drives the player's attacks end to end: each test enters the laboratory, grounds the player,
 * places boxes with Health around it, taps keys and steps the engine, then checks health values
 * and the printed sound lines. Frames converts seconds into Engine.Step counts so that cooldowns
 * and laser flight times line up with frames. Value and AssertDamaged turn a target's health into
 * the damage it took.
 */
using System;
using Platformer2DPackage;
using R3;
using Source.Components.Combat;
using Source.Data;
using Source.StaticData;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Object = UnityEngine.Object;

namespace Source.Tests
{
    public class AttackTests
    {
        private const float Full = 100f;

        [Fact]
        public void Melee_HitsEachDamageableInTheFacingBox_OncePerCooldown_WithItsClip()
        {
            CharacterMovement2D player = Game.EnterLaboratory();
            Game.GroundUnder(player);
            PlayerStaticData data = Game.PlayerData;
            Vector2 reach = data.TargetCheckData.Offset;
            // A collider without Health sits in the same box, and front and alsoFront are still
            // hit, so the attack passes over it.
            Game.Box(player.Position + reach, new Vector2(0.5f, 0.5f), 8);
            Health front = Target(player.Position + reach, 8);
            Health alsoFront = Target(player.Position + reach + new Vector2(0.2f, 0f), 8);
            Health behind = Target(player.Position + new Vector2(-reach.x, reach.y), 8);

            // Tap fires the attack within the same call, so its sound is caught without any step.
            string sounds = Game.Output(() => Tap("j"));
            // The next tap comes one frame later, inside the melee cooldown, so front must keep
            // this value.
            float afterFirst = Value(front);
            Engine.Step();
            Tap("j");

            Assert.Contains("sound: melee volume 1", sounds);
            AssertDamaged(front, data.MeleeModeData);
            AssertDamaged(alsoFront, data.MeleeModeData);
            Assert.Equal(afterFirst, Value(front));
            Assert.Equal(Full, Value(behind));

            FaceLeft();
            // A full cooldown after turning, the third tap reaches only behind, and front stays
            // untouched.
            Engine.Step(Frames(data.MeleeModeData.Cooldown));
            Tap("j");

            AssertDamaged(behind, data.MeleeModeData);
            Assert.Equal(afterFirst, Value(front));
        }

        [Fact]
        public void Ranged_FiresAPooledLaser_ThatHitsOnceOrExpires_PassingOwnAndIgnoredLayers()
        {
            CharacterMovement2D player = Game.EnterLaboratory();
            Game.GroundUnder(player);
            PlayerStaticData data = Game.PlayerData;
            LaserProjectileData laser = Resources
                .Load<LaserProjectileSpawnerStaticData>("StaticData/LaserProjectileSpawnerStaticData").ProjectileData;
            // Switches to ranged. A new mode waits its whole cooldown, so one extra frame makes
            // sure the first shot is allowed.
            Tap("q");
            Engine.Step(Frames(data.RangeModeData.Cooldown) + 1);
            Vector2 spawn = player.Position + data.LaserProjectilesSpawnOffset;
            Health ownLayer = Target(spawn + new Vector2(1f, 0f), player.gameObject.layer);
            // Sits on the lowest layer set in IgnoreLayerMask, because TrailingZeroCount gives
            // that bit's index (a mask value of 4 would give layer 2). The laser must pass this
            // target and the own-layer one.
            Health ignored = Target(spawn + new Vector2(2f, 0f),
                System.Numerics.BitOperations.TrailingZeroCount(laser.IgnoreLayerMask.value));
            Health target = Target(spawn + new Vector2(3f, 0f), 8);

            string sounds = Game.Output(() => Tap("j"));
            // Lasers finds only active projectiles, and the Assert.Empty after the laser turns off
            // relies on that.
            LaserProjectile shot = Assert.Single(Lasers());
            Assert.Equal("Projectiles", shot.transform.parent.name);
            Assert.Equal(spawn, (Vector2)shot.transform.position);
            Engine.Step();

            Assert.Contains("sound: shoot volume 1", sounds);
            Assert.Equal(spawn.x + laser.Speed * Time.deltaTime, shot.transform.position.x, 3);
            // This is the flight time over three units plus five frames of margin. At speed 10 and
            // 0.02 s frames that is 15 + 5 = 20 steps.
            Engine.Step(Frames(3f / laser.Speed) + 5);
            AssertDamaged(target, data.RangeModeData);
            Assert.Equal(Full, Value(ownLayer));
            Assert.Equal(Full, Value(ignored));
            Assert.False(shot.gameObject.activeSelf);
            Assert.Empty(Lasers());

            FaceLeft();
            spawn = player.Position + new Vector2(-data.LaserProjectilesSpawnOffset.x, data.LaserProjectilesSpawnOffset.y);
            Tap("j");

            // The pool hands back the same deactivated instance, moved to the mirrored offset.
            Assert.Same(shot, Assert.Single(Lasers()));
            Assert.Equal(spawn, (Vector2)shot.transform.position);
            // Two frames short of its lifetime the laser is still active and has flown Speed times
            // that shorter time to the left. Three more steps end it.
            Engine.Step(Frames(laser.LifeDuration) - 2);
            Assert.True(shot.gameObject.activeSelf);
            Assert.Equal(spawn.x - laser.Speed * (laser.LifeDuration - 2 * Time.deltaTime), shot.transform.position.x, 2);
            Engine.Step(3);
            Assert.False(shot.gameObject.activeSelf);

            // A wall without Health stops the laser too, and it goes back to the pool.
            Game.Box(spawn + new Vector2(-2f, 0f), new Vector2(0.5f, 0.5f), 6);
            Tap("j");
            Engine.Step(Frames(2f / laser.Speed) + 5);
            Assert.False(shot.gameObject.activeSelf);
            Assert.Empty(Lasers());
            Engine.Step(Frames(data.RangeModeData.Cooldown));
            Tap("j");
            Assert.Same(shot, Assert.Single(Lasers()));
        }

        [Fact]
        public void SwitchMode_CyclesOncePerCooldown_AndTheNewModeWaitsItsFullCooldown()
        {
            CharacterMovement2D player = Game.EnterLaboratory();
            Game.GroundUnder(player);
            PlayerStaticData data = Game.PlayerData;
            Health target = Target(player.Position + data.TargetCheckData.Offset, 8);

            string sounds = Game.Output(() => Tap("q"));
            Engine.Step();
            // A second Q one frame later falls inside the switching cooldown, so there is no
            // select sound and no switch back.
            string again = Game.Output(() => Tap("q"));
            // With a ranged cooldown of F frames, this J comes F - 1 frames after the switch and
            // is refused. Two more frames make it F + 1, and the shot fires.
            Engine.Step(Frames(data.RangeModeData.Cooldown) - 2);
            Tap("j");

            Assert.Contains("sound: select volume 0.5", sounds);
            Assert.DoesNotContain("select", again);
            Assert.Empty(Lasers());
            Assert.Equal(Full, Value(target));
            Engine.Step(2);
            Tap("j");
            Assert.Single(Lasers());
            Assert.Equal(Full, Value(target));

            // Past the switching cooldown, the second mode wraps around to the first, melee.
            Engine.Step(Frames(data.AttackModeChangingCooldown));
            Tap("q");
            Engine.Step(Frames(data.MeleeModeData.Cooldown) + 1);
            float before = Value(target);
            Tap("j");
            Assert.InRange(before - Value(target), data.MeleeModeData.MinDamage, data.MeleeModeData.MaxDamage);
        }

        private static Health Target(Vector2 position, int layer)
        {
            var health = Game.Box(position, new Vector2(0.5f, 0.5f), layer).AddComponent<Health>();
            health.Initialize(Full);
            return health;
        }

        private static float Value(Health health)
        {
            float value = float.NaN;
            // Subscribes and disposes at once, relying on the subscription pushing the current
            // value synchronously. If nothing is pushed, NaN comes back and every comparison with
            // it fails.
            health.CurrentValue.Subscribe(current => value = current).Dispose();
            return value;
        }

        /// <summary>
        /// Assumes exactly one hit, since two hits could exceed MaxDamage and fail the range.
        /// </summary>
        private static void AssertDamaged(Health health, AttackModeData mode) =>
            Assert.InRange(Full - Value(health), mode.MinDamage, mode.MaxDamage);

        private static LaserProjectile[] Lasers() =>
            Object.FindObjectsByType<LaserProjectile>(FindObjectsSortMode.None);

        /// <summary>
        /// Rounds rather than truncates, so 0.5 s at 0.02 s per frame gives 25 even when the
        /// division lands at 24.999.
        /// </summary>
        private static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

        private static void Tap(string key)
        {
            Keyboard.current.Press(key);
            Keyboard.current.Release(key);
        }

        /// <summary>
        /// Turns left with a one-frame tap of A, then waits until the player stands still again.
        /// </summary>
        private static void FaceLeft()
        {
            Keyboard.current.Press("a");
            Engine.Step();
            Keyboard.current.Release("a");
            Engine.Step(5);
        }
    }
}
