/*
 * Loads a Texture2D through the game screen's content manager and exposes it with its real type.
 */
using System;

using AnarchyEngine;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Textures
{
    public class clsTexture2D : ObjectModel.clsObjectResource, iTexture2D
    {
        #region AnarchyEngine Methods

        public override void LoadContent(String resourceID)
        {
            // Needs GameScreen set first, since objGameScreen supplies the content manager.
            // Calling this again replaces the stored texture with whatever the manager returns for
            // the new ID.
            myResource = objGameScreen.Content.Load<Texture2D>(resourceID);
        }

        #endregion

        #region AnarchyEngine Properties

        /// <summary>
        /// Hides the base property, so only a reference typed as clsTexture2D gets a Texture2D.
        /// Through the base type, the same object comes back as object.
        /// </summary>
        public new Texture2D Resource
        {
            get { return (Texture2D)myResource; }
        }

        #endregion

        #region Constructor

        public clsTexture2D()
            : base()
        {

        }

        public clsTexture2D(ObjectModel.clsObjectBaseManager objectManager, string objectID)
            : base(objectManager, objectID)
        {

        }

        #endregion

    }

}
