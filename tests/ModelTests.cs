/*
 * Checks model import and export and box collision. MilkShape text is read from a test data file
 * and from an export, and a small binary M2 is built byte by byte in the layout clsM2 reads, then
 * loaded directly and round-tripped through MilkShape. Loads run under a German culture, so number
 * parsing must not depend on the current culture. LoadMilkShape needs a running game, which
 * GameRunner supplies for one frame.
 */
using System;
using System.Globalization;
using System.IO;
using AnarchyEngine.Core.Collision;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.Models;
using AnarchyEngine.Core.Models.Importers;
using Microsoft.Xna.Framework;
using Xunit;

namespace Nebulon.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Runs a bare engine game for one frame and hands it to load; the importer reports its
        /// progress to the game.
        /// </summary>
        private static clsModel LoadMilkShape(string fileName)
        {
            clsModel model = null;
            // The model is captured from inside the callback, so it is only set once RunOnce has
            // invoked it.
            GameRunner.RunOnce(game => model = clsMilkShapeAscii.Load(fileName, game));
            return model;
        }

        /// <summary>
        /// Runs test where a comma separates the decimals.
        /// </summary>
        private static void InGerman(Action test)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German writes decimals with a comma, so importers and exporters that used the
            // current culture would misread or miswrite floats.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                test();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Writes a small M2 in the order clsM2 reads it: a 4-vertex square (submesh 0) and a
        /// triangle (submesh 1), the view's index list reversing the square's four vertices, and
        /// two bones, the root moving and the child turning at 0, 667 and 1333 ms.
        /// </summary>
        private static void WriteM2(string fileName)
        {
            // The first four positions form the square and the last three the triangle; every
            // value is small, since the loader scales up by 50.
            Vector3[] positions =
            {
                new Vector3(-0.02f, -0.02f, 0), new Vector3(0.02f, -0.02f, 0), new Vector3(0.02f, 0.02f, 0),
                new Vector3(-0.02f, 0.02f, 0), new Vector3(0, 0, 0.01f), new Vector3(0.01f, 0, 0.04f),
                new Vector3(-0.01f, 0, 0.04f),
            };
            // indexList maps view indices to vertices and triangles indexes indexList; for
            // example, triangle index 3 maps to vertex 0, so 3,2,1 yields 0,1,2.
            ushort[] indexList = { 3, 2, 1, 0, 4, 5, 6 };
            ushort[] triangles = { 3, 2, 1, 3, 1, 0, 4, 5, 6 };
            uint[] times = { 0, 667, 1333 };

            using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
            {
                // The header words are collected while writing and stored after the 8-byte magic
                // and version once every offset is known.
                uint[] header = new uint[43];
                w.Write("MD20".ToCharArray());
                w.Write(new byte[] { 0, 1, 0, 0 });
                // Data starts beyond the reserved header area; seeking past the end and writing
                // fills the gap with zeros.
                w.Seek(8 + 43 * 4 + 14 * 4 + 22 * 4, SeekOrigin.Begin);

                header[15] = (uint)positions.Length;
                header[16] = (uint)w.BaseStream.Position;
                for (int i = 0; i < positions.Length; i++)
                {
                    w.Write(positions[i].X); w.Write(positions[i].Y); w.Write(positions[i].Z);
                    // Each vertex is position, weight bytes, bone bytes (bone 0 for the square, 1
                    // for the triangle), normal (0,0,1), two texture coordinates and two zero
                    // floats.
                    w.Write(new byte[] { 255, 0, 0, 0 });
                    w.Write(new byte[] { (byte)(i < 4 ? 0 : 1), 0, 0, 0 });
                    w.Write(0f); w.Write(0f); w.Write(1f);
                    // Texture coordinates come from the position: vertex 5 at (0.01,0,0.04) gets
                    // 0.01*25+0.5 = 0.75 and 0*25+0.5 = 0.5.
                    w.Write(positions[i].X * 25 + 0.5f); w.Write(positions[i].Y * 25 + 0.5f);
                    w.Write(0f); w.Write(0f);
                }

                // Bones: the animation blocks' offsets are patched once their data is written.
                header[11] = 2;
                header[12] = (uint)w.BaseStream.Position;
                long[] blocks = new long[2];
                for (int b = 0; b < 2; b++)
                {
                    // The parent is written as b - 1, so the root gets -1 and the child gets 0.
                    w.Write(0u); w.Write(0u); w.Write((short)(b - 1)); w.Write((ushort)0); w.Write(0u);
                    // Each bone has three 28-byte animation blocks, two shorts and six zero words
                    // each, followed by a pivot whose z differs per bone.
                    blocks[b] = w.BaseStream.Position;
                    for (int k = 0; k < 3; k++)
                    {
                        w.Write((short)0); w.Write((short)-1);
                        for (int n = 0; n < 6; n++) w.Write(0u);
                    }
                    w.Write(0f); w.Write(0f); w.Write(b == 0 ? 0.01f : 0.03f);
                }
                // writeBlock appends the time stamps and then the values, then goes back and fills
                // the block's last four words (count, time offset, count, value offset) and
                // returns to the end.
                Action<long, Action> writeBlock = (block, values) =>
                {
                    long timeStamps = w.BaseStream.Position;
                    foreach (uint t in times) w.Write(t);
                    long valuesAt = w.BaseStream.Position;
                    values();
                    long end = w.BaseStream.Position;
                    // Skipping 12 bytes passes the block's two shorts and its first two words.
                    w.Seek((int)block + 12, SeekOrigin.Begin);
                    w.Write(3u); w.Write((uint)timeStamps); w.Write(3u); w.Write((uint)valuesAt);
                    w.Seek((int)end, SeekOrigin.Begin);
                };
                // The root's translations (x, y, z with z up), then the child's rotations as
                // packed quaternions: the identity, a quarter turn, the identity.
                writeBlock(blocks[0], () =>
                {
                    foreach (float z in new[] { 0f, 0.02f, 0f }) { w.Write(0f); w.Write(0f); w.Write(z); }
                });
                // blocks[1] + 28 is the child's second block, 28 bytes past its first; its first
                // and third blocks keep zero counts.
                writeBlock(blocks[1] + 28, () =>
                {
                    foreach (short[] q in new[] { new short[] { 32767, 32767, 32767, 0 }, new short[] { -9597, 32767, 32767, -9597 }, new short[] { 32767, 32767, 32767, 0 } })
                        foreach (short s in q) w.Write(s);
                });

                // The view, its lists and two submeshes.
                header[17] = 1;
                header[18] = (uint)w.BaseStream.Position;
                // The view itself is eleven words (44 bytes), so its lists start right after it.
                uint lists = header[18] + 11 * 4;
                w.Write((uint)indexList.Length); w.Write(lists);
                w.Write((uint)triangles.Length); w.Write(lists + (uint)indexList.Length * 2);
                w.Write(0u); w.Write(0u);
                // Two submeshes are stored after both lists, each list entry being two bytes.
                w.Write(2u); w.Write(lists + (uint)(indexList.Length + triangles.Length) * 2);
                w.Write(0u); w.Write(0u); w.Write(0u);
                foreach (ushort i in indexList) w.Write(i);
                foreach (ushort i in triangles) w.Write(i);
                // The square covers vertices 0–3 and triangle indices 0–5; the triangle covers
                // vertices 4–6 and indices 6–8.
                foreach (ushort[] sub in new[] { new ushort[] { 0, 4, 0, 6 }, new ushort[] { 4, 3, 6, 3 } })
                {
                    w.Write(0u);
                    foreach (ushort u in sub) w.Write(u);
                    for (int n = 0; n < 4; n++) w.Write((ushort)0);
                    for (int n = 0; n < 7; n++) w.Write(0f);
                }

                w.Seek(8, SeekOrigin.Begin);
                // With the header words stored at offset 8, the file is complete when the writer
                // closes.
                foreach (uint u in header) w.Write(u);
            }
        }

        [Fact]
        public void MilkShapeImportReadsMeshesBonesAndKeys()
        {
            clsModel model = null;
            // lamp.txt is copied beside the test binaries under Data.
            InGerman(() => model = LoadMilkShape(Path.Combine(AppContext.BaseDirectory, "Data", "lamp.txt")));

            Assert.Equal(30, model.FrameCount);
            Assert.Equal(enModelType.Skinned, model.ModelType);
            Assert.Equal(new[] { "Base", "Arm" }, model.Meshes.ConvertAll(m => m.myName));
            Assert.Equal(new[] { 4, 5 }, model.Meshes.ConvertAll(m => m.myVertices.Count));
            Assert.Equal(new[] { 1, 4 }, model.Meshes.ConvertAll(m => m.myNormals.Count));
            Assert.Equal(new[] { 2, 4 }, model.Meshes.ConvertAll(m => m.myTriangles.Count));
            clsVertex apex = model.Meshes[1].myVertices[4];
            Assert.Equal(new Vector3(0, 3, 0), apex.myPosition);
            Assert.Equal(new Vector2(0.5f, 0.5f), apex.myTexCoord);
            // The apex is bound to the second bone, the Arm.
            Assert.Equal(1, apex.myBoneIndex);
            // The normal comes from the last triangle that names the vertex.
            Assert.Equal(model.Meshes[1].myNormals[3], apex.myNormal);
            // Triangle indices are stored in a Vector3, one component per corner.
            Assert.Equal(new Vector3(1, 4, 2), model.Meshes[1].myTriangles[1].myVertexIndices);

            Assert.Equal(2, model.Bones.Count);
            clsBone arm = model.Bones[1];
            Assert.Equal("Arm", arm.myName);
            Assert.Equal("Root", arm.myParentName);
            Assert.Equal(new Vector3(0, 1.5f, 0), arm.myPosition);
            // The root has two position keys and one rotation key.
            Assert.Equal(new[] { 2, 1 }, new[] { model.Bones[0].myPositionKeys.Count, model.Bones[0].myRotationKeys.Count });
            Assert.Equal(15f, model.Bones[0].myPositionKeys[1].myTime);
            Assert.Equal(new Vector3(0, 1, 0), model.Bones[0].myPositionKeys[1].myOffSet);
            Assert.Equal(new[] { 1f, 10f, 20f }, arm.myRotationKeys.ConvertAll(k => k.myTime));
            Assert.Equal(0.785398f, arm.myRotationKeys[1].myOffSet.Z);
        }

        [Fact]
        public void M2ImportReadsVerticesAndTrianglesThroughTheView()
        {
            string fileName = Path.GetTempFileName();
            WriteM2(fileName);
            clsM2 m2 = new clsM2();
            m2.Load(fileName);

            // All seven vertices are loaded, including the four the view's index list reverses.
            Assert.Equal(7, m2.Vertices.Count);
            // Y and Z change places and everything grows by 50.
            Assert.Equal(new Vector3(1, 0, 1), m2.Vertices[2].Position);
            Assert.Equal(new Vector3(0.5f, 2, 0), m2.Vertices[5].Position);
            Assert.Equal(Vector3.Up, m2.Vertices[5].Normal);
            Assert.Equal(new Vector2(0.75f, 0.5f), m2.Vertices[5].TextureCoordinate);
            // Each triangle index is passed through indexList, which turns 3,2,1 / 3,1,0 / 4,5,6
            // into the order asserted here.
            Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 5, 6 }, m2.Indices);
            File.Delete(fileName);
        }

        [Fact]
        public void M2ExportLoadsBackWithTheSameVerticesAndTriangles()
        {
            string fileName = Path.GetTempFileName();
            WriteM2(fileName);
            clsM2 m2 = new clsM2();
            m2.Load(fileName);
            clsModel model = null;
            InGerman(() =>
            {
                // The export overwrites the M2 file in place with MilkShape text, which is then
                // read back.
                m2.Export(fileName, enM2_ExportFormat.MilkShapeAscii);
                model = LoadMilkShape(fileName);
            });
            // Nothing keeps the file open.
            new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

            Assert.Equal(2, model.Meshes.Count);
            int first = 0;
            foreach (clsMesh mesh in model.Meshes)
            {
                // Meshes are compared in order against consecutive runs of the M2's vertices, so
                // first counts where each mesh starts.
                for (int v = 0; v < mesh.myVertices.Count; v++)
                {
                    Assert.Equal(m2.Vertices[first + v].Position, mesh.myVertices[v].myPosition);
                    Assert.Equal(m2.Vertices[first + v].TextureCoordinate, mesh.myVertices[v].myTexCoord);
                }
                first += mesh.myVertices.Count;
            }
            Assert.Equal(7, first);
            // Triangles come back reversed (CreateModel reverses them again) and counted from
            // their mesh's first vertex.
            Assert.Equal(new Vector3(2, 1, 0), model.Meshes[0].myTriangles[0].myVertexIndices);
            // The second triangle 0,2,3 comes back as 3,2,0, and the triangle mesh's 4,5,6 becomes
            // 0,1,2 counted from vertex 4, reversed to 2,1,0.
            Assert.Equal(new Vector3(3, 2, 0), model.Meshes[0].myTriangles[1].myVertexIndices);
            Assert.Equal(new Vector3(2, 1, 0), model.Meshes[1].myTriangles[0].myVertexIndices);

            // Frames run to the last time stamp (1333 ms, 10 ms a frame).
            Assert.Equal(134, model.FrameCount);
            // Only the root's translations and the child's rotations were filled in; the empty
            // blocks give no keys.
            Assert.Equal(new[] { 3, 0, 0, 3 }, new[] { model.Bones[0].myPositionKeys.Count, model.Bones[0].myRotationKeys.Count, model.Bones[1].myPositionKeys.Count, model.Bones[1].myRotationKeys.Count });
            // A key at 667 ms falls at frame 66.7 at 10 ms a frame.
            Assert.Equal(66.7f, model.Bones[1].myRotationKeys[1].myTime, 3);
            File.Delete(fileName);
        }

        [Fact]
        public void OrientedBoxesOverlapOnlyWhenNoAxisSeparatesThem()
        {
            // Both boxes span -1 to 1 on every axis before any transform.
            clsObjectOrientedBoundingBox a = new clsObjectOrientedBoundingBox(-Vector3.One, Vector3.One);
            clsObjectOrientedBoundingBox b = new clsObjectOrientedBoundingBox(-Vector3.One, Vector3.One);

            // 2.2 apart the boxes miss; turned 45 degrees, b's corner reaches 2.2 - 1.41 into a.
            b.Transforms = Matrix.CreateTranslation(2.2f, 0, 0);
            // Unrotated, b's near face sits at 1.2 against a's face at 1, leaving a 0.2 gap along
            // X.
            Assert.False(a.Intersects(b));
            b.Transforms = Matrix.CreateRotationY(MathHelper.PiOver4) * Matrix.CreateTranslation(2.2f, 0, 0);
            Assert.True(b.Intersects(a));
            // Both directions are checked so the test does not depend on which box runs the test.
            Assert.True(a.Intersects(b));
        }
    }
}
