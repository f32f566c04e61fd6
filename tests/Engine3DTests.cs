using System;
using System.Linq;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Models;
using AnarchyEngine.Core.ObjectModel;
using AnarchyEngine.Core.Scene;
using AnarchyEngine.Core.Terrain;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Nebulon.Tests
{
    /// <summary>
    /// A 3D screen that draws one red quad up and to the left of the view's centre, 5 in front of
    /// the camera, and counts the scene's calls.
    /// </summary>
    public class clsSceneProbe : clsGameScreen3D
    {
        public int StaticRenders;
        public int SkinnedRenders;
        private Texture2D myRed;

        private static readonly VertexPositionTexture[] quad =
        {
            new VertexPositionTexture(new Vector3(-2f, 0.5f, -5f), Vector2.Zero),
            new VertexPositionTexture(new Vector3(-0.5f, 0.5f, -5f), Vector2.UnitX),
            new VertexPositionTexture(new Vector3(-2f, 1.8f, -5f), Vector2.UnitY),
            new VertexPositionTexture(new Vector3(-2f, 1.8f, -5f), Vector2.UnitY),
            new VertexPositionTexture(new Vector3(-0.5f, 0.5f, -5f), Vector2.UnitX),
            new VertexPositionTexture(new Vector3(-0.5f, 1.8f, -5f), Vector2.One),
        };

        protected override void LoadContent()
        {
            base.LoadContent();
            myRed = new Texture2D(Game.GraphicsDevice, 1, 1);
            myRed.SetData(new[] { Color.Red });
            myState = enGameScreenState.FadeIn;
        }

        public override void RenderModelsStatic(clsScene objScene)
        {
            StaticRenders++;
            objScene.Models_WVP = Matrix.Identity * myCamera.View * myCamera.Projection;
            objScene.Models_TextureDiffuse = myRed;
            objScene.effect_Models.CommitChanges();
            Game.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            Game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, quad, 0, 2);
        }

        public override void RenderModelsSkinned(clsScene objScene)
        {
            SkinnedRenders++;
        }

        public clsSceneProbe(clsObjectBaseManager objectManager, string objectID) : base(objectManager, objectID) { }
    }

    /// <summary>
    /// The noise screen with its LoadContent callable on the game's own thread, where each of its
    /// SetData calls runs at once instead of waiting a frame.
    /// </summary>
    public class clsNoiseOnMainThread : clsGameScreenNoise
    {
        public void Load()
        {
            LoadContent();
        }
    }

    public class Engine3DTests
    {
        private static Color[] Pixels(Texture2D texture)
        {
            Color[] pixels = new Color[texture.Width * texture.Height];
            texture.GetData(pixels);
            return pixels;
        }

        /// <summary>
        /// Runs a bare engine game with one screen loaded through LoadScreen; step gets the screen
        /// once it is active.
        /// </summary>
        private static bool RunScreen<T>(int maxFrames, Func<T, bool> step) where T : clsGameScreenBase
        {
            clsGameBase game = new clsGameBase();
            return GameRunner.Run(game, maxFrames, frame =>
            {
                if (frame == 1)
                {
                    game.LoadingScreenType = typeof(clsGameScreen2D);
                    game.LoadScreen("SCREEN", typeof(T));
                    return false;
                }
                T screen = (T)game.GameScreens.Object("SCREEN");
                return screen.State == enGameScreenState.Active && step(screen);
            });
        }

        [Fact]
        public void SceneRaisesItsEventsAndDrawsThemIntoMapColor()
        {
            bool done = RunScreen<clsSceneProbe>(600, screen =>
            {
                if (screen.StaticRenders < 2)
                    return false;

                Assert.Equal(screen.StaticRenders, screen.SkinnedRenders);
                Assert.Same(screen.Scene.Map_Color, screen.Scene.Map_Final);
                Color[] map = Pixels(screen.Scene.Map_Color);
                int w = screen.Scene.Map_Color.Width;
                // The quad covers about x 111..327, y 39..228 of the 800x600 map.
                Assert.Equal(Color.Red, map[130 * w + 200]);
                Assert.Equal(Color.Black, map[130 * w + 600]);
                Assert.Equal(Color.Black, map[450 * w + 200]);
                Assert.Equal(Color.Black, map[450 * w + 600]);
                return true;
            });
            Assert.True(done);
        }

        [Fact]
        public void TestScreenShowsTheTerrainBelowIt()
        {
            // Frames may be updated without being drawn, so the scene's own event counts draws.
            int renders = -1;
            int rendersBeforePitch = -1;
            bool done = RunScreen<clsGameScreen3DTest>(600, screen =>
            {
                if (renders < 0)
                {
                    renders = 0;
                    screen.Scene.evRenderModelsStatic += objScene => renders++;
                    return false;
                }
                // The camera starts level above the top patch; looking straight down it sees
                // nothing but the patch, textured with the white placeholder rock.
                if (rendersBeforePitch < 0 && renders > 0)
                {
                    Assert.Equal(Color.Black, Pixels(screen.OutPut)[300 * 800 + 400]);
                    screen.Camera.PitchDown(90);
                    rendersBeforePitch = renders;
                    return false;
                }
                if (rendersBeforePitch < 0 || renders == rendersBeforePitch)
                    return false;
                Assert.Equal(Color.White, Pixels(screen.OutPut)[300 * 800 + 400]);
                return true;
            });
            Assert.True(done);
        }

        [Fact]
        public void TerrainSplitsNearPatchesIntoNineAndSpherifyPutsVerticesOnTheSphere()
        {
            bool done = RunScreen<clsGameScreen3DTest>(600, screen =>
            {
                clsTerrainSystem ts = new clsTerrainSystem();
                ts.GameScreen = screen;
                ts.Initialise();
                ts.CreateMesh();
                // Six patches of two triangles, which share two of their four corners.
                Assert.Equal(24, ts.Vertices.Count);
                Assert.Equal(36, ts.Indices.Count);

                // Only the top patch (centre 0,5.001,0) is within 10 of this point. It splits into
                // nine leaves 10/3 wide; at 6 from the point the middle one stays whole (< 4 splits).
                ts.DistanceCheck(10, new Vector3(0, 11, 0));
                ts.CreateMesh();
                Assert.Equal(9 * 6 + 5 * 6, ts.Indices.Count);
                Assert.Equal(24 + 9 * 4, ts.Vertices.Count);
                float[] grid = { -5f, -5f / 3, 5f / 3, 5f };
                foreach (stVertexFormat v in ts.Vertices.Skip(24))
                {
                    Assert.Equal(5.001f, v.position.Y, 3);
                    Assert.Contains(grid, g => Math.Abs(g - v.position.X) < 1e-3f);
                    Assert.Contains(grid, g => Math.Abs(g - v.position.Z) < 1e-3f);
                }
                for (int i = 0; i < ts.Indices.Count; i += 3)
                {
                    Vector3 a = ts.Vertices[ts.Indices[i]].position;
                    Vector3 b = ts.Vertices[ts.Indices[i + 1]].position;
                    Vector3 c = ts.Vertices[ts.Indices[i + 2]].position;
                    Assert.True(Vector3.Cross(b - a, c - a).Length() > 1f, "degenerate triangle at " + i);
                }

                // Far away, the top patch merges again; the children's vertices stay in the list.
                ts.DistanceCheck(10, new Vector3(0, 100, 0));
                ts.CreateMesh();
                Assert.Equal(36, ts.Indices.Count);
                Assert.Equal(60, ts.Vertices.Count);

                Vector3[] before = ts.Vertices.Select(v => v.position).ToArray();
                ts.Spherify();
                ts.CreateMesh();
                for (int i = 0; i < before.Length; i++)
                {
                    Assert.Equal(5f, ts.Vertices[i].position.Length(), 3);
                    Assert.True(Vector3.Distance(Vector3.Normalize(before[i]) * 5f, ts.Vertices[i].position) < 1e-4f);
                }
                return true;
            });
            Assert.True(done);
        }

        [Fact]
        public void EveryPatchSpansTheTextureAndSplitPatchesTakeTheirShare()
        {
            bool done = RunScreen<clsGameScreen3DTest>(600, screen =>
            {
                clsTerrainSystem ts = new clsTerrainSystem();
                ts.GameScreen = screen;
                ts.Initialise();
                // Each patch's four corners span 0 to 1.
                Vector2[] whole = { Vector2.Zero, Vector2.UnitX, Vector2.UnitY, Vector2.One };
                for (int p = 0; p < 6; p++)
                    Assert.Equal(whole, ts.Vertices.Skip(p * 4).Take(4).Select(v => v.texturecoord));

                // The top patch maps x and z from -5 to 5 onto 0 to 1; its nine children's corners
                // fall on thirds of that.
                ts.DistanceCheck(10, new Vector3(0, 11, 0));
                foreach (stVertexFormat c in ts.Vertices.Skip(24))
                    Assert.True(Vector2.Distance(new Vector2(c.position.X + 5, c.position.Z + 5) / 10, c.texturecoord) < 1e-4f, c.position + " " + c.texturecoord);

                // Both triangles of every patch cover part of the texture.
                ts.CreateMesh();
                for (int i = 0; i < ts.Indices.Count; i += 3)
                {
                    Vector2 a = ts.Vertices[ts.Indices[i]].texturecoord;
                    Vector2 b = ts.Vertices[ts.Indices[i + 1]].texturecoord;
                    Vector2 c = ts.Vertices[ts.Indices[i + 2]].texturecoord;
                    Assert.True(Math.Abs((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y)) > 1e-4f, "no texture area at " + i);
                }
                return true;
            });
            Assert.True(done);
        }

        [Fact]
        public void NoiseScreenFillsItsTextureFromPerlinNoise()
        {
            GameRunner.RunOnce(game =>
            {
                clsNoiseOnMainThread screen = new clsNoiseOnMainThread();
                screen.Game = game;
                screen.Load();
                Assert.Equal(enGameScreenState.FadeIn, screen.State);
                screen.Draw(new GameTime());
                Color[] output = Pixels(screen.OutPut);
                int w = screen.OutPut.Width;

                // The screen starts at a random whole offset from 0 to 100 on each axis and
                // steps 0.0075 per texel; one offset must give every texel. (Offsets 57 apart
                // in x and 1 in y give the same noise, so there may be two.)
                PerlinNoise noise = new PerlinNoise();
                int matches = 0;
                for (int rx = 0; rx <= 100; rx++)
                {
                    for (int ry = 0; ry <= 100; ry++)
                    {
                        bool same = true;
                        float nx = rx;
                        for (int x = 0; x < 128 && same; x++)
                        {
                            nx += 0.0075f;
                            float ny = ry;
                            for (int y = 0; y < 128 && same; y++)
                            {
                                ny += 0.0075f;
                                float v = noise.GetNoise(nx, ny);
                                same = output[y * w + x] == new Color(v / 2, v, 1 - v);
                            }
                        }
                        if (same)
                            matches++;
                    }
                }
                Assert.InRange(matches, 1, 2);
                // Outside the 128x128 texture the target stays clear.
                Assert.Equal(Color.Black, output[300 * w + 400]);
            });
        }
    }
}
