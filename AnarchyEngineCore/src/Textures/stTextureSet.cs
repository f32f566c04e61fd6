/*
 * Groups the five textures for one material (diffuse, bump, specular, glow and reflection) into a
 * single value that can be passed as one argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AnarchyEngine.Core.Textures
    {
    /// <summary>
    /// Multi-Texture Set for use with bump mapping and specular mapping etc..
    /// </summary>
    public struct stTextureSet
        {
        public Texture2D myDiffuse;
        public Texture2D myBump;
        public Texture2D mySpecular;
        public Texture2D myGlow;
        public Texture2D myReflect;

        /// <summary>
        /// Each parameter is stored in the field with the matching name, in the same order as the
        /// parameters.
        /// </summary>
        public stTextureSet(Texture2D diffuse, Texture2D bump, Texture2D specular, Texture2D glow, Texture2D reflect)
            {
            // use value constructor:
            myDiffuse = diffuse;
            myBump = bump;
            mySpecular = specular;
            myGlow = glow;
            myReflect = reflect;
            }
        }
    }
