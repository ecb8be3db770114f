/*
 * Checks movement frame by frame: running, braking, gravity, landing, jump buffer, coyote time,
 * jump cut and ceilings for the player, plus a robot built by hand with only a braking module.
 * Expected speeds are the data's rates times Frame, so each Engine.Step is taken as one 0.02 s
 * frame. The helpers place the player over ground, press Space, and report whether Velocity.y
 * turned positive.
 */
using System;
using Platformer2DPackage;
using Source.Data;
using Source.MovementModules;
using Source.StaticData;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Object = UnityEngine.Object;

namespace Source.Tests
{
    public class MovementTests
    {
        /// <summary>
        /// Must equal the engine's Time.deltaTime, because every expected speed below is a rate per
        /// second times this value.
        /// </summary>
        private const float Frame = 0.02f;

        [Fact]
        public void Running_AcceleratesToMaxSpeed_BrakesToZero_ScalesInTheAir_AndFacesTheLastDirection()
        {
            CharacterMovement2D player = Game.EnterLaboratory();
            GameObject ground = Game.GroundUnder(player);
            var data = Game.PlayerData.HorizontalMovementData;
            var sprite = player.GetComponent<SpriteRenderer>();

            Keyboard.current.Press("d");
            Engine.Step();
            Assert.Equal(data.Acceleration * Frame, player.Velocity.x, 4);
            Engine.Step(50);
            Assert.Equal(data.MaxSpeed, player.Velocity.x);
            Assert.False(sprite.flipX);

            Keyboard.current.Release("d");
            Engine.Step();
            Assert.Equal(data.MaxSpeed - data.Deceleration * Frame, player.Velocity.x, 4);
            Engine.Step(10);
            // Braking stops exactly at zero rather than reversing.
            Assert.Equal(0f, player.Velocity.x);

            Keyboard.current.Press("a");
            Engine.Step();
            Assert.True(sprite.flipX);
            Keyboard.current.Release("a");
            Engine.Step(10);
            // Releasing A keeps the flip, so the sprite faces the last direction.
            Assert.True(sprite.flipX);

            // Without ground, the air multipliers apply to both acceleration and braking.
            Object.Destroy(ground);
            Keyboard.current.Press("d");
            Engine.Step();
            Assert.Equal(data.Acceleration * data.AirAccelerationMultiplier * Frame, player.Velocity.x, 4);
            float speed = player.Velocity.x;
            Keyboard.current.Release("d");
            Engine.Step();
            Assert.Equal(Math.Max(0, speed - data.Deceleration * data.AirDecelerationMultiplier * Frame),
                player.Velocity.x, 4);
        }

        [Fact]
        public void Falling_Landing_Jumping_BufferCoyoteCutAndCeiling()
        {
            CharacterMovement2D player = Game.EnterLaboratory();
            var data = Game.PlayerData;
            JumpData jump = data.JumpData;
            float fallStep = data.MaxFallSpeed * Frame;

            // After the thirty falling frames of EnterLaboratory, the fall speed is capped at
            // MaxFallSpeed.
            Assert.Equal(-data.MaxFallSpeed, player.Velocity.y);

            // Lands on ground two units down and stays on it.
            float top = player.Position.y - 0.5f - 2f;
            Game.Box(new Vector2(player.Position.x, top - 0.5f), new Vector2(3f, 1f), 6);
            Engine.Step(30);
            // The code takes the feet as 0.5 below the centre, so resting on the box puts the
            // centre 0.5 above top.
            Assert.Equal(top + 0.5f, player.Position.y, 4);
            Assert.Equal(0f, player.Velocity.y);

            string sounds = Game.Output(() =>
            {
                Keyboard.current.Press("space");
                Engine.Step();
            });
            Assert.Equal(jump.JumpForce, player.Velocity.y);
            Assert.Contains("sound: jump volume 1", sounds);

            Keyboard.current.Release("space");
            Engine.Step();
            // The player gets one frame of gravity, then the release multiplies by
            // VariableJumpCutoff. For example, force 10, gravity scale 20 and cutoff 0.5 give (10
            // - 0.4) * 0.5 = 4.8.
            Assert.Equal((jump.JumpForce - data.GravityScale * Frame) * jump.VariableJumpCutoff, player.Velocity.y, 3);

            // A press shortly before landing is kept until the landing; one made earlier is dropped.
            float groundX = player.Position.x;
            // fallStep is one frame of falling at max speed, so the press comes about two frames
            // before landing in the first case and six in the second.
            Assert.True(JumpsWhenPressedAbove(player, groundX, top, fallStep * 2));
            Assert.False(JumpsWhenPressedAbove(player, groundX, top, fallStep * 6));

            // Coyote time: a press soon after running off the edge still jumps, a later one does not.
            Assert.True(JumpsAfterRunningOffTheEdge(player, groundX, top, jump.CoyoteTime / 2));
            Assert.False(JumpsAfterRunningOffTheEdge(player, groundX, top, jump.CoyoteTime + Frame));

            // A box over the head stops the rise.
            StandOn(player, groundX, top);
            float ceiling = top + 2f;
            Game.Box(new Vector2(groundX, ceiling + 0.5f), new Vector2(3f, 1f), 6);
            Keyboard.current.Press("space");
            float peak = player.Position.y;
            for (int frame = 0; frame < 40; frame++)
            {
                Engine.Step();
                peak = Math.Max(peak, player.Position.y);
            }

            // Taking the head as 0.5 above the centre, the rise may pass the ceiling by at most
            // one frame of JumpForce.
            Assert.True(peak + 0.5f <= ceiling + jump.JumpForce * Frame);
            Assert.Equal(top + 0.5f, player.Position.y, 4);
        }

