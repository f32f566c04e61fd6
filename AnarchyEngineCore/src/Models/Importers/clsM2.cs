/*
 * Reads a binary M2 model into XNA vertex and index lists plus bone and animation data, draws it
 * with a BasicEffect, and can write it out as an ASCII model text file. Load does all reading
 * through the one BinaryReader held in br. The header is read first and supplies the counts and
 * offsets that every later step seeks to. Bones must be read before their animation tracks, pivots
 * are adjusted once all bones exist, and the index buffer is built last because it is checked
 * against the loaded vertices. Render and Export only use the lists Load fills, so both expect
 * Load to have run, and Render also needs Graphics, MatrixView and MatrixProjection set first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// One instance holds one loaded model; a second Load replaces the vertex, bone, submesh and
    /// index lists but overwrites the same header and LOD objects field by field.
    /// </summary>
    public class clsM2
    {
        #region Variables

        /// <summary>
        /// Shared by all private Load methods and open only while Load runs; it is disposed when
        /// Load's using block ends, so those methods cannot be called from anywhere else.
        /// </summary>
        private BinaryReader br;
        /// <summary>
        /// Created on the first Render call and reused afterwards, so it stays bound to whatever
        /// device Graphics held at that first call.
        /// </summary>
        private BasicEffect _effect;
        private GraphicsDevice graphicsDevice;
        /// <summary>
        /// Both matrices are copied into the effect on every Render, so a change between frames
        /// shows on the next draw.
        /// </summary>
        private Matrix matrixView;
        private Matrix matrixProjection;

        /// <summary>
        /// Filled by LoadHeader; its n/ofs pairs are the counts and absolute stream positions that
        /// the other readers seek to.
        /// </summary>
        private stM2_Header M2_Header = new stM2_Header();
        private stM2_LOD M2_LOD = new stM2_LOD();
        /// <summary>
        /// Raw vertex records kept at the same indexes as Vertices, so Export can take a vertex's
        /// bone indices with the index it uses for its position.
        /// </summary>
        private List<stM2_Vertex> M2_Vertices = new List<stM2_Vertex>();
        private List<stM2_Bone> M2_Bones = new List<stM2_Bone>();

        /// <summary>
        /// Public render data rebuilt by each Load; entry n is built from M2_Vertices entry n.
        /// </summary>
        public List<VertexPositionNormalTexture> Vertices = new List<VertexPositionNormalTexture>();
        /// <summary>
        /// Triangle-list indexes into Vertices, three per triangle, produced by BuildIndexBuffer.
        /// </summary>
        public List<int> Indices = new List<int>();

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; must be set before the first Render because the effect is created from this
        /// device then.
        /// </summary>
        public GraphicsDevice Graphics
        {
            set { graphicsDevice = value; }
        }

        public Matrix MatrixView
        {
            set { matrixView = value; }
        }

        public Matrix MatrixProjection
        {
            set { matrixProjection = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draws the whole model as one indexed triangle list with one texture and default
        /// lighting, combining the given world matrix with the stored view and projection.
        /// </summary>
        public void Render(Matrix world, Texture2D tex)
        {
            if (_effect == null)
                _effect = new BasicEffect(this.graphicsDevice);
            _effect.World = world;
            _effect.VertexColorEnabled = false;
            _effect.EnableDefaultLighting();
            _effect.View = matrixView;
            _effect.Projection = matrixProjection;
            // The device must know the vertex layout before user primitives are drawn, and it has
            // to match the VertexPositionNormalTexture array passed below.
            graphicsDevice.VertexDeclaration = VertexPositionNormalTexture.VertexDeclaration;
            _effect.TextureEnabled = true;
            _effect.Texture = tex;
            // Effect and pass Begin/End calls must pair up; each pass draws the full model once.
            _effect.Begin();

            foreach (EffectPass effectPass in _effect.CurrentTechnique.Passes)
            {
                effectPass.Begin();
                graphicsDevice.RenderState.FillMode = FillMode.Solid;
                // The primitive count is the index count divided by three, so 300 indices give 100
                // triangles; one or two leftover indices would not be drawn.
                graphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList,
                Vertices.ToArray(),
                0,
                Vertices.ToArray().Length,
                Indices.ToArray(),
                0,
                Indices.ToArray().Length / 3);
                graphicsDevice.RenderState.FillMode = FillMode.Solid;
                effectPass.End();
            }
            _effect.End();
        }

        /// <summary>
        /// Loads a Wow M2 model
        /// This is a work in progress so some things break or dont work so well in game
        /// </summary>
        /// <param name="fileName"></param>
        public void Load(string fileName)
        {
            // A missing file is skipped without an error, and the previously loaded data stays in
            // place.
            if (File.Exists(fileName))
            {
                br = new System.IO.BinaryReader(File.OpenRead(fileName));
                // The using block closes the file once loading ends, so br cannot be read after
                // Load returns.
                using (br)
                {
                    // LoadHeader reads from the start of the freshly opened stream, and every
                    // later step seeks to offsets it stores, so it must run first.
                    LoadHeader();
                    LoadVertices();
                    LoadBones();
                    // LoadAnimations seeks to offsets that LoadBones stored, and FixPivots needs
                    // every bone's pivot loaded before it adjusts any of them.
                    LoadAnimations();
                    FixPivots();
                    LoadLOD();
                    // BuildIndexBuffer reads the LOD lists and checks its results against
                    // Vertices, so it must follow LoadVertices and LoadLOD.
                    BuildIndexBuffer();
                }
            }
        }

        /// <summary>
        /// Exports the M2 to a Milkshape 3D ascii file
        /// The model and texture coords, submesh and bone assignments works so-so.
        /// Due to the two sides of the milkshape animation dialog
        /// The From column is interpreted in the exporter - To column is out of range - Cool
        /// The whole model rotates around the impossible to modify in milkshape parent bone
        /// 
        /// Beats nothing all wow models that have animations but no skeleton never meant to be a converter!
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="exportFormat"></param>
        public void Export(string fileName, enM2_ExportFormat exportFormat)
        {
            // Only the ASCII format case writes anything; any other value creates no file.
            switch (exportFormat)
            {
                case enM2_ExportFormat.MilkShapeAscii:
                {
                    using StreamWriter sb = new StreamWriter(fileName);
                    // Largest translation timestamp over all bones; rotation timestamps are not
                    // included, and the value stays 0 when no bone has translation keys.
                    int totalTimeStamps = 0;
                    //Get the total time stamps the model animates in
                    for (int i = 0; i < M2_Bones.Count; i++)
                    {
                        for (int j = 0; j < M2_Bones[i].Translations.TimeStamps.Count; j++)
                        {
                            if (M2_Bones[i].Translations.TimeStamps[j] > totalTimeStamps)
                            {
                                totalTimeStamps = M2_Bones[i].Translations.TimeStamps[j];
                            }
                        }
                    }

                    sb.WriteLine("// MilkShape 3D ASCII");
                    sb.WriteLine();
                    // The frame count is the largest timestamp divided by ten and rounded up: 2500
                    // gives 250 and 2501 gives 251. Key times below use the same division, so they
                    // fall inside this range.
                    sb.WriteLine("Frames: " + (int)Math.Ceiling(totalTimeStamps / 10f));
                    sb.WriteLine("Frame: 1");
                    sb.WriteLine();
                    // One mesh is written for each submesh of the loaded LOD.
                    sb.WriteLine("Meshes: " + M2_LOD.subMeshes.Count);

                    // Running total of the vertices written for earlier submeshes; subtracting it
                    // from a combined-list index makes the index local to the current submesh when
                    // submeshes lie back to back in Vertices.
                    int vertOffSet = 0;
                    //Loop thru the submeshes and export the vertexes - normals - triangles
                    for (int i = 0; i < M2_LOD.subMeshes.Count; i++)
                    {
                        sb.WriteLine(@"""SUBMESH " + i + @""" 0 -1");

                        // Vertices come from the combined list through the submesh range, so
                        // vertexStart 100 with vertexCount 40 writes entries 100 to 139.
                        sb.WriteLine((int)M2_LOD.subMeshes[i].vertexCount);
                        //we are going thru the big vertex list 1. cos its already made but also the interleaved model has probably made the vertices and/or normals in submeshes different
                        //we use the offset on the vertex start
                        for (int j = M2_LOD.subMeshes[i].vertexStart; j < M2_LOD.subMeshes[i].vertexStart + M2_LOD.subMeshes[i].vertexCount; j++)
                        {
                            //the 0 is the flag for the bone / 4=vert 5=u 6=v 7=bone
                            sb.WriteLine(string.Format(CultureInfo.InvariantCulture, "0 {0} {1} {2} {3} {4} {5}", Vertices[j].Position.X, Vertices[j].Position.Y, Vertices[j].Position.Z, Vertices[j].TextureCoordinate.X, Vertices[j].TextureCoordinate.Y, M2_Vertices[j].BoneIndices[0]));
                        }

                        // Normals use the same range and order, so the nth normal line matches the
                        // nth vertex line.
                        sb.WriteLine(M2_LOD.subMeshes[i].vertexCount);
                        //2. both the vertices and normals have the flag / normals only have xyz
                        for (int j = M2_LOD.subMeshes[i].vertexStart; j < M2_LOD.subMeshes[i].vertexStart + M2_LOD.subMeshes[i].vertexCount; j++)
                        {
                            sb.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Vertices[j].Normal.X, Vertices[j].Normal.Y, Vertices[j].Normal.Z));
                        }

                        // triangleCount counts indices, so dividing it by three gives the number
                        // of triangle lines, and the loop below steps three indices at a time over
                        // the same range.
                        sb.WriteLine(M2_LOD.subMeshes[i].triangleCount / 3);
                        //3. both the triangles and face normals only have their respective face normals
                        int end = M2_LOD.subMeshes[i].triangleStart + M2_LOD.subMeshes[i].triangleCount;
                        for (int j = M2_LOD.subMeshes[i].triangleStart; j < end; j += 3)
                        {
                            // Each triangle's indices are written in reverse order (2, 1, 0) after
                            // subtracting vertOffSet, and the same three numbers are repeated as
                            // normal indices because one normal was written per vertex. With
                            // vertOffSet 100 and indices 100, 101, 102 the line is "0 2 1 0 2 1 0
                            // 1".
                            sb.WriteLine("0" + " " + (Indices[j + 2] - vertOffSet) + " " + (Indices[j + 1] - vertOffSet) + " " + (Indices[j + 0] - vertOffSet) + " " + (Indices[j + 2] - vertOffSet) + " " + (Indices[j + 1] - vertOffSet) + " " + (Indices[j + 0] - vertOffSet) + "  1");
                        }

                        // Moves the offset past this submesh's vertices, ready for the next
                        // submesh.
                        vertOffSet += (int)M2_LOD.subMeshes[i].vertexCount;
                    }

                    sb.WriteLine();
                    sb.WriteLine("Materials: 0");
                    sb.WriteLine();
                    //Loop thru the M2 Skelleton and export bones
                    sb.WriteLine("Bones: " + M2_Bones.Count);

                    for (int i = 0; i < M2_Bones.Count; i++)
                    {
                        // Bones are named by their index, and the parent line uses the same
                        // naming, so a root with ParentBoneID -1 gets the parent name JOINT-1.
                        sb.WriteLine(@"""JOINT" + i + @"""");
                        sb.WriteLine(@"""JOINT" + M2_Bones[i].ParentBoneID + @"""");
                        // The position written is the parent-relative pivot left by FixPivots,
                        // followed by three zero rotation values.
                        sb.WriteLine(string.Format(CultureInfo.InvariantCulture, "0 {0} {1} {2} 0 0 0", M2_Bones[i].PivotPoint.X, M2_Bones[i].PivotPoint.Y, M2_Bones[i].PivotPoint.Z));

                        // Each translation key is paired with the timestamp at the same index, so
                        // this loop expects TimeStamps to have at least as many entries as Values.
                        // Y and Z are written swapped.
                        sb.WriteLine(M2_Bones[i].Translations.Values.Count);
                        //Export bone Translations at their timestamps
                        for (int j = 0; j < M2_Bones[i].Translations.Values.Count; j++)
                        {
                            sb.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", M2_Bones[i].Translations.TimeStamps[j] / 10f, M2_Bones[i].Translations.Values[j].X, M2_Bones[i].Translations.Values[j].Z, M2_Bones[i].Translations.Values[j].Y));
                        }

                        // Rotation keys are the Euler angles in radians from QuatToEuler, written
                        // in X, Y, Z order with their timestamps divided by ten.
                        sb.WriteLine(M2_Bones[i].Rotations.Values.Count);
                        //Export bone Rotations at their timestamps
                        for (int j = 0; j < M2_Bones[i].Rotations.Values.Count; j++)
                        {
                            sb.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", M2_Bones[i].Rotations.TimeStamps[j] / 10f, M2_Bones[i].Rotations.Values[j].X, M2_Bones[i].Rotations.Values[j].Y, M2_Bones[i].Rotations.Values[j].Z));
                        }

                        //Other stuff scaling/billboard etc. - wont export scaling
                    }

                    sb.Close();

                    break;
                }
            }
        }

        /// <summary>
        /// Loads the M2 header which contains pointers to all the relevant model information
        /// </summary>
        private void LoadHeader()
        {
            // Fields are read strictly in file order from stream position 0, so adding, removing
            // or resizing one read shifts every field after it.
            M2_Header.MD20 = br.ReadChars(4);
            M2_Header.Version = br.ReadBytes(4);
            M2_Header.modelNameLength = br.ReadUInt32();
            M2_Header.modelNameOffSet = br.ReadUInt32();
            M2_Header.modelType = br.ReadUInt32();
            M2_Header.nGlobalSequences = br.ReadUInt32();
            M2_Header.ofsGlobalSequences = br.ReadUInt32();
            M2_Header.nAnimations = br.ReadUInt32();
            M2_Header.ofsAnimations = br.ReadUInt32();
            M2_Header.nC = br.ReadUInt32();
            M2_Header.ofsC = br.ReadUInt32();
            M2_Header.nD = br.ReadUInt32();
            M2_Header.ofsD = br.ReadUInt32();
            M2_Header.nBones = br.ReadUInt32();
            M2_Header.ofsBones = br.ReadUInt32();
            M2_Header.nF = br.ReadUInt32();
            M2_Header.ofsF = br.ReadUInt32();
            M2_Header.nVertices = br.ReadUInt32();
            M2_Header.ofsVertices = br.ReadUInt32();
            M2_Header.nViews = br.ReadUInt32();
            M2_Header.ofsViews = br.ReadUInt32();
            M2_Header.nColors = br.ReadUInt32();
            M2_Header.ofsColors = br.ReadUInt32();
            M2_Header.nTextures = br.ReadUInt32();
            M2_Header.ofsTextures = br.ReadUInt32();
            M2_Header.nTransparency = br.ReadUInt32();
            M2_Header.ofsTransparency = br.ReadUInt32();
            M2_Header.nI = br.ReadUInt32();
            M2_Header.ofsI = br.ReadUInt32();
            M2_Header.nTexAnims = br.ReadUInt32();
            M2_Header.ofsTexAnims = br.ReadUInt32();
            M2_Header.nK = br.ReadUInt32();
            M2_Header.ofsK = br.ReadUInt32();
            M2_Header.nRenderFlags = br.ReadUInt32();
            M2_Header.ofsRenderFlags = br.ReadUInt32();
            M2_Header.nY = br.ReadUInt32();
            M2_Header.ofsY = br.ReadUInt32();
            M2_Header.nTexLookup = br.ReadUInt32();
            M2_Header.ofsTexLookup = br.ReadUInt32();
            M2_Header.nTexUnits = br.ReadUInt32();
            M2_Header.ofsTexUnits = br.ReadUInt32();
            M2_Header.nTransLookup = br.ReadUInt32();
            M2_Header.ofsTransLookup = br.ReadUInt32();
            M2_Header.nTexAnimLookup = br.ReadUInt32();
            M2_Header.ofsTexAnimLookup = br.ReadUInt32();

            // Fourteen floats (56 bytes) are read and thrown away only to reach the counts that
            // follow.
            for (int i = 0; i < 14; i++)
            {
                br.ReadSingle();
            }

            M2_Header.nBoundingTriangles = br.ReadUInt32();
            M2_Header.ofsBoundingTriangles = br.ReadUInt32();
            M2_Header.nBoundingVertices = br.ReadUInt32();
            M2_Header.ofsBoundingVertices = br.ReadUInt32();
            M2_Header.nBoundingNormals = br.ReadUInt32();
            M2_Header.ofsBoundingNormals = br.ReadUInt32();
            M2_Header.nO = br.ReadUInt32();
            M2_Header.ofsO = br.ReadUInt32();
            M2_Header.nP = br.ReadUInt32();
            M2_Header.ofsP = br.ReadUInt32();
            M2_Header.nQ = br.ReadUInt32();
            M2_Header.ofsQ = br.ReadUInt32();
            M2_Header.nLights = br.ReadUInt32();
            M2_Header.ofsLights = br.ReadUInt32();
            M2_Header.nCameras = br.ReadUInt32();
            M2_Header.ofsCameras = br.ReadUInt32();
            M2_Header.nCameraLookup = br.ReadUInt32();
            M2_Header.ofsCameraLookup = br.ReadUInt32();
            M2_Header.nRibbonEmitters = br.ReadUInt32();
            M2_Header.ofsRibbonEmitters = br.ReadUInt32();
            M2_Header.nParticleEmitters = br.ReadUInt32();
            M2_Header.ofsParticleEmitters = br.ReadUInt32();
        }

        /// <summary>
        /// Loads the M2 vertices and normals LIST
        /// </summary>
        private void LoadVertices()
        {
            // Both lists are replaced rather than cleared, so a second Load never appends to the
            // earlier model's vertices.
            Vertices = new List<VertexPositionNormalTexture>();
            M2_Vertices = new List<stM2_Vertex>();

            // Reading starts at ofsVertices and runs for nVertices records with no size check, so
            // a short file ends in an EndOfStreamException from the reader.
            br.BaseStream.Position = M2_Header.ofsVertices;
            // Each record is 48 bytes: 12 for the position, 4 for weights, 4 for indices, 12 for
            // the normal, 8 for texture coordinates and 8 more that are read and dropped.
            for (int i = 0; i < M2_Header.nVertices; i++)
            {
                stM2_Vertex m2Vertex = new stM2_Vertex();

                //Read single are floats
                float vertX = br.ReadSingle();
                float vertY = br.ReadSingle();
                float vertZ = br.ReadSingle();
                // Y and Z are swapped and the position is scaled by 50, so a file position of (1,
                // 2, 3) becomes (50, 150, 100).
                m2Vertex.Position = new Vector3(vertX, vertZ, vertY);
                m2Vertex.Position = m2Vertex.Position * 50;

                //UnInterLeaved bone weights
                m2Vertex.BoneWeights = br.ReadBytes(4);

                //UnInterLeaved bone indices
                m2Vertex.BoneIndices = br.ReadBytes(4);

                float normX = br.ReadSingle();
                float normY = br.ReadSingle();
                float normZ = br.ReadSingle();
                // The normal gets the same Y/Z swap but no scaling, so it keeps its length.
                m2Vertex.Normal = new Vector3(normX, normZ, normY);


                // these are second for more diff tex's.players skin, gear etc. !!!
                float texX = br.ReadSingle();
                float texY = br.ReadSingle();
                m2Vertex.TextureCoords = new Vector2(texX, texY);

                //ReadSingle 2
                float unknown1 = br.ReadSingle();
                float unknown2 = br.ReadSingle();

                // unknown1 and unknown2 are not stored; they are read only so the stream lands on
                // the next 48-byte record.
                M2_Vertices.Add(m2Vertex);
                // The render vertex is built from the same values, which keeps Vertices and
                // M2_Vertices aligned index for index.
                Vertices.Add(new VertexPositionNormalTexture(m2Vertex.Position, m2Vertex.Normal, m2Vertex.TextureCoords));
            }
        }

        /// <summary>
        /// Loads the M2 bones and rotations LIST  
        /// </summary>
        private void LoadBones()
        {
            // Bone records are read back to back from ofsBones. Each holds its animation block
            // headers inline, and the key data they point to is read later by LoadAnimations.
            M2_Bones = new List<stM2_Bone>();

            br.BaseStream.Position = M2_Header.ofsBones;
            for (int i = 0; i < M2_Header.nBones; i++)
            {
                stM2_Bone b = new stM2_Bone();

                b.BlockFIndex = br.ReadUInt32();
                // Can be Used if there's no Y in the M2  This = the sequential # that refs this bone in blockY submeshes.
                b.Flags = br.ReadUInt32();
                // ParentBoneID is signed: -1 marks a root, and any other value is used as an index
                // into M2_Bones by FixPivotPoint and Export.
                b.ParentBoneID = br.ReadInt16();
                //This is Important for mapping the Animation bones to submesh "palletes"
                //.. It can be used as an easy way to take out the big pivot point if u want etc.
                b.UnknownA = br.ReadUInt16();
                b.UnknownB = br.ReadUInt32();

                //Translations
                b.Translations = new stM2_StandardAnimationBlock();
                // The translation, rotation and scaling blocks share one layout: two Int16 fields,
                // then three count/offset pairs of UInt32.
                b.Translations.InterpolationType = br.ReadInt16();
                b.Translations.GlobalSequenceID = br.ReadInt16();
                b.Translations.nInterpolations = br.ReadUInt32();
                b.Translations.ofsInterpolations = br.ReadUInt32();
                b.Translations.nTimeStamps = br.ReadUInt32();
                b.Translations.ofsTimeStamps = br.ReadUInt32();
                b.Translations.nValues = br.ReadUInt32();
                b.Translations.ofsValues = br.ReadUInt32();

                //Rotations
                b.Rotations = new stM2_StandardAnimationBlock();
                b.Rotations.InterpolationType = br.ReadInt16();
                b.Rotations.GlobalSequenceID = br.ReadInt16();
                b.Rotations.nInterpolations = br.ReadUInt32();
                b.Rotations.ofsInterpolations = br.ReadUInt32();
                b.Rotations.nTimeStamps = br.ReadUInt32();
                b.Rotations.ofsTimeStamps = br.ReadUInt32();
                b.Rotations.nValues = br.ReadUInt32();
                b.Rotations.ofsValues = br.ReadUInt32();

                //Scaling
                b.Scaling = new stM2_StandardAnimationBlock();
                b.Scaling.InterpolationType = br.ReadInt16();
                b.Scaling.GlobalSequenceID = br.ReadInt16();
                b.Scaling.nInterpolations = br.ReadUInt32();
                b.Scaling.ofsInterpolations = br.ReadUInt32();
                b.Scaling.nTimeStamps = br.ReadUInt32();
                b.Scaling.ofsTimeStamps = br.ReadUInt32();
                b.Scaling.nValues = br.ReadUInt32();
                b.Scaling.ofsValues = br.ReadUInt32();

                //PivotPoint x,y,z
                float pivotPointX = br.ReadSingle();
                float pivotPointY = br.ReadSingle();
                float pivotPointZ = br.ReadSingle();
                // The pivot gets the same Y/Z swap and scale by 50 as vertex positions, so pivots
                // and vertices share one space.
                b.PivotPoint = new Vector3(pivotPointX, pivotPointZ, pivotPointY);
                b.PivotPoint = b.PivotPoint * 50;
                M2_Bones.Add(b);
            }
        }
                    
        /// <summary>
        /// Loads all the M2 bone animations  
        /// </summary>
        private void LoadAnimations()
        {
            // For each bone the translation and rotation tracks are read from their stored
            // offsets; scaling tracks are left unread.
            for (int i = 0; i < M2_Bones.Count; i++) //for i bone - loads all the animation bounds and animation types for bones in model
            {
                stM2_Bone bone = M2_Bones[i];
                // The block is taken out of the bone and filled, then put back into the bone, and
                // the bone is stored back into M2_Bones at the end of the loop.
                stM2_StandardAnimationBlock translations = bone.Translations;

                //Interpolations

                translations.Interpolations = new List<Vector2>();
                br.BaseStream.Position = translations.ofsInterpolations;
                // An offset of 0 skips the track and leaves its list empty, whatever count was
                // stored.
                if (br.BaseStream.Position != 0)
                    for (int j = 0; j < translations.nInterpolations; j++)
                    {
                        float rangeStart = br.ReadSingle();
                        float rangeEnd = br.ReadSingle();
                        translations.Interpolations.Add(new Vector2(rangeStart, rangeEnd));
                    }

                //Time Stamps

                translations.TimeStamps = new List<int>();
                br.BaseStream.Position = translations.ofsTimeStamps;
                if (br.BaseStream.Position != 0)
                    for (int k = 0; k < translations.nTimeStamps; k++)
                    {
                        // Timestamps are read as UInt32 and cast to int, so values above
                        // int.MaxValue turn negative.
                        int ts = (int)br.ReadUInt32();
                        translations.TimeStamps.Add(ts);
                    }

                //Values translation
                //Not to be confused with model vert coords
                translations.Values = new List<Vector3>();
                br.BaseStream.Position = translations.ofsValues;
                //if this isnt 0 the model probably has a translation animation and a skeleton - not all models are rigged etc.
                if (br.BaseStream.Position != 0)
                    for (int l = 0; l < translations.nValues; l++)
                    {
                        float x = br.ReadSingle();
                        float y = br.ReadSingle();
                        float z = br.ReadSingle();

                        Vector3 v = new Vector3(x, y, z);
                        // Translation values are scaled by 50 like positions but keep the file's
                        // axis order; Export swaps Y and Z when it writes them.
                        v = v * 50;

                        translations.Values.Add(v);
                    }

                //Throw back into the bone list
                bone.Translations = translations;

                //Rotations start here

                stM2_StandardAnimationBlock rotations = bone.Rotations;

                //Interpolations

                rotations.Interpolations = new List<Vector2>();
                // Rotation tracks are read the same way as translations, with the same skip for a
                // zero offset.
                br.BaseStream.Position = rotations.ofsInterpolations;
                if (br.BaseStream.Position != 0)
                    for (int j = 0; j < rotations.nInterpolations; j++)
                    {
                        float rangeStart = br.ReadSingle();
                        float rangeEnd = br.ReadSingle();
                        rotations.Interpolations.Add(new Vector2(rangeStart, rangeEnd));
                    }

                //Time Stamps

                rotations.TimeStamps = new List<int>();
                br.BaseStream.Position = rotations.ofsTimeStamps;
                if (br.BaseStream.Position != 0)
                    for (int k = 0; k < rotations.nTimeStamps; k++)
                    {
                        int ts = (int)br.ReadUInt32();
                        rotations.TimeStamps.Add(ts);
                    }

                //Values rotation
                //Not to be confused with mesh quaternions used as animation states as at vert ops 
                rotations.Values = new List<Vector3>();
                br.BaseStream.Position = rotations.ofsValues;
                if (br.BaseStream.Position != 0)  //if this isnt 0 the model probably has a rotation animation and a skeleton - not all models are rigged etc.
                    for (int l = 0; l < rotations.nValues; l++)
                    {
                        // Each rotation key is four Int16 components read into floats.
                        float x = br.ReadInt16();
                        float y = br.ReadInt16();
                        float z = br.ReadInt16();
                        float w = br.ReadInt16();
                        // Each component is moved toward zero by 32767 and divided by 32767: raw
                        // 32767 gives 0, raw 16384 about -0.5, raw -16384 about 0.5, and raw 0
                        // gives 1 because it takes the second branch.
                        x = ((x > 0) ? (x - 32767) : (x + 32767)) / 32767;
                        z = ((z > 0) ? (z - 32767) : (z + 32767)) / 32767;
                        y = ((y > 0) ? (y - 32767) : (y + 32767)) / 32767;
                        w = ((w > 0) ? (w - 32767) : (w + 32767)) / 32767;

                        // The quaternion takes the same Y/Z swap used elsewhere and negates its X,
                        // Y and Z parts, while W keeps its sign.
                        Quaternion q = new Quaternion(x * -1, z * -1, y * -1, w);

                        // Only the converted Euler angles are kept; the quaternion itself is not
                        // stored.
                        Vector3 euler = QuatToEuler(q);
                        //this mesh has the axis set to the model ie. some meshes are rigged different to others - Some have no translations, some no rotations
                        //flipping the x y that is done in here exchange xfor z and  z for x on export and results in mostly correct results

                        rotations.Values.Add(euler);
                    }

                //Throw back into the bone list
                bone.Rotations = rotations;

                // Storing the bone back is what keeps the filled tracks in M2_Bones.
                M2_Bones[i] = bone;
            }
        }

        /// <summary>
        /// Get rid of the excess offsets in the pivot because when exporting we must add up all the parents
        /// to get the absolute global sequential ones
        /// </summary>
        private void FixPivots()
        {
            // Bones are adjusted in place in index order, so a bone whose ancestors have lower
            // indexes subtracts their already-adjusted pivots. With a root at (0,10,0), its child
            // at (0,15,0) becomes (0,5,0), and a grandchild at (0,18,0) then becomes 18 - 5 - 10 =
            // 3 in Y.
            for (int i = 0; i < M2_Bones.Count; i++)
            {
                stM2_Bone bone = M2_Bones[i];
                bone.PivotPoint = FixPivotPoint(i, M2_Bones[i].PivotPoint);
                M2_Bones[i] = bone;
            }
        }

        /// <summary>
        /// Get rid of the excess offsets in the bone pivot points for each bone
        /// </summary>
        /// <param name="index"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        private Vector3 FixPivotPoint(int index, Vector3 vector)
        {
            // Subtracts the pivot of every ancestor up to the root from the given vector; a root
            // bone's vector is returned unchanged.
            int boneIndex = M2_Bones[index].ParentBoneID;

            //Return if the root bone pivot
            if (boneIndex == -1)
            {
                return vector;
            }

            // The walk follows ParentBoneID until it reaches -1; any other parent id outside
            // M2_Bones makes the list index throw.
            for (int depth = 0; boneIndex != -1; depth++)
            {
                // A chain longer than the number of bones must revisit a bone, so it is rejected
                // as a cycle rather than looping forever.
                if (depth >= M2_Bones.Count)
                {
                    throw new InvalidDataException("Bone hierarchy contains a cycle.");
                }

                vector = Vector3.Subtract(vector, M2_Bones[boneIndex].PivotPoint);
                boneIndex = M2_Bones[boneIndex].ParentBoneID;
            }

            return vector;
        }

        /// <summary>
        /// Ensures the stream holds enough data for count elements at the current position
        /// </summary>
        private void EnsureAvailable(uint count, int elementSize)
        {
            // Checks that count elements of elementSize bytes fit between the current position and
            // the end of the stream; a zero count passes even when the position is already past
            // the end.
            if (count == 0)
            {
                return;
            }

            long remaining = br.BaseStream.Length - br.BaseStream.Position;
            // The product is computed as long so a large count cannot overflow int; 100 elements
            // of 2 bytes need 200 bytes, so only 150 remaining bytes throws.
            if ((long)count * elementSize > remaining)
            {
                throw new InvalidDataException("Model data block exceeds the file size.");
            }
        }

        /// <summary>
        /// Loads the M2 LOD information Triangles Indices SubMeshes Textures unfortunately this doesnt allow for animating submesh enabled textures like eye blinks
        /// </summary>
        private void LoadLOD()
        {
            // Only the first view at ofsViews is read, as eleven UInt32 values.
            br.BaseStream.Position = M2_Header.ofsViews;

            M2_LOD.nIndexList = br.ReadUInt32();
            M2_LOD.ofsIndexList = br.ReadUInt32();
            M2_LOD.nTriangleList = br.ReadUInt32();
            M2_LOD.ofsTriangleList = br.ReadUInt32();
            M2_LOD.nVertexPropertyList = br.ReadUInt32();
            M2_LOD.ofsVertexPropertyList = br.ReadUInt32();
            M2_LOD.nSubMeshList = br.ReadUInt32(); //count subMeshes   
            M2_LOD.ofsSubMeshList = br.ReadUInt32();
            M2_LOD.nTextureList = br.ReadUInt32();
            M2_LOD.ofsTextureList = br.ReadUInt32();
            M2_LOD.LODDistance = br.ReadUInt32();

            //get the correct indices
            br.BaseStream.Position = M2_LOD.ofsIndexList;
            // Each list is size-checked before its array is allocated, so a corrupt count fails
            // with InvalidDataException instead of a huge allocation or a read past the end.
            EnsureAvailable(M2_LOD.nIndexList, 2);
            M2_LOD.Indices = new uint[M2_LOD.nIndexList];
            for (int i = 0; i < M2_LOD.nIndexList; i++)
            {
                // Entries are stored in the file as UInt16 and widened to uint here.
                M2_LOD.Indices[i] = br.ReadUInt16();
            }

            //Get the Triangles
            br.BaseStream.Position = M2_LOD.ofsTriangleList;
            EnsureAvailable(M2_LOD.nTriangleList, 2);
            M2_LOD.Triangles = new uint[M2_LOD.nTriangleList];
            for (int i = 0; i < M2_LOD.nTriangleList; i++)
            {
                M2_LOD.Triangles[i] = br.ReadUInt16();
            }

            // Submesh records are read with no size check, so a short file makes the reader throw
            // EndOfStreamException here.
            br.BaseStream.Position = M2_LOD.ofsSubMeshList;
            M2_LOD.subMeshes = new List<stM2_SubMesh>();

            // Each submesh record is 48 bytes: one UInt32, eight UInt16 values, then three floats
            // and four floats.
            for (int i = 0; i < M2_LOD.nSubMeshList; i++)
            {
                stM2_SubMesh sub = new stM2_SubMesh();
                sub.meshPartID = br.ReadUInt32();
                // vertexStart/vertexCount and triangleStart/triangleCount are the ranges Export
                // walks in Vertices and Indices.
                sub.vertexStart = br.ReadUInt16(); //this pair is used for the sub meshes long list of vertices
                sub.vertexCount = br.ReadUInt16();
                sub.triangleStart = br.ReadUInt16();//this pair is used for the sub meshes long list of triangles
                sub.triangleCount = br.ReadUInt16();
                sub.elementsBlockY = br.ReadUInt16();
                sub.startIndexBlockY = br.ReadUInt16();
                sub.maxBoneCount = br.ReadUInt16();
                sub.unknownA = br.ReadUInt16();

                float bbfloat1 = br.ReadSingle();
                float bbfloat2 = br.ReadSingle();
                float bbfloat3 = br.ReadSingle();
                Vector3 boundingBoxPoint = new Vector3(bbfloat1, bbfloat2, bbfloat3);
                sub.unknownB = boundingBoxPoint;

                float bsfloat1 = br.ReadSingle();
                float bsfloat2 = br.ReadSingle();
                float bsfloat3 = br.ReadSingle();
                float bsfloat4 = br.ReadSingle();
                Vector4 boundingSphere = new Vector4(bsfloat1, bsfloat2, bsfloat3, bsfloat4);
                sub.unknownC = boundingSphere;

                M2_LOD.subMeshes.Add(sub);
            }
        }

        /// <summary>
        /// Builds the index buffer
        /// </summary>
        private void BuildIndexBuffer()
        {
            // Resolves each Triangles entry through the LOD index list: Triangles[i] picks a
            // position in M2_LOD.Indices, and the entry there is the vertex index, so Triangles[0]
            // = 5 with Indices[5] = 120 adds 120.
            Indices = new List<int>();
            for (int i = 0; i < M2_LOD.nTriangleList; i++)
            {
                uint vertexIndex = M2_LOD.Indices[M2_LOD.Triangles[i]];
                // Only the resolved vertex index is range-checked; a Triangles value past the end
                // of M2_LOD.Indices throws from the array access instead.
                if (vertexIndex >= Vertices.Count)
                {
                    throw new InvalidDataException("Triangle references a vertex outside the vertex list.");
                }
                Indices.Add((int)vertexIndex);
            }
        }

        /// <summary>
        /// Converts the Quaternion to Euler
        /// </summary>
        /// <param name="quat"></param>
        /// <returns></returns>
        private Vector3 QuatToEuler(Quaternion quat)
        {
            //This literally results in local axis rotation if u dont define the correct order or dont
            //use angleaxis
            double sqw = quat.W * quat.W;
            double sqx = quat.X * quat.X;
            double sqy = quat.Y * quat.Y;
            double sqz = quat.Z * quat.Z;

            //x
            double vx1 = 2.0 * (quat.Y * quat.Z + quat.X * quat.W);
            double vx2 = (-sqx - sqy + sqz + sqw);
            double vx = Math.Atan2(vx1, vx2);

            //y
            double vy = Math.Asin(-2.0 * (quat.X * quat.Z - quat.Y * quat.W));

            //z
            double vz1 = 2.0 * (quat.X * quat.Y + quat.Z * quat.W);
            double vz2 = (sqx - sqy - sqz + sqw);
            double vz = Math.Atan2(vz1, vz2);

            // Angles are in radians: X and Z come from Math.Atan2 in -pi..pi, and Y from Math.Asin
            // is limited to -pi/2..pi/2 and becomes NaN if its argument leaves -1..1, which can
            // happen when the quaternion is not unit length.
            return new Vector3((float)vx, (float)vy, (float)vz);
        }

        #endregion
    }
}
