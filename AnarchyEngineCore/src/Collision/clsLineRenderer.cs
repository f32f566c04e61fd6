using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AnarchyEngine.Core.Collision
    {
    /// <summary>
    /// Draws one line segment with BasicEffect. GraphicsDevice must be set and Initialise called
    /// before Draw, or basicEffect is null.
    /// </summary>
    public class clsLineRenderer
        {
        // Refence to the graphics deivce
        protected GraphicsDevice objGraphics;
        protected VertexBuffer buffer;
        protected VertexDeclaration vertexDecl;
        BasicEffect basicEffect;

        private IndexBuffer _indexBuffer;
        private VertexPositionNormalTexture[] _vertices;

        // Properties:
        public GraphicsDevice GraphicsDevice
            {
            get { return objGraphics; }
            set { objGraphics = value; }
            }

        // Custom Methods - 
        public void Initialise()
            {
            basicEffect = new BasicEffect(objGraphics); ;
            }

        // Draw the vertices:
        private void CreateShape(Vector3 start, Vector3 end)
            {

            // Every Draw rebuilds both buffers for the given endpoints and releases the previous
            // ones.
            vertexDecl =
            VertexPositionNormalTexture.VertexDeclaration;

            _vertices = new VertexPositionNormalTexture[2];

            // Both vertices share one normal, so default lighting shades the whole line the same;
            // the texture coordinate is unused by this effect.
            _vertices[0] = new VertexPositionNormalTexture(start, Vector3.Forward, Vector2.One);
            _vertices[1] = new VertexPositionNormalTexture(end, Vector3.Forward, Vector2.One);
            // Create the buffer of vertex data
            if (buffer != null) buffer.Dispose();
            buffer = new VertexBuffer(objGraphics
            , vertexDecl, _vertices.Length
            , BufferUsage.None);

            // Apply the vertex array to the buffer
            buffer.SetData<VertexPositionNormalTexture>(_vertices);


            InitializeLineStrip();
            }

        // Sort out the indexs for the vertices:
        private void InitializeLineStrip()
            {
            short[] tempIB = {
                0,1,
            };

            // Size is a count of 16-bit indices.
            if (_indexBuffer != null) _indexBuffer.Dispose();
            _indexBuffer = new IndexBuffer(objGraphics, IndexElementSize.SixteenBits, tempIB.Length, BufferUsage.None);
            _indexBuffer.SetData(tempIB);
            }

        /// <summary>
        /// Draw never calls this; callers must set the declaration on the device themselves before
        /// drawing.
        /// </summary>
        public void SetVertexDeclaration()
            {

            // Set the Vertex Declaration (temporary) because we are using BasicEffect:
            objGraphics.VertexDeclaration = VertexPositionNormalTexture.VertexDeclaration;
            }

        // Draw the line:
        public void Draw(Vector3 start, Vector3 end, Color color, Matrix view, Matrix proj)
            {
            // Draw the shape:
            CreateShape(start, end);

            // Basic effect:
            basicEffect.EnableDefaultLighting();
            basicEffect.View = view;
            basicEffect.Projection = proj;
            basicEffect.Begin();

            // Draw using the basic effect:
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                {
                pass.Begin();

                // Setup the vertices
                objGraphics.Vertices[0].SetSource(buffer, 0, VertexPositionNormalTexture.SizeInBytes);

                objGraphics.Indices = _indexBuffer;

                // Set the world for the basic effect:
                basicEffect.World = Matrix.Identity;
                // Colour and world go in inside the pass, so CommitChanges is needed for them to
                // reach the shader before drawing.
                basicEffect.DiffuseColor = color.ToVector3();
                basicEffect.CommitChanges();

                // Draw using basicEffect:
                objGraphics.DrawIndexedPrimitives(PrimitiveType.LineStrip, 0, 0, 2, 0, 1);
                pass.End();
                }

            basicEffect.End();
            }
        }
    }
