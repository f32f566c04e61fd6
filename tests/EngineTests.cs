/*
 * Checks engine helpers directly, without running a game: controller presses from old and new
 * input states, angle arithmetic in degrees, 2D facing across the 0/360 wrap, and yaw read back
 * from 3D rotations.
 */
using AnarchyEngine.Core.Controller;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Nebulon.Tests
{
    public class EngineTests
    {
        [Fact]
        public void ControllerCountsAPressOnlyOnTheFrameItStarts()
        {
            clsController controller = new clsController();
            // With an empty old state and Up held in the new one, the press starts this frame;
            // Down is not held, so MenuDown stays false.
            controller.oldKeyboardState = new KeyboardState();
            controller.newKeyboardState = new KeyboardState(Keys.Up);
            Assert.True(controller.MenuUp);
            Assert.False(controller.MenuDown);

            // Once the old state also holds Up, the key is held rather than newly pressed, so
            // MenuUp turns false.
            controller.oldKeyboardState = controller.newKeyboardState;
            Assert.False(controller.MenuUp);

            controller.oldGamePadState = new GamePadState();
            // Start alone answers both MenuSelect and PauseGame.
            controller.newGamePadState = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Start);
            Assert.True(controller.MenuSelect);
            Assert.True(controller.PauseGame);
            controller.oldGamePadState = controller.newGamePadState;
            Assert.False(controller.MenuSelect);
        }

        [Fact]
        public void AnglesGiveScreenBearingsAndWrap()
        {
            Assert.Equal(0f, Angles.AngleToTarget(Vector2.Zero, new Vector2(5, 0)), 3);
            // Bearings turn from +X toward +Y, so +Y is 90; going from (1,1) to (1,-4) points
            // along -Y and gives 270.
            Assert.Equal(90f, Angles.AngleToTarget(Vector2.Zero, new Vector2(0, 5)), 3);
            Assert.Equal(270f, Angles.AngleToTarget(new Vector2(1, 1), new Vector2(1, -4)), 3);
            Assert.Equal(350f, Angles.WrapAngle(-10f), 3);
            Assert.Equal(10f, Angles.WrapAngle(730f), 3);
            // From 350 to 10 the short way across the wrap is 20 degrees; GetAngle gives the long
            // way round, 340.
            Assert.Equal(20f, Angles.GetShortAngle(350f, 10f), 3);
            Assert.Equal(340f, Angles.GetAngle(350f, 10f), 3);
        }

        [Fact]
        public void ObjectFacesATargetAcrossTheWrapPoint()
        {
            clsObject2D ship = new clsObject2D();
            ship.Angle = 355f;
            // (100,5) lies about 3 degrees from bearing 0, under 8 degrees from 355 across the
            // wrap; (0,100) lies at 90.
            Assert.True(ship.Facing(10f, new Vector2(100, 5)));
            Assert.False(ship.Facing(10f, new Vector2(0, 100)));
        }

        [Fact]
        public void OrientateLevelsOutToAUnitRotationWithTheSameHeading()
        {
            clsObject3D obj = new clsObject3D();
            obj.Rotation = Quaternion.CreateFromYawPitchRoll(MathHelper.ToRadians(30), MathHelper.ToRadians(40), 0);

            obj.Orientate(1);

            Assert.Equal(1f, obj.Rotation.Length(), 4);
            Assert.Equal(30f, obj.Yaw, 2);
        }

        [Fact]
        public void QuaternionYawComesBackInEveryQuadrant()
        {
            clsObject3D obj = new clsObject3D();
            // There is one yaw per quadrant, so 200 and 300 must come back in 0..360 rather than
            // as negative angles.
            foreach (float yaw in new[] { 30f, 120f, 200f, 300f })
            {
                obj.Rotation = Quaternion.CreateFromYawPitchRoll(MathHelper.ToRadians(yaw), 0, 0);
                Assert.Equal(yaw, obj.Yaw, 2);
            }
        }
    }
}
