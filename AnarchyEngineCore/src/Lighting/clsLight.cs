/*
 * Adds light settings to a 3D object: a light type that starts as Point, an RGBA colour vector
 * that starts at opaque white, and fall-off and power values that both start at 1.
 */
#region Using Directives

using AnarchyEngine.Core.ObjectModel;
using Microsoft.Xna.Framework;

#endregion

namespace AnarchyEngine.Core.Lighting
{
    public class clsLight : clsObject3D, iLight
    {
        protected enLightType myLightType = enLightType.Point;
        public enLightType LightType
        {
            get { return myLightType; }
            set { myLightType = value; }
        }
        /// <summary>
        /// A component of 1 means full intensity. The setter stores any value without clamping it.
        /// </summary>
        protected Vector4 myColor = new Vector4(1, 1, 1, 1);
        public Vector4 Color
        {
            get { return myColor; }
            set { myColor = value; }
        }

        protected float myFallOff = 1;
        public float FallOff
        {
            get { return myFallOff; }
            set { myFallOff = value; }
        }
        protected float myPower = 1;
        public float Power
        {
            get { return myPower; }
            set { myPower = value; }
        }

        public clsLight(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
        public clsLight() { }
    }
}
