using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.ObjectModel;

namespace AnarchyEngine.Core.Sprites
{
	// * CLASSES *****************************************************************

	//This Class Is Defines A Sheet Class That Inherits The Static Sprite Class. It Will Draw A Sheet Frame

	public class clsSpriteSheet : clsSpriteStatic, iSpriteSheet
	{
		// * ATTRIBUTES *****************************************************************

		int frame;
		/// <summary>
		/// FrameW and FrameH are the size in pixels of one cell. Frames are laid out left to right,
		/// then top to bottom, across the whole texture.
		/// </summary>
		int frameW;
		int frameH;

		// * PROPERTIES ************************************************************

		//Frame

		public int Frame
		{
			get
			{
				return frame;
			}
			set
			{
				frame = value;
			}
		}

		//Frame Width

		public int FrameW
		{
			get
			{
				return frameW;
			}
			set
			{
				frameW = value;
			}
		}

		//Frame Height

		public int FrameH
		{
			get
			{
				return frameH;
			}
			set
			{
				frameH = value;
			}
		}

		// * METHODS ********************************************************************

		//This Method Is Called When The Sheet Is Updated

		public override void Update(GameTime gameTime)
		{
			
		}

		//This Method Is Called When The Sheet Is Drawn

		public override void Draw(GameTime gameTime)
		{
			//Get Frame Rectangle

			Rectangle frameRect = GetFrameRect();

			//Define The Sprite Origin

			Vector2 spriteOrigin = new Vector2(frameW / 2, frameH / 2);

			//Check If We Have A Camera Defined

			if (myCamera != null)
			{
				//Check If We Are To Clip To Screen 

				if (myScreenClip == true)
				{
					//Check If we Are On Screen

					if (myCamera.IsOnScreen(this) == true)
					{
						//Draw Sprite

						objGameScreen.Game.SpriteBatch.Draw(myTexture.Resource, 
						  myCamera.ScreenPosition(this), frameRect, myColor,
						  MathHelper.ToRadians(myAngle), spriteOrigin, myScale, 
						  SpriteEffects.None, 0f);
					}
				}
				else
				{
					//Draw Sprite

					objGameScreen.Game.SpriteBatch.Draw(myTexture.Resource, 
					  myCamera.ScreenPosition(this), frameRect, myColor, 
					  MathHelper.ToRadians(myAngle), spriteOrigin, myScale, 
					  SpriteEffects.None, 0f);
				}
			}
			else
			{
				//Draw Sprite

				objGameScreen.Game.SpriteBatch.Draw(myTexture.Resource, myPosition, 
				  frameRect, myColor, MathHelper.ToRadians(myAngle), spriteOrigin, 
				  myScale, SpriteEffects.None, 0f);
			}
		}

		//This Method Gets The Current Frame Rectangle

		Rectangle GetFrameRect()
		{
			//Local Variables

			int cellX = 0;
			// Walks across the sheet one cell per frame, wrapping to the next row at the texture
			// width. Example: width 256, FrameW 64, Frame 5 steps 64, 128, 192, then wraps at 256
			// to (0, FrameH), then 64. The result is (64, FrameH).
			int cellY = 0;

			//Get The Current Frame

			for (int i = 0; i < frame; i++)
			{
				//Calculate Width

				cellX += frameW;

				//Check If Overflow

				if (cellX >= Texture.Resource.Width)
				{
					// The test is >= so that a cell starting exactly at the texture edge moves to
					// the next row instead of sampling past the right edge.
					cellX = 0;
					cellY += frameH;
				}
			}

			//Define The Sprite Out

			return new Rectangle(cellX, cellY, frameW, frameH);
		}
		// * CONSTRUCTORS ***************************************************************

		//This Constructor Is Used When Instantiated From A Object Manager.

		public clsSpriteSheet(clsObjectBaseManager objectManager, 
		  string objectID) :
		base(objectManager, objectID)
		{

		}

		//This Constructor Is Used When Not Instantiated From A Object Manager.

		public clsSpriteSheet()
		{

		}
	}
}