        [Fact]
        public void FastRobotMovement_OnlyBrakes()
        {
            Engine.Reset();
            var robot = new GameObject("Robot");
            robot.AddComponent<Rigidbody2D>();
            var movement = robot.AddComponent<CharacterMovement2D>();
            movement.Initialize();
            var enemyData = Resources.Load<EnemyStaticData>("StaticData/Enemies/FastRobotStaticData");
            var data = Game.PlayerData.HorizontalMovementData;
            // Ground checks use the robot's own data, while the speeds come from the player's
            // horizontal data.
            var collisionCheck = new CollisionCheckModule(enemyData.GroundCheckData, enemyData.CeilingCheckData);
            movement.AddModule(collisionCheck);
            movement.AddModule(new FastRobotHorizontalMovementModule(collisionCheck, data));
            GameObject ground = Game.GroundUnder(movement);

            movement.Velocity.x = data.MaxSpeed;
            Engine.Step();
            Assert.Equal(data.MaxSpeed - data.Deceleration * Frame, movement.Velocity.x, 4);
            Engine.Step(20);
            Assert.Equal(0f, movement.Velocity.x);

            Object.Destroy(ground);
            movement.Velocity.x = -data.MaxSpeed;
            Engine.Step();
            Assert.Equal(-data.MaxSpeed + data.Deceleration * data.AirDecelerationMultiplier * Frame,
                movement.Velocity.x, 4);
        }

        /// <summary>
        /// Falls onto the ground at top with Space pressed from the given height, after a fifth of
        /// a second of falling, so no coyote time is left.
        /// </summary>
        private static bool JumpsWhenPressedAbove(CharacterMovement2D player, float groundX, float top, float height)
        {
            const int fallFrames = 10;
            float maxFallSpeed = Game.PlayerData.MaxFallSpeed;
            // Starts ten frames of max fall above the press height, so after fallFrames it is
            // exactly height above the ground.
            player.Position = new Vector2(groundX, top + 0.5f + height + maxFallSpeed * Frame * fallFrames);
            player.Velocity.y = -maxFallSpeed;
            Engine.Step(fallFrames);
            Keyboard.current.Press("space");
            Engine.Step(10);
            Keyboard.current.Release("space");
            // Still rising after ten frames means a jump happened in that window, while a resting
            // player has zero vertical speed.
            return player.Velocity.y > 0;
        }

        private static bool JumpsAfterRunningOffTheEdge(CharacterMovement2D player, float groundX, float top, float delay)
        {
            // Stands one unit right of centre on the three-unit ground, half a unit from its right
            // edge.
            StandOn(player, groundX + 1f, top);
            Keyboard.current.Press("d");
            // Runs right until the vertical speed leaves zero, capped at 100 frames.
            for (int frame = 0; frame < 100 && player.Velocity.y == 0; frame++)
                Engine.Step();
            Keyboard.current.Release("d");

            // Steps one short of the delay, so the press lands in the frame the delay ends. A 0.1
            // s delay gives 5 frames: 4 steps, then the pressed one.
            Engine.Step(Mathf.RoundToInt(delay / Frame) - 1);
            Keyboard.current.Press("space");
            Engine.Step();
            Keyboard.current.Release("space");
            bool jumped = player.Velocity.y > 0;
            // Falls on until a press that did not jump is no longer kept.
            Engine.Step(10);
            return jumped;
        }

        private static void StandOn(CharacterMovement2D player, float x, float top)
        {
            player.Position = new Vector2(x, top + 0.5f);
            player.Velocity = Vector2.zero;
            Engine.Step(10);
        }
    }
}
