/*
 * Builds a quad covering the whole clip space from -1 to 1, with texture coordinates running from
 * (0,0) at the top left to (1,1) at the bottom right, for drawing a pass across the full screen.
 * PrepareGraphicsDevice binds its buffers and sets render state, and Render only issues the draw,
 * so the first call must come before the second whenever other drawing has changed the device.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Game;

namespace AnarchyEngine.Core.PostProcess
{
    public class clsFullScreenQuad
    {
        private clsGameBase objGame;
        private VertexPositionTexture[] fsVertices;
        private VertexDeclaration fsVertexDeclaration;
        private VertexBuffer fsVB;
        private IndexBuffer fsIB;
        
        #region Constructors
        public clsFullScreenQuad(clsGameBase objGame)
        {
            this.objGame = objGame;

            fsVertexDeclaration = VertexPositionTexture.VertexDeclaration;
            fsVertices = new VertexPositionTexture[4];

            int i = 0;

            // Corner order is top-left, top-right, bottom-left, bottom-right; the indices below
            // refer to these positions.
            fsVertices[i++] = new VertexPositionTexture(new Vector3(-1, 1, 0f), new Vector2(0, 0));
            fsVertices[i++] = new VertexPositionTexture(new Vector3(1, 1, 0f), new Vector2(1, 0));
            fsVertices[i++] = new VertexPositionTexture(new Vector3(-1, -1, 0f), new Vector2(0, 1));
            fsVertices[i++] = new VertexPositionTexture(new Vector3(1, -1, 0f), new Vector2(1, 1));

            fsVB = new VertexBuffer(objGame.GraphicsDevice, fsVertexDeclaration, 4, BufferUsage.None);
            fsVB.SetData<VertexPositionTexture>(fsVertices);

            List<short> Indices = new List<short>();

            // Triangles 0,1,2 and 2,1,3 both run clockwise on screen, so counter-clockwise culling
            // keeps them.
            Indices.Add((short)0);
            Indices.Add((short)1);
            Indices.Add((short)2);
            Indices.Add((short)2);
            Indices.Add((short)1);
            Indices.Add((short)3);

            // Room for the six 16-bit indices above.
            fsIB = new IndexBuffer(objGame.GraphicsDevice, IndexElementSize.SixteenBits, 6, BufferUsage.None);
            fsIB.SetData<short>(Indices.ToArray());
        }
        #endregion

        #region Public Methods
        public void PrepareGraphicsDevice()
        {
            objGame.GraphicsDevice.VertexDeclaration = fsVertexDeclaration;
            objGame.GraphicsDevice.Vertices[0].SetSource(fsVB, 0, VertexPositionTexture.SizeInBytes);
            objGame.GraphicsDevice.Indices = fsIB;

            objGame.GraphicsDevice.RenderState.CullMode = CullMode.CullCounterClockwiseFace;
            // Depth writes are turned off so the quad does not overwrite the depth buffer.
            objGame.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;
        }
        #endregion

        #region Render Methods
        public void Render()
        {
            // Draws four vertices as two triangles from the buffers bound in
            // PrepareGraphicsDevice.
            objGame.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, 4, 0, 2);
        }
        #endregion
    }
}
