/*
 * Holds an M2 model header as plain data and does no reading itself. A four-char magic and a
 * version byte array come first. Most of what follows are uint pairs, each giving an entry count
 * and a file offset for one list in the model file.
 */
namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// The M2 header ("MD20", the version, then the counts and file offsets of the model's
    /// lists), in the order clsM2 reads it.
    /// </summary>
    public struct stM2_Header
    {
        /// <summary>
        /// Both arrays stay null until assigned, and the struct does not size them.
        /// </summary>
        public char[] MD20;
        public byte[] Version;
        /// <summary>
        /// The model name's length and file offset, paired the same way as the lists below.
        /// </summary>
        public uint modelNameLength;
        public uint modelNameOffSet;
        public uint modelType;
        /// <summary>
        /// In each nX/ofsX pair, nX says how many entries the list holds and ofsX says where in the
        /// file it starts. A count of zero means the list is empty.
        /// </summary>
        public uint nGlobalSequences;
        public uint ofsGlobalSequences;
        public uint nAnimations;
        public uint ofsAnimations;
        public uint nC;
        public uint ofsC;
        public uint nD;
        public uint ofsD;
        public uint nBones;
        public uint ofsBones;
        public uint nF;
        public uint ofsF;
        public uint nVertices;
        public uint ofsVertices;
        public uint nViews;
        public uint ofsViews;
        public uint nColors;
        public uint ofsColors;
        public uint nTextures;
        public uint ofsTextures;
        public uint nTransparency;
        public uint ofsTransparency;
        public uint nI;
        public uint ofsI;
        public uint nTexAnims;
        public uint ofsTexAnims;
        public uint nK;
        public uint ofsK;
        public uint nRenderFlags;
        public uint ofsRenderFlags;
        public uint nY;
        public uint ofsY;
        public uint nTexLookup;
        public uint ofsTexLookup;
        public uint nTexUnits;
        public uint ofsTexUnits;
        public uint nTransLookup;
        public uint ofsTransLookup;
        public uint nTexAnimLookup;
        public uint ofsTexAnimLookup;
        // 14 floats (bounding box and radii) lie here; clsM2 skips them.
        public uint nBoundingTriangles;
        public uint ofsBoundingTriangles;
        public uint nBoundingVertices;
        public uint ofsBoundingVertices;
        public uint nBoundingNormals;
        public uint ofsBoundingNormals;
        public uint nO;
        public uint ofsO;
        public uint nP;
        public uint ofsP;
        public uint nQ;
        public uint ofsQ;
        public uint nLights;
        public uint ofsLights;
        public uint nCameras;
        public uint ofsCameras;
        public uint nCameraLookup;
        public uint ofsCameraLookup;
        public uint nRibbonEmitters;
        public uint ofsRibbonEmitters;
        public uint nParticleEmitters;
        public uint ofsParticleEmitters;
    }
}
