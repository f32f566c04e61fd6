using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.Controller
{
	// * CLASSES ******************************************************************

	//This Class Defines A Game Controller Class.

	public class clsController
	{
		// * ATTRIBUTES ****************************************************************

		//Controller States
		public KeyboardState newKeyboardState;
		/// <summary>
		/// The old and new states allow edge detection: an input counts only on the frame it
		/// changes. Poll must run exactly once per frame, or presses are missed or repeated.
		/// </summary>
		public KeyboardState oldKeyboardState;
		public GamePadState newGamePadState;
		public GamePadState oldGamePadState;

		//Controller Index

		public PlayerIndex playerIndex;

		// * PROPERTIES **************************************************************

		//This Property Gets And Sets The Controller Index

		public PlayerIndex PlayerIndex
		{
			get
			{
				return playerIndex;
			}
			set
			{
				playerIndex = value;
			}
		}

		//This Property Returns True If The Gamepad is Connected

		public bool Connected
		{
			get
			{
				return newGamePadState.IsConnected;
			}
		}

		//This Property Returns True If Up Was Pressed In A Menu

		public bool MenuUp
		{
			get
			{
				// The stick counts only when it crosses from at-or-below zero to above zero.
				// Holding it up does not scroll repeatedly.
				if (IsNewKeyPress(Keys.Up) == true || 
					(newGamePadState.DPad.Up == ButtonState.Pressed && 
					 oldGamePadState.DPad.Up == ButtonState.Released) || 
					(newGamePadState.ThumbSticks.Left.Y > 0 && 
					 oldGamePadState.ThumbSticks.Left.Y <= 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		//This Property Returns True If Down Was Pressed In A Menu

		public bool MenuDown
		{
			get
			{
				if (IsNewKeyPress(Keys.Down) == true ||
					(newGamePadState.DPad.Down == ButtonState.Pressed && 
					 oldGamePadState.DPad.Down == ButtonState.Released) ||
					 (newGamePadState.ThumbSticks.Left.Y < 0 && 
					 oldGamePadState.ThumbSticks.Left.Y >= 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

        //This Property Returns True If Select Was Pressed In A Menu

		public bool MenuSelect
		{
			get
			{
				if (IsNewKeyPress(Keys.Space) == true ||
					IsNewKeyPress(Keys.Enter) == true ||
					(newGamePadState.Buttons.A == ButtonState.Pressed &&
					oldGamePadState.Buttons.A == ButtonState.Released)||
					(newGamePadState.Buttons.Start == ButtonState.Pressed &&
					oldGamePadState.Buttons.Start == ButtonState.Released))
				{
					return true;
				}
				else
				{
					return false;
				}
            }
        }
		
		//This Property Returns True If Cancel Was Pressed In A Menu

		public bool MenuCancel
		{
			get
			{
				if (IsNewKeyPress(Keys.Escape) == true ||
					(newGamePadState.Buttons.B == ButtonState.Pressed &&
					oldGamePadState.Buttons.B == ButtonState.Released) || 
					(newGamePadState.Buttons.Back == ButtonState.Pressed &&
					oldGamePadState.Buttons.Back == ButtonState.Released))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		//This Property Returns True If Start / Pause Was Pressed

		public bool PauseGame
		{
			get
			{
				// Escape and Back also trigger MenuCancel, so one press can report both.
				if (IsNewKeyPress(Keys.Escape) == true ||
					(newGamePadState.Buttons.Back == ButtonState.Pressed &&
					 oldGamePadState.Buttons.Back == ButtonState.Released) ||
					 (newGamePadState.Buttons.Start == ButtonState.Pressed &&
					 oldGamePadState.Buttons.Start == ButtonState.Released))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		//This Property Returns The Left Thumb StickAngle As A Radian

		public float StickAngleLeft
		{
			get
			{
				Vector2 Direction = newGamePadState.ThumbSticks.Left;
				// The gamepad reports up as positive Y, while screen Y grows downward. The value
				// is flipped so the angle matches screen space.
				Direction.Y = Direction.Y * -1;

				return Angles.AngleToTarget(new Vector2(0, 0), Direction);
			}
		}

		//This Property Returns The Right Thumb StickAngle As A Radian

		public float StickAngleRight
		{
			get
			{
				Vector2 Direction = newGamePadState.ThumbSticks.Right;
				Direction.Y = Direction.Y * -1;

				return Angles.AngleToTarget(new Vector2(0, 0), Direction);
			}
		}

		//This Property Returns The Left Stick Velocity

		public float StickVelocityLeft
		{
			get
			{
				//Get left Thumbstick Direction

				Vector2 direction = newGamePadState.ThumbSticks.Left;

				// Uses the larger axis, not the vector length. Example: (0.6, -0.8) gives 0.8.
				float dirMaxX = Math.Abs(direction.X);
				float dirMaxY = Math.Abs(direction.Y);

				return Math.Max(dirMaxX, dirMaxY);
			}
		}

		//This Property Returns The Right Stick Velocity

		public float StickVelocityRight
		{
			get
			{
				//Get Right Thumbstick Direction

				Vector2 direction = newGamePadState.ThumbSticks.Right;

				float dirMaxX = Math.Abs(direction.X);
				float dirMaxY = Math.Abs(direction.Y);

				return Math.Max(dirMaxX, dirMaxY);
			}
		}

		// * METHODS *****************************************************************

		//This Method Polls The Controller Hardware

		public void Poll()
		{
			//Keyboard States

			oldKeyboardState = newKeyboardState;
			// The current state is copied to old before reading the hardware. Reversing the order
			// would make old equal new, and no press would ever register.
			newKeyboardState = Keyboard.GetState();

			//Gamepad State

			oldGamePadState = newGamePadState;
			newGamePadState = GamePad.GetState(playerIndex);
		}

		//This Method Returns Key Presses
		
		public bool IsNewKeyPress(Keys key)
		{
			return (newKeyboardState.IsKeyDown(key) == true &&
					oldKeyboardState.IsKeyUp(key) == true);
		}
	}
}
