/*
 * Typed manager for 2D cameras: it reuses the generic 2D object manager, sets myType to
 * clsCamera2D in both constructors, and Object casts whatever the base lookup returns for a key to
 * clsCamera2D.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AnarchyEngine.Core.ObjectModel;


namespace AnarchyEngine.Core.Camera
{
    public class clsCamera2DManager : clsObject2DManager, iCamera2DManager
    {
        public new clsCamera2D Object(String objectKey)
        {
            // If the object stored under this key is not a clsCamera2D, the cast throws
            // InvalidCastException; a null result passes through as null.
            return (clsCamera2D)base.Object(objectKey);
        }
        public clsCamera2DManager(clsObjectBaseManager objectManager, String objectID)
            : base(objectManager, objectID)
        {
            myType = typeof(clsCamera2D);
        }
        public clsCamera2DManager()
            : base()
        {
            myType = typeof(clsCamera2D);
        }
    }
}
