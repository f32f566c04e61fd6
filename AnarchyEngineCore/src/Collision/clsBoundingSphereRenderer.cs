using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Collision
    {
    /// <summary>
    /// Draws a bounding sphere as a wireframe of three circles, one around each axis, with
    /// BasicEffect. GraphicsDevice must be set and Initialise called before Draw.
    /// </summary>
    public class clsBoundingSphereRenderer
        {
        // Segments per circle.
        private const int CIRCLESEGMENTS = 24;

        // Refence to the graphics deivce
        protected GraphicsDevice objGraphics;
        protected VertexBuffer buffer;
        BasicEffect basicEffect;

        // Properties:
        public GraphicsDevice GraphicsDevice
            {
            get { return objGraphics; }
            set { objGraphics = value; }
            }

        // Custom Methods - 
        /// <summary>
        /// Builds the three circles once, of radius 1 around the origin, as a line list; Draw
        /// scales and moves them onto each sphere.
        /// </summary>
        public void Initialise()
            {
            basicEffect = new BasicEffect(objGraphics);

            VertexPositionColor[] vertices = new VertexPositionColor[3 * CIRCLESEGMENTS * 2];
            int v = 0;
            for (int circle = 0; circle < 3; circle++)
                {
                for (int i = 0; i < CIRCLESEGMENTS; i++)
                    {
                    vertices[v++] = new VertexPositionColor(CirclePoint(circle, i), Color.White);
                    vertices[v++] = new VertexPositionColor(CirclePoint(circle, i + 1), Color.White);
                    }
                }

            buffer = new VertexBuffer(objGraphics, VertexPositionColor.VertexDeclaration, vertices.Length, BufferUsage.None);
            buffer.SetData<VertexPositionColor>(vertices);
            }

        // Point i of a circle: 0 in the XY plane, 1 in the XZ plane, 2 in the YZ plane.
        private Vector3 CirclePoint(int circle, int i)
            {
            float angle = MathHelper.TwoPi * i / CIRCLESEGMENTS;
            float a = (float)Math.Cos(angle);
            float b = (float)Math.Sin(angle);
            switch (circle)
                {
                case 0: return new Vector3(a, b, 0);
                case 1: return new Vector3(a, 0, b);
                default: return new Vector3(0, a, b);
                }
            }

        /// <summary>
        /// Draw never calls this; callers set the declaration before a batch of draws.
        /// </summary>
        public void SetVertexDeclaration()
            {
            objGraphics.VertexDeclaration = VertexPositionColor.VertexDeclaration;
            }

        // Draw the sphere:
        public void Draw(BoundingSphere sphere, Color color, Matrix view, Matrix proj)
            {
            // Unlit, so every line has the colour given.
            basicEffect.World = Matrix.CreateScale(sphere.Radius) * Matrix.CreateTranslation(sphere.Center);
            basicEffect.View = view;
            basicEffect.Projection = proj;
            basicEffect.DiffuseColor = color.ToVector3();
            basicEffect.Begin();

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                {
                pass.Begin();
                objGraphics.Vertices[0].SetSource(buffer, 0, VertexPositionColor.VertexDeclaration.VertexStride);
                objGraphics.DrawPrimitives(PrimitiveType.LineList, 0, 3 * CIRCLESEGMENTS);
                pass.End();
                }

            basicEffect.End();
            }
        }
    }
