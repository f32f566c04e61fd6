/*
 * Builds terrain as a tree of square patches that split into 3x3 children to add detail near a
 * point. Each patch appends its four corner vertices to the shared vertex list of its
 * clsTerrainSystem and records six indices for two triangles over them. CreatePatch splits at once
 * down to the system's LODMin; DistanceCheck later splits leaves closer than a threshold, up to
 * LODMax, and drops children that are farther away. GetIndices gathers the leaves' triangles into
 * the system's index list, and FixTextureCoords spreads texture coordinates from each parent
 * across its children. Matrix must be set before CreatePatch, because every corner and every
 * distance goes through it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AnarchyEngine.Core.Models;
using AnarchyEngine.Core.GameScreen;
using AnarchyEngine.Core.Helpers;

namespace AnarchyEngine.Core.Terrain
{
    public class clsTerrainPatch : ObjectModel.clsObjectComponent
	{
        #region Declarations
        /// <summary>
        /// Terrain system shared by the whole tree: it holds the Vertices and Indices lists that
        /// every patch appends to, and the LODMin and LODMax limits.
        /// </summary>
        protected clsTerrainSystem myTS;

        protected float myPatchSize;
        /// <summary>
        /// Kept before the transform; CreatePatch places children from it, and DistanceCheck passes
        /// it through myMatrix.
        /// </summary>
        protected Vector3 myCentrePos;
        /// <summary>
        /// Depth in the tree: FixTextureCoords treats LOD 1 as the root, and each split adds one.
        /// </summary>
        protected int myLOD;
        /// <summary>
        /// Corners after myMatrix: slot 0 is at -X,+Z of the centre, 1 at +X,+Z, 2 at -X,-Z and 3
        /// at +X,-Z.
        /// </summary>
        public Vector3[] myVertexPositions = new Vector3[4];
        /// <summary>
        /// Two triangles: slots 0, 1, 2 and 5 are the vertices made from corners 0 to 3, and slots
        /// 3 and 4 repeat 2 and 1, so the second triangle shares the edge between them.
        /// </summary>
        public short[] myIndices = new short[6];

        protected bool myHasChildren;
        /// <summary>
        /// Nine slots laid out as a 3x3 grid: 2, 4, 3 along the -Z row, 6, 8, 7 through the centre
        /// and 0, 5, 1 along the +Z row. All are null before CreateChildren and after
        /// DestroyChildren.
        /// </summary>
        protected clsTerrainPatch[] myChildren = new clsTerrainPatch[9];

        protected Matrix myMatrix;

        /// <summary>
        /// Set only by the five-argument CreatePatch; FixTextureCoords reads this and myParent for
        /// every patch whose LOD is not 1, so such a patch needs a parent.
        /// </summary>
        protected enQuadPosition myRelativePosition;
        protected clsTerrainPatch myParent;
        #endregion
        #region Properties
        public clsTerrainSystem TerrainSystem
        {
            get
            {
                return myTS;
            }
            set
            {
                myTS = value;
            }
        }
        public float PatchSize
        {
            get
            {
                return myPatchSize;
            }
            set
            {
                myPatchSize = value;
            }
        }
        public Vector3 CentrePos
        {
            get
            {
                return myCentrePos;
            }
            set
            {
                myCentrePos = value;
            }
        }
        public int LOD
        {
            get
            {
                return myLOD;
            }
            set
            {
                myLOD = value;
            }
        }
        public bool HasChildren
        {
            get { return myHasChildren; }
        }
        /// <summary>
        /// Returns the live array itself; its slots are null while HasChildren is false.
        /// </summary>
        public clsTerrainPatch[] Children
        {
            get { return myChildren; }
        }
        /// <summary>
        /// Must be set before CreatePatch: default(Matrix) is all zeros, not identity, so without
        /// it every corner would transform to the origin.
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                return myMatrix;
            }
            set
            {
                myMatrix = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// At LOD 1 this stretches the whole texture, 0 to 1, over the patch's four corners; below
        /// that each corner takes the parent's coordinates interpolated at its place in the 3x3
        /// split. Then it repeats down every existing child.
        /// </summary>
        public void FixTextureCoords()
        {
            if (myLOD == 1)
            {
                // Local names follow texture space: myIndices[0] sits at -X,+Z and gets (0,0), so
                // u grows with X and v grows toward -Z.
                stVertexFormat myVertexTL = myTS.Vertices[myIndices[0]];
                stVertexFormat myVertexTR = myTS.Vertices[myIndices[1]];
                stVertexFormat myVertexBL = myTS.Vertices[myIndices[2]];
                stVertexFormat myVertexBR = myTS.Vertices[myIndices[5]];

                myVertexTL.texturecoord = (new Vector2(0.0f, 0.0f));
                myVertexTR.texturecoord = (new Vector2(1.0f, 0.0f));
                myVertexBL.texturecoord = (new Vector2(0.0f, 1.0f));
                myVertexBR.texturecoord = (new Vector2(1.0f, 1.0f));

                // These stores put the new coordinates into myTS.Vertices at the same slots the
                // corners were read from.
                myTS.Vertices[myIndices[0]] = myVertexTL;
                myTS.Vertices[myIndices[1]] = myVertexTR;
                myTS.Vertices[myIndices[2]] = myVertexBL;
                myTS.Vertices[myIndices[5]] = myVertexBR;
            }

            else
            {
                stVertexFormat myVertexTL = myTS.Vertices[myIndices[0]];
                stVertexFormat myVertexTR = myTS.Vertices[myIndices[1]];
                stVertexFormat myVertexBL = myTS.Vertices[myIndices[2]];
                stVertexFormat myVertexBR = myTS.Vertices[myIndices[5]];

                // Reads the parent's corners, so the parent must already hold its own coordinates;
                // the child recursion at the end of this method ensures that.
                stVertexFormat myParentVertexTL = myTS.Vertices[myParent.myIndices[0]];
                stVertexFormat myParentVertexTR = myTS.Vertices[myParent.myIndices[1]];
                stVertexFormat myParentVertexBL = myTS.Vertices[myParent.myIndices[2]];
                stVertexFormat myParentVertexBR = myTS.Vertices[myParent.myIndices[5]];

                // The child's TL corner in thirds of the parent: across from its TL-BL side, and
                // from its TL-TR side, which enQuadPosition's bottom row touches.
                float myX = (int)myRelativePosition % 3 / 3.0f;
                // Worked values: a relative position of 0 gives myX 0 and myY 2/3, 4 gives 1/3 and
                // 1/3, and 8 gives 2/3 and 0.
                float myY = (2 - (int)myRelativePosition / 3) / 3.0f;
                // Bilinear blend of the parent's four coordinates: x lerps along the TL-TR and
                // BL-BR pairs, then y lerps between those two results.
                Vector2 Interpolate(float x, float y) => Vector2.Lerp(Vector2.Lerp(myParentVertexTL.texturecoord, myParentVertexTR.texturecoord, x), Vector2.Lerp(myParentVertexBL.texturecoord, myParentVertexBR.texturecoord, x), y);

                // Each corner sits one third further along x, y or both. Example: under a LOD 1
                // parent with myX 0 and myY 2/3, this corner gets (0, 2/3) and the BR corner gets
                // (1/3, 1).
                myVertexTL.texturecoord = Interpolate(myX, myY);
                myVertexTR.texturecoord = Interpolate(myX + 1 / 3.0f, myY);
                myVertexBL.texturecoord = Interpolate(myX, myY + 1 / 3.0f);
                myVertexBR.texturecoord = Interpolate(myX + 1 / 3.0f, myY + 1 / 3.0f);

                myTS.Vertices[myIndices[0]] = myVertexTL;
                myTS.Vertices[myIndices[1]] = myVertexTR;
                myTS.Vertices[myIndices[2]] = myVertexBL;
                myTS.Vertices[myIndices[5]] = myVertexBR;
            }

            // Children built inside CreatePatch ran this method before this patch set its own
            // coordinates, so they read zeros from the parent; redoing them here replaces those
            // values. The call order does not change the result, because each child writes only
            // its own four vertices.
            if (myHasChildren)
            {
                myChildren[2].FixTextureCoords();
                myChildren[4].FixTextureCoords();
                myChildren[3].FixTextureCoords();
                myChildren[6].FixTextureCoords();
                myChildren[8].FixTextureCoords();
                myChildren[7].FixTextureCoords();
                myChildren[0].FixTextureCoords();
                myChildren[5].FixTextureCoords();
                myChildren[1].FixTextureCoords();
            }
        }

        /// <summary>
        /// Builds a child patch: it records the slot in the parent's 3x3 grid and the parent,
        /// builds the geometry, then derives texture coordinates from the parent's corners.
        /// </summary>
        public void CreatePatch(Vector3 centrePos, float patchSize, int lod, enQuadPosition myRelPos, clsTerrainPatch objParent)
        {
            myRelativePosition = myRelPos;
            myParent = objParent;

            // Must run before FixTextureCoords, because that method reads the indices filled in
            // here.
            CreatePatch(centrePos, patchSize, lod);
            FixTextureCoords();
        }

        /// <summary>
        /// Example: centre (0,0,0) and size 90 put the corners at X and Z of plus or minus 45
        /// before the transform. Calling this again on the same patch appends four more vertices
        /// rather than reusing the old ones.
        /// </summary>
        public void CreatePatch(Vector3 centrePos, float patchSize, int lod)
        {
            myCentrePos = centrePos;
            myPatchSize = patchSize;
            myLOD = lod;
                       
            myVertexPositions[2] = new Vector3(centrePos.X - (patchSize / 2), centrePos.Y, centrePos.Z - (patchSize / 2)); //TopLeft
            myVertexPositions[3] = new Vector3(centrePos.X + (patchSize / 2), centrePos.Y, centrePos.Z - (patchSize / 2)); //TopRight
            myVertexPositions[0] = new Vector3(centrePos.X - (patchSize / 2), centrePos.Y, centrePos.Z + (patchSize / 2)); //Bottom Left
            myVertexPositions[1] = new Vector3(centrePos.X + (patchSize / 2), centrePos.Y,centrePos.Z + (patchSize / 2)); //Bottom Right

            // Only the corners go through myMatrix; myCentrePos stays untransformed, and children
            // are placed from it with the same matrix.
            myVertexPositions[0] = Vector3.Transform(myVertexPositions[0], myMatrix);
            myVertexPositions[1] = Vector3.Transform(myVertexPositions[1], myMatrix);
            myVertexPositions[2] = Vector3.Transform(myVertexPositions[2], myMatrix);
            myVertexPositions[3] = Vector3.Transform(myVertexPositions[3], myMatrix);

            // Every GetIndex call appends a new vertex, so neighbouring patches never share corner
            // vertices. The calls run in corner order, which links myIndices 0, 1, 2 and 5 to
            // corners 0 to 3.
            myIndices[0] = GetIndex(0);
            myIndices[1] = GetIndex(1);
            myIndices[2] = GetIndex(2);

            myIndices[3] = myIndices[2];
            myIndices[4] = myIndices[1];
            myIndices[5] = GetIndex(3);

            // Splits at once while below LODMin, and each child does the same in its own
            // CreatePatch, so creation alone builds every level down to LODMin.
            if (myLOD < myTS.LODMin)
            {
                CreateChildren();
            }
        }

        /// <summary>
        /// A new vertex is appended for every call. The index returned is the last one in
        /// myTS.Vertices, cast to short, so it wraps once that list passes 32767 entries.
        /// </summary>
        private short GetIndex(int vertex)
        {
            // The texture coordinate starts at zero until FixTextureCoords sets it.
            myTS.Vertices.Add(new stVertexFormat(myVertexPositions[vertex], Vector2.Zero, Vector3.Up, Vector3.Up, Vector3.Up, 0.0f));
            return (short)(myTS.Vertices.Count - 1);
        }

        /// <summary>
        /// Each child is a third of the size and is centred a third of the size away, so the nine
        /// children tile this patch exactly. For example, size 90 at the origin gives children of
        /// size 30 at X and Z of -30, 0 and 30, and the outer edge of a -30 child lands at -45, on
        /// this patch's edge.
        /// </summary>
        private void CreateChildren()
        {
            myHasChildren = true;
            Vector3 myNewPosition;
            float myNewPatchSize = myPatchSize / 3;
            float myChildOffset = myPatchSize / 3;
            int myNewLOD = myLOD + 1;

            //Top Left
            myChildren[2] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X - myChildOffset, myCentrePos.Y, myCentrePos.Z - myChildOffset);

            // Each child gets its system, screen and matrix before CreatePatch, which uses myTS
            // for GetIndex and LODMin and myMatrix for its corners.
            myChildren[2].TerrainSystem = myTS;
            myChildren[2].GameScreen = this.GameScreen;
            myChildren[2].Initialise();
            myChildren[2].Matrix = myMatrix;
            myChildren[2].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.TopLeft, this);
            

            //Top           
            myChildren[4] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X, myCentrePos.Y, myCentrePos.Z - myChildOffset);

            myChildren[4].TerrainSystem = myTS;
            myChildren[4].GameScreen = this.GameScreen;
            myChildren[4].Initialise();
            myChildren[4].Matrix = myMatrix;
            myChildren[4].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.Top, this);
            

            //Top Right           
            myChildren[3] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X + myChildOffset, myCentrePos.Y, myCentrePos.Z - myChildOffset);

            myChildren[3].TerrainSystem = myTS;
            myChildren[3].GameScreen = this.GameScreen;
            myChildren[3].Initialise();
            myChildren[3].Matrix = myMatrix;
            myChildren[3].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.TopRight, this);
            

            //Left            
            myChildren[6] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X - myChildOffset, myCentrePos.Y, myCentrePos.Z);

            myChildren[6].TerrainSystem = myTS;
            myChildren[6].GameScreen = this.GameScreen;
            myChildren[6].Initialise();
            myChildren[6].Matrix = myMatrix;
            myChildren[6].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.Left, this);
            

            //Centre            
            myChildren[8] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X, myCentrePos.Y, myCentrePos.Z);

            myChildren[8].TerrainSystem = myTS;
            myChildren[8].GameScreen = this.GameScreen;
            myChildren[8].Initialise();
            myChildren[8].Matrix = myMatrix;
            myChildren[8].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.Centre, this);
            

            //Right           
            myChildren[7] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X + myChildOffset, myCentrePos.Y, myCentrePos.Z);

            myChildren[7].TerrainSystem = myTS;
            myChildren[7].GameScreen = this.GameScreen;
            myChildren[7].Initialise();
            myChildren[7].Matrix = myMatrix;
            myChildren[7].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.Right, this);
            

            //Bottom Left           
            myChildren[0] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X - myChildOffset, myCentrePos.Y, myCentrePos.Z + myChildOffset);

            myChildren[0].TerrainSystem = myTS;
            myChildren[0].GameScreen = this.GameScreen;
            myChildren[0].Initialise();
            myChildren[0].Matrix = myMatrix;
            myChildren[0].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.BottomLeft, this);
            

            //Bottom            
            myChildren[5] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X, myCentrePos.Y, myCentrePos.Z + myChildOffset);

            myChildren[5].TerrainSystem = myTS;
            myChildren[5].GameScreen = this.GameScreen;
            myChildren[5].Initialise();
            myChildren[5].Matrix = myMatrix;
            myChildren[5].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.Bottom, this);

            //Bottom Right           
            myChildren[1] = new clsTerrainPatch();
            myNewPosition = new Vector3(myCentrePos.X + myChildOffset, myCentrePos.Y, myCentrePos.Z + myChildOffset);

            myChildren[1].TerrainSystem = myTS;
            myChildren[1].GameScreen = this.GameScreen;
            myChildren[1].Initialise();
            myChildren[1].Matrix = myMatrix;
            myChildren[1].CreatePatch(myNewPosition, myNewPatchSize, myNewLOD, enQuadPosition.BottomRight, this);
        }
    
        /// <summary>
        /// Drops only the nine references: the vertices those patches appended stay in
        /// myTS.Vertices, and a later CreateChildren appends new ones.
        /// </summary>
        private void DestroyChildren()
        {
            myHasChildren = false;
            myChildren[0] = null;
            myChildren[1] = null;
            myChildren[2] = null;
            myChildren[3] = null;
            myChildren[4] = null;
            myChildren[5] = null;
            myChildren[6] = null;
            myChildren[7] = null;
            myChildren[8] = null;
        }
        
        /// <summary>
        /// Appends six indices per leaf, visiting children in slot order 0 to 8, so the result
        /// covers only the finest patches now in the tree. This method does not clear myTS.Indices,
        /// so repeated calls keep adding.
        /// </summary>
        public void GetIndices()
        {
            if (!myHasChildren)
            {
                myTS.Indices.Add(myIndices[0]);
                myTS.Indices.Add(myIndices[1]);
                myTS.Indices.Add(myIndices[2]);
                myTS.Indices.Add(myIndices[3]);
                myTS.Indices.Add(myIndices[4]);
                myTS.Indices.Add(myIndices[5]);
            }
            else
            {
                myChildren[0].GetIndices();
                myChildren[1].GetIndices();
                myChildren[2].GetIndices();
                myChildren[3].GetIndices();
                myChildren[4].GetIndices();
                myChildren[5].GetIndices();
                myChildren[6].GetIndices();
                myChildren[7].GetIndices();
                myChildren[8].GetIndices();
            }
        }

        /// <summary>
        /// The threshold shrinks to 0.4 of itself at each level: 100 here means 40 for the children
        /// and 16 for the grandchildren.
        /// </summary>
        public void DistanceCheck(float threshold, Vector3 pointOfReference)
        {
            // Distance is measured from the transformed centre, in the same space as the corners.
            Vector3 myOrigin = Vector3.Transform(myCentrePos, myMatrix);

            // A leaf below LODMax splits when closer than the threshold. The block below then sees
            // the new children and, because the distance is still under the threshold, checks them
            // straight away, so one call can split several levels.
            if (!myHasChildren && myLOD < myTS.LODMax)
            {
                if (Vector3.Distance(myOrigin, pointOfReference) < threshold)
                {
                    CreateChildren();
                }
            }

            if (myHasChildren)
            {
                // A distance exactly equal to the threshold neither splits a leaf nor drops
                // children; it only recurses.
                if (Vector3.Distance(myOrigin, pointOfReference) > threshold)
                {
                    // Children of a patch below LODMin are never dropped, which keeps the split
                    // CreatePatch made at creation.
                    if (myLOD >= myTS.LODMin)
                    {
                        DestroyChildren();
                    }
                }
                else
                {
                    myChildren[0].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[1].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[2].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[3].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[4].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[5].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[6].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[7].DistanceCheck(threshold * 0.4f, pointOfReference);
                    myChildren[8].DistanceCheck(threshold * 0.4f, pointOfReference);
                }
            }
        }

        /// <summary>
        /// Writes the texture coordinate of each leaf corner as text at its projected screen
        /// position through the game's SpriteBatch, so it has to run between that batch's Begin and
        /// End. Labels shift by LOD*10 pixels on both axes, for example 30 at LOD 3, to keep
        /// different levels' labels apart.
        /// </summary>
        public void ShowTC(Camera.clsCamera3D objCam, clsGameScreenBase objScreen)
        {
            if (!myHasChildren)
            {
                // Slots 0, 1, 2 and 5 of myIndices are this patch's four distinct vertices.
                stVertexFormat _Vertex = myTS.Vertices[myIndices[0]];
                Vector2 _Position = ScreenSpace.Get2DFrom3D(_Vertex.position, objCam, objScreen);

                _Position.X = _Position.X + myLOD * 10;
                _Position.Y = _Position.Y + myLOD * 10;
                objGameScreen.Game.SpriteBatch.DrawString(objGameScreen.Game.SpriteFont, _Vertex.texturecoord.X.ToString() + "," + _Vertex.texturecoord.Y.ToString(), _Position, Color.White);

                _Vertex = myTS.Vertices[myIndices[1]];
                _Position = ScreenSpace.Get2DFrom3D(_Vertex.position, objCam, objScreen);

                _Position.X = _Position.X + myLOD * 10;
                _Position.Y = _Position.Y + myLOD * 10;
                objGameScreen.Game.SpriteBatch.DrawString(objGameScreen.Game.SpriteFont, _Vertex.texturecoord.X.ToString() + "," + _Vertex.texturecoord.Y.ToString(), _Position, Color.White);

                _Vertex = myTS.Vertices[myIndices[2]];
                _Position = ScreenSpace.Get2DFrom3D(_Vertex.position, objCam, objScreen);

                _Position.X = _Position.X + myLOD * 10;
                _Position.Y = _Position.Y + myLOD * 10;
                objGameScreen.Game.SpriteBatch.DrawString(objGameScreen.Game.SpriteFont, _Vertex.texturecoord.X.ToString() + "," + _Vertex.texturecoord.Y.ToString(), _Position, Color.White);

                _Vertex = myTS.Vertices[myIndices[5]];
                _Position = ScreenSpace.Get2DFrom3D(_Vertex.position, objCam, objScreen);

                _Position.X = _Position.X + myLOD * 10;
                _Position.Y = _Position.Y + myLOD * 10;
                objGameScreen.Game.SpriteBatch.DrawString(objGameScreen.Game.SpriteFont, _Vertex.texturecoord.X.ToString() + "," + _Vertex.texturecoord.Y.ToString(), _Position, Color.White);
            }
            else
            {
                myChildren[0].ShowTC(objCam, objScreen);
                myChildren[1].ShowTC(objCam, objScreen);
                myChildren[2].ShowTC(objCam, objScreen);
                myChildren[3].ShowTC(objCam, objScreen);
                myChildren[4].ShowTC(objCam, objScreen);
                myChildren[5].ShowTC(objCam, objScreen);
                myChildren[6].ShowTC(objCam, objScreen);
                myChildren[7].ShowTC(objCam, objScreen);
                myChildren[8].ShowTC(objCam, objScreen);
            }
        }
        #endregion
	}
}
