using System;
using System.Globalization;
using System.IO;

using AnarchyEngine;
using AnarchyEngine.Core;
using AnarchyEngine.Core.Game;
using AnarchyEngine.Core.Helpers;
using AnarchyEngine.Core.Textures;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// Reads the ascii format strictly line by line, so any extra or missing line shifts every
    /// later read and usually makes a Parse throw.
    /// </summary>
    public static class clsMilkShapeAscii
    {
        /// <summary>
        /// Loads a MilkShape 3D ascii model file.
        /// </summary>
        /// <param name="fileName">The full path to the file.</param>
        /// <returns>Returns an instance of the model.</returns>
        public static clsModel Load(String fileName, clsGameBase objGame)
        {
            clsModel outModel = new clsModel();                                               // Create the model
            // The reader is closed on leaving, on success or a parse exception.
            using TextReader textStream = new StreamReader(fileName);                                                  // Open the file

            // Skip first two lines
            textStream.ReadLine();      
            textStream.ReadLine();
            
            // Read frame count
            outModel.FrameCount = int.Parse(textStream.ReadLine().Replace("Frames: ",""));

            // Skip lines
            textStream.ReadLine();
            textStream.ReadLine();

            // Read the number of Mesh
            int numMeshes;
            string[] stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');
            // Header lines are of the form "Label: count", so the count is the second token.
            numMeshes = int.Parse(stringArray[1]);

            // Loop for each mesh
            for (int i = 0; i < numMeshes; i++)
            {
                objGame.LoadingMessage = ("Loading Mesh " + i.ToString());

                // Create a new mesh
                clsMesh objMesh = new clsMesh();

                // Read in the mesh name
                stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');
                objMesh.myName = stringArray[0].Replace("\"", "");

                // Read in the vertex array
                int totalVertices = 0;
                totalVertices = int.Parse(textStream.ReadLine());

                for (int iVertex = 0; iVertex < totalVertices; iVertex++)
                {
                    // Create the vertex
                    clsVertex Vertex = new clsVertex();

                    // Read in the vertex
                    stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');

                    // Store position, uv and bone index
                    Vertex.myPosition = new Vector3(float.Parse(stringArray[1], CultureInfo.InvariantCulture), float.Parse(stringArray[2], CultureInfo.InvariantCulture), float.Parse(stringArray[3], CultureInfo.InvariantCulture));
                    Vertex.myTexCoord = new Vector2(float.Parse(stringArray[4], CultureInfo.InvariantCulture), float.Parse(stringArray[5], CultureInfo.InvariantCulture));
                    // A bone index of -1 marks an unattached vertex in this format.
                    Vertex.myBoneIndex = int.Parse(stringArray[6]);

                    // Add the vertex to the mesh
                    objMesh.myVertices.Add(Vertex);

                } // Next Vertex
               
                // Read in the number of normals
                int totalNormals = 0;
                totalNormals = int.Parse(textStream.ReadLine());

                // Loop for each normal
                for (int iNormal = 0; iNormal < totalNormals; iNormal++)
                {
                    // Create a vector
                    Vector3 v3Normal;

                    // Read in the normal vector
                    stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');

                    // Convert to a vector and add to the local storage
                    v3Normal = new Vector3(float.Parse(stringArray[0], CultureInfo.InvariantCulture),
                                        float.Parse(stringArray[1], CultureInfo.InvariantCulture),
                                        float.Parse(stringArray[2], CultureInfo.InvariantCulture));
                    objMesh.myNormals.Add(v3Normal);
                } // Next Normal

                // Read in the number of faces
                int totalFaces = 0;
                totalFaces = int.Parse(textStream.ReadLine());

                // Loop for each face
                for (int iFace = 0; iFace < totalFaces; iFace++)
                {
                    // Create the face
                    clsTriangle tri = new clsTriangle();

                    // Read in the face line
                    stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');

                    // Read in the data for the face
                    tri.myVertexIndices = new Vector3((float)int.Parse(stringArray[1]), (float)int.Parse(stringArray[2]), (float)int.Parse(stringArray[3]));
                    tri.myNormalIndices = new Vector3((float)int.Parse(stringArray[4]), (float)int.Parse(stringArray[5]), (float)int.Parse(stringArray[6]));
                    
                    // Set the normals for each of the vertices
                    objMesh.myVertices[(int)tri.myVertexIndices.X].myNormal = objMesh.myNormals[(int)tri.myNormalIndices.X];
                    objMesh.myVertices[(int)tri.myVertexIndices.Y].myNormal = objMesh.myNormals[(int)tri.myNormalIndices.Y];
                    objMesh.myVertices[(int)tri.myVertexIndices.Z].myNormal = objMesh.myNormals[(int)tri.myNormalIndices.Z];

                    // Add the face to the list
                    objMesh.myTriangles.Add(tri);
                } // Next Face

                // Add the mesh to the list in the model
                outModel.Meshes.Add(objMesh);

            } // Next Mesh

            // Skip a line
            textStream.ReadLine();

            // Get the number of materials
            int numMaterials = 0;
            stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');
            numMaterials = int.Parse(stringArray[1]);

            // Loop for each material
            for (int i = 0; i < numMaterials; i++)
            {
                // Skip all the lines for each perameter
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
                textStream.ReadLine();
            } // Next material

            // Skip a line
            textStream.ReadLine();

            // Get the number of bones
            int numBones = 0;
            stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');
            numBones = int.Parse(stringArray[1]);

            // Loop for each bone
            for (int i = 0; i < numBones; i++)
            {
                objGame.LoadingMessage = "Loading Bones " + i.ToString();
                // Create a bone
                clsBone newBone = new clsBone();

                // Read in the bone name
                newBone.myName = textStream.ReadLine().Replace("\"", "");

                // Read in the parent name
                newBone.myParentName = textStream.ReadLine().Replace("\"", "");

                // Get the position and rotation of the bone
                stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');
                newBone.myPosition = new Vector3(float.Parse(stringArray[1], CultureInfo.InvariantCulture), float.Parse(stringArray[2], CultureInfo.InvariantCulture), float.Parse(stringArray[3], CultureInfo.InvariantCulture));
                newBone.myRotation = new Vector3(float.Parse(stringArray[4], CultureInfo.InvariantCulture), float.Parse(stringArray[5], CultureInfo.InvariantCulture), float.Parse(stringArray[6], CultureInfo.InvariantCulture));

                // Number of position key frames
                int positionFrames = 0;
                positionFrames = int.Parse(textStream.ReadLine());

                // Loop
                for (int keyCount = 0; keyCount < positionFrames; keyCount++)
                {
                    objGame.LoadingMessage = "Loading Bones " + i.ToString() +
                        " - Pos " + keyCount.ToString();
                    stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');

                    clsBoneAnimFrame newFrame = new clsBoneAnimFrame();
                    newFrame.myTime = float.Parse(stringArray[0], CultureInfo.InvariantCulture);
                    newFrame.myOffSet = new Vector3(float.Parse(stringArray[1], CultureInfo.InvariantCulture), float.Parse(stringArray[2], CultureInfo.InvariantCulture), float.Parse(stringArray[3], CultureInfo.InvariantCulture));
                    newBone.myPositionKeys.Add(newFrame);

                }

                // Number of rot key frames
                int rotationFrames = 0;
                rotationFrames = int.Parse(textStream.ReadLine());

                // Loop
                for (int keyCount = 0; keyCount < rotationFrames; keyCount++)
                {
                    objGame.LoadingMessage = "Loading Bones " + i.ToString() +
                        " - Rot " + keyCount.ToString();
                    stringArray = Arrays.SplitString(textStream.ReadLine(), ' ');

                    clsBoneAnimFrame newFrame = new clsBoneAnimFrame();
                    newFrame.myTime = float.Parse(stringArray[0], CultureInfo.InvariantCulture);
                    newFrame.myOffSet = new Vector3(float.Parse(stringArray[1], CultureInfo.InvariantCulture), float.Parse(stringArray[2], CultureInfo.InvariantCulture), float.Parse(stringArray[3], CultureInfo.InvariantCulture));
                    newBone.myRotationKeys.Add(newFrame);
                }

                // Load bone data into bone list
                outModel.Bones.Add(newBone);
            }

            // The model type is only changed when there are no bones; otherwise it keeps
            // clsModel's default.
            if (outModel.Bones.Count == 0)
            {
                outModel.ModelType = enModelType.Static;
            }

            // Return the new model
            return outModel;
        }

    }
}
