/*
 * Generates per-vertex tangent and binormal vectors for an indexed triangle mesh and writes them
 * into the vertex buffer. If those elements are missing from the vertex layout, it first widens
 * the layout to hold them. CalculateTangents drives the work. It finds elements with
 * GetVertexElementByteOffset, and when a requested element is missing it builds a wider
 * declaration and calls ConvertVB, which uses GetVertexElementSize to copy each matching element's
 * bytes into a new buffer. It then adds up per-triangle directions for each vertex, makes them
 * perpendicular to each vertex normal, and uploads the bytes again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AnarchyEngine.Core.Helpers
{
    /// <summary>
    /// Holds only static helpers with no fields, so all state comes from the declarations and
    /// buffers passed in.
    /// </summary>
    public static class Tangents
    {
        /// <summary>
        /// Adds missing Tangent and/or Binormal elements to the declaration, rebuilding the buffer,
        /// then fills them from triangle positions and texture coordinates. Both references may be
        /// replaced, so callers must use the returned buffer and declaration.
        /// </summary>
        public static void CalculateTangents(IndexBuffer IB, ref VertexBuffer fromVB, ref VertexDeclaration fromDecl, bool calcTangent, bool calcBinormal, int iStream)
        {
            // Conversion only happens when a requested element is absent from the stream.
            bool addTangent = GetVertexElementByteOffset(fromDecl, VertexElementUsage.Tangent, 0, iStream) == -1 && calcTangent == true;
            // The lookups use usage index 0 only, so a tangent or binormal with another usage
            // index counts as absent.
            bool addBinormal = GetVertexElementByteOffset(fromDecl, VertexElementUsage.Binormal, 0, iStream) == -1 && calcBinormal == true;
            // When nothing is added, the caller's buffer and declaration are kept, and requested
            // elements that already exist are recomputed and overwritten in place.
            if (addTangent || addBinormal)
            {
                // Convert to a new VertexDefinition
                VertexElement[] fromElements = fromDecl.GetVertexElements();
                // One extra slot for each requested element that is missing.
                VertexElement[] toElements = new VertexElement[fromElements.Length + (addTangent ? 1 : 0) + (addBinormal ? 1 : 0)];
                // The original elements keep their positions and offsets, so ConvertVB finds a
                // same usage, index and format match for each of them; for a 32-byte position,
                // normal and texcoord layout the tangent lands at offset 32 and the binormal at
                // 44.
                fromElements.CopyTo(toElements, 0);
                if (addTangent)
                {
                    // The new elements go after the existing data, so the tangent starts at the
                    // old stride.
                    toElements[fromElements.Length] = new VertexElement(
                        (short)fromDecl.GetVertexStrideSize(iStream),
                        VertexElementFormat.Vector3,
                        VertexElementUsage.Tangent,
                        0);
                }
                if (addBinormal)
                {
                    // Place the binormal after the 12-byte tangent when both are added.
                    toElements[fromElements.Length + (addTangent ? 1 : 0)] = new VertexElement(
                        (short)(fromDecl.GetVertexStrideSize(iStream) + (addTangent ? 12 : 0)),
                        VertexElementFormat.Vector3,
                        VertexElementUsage.Binormal,
                        0);
                }
                // The declaration is built from the combined element array, so its stride now
                // includes the appended Vector3 elements.
                VertexDeclaration convTo = new VertexDeclaration(toElements);
                // Copies matching elements into a buffer with the wider stride; the new tangent
                // and binormal bytes start as zero.
                fromVB = ConvertVB(fromVB, fromDecl, iStream, convTo, iStream);
                // Reassigning the ref parameter returns the wider declaration to the caller; every
                // lookup below reads this converted layout.
                fromDecl = convTo;
            }

            // Calculate the Tangent and Binormal from the vertex list, normal, tex coords and indices
            Vector3[] bin1 = new Vector3[fromVB.SizeInBytes / fromDecl.GetVertexStrideSize(iStream)];
            Vector3[] tan1 = new Vector3[fromVB.SizeInBytes / fromDecl.GetVertexStrideSize(iStream)];
            // Integer division drops a trailing partial vertex: 100 bytes with a 32-byte stride
            // gives 3 vertices and a 96-byte array.
            int verticesCount = fromVB.SizeInBytes / fromDecl.GetVertexStrideSize(iStream);
            int vbByteCount = verticesCount * fromDecl.GetVertexStrideSize(iStream);
            byte[] fromVBBytes = new byte[vbByteCount];
            fromVB.GetData(fromVBBytes);
            // Position, normal and texture coordinate must all exist in the stream; a -1 offset
            // would read wrong bytes.
            int positionOffset = GetVertexElementByteOffset(fromDecl, VertexElementUsage.Position, 0, iStream);
            int normalOffset = GetVertexElementByteOffset(fromDecl, VertexElementUsage.Normal, 0, iStream);
            int texCoordOffset = GetVertexElementByteOffset(fromDecl, VertexElementUsage.TextureCoordinate, 0, iStream);
            // After a conversion this is the appended offset; without one it is the existing
            // offset, or -1 when the element is absent and was not requested.
            int tangentOffset = GetVertexElementByteOffset(fromDecl, VertexElementUsage.Tangent, 0, iStream);
            int binormalOffset = GetVertexElementByteOffset(fromDecl, VertexElementUsage.Binormal, 0, iStream);
            // The stride is taken from the current declaration, so it agrees with the offsets read
            // above.
            int stride = fromDecl.GetVertexStrideSize(iStream);
            int indicesCount = 0;
            // Both branches do the same work and differ only in the index element width.
            if (IB.IndexElementSize == IndexElementSize.SixteenBits)
            {
                // Two bytes per 16-bit index; a trailing partial triangle is ignored by the
                // division by three.
                indicesCount = IB.SizeInBytes / 2;
                ushort[] indices = new ushort[indicesCount];
                IB.GetData(indices);
                // For example, 10 indices give 3 triangles and the tenth index is not read.
                int triangleCount = indicesCount / 3;

                // Positions and texture coordinates come from the local byte copy, not from the
                // buffer, so the writes below never affect the reads.
                for (int i = 0; i < triangleCount; i++)
                {
                    // Each vertex begins at index times stride; the three floats of a Vector3 lie
                    // 4 bytes apart.
                    float X = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + positionOffset);
                    float Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + positionOffset + 4);
                    float Z = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + positionOffset + 8);
                    Vector3 pos1 = new Vector3(X, Y, Z);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + positionOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + positionOffset + 4);
                    Z = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + positionOffset + 8);
                    Vector3 pos2 = new Vector3(X, Y, Z);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + positionOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + positionOffset + 4);
                    Z = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + positionOffset + 8);
                    Vector3 pos3 = new Vector3(X, Y, Z);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + texCoordOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + texCoordOffset + 4);
                    Vector2 texCoord1 = new Vector2(X, Y);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + texCoordOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + texCoordOffset + 4);
                    Vector2 texCoord2 = new Vector2(X, Y);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + texCoordOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + texCoordOffset + 4);
                    Vector2 texCoord3 = new Vector2(X, Y);
                    // Edge vectors from the first corner, paired with texture coordinate deltas,
                    // give the tangent basis.
                    float x1 = pos2.X - pos1.X;
                    float x2 = pos3.X - pos1.X;

                    float y1 = pos2.Y - pos1.Y;
                    float y2 = pos3.Y - pos1.Y;

                    float z1 = pos2.Z - pos1.Z;
                    float z2 = pos3.Z - pos1.Z;

                    float s1 = texCoord2.X - texCoord1.X;
                    float s2 = texCoord3.X - texCoord1.X;

                    float t1 = texCoord2.Y - texCoord1.Y;
                    float t2 = texCoord3.Y - texCoord1.Y;

                    // Inverse of the UV determinant. A triangle with degenerate UVs (zero area)
                    // gives infinity and adds nothing to its vertices.
                    float r = 1.0f / (s1 * t2 - s2 * t1);
                    if (float.IsInfinity(r))
                        continue;

                    // Worked example: positions (0,0,0),(1,0,0),(0,1,0) with UVs (0,0),(1,0),(0,1)
                    // give s1=1, s2=0, t1=0, t2=1, r=1, so the tangent is (1,0,0) and the binormal
                    // (0,1,0).
                    Vector3 tangent = new Vector3((t2 * x1 - t1 * x2) * r,
                            (t2 * y1 - t1 * y2) * r,
                            (t2 * z1 - t1 * z2) * r);
                    // The binormal follows the direction of increasing V, the second texture
                    // coordinate.
                    Vector3 binormal = new Vector3((s1 * x2 - s2 * x1) * r,
                            (s1 * y2 - s2 * y1) * r,
                            (s1 * z2 - s2 * z1) * r);

                    // Shared vertices sum contributions from all adjacent triangles before the
                    // normalisation below averages them.
                    tan1[indices[i * 3]] += tangent;
                    tan1[indices[i * 3 + 1]] += tangent;
                    tan1[indices[i * 3 + 2]] += tangent;

                    bin1[indices[i * 3]] += binormal;
                    bin1[indices[i * 3 + 1]] += binormal;
                    bin1[indices[i * 3 + 2]] += binormal;
                }
                verticesCount = fromVB.SizeInBytes / fromDecl.GetVertexStrideSize(iStream);
                // The loop covers every vertex in the buffer, including vertices not referenced by
                // any index.
                for (int i = 0; i < verticesCount; i++)
                {
                    // The normal must be three floats; its offset comes from the current
                    // declaration like the others.
                    float X = BitConverter.ToSingle(fromVBBytes, i * stride + normalOffset);
                    float Y = BitConverter.ToSingle(fromVBBytes, i * stride + normalOffset + 4);
                    float Z = BitConverter.ToSingle(fromVBBytes, i * stride + normalOffset + 8);
                    Vector3 n = new Vector3(X, Y, Z);

                    // Gram-Schmidt orthogonalize
                    if (calcTangent && tangentOffset != -1)
                    {
                        Vector3 t = tan1[i];
                        // Subtracting n times dot(n,t) removes the normal-aligned part, assuming n
                        // is unit length: n=(0,0,1), t=(1,0,0.5) becomes (1,0,0) before
                        // normalising.
                        t = Vector3.Normalize(t - n * Vector3.Dot(n, t));
                        // Writes back in the machine byte order of BitConverter, matching how the
                        // buffer was read.
                        byte[] Tb = BitConverter.GetBytes(t.X);
                        // GetBytes returns four bytes for a float, and Y and Z follow at +4 and
                        // +8, matching the Vector3 layout.
                        for (int j = 0; j < Tb.Length; j++)
                            fromVBBytes[i * stride + tangentOffset + j] = Tb[j];
                        Tb = BitConverter.GetBytes(t.Y);
                        for (int j = 0; j < Tb.Length; j++)
                            fromVBBytes[i * stride + tangentOffset + j + 4] = Tb[j];
                        Tb = BitConverter.GetBytes(t.Z);
                        for (int j = 0; j < Tb.Length; j++)
                            fromVBBytes[i * stride + tangentOffset + j + 8] = Tb[j];
                    }
                    // The binormal is projected against the normal only, not against the tangent,
                    // so the two are not forced to be perpendicular to each other.
                    if (calcBinormal && binormalOffset != -1)
                    {
                        Vector3 t2 = bin1[i];
                        t2 = Vector3.Normalize(t2 - n * Vector3.Dot(n, t2));
                        byte[] Bb = BitConverter.GetBytes(t2.X);
                        for (int j = 0; j < Bb.Length; j++)
                            fromVBBytes[i * stride + binormalOffset + j] = Bb[j];
                        Bb = BitConverter.GetBytes(t2.Y);
                        for (int j = 0; j < Bb.Length; j++)
                            fromVBBytes[i * stride + binormalOffset + j + 4] = Bb[j];
                        Bb = BitConverter.GetBytes(t2.Z);
                        for (int j = 0; j < Bb.Length; j++)
                            fromVBBytes[i * stride + binormalOffset + j + 8] = Bb[j];
                    }
                }

                // Uploads the whole buffer, including the untouched elements.
                fromVB.SetData(fromVBBytes);
            }
            else if (IB.IndexElementSize == IndexElementSize.ThirtyTwoBits)
            {
                // Four bytes per 32-bit index.
                indicesCount = IB.SizeInBytes / 4;
                // Indices are read as signed ints; the arithmetic below matches the 16-bit branch,
                // and any change must be made in both branches.
                int[] indices = new int[indicesCount];
                IB.GetData(indices);
                int triangleCount = indicesCount / 3;

                for (int i = 0; i < triangleCount; i++)
                {
                    float X = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + positionOffset);
                    float Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + positionOffset + 4);
                    float Z = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + positionOffset + 8);
                    Vector3 pos1 = new Vector3(X, Y, Z);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + positionOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + positionOffset + 4);
                    Z = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + positionOffset + 8);
                    Vector3 pos2 = new Vector3(X, Y, Z);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + positionOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + positionOffset + 4);
                    Z = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + positionOffset + 8);
                    Vector3 pos3 = new Vector3(X, Y, Z);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + texCoordOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3] * stride + texCoordOffset + 4);
                    Vector2 texCoord1 = new Vector2(X, Y);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + texCoordOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 1] * stride + texCoordOffset + 4);
                    Vector2 texCoord2 = new Vector2(X, Y);
                    X = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + texCoordOffset);
                    Y = BitConverter.ToSingle(fromVBBytes, indices[i * 3 + 2] * stride + texCoordOffset + 4);
                    Vector2 texCoord3 = new Vector2(X, Y);
                    float x1 = pos2.X - pos1.X;
                    float x2 = pos3.X - pos1.X;

                    float y1 = pos2.Y - pos1.Y;
                    float y2 = pos3.Y - pos1.Y;

                    float z1 = pos2.Z - pos1.Z;
                    float z2 = pos3.Z - pos1.Z;

                    float s1 = texCoord2.X - texCoord1.X;
                    float s2 = texCoord3.X - texCoord1.X;

                    float t1 = texCoord2.Y - texCoord1.Y;
                    float t2 = texCoord3.Y - texCoord1.Y;

                    // As in the 16-bit branch, a collinear or degenerate UV triangle is skipped.
                    float r = 1.0f / (s1 * t2 - s2 * t1);
                    if (float.IsInfinity(r))
                        continue;

                    Vector3 tangent = new Vector3((t2 * x1 - t1 * x2) * r,
                            (t2 * y1 - t1 * y2) * r,
                            (t2 * z1 - t1 * z2) * r);
                    Vector3 binormal = new Vector3((s1 * x2 - s2 * x1) * r,
                            (s1 * y2 - s2 * y1) * r,
                            (s1 * z2 - s2 * z1) * r);

                    tan1[indices[i * 3]] += tangent;
                    tan1[indices[i * 3 + 1]] += tangent;
                    tan1[indices[i * 3 + 2]] += tangent;

                    bin1[indices[i * 3]] += binormal;
                    bin1[indices[i * 3 + 1]] += binormal;
                    bin1[indices[i * 3 + 2]] += binormal;
                }
                verticesCount = fromVB.SizeInBytes / fromDecl.GetVertexStrideSize(iStream);
                // Same per-vertex orthogonalisation and write-back as the 16-bit branch.
                for (int i = 0; i < verticesCount; i++)
                {
                    float X = BitConverter.ToSingle(fromVBBytes, i * stride + normalOffset);
                    float Y = BitConverter.ToSingle(fromVBBytes, i * stride + normalOffset + 4);
                    float Z = BitConverter.ToSingle(fromVBBytes, i * stride + normalOffset + 8);
                    Vector3 n = new Vector3(X, Y, Z);

                    // Gram-Schmidt orthogonalize
                    if (calcTangent && tangentOffset != -1)
                    {
                        Vector3 t = tan1[i];
                        t = Vector3.Normalize(t - n * Vector3.Dot(n, t));
                        byte[] Tb = BitConverter.GetBytes(t.X);
                        for (int j = 0; j < Tb.Length; j++)
                            fromVBBytes[i * stride + tangentOffset + j] = Tb[j];
                        Tb = BitConverter.GetBytes(t.Y);
                        for (int j = 0; j < Tb.Length; j++)
                            fromVBBytes[i * stride + tangentOffset + j + 4] = Tb[j];
                        Tb = BitConverter.GetBytes(t.Z);
                        for (int j = 0; j < Tb.Length; j++)
                            fromVBBytes[i * stride + tangentOffset + j + 8] = Tb[j];
                    }
                    if (calcBinormal && binormalOffset != -1)
                    {
                        Vector3 t2 = bin1[i];
                        t2 = Vector3.Normalize(t2 - n * Vector3.Dot(n, t2));
                        byte[] Bb = BitConverter.GetBytes(t2.X);
                        for (int j = 0; j < Bb.Length; j++)
                            fromVBBytes[i * stride + binormalOffset + j] = Bb[j];
                        Bb = BitConverter.GetBytes(t2.Y);
                        for (int j = 0; j < Bb.Length; j++)
                            fromVBBytes[i * stride + binormalOffset + j + 4] = Bb[j];
                        Bb = BitConverter.GetBytes(t2.Z);
                        for (int j = 0; j < Bb.Length; j++)
                            fromVBBytes[i * stride + binormalOffset + j + 8] = Bb[j];
                    }
                }

                // Uploads the modified copy over the whole buffer, which for a converted mesh is
                // the new buffer from ConvertVB.
                fromVB.SetData(fromVBBytes);
            }
        }

        /// <summary>
        /// An element's size is inferred as the gap to the next element in the same stream, or to
        /// the stride for the last one. This assumes elements are listed in offset order.
        /// </summary>
        public static int GetVertexElementSize(VertexDeclaration decl, int elementIndex)
        {
            // Stays 0 when elementIndex is past the end of the element array.
            int retSize = 0;

            VertexElement[] elements = decl.GetVertexElements();
            if (elements.Length > elementIndex)
            {
                VertexElement element = elements[elementIndex];
                int nextOffsetIndex = -1;
                // Only the element immediately after it is checked, so the size is right only when
                // elements of a stream are listed in rising offset order.
                if (elements.Length > elementIndex + 1)
                {
                    VertexElement nextElement = elements[elementIndex + 1];
                    if (nextElement.Stream == element.Stream)
                    {
                        nextOffsetIndex = elementIndex + 1;
                    }
                }

                if (nextOffsetIndex != -1)
                {
                    // With offsets 0, 12 and 20 and stride 32, the sizes come out as 12, 8 and 32
                    // - 20 = 12.
                    retSize = elements[nextOffsetIndex].Offset - element.Offset;
                }
                else
                {
                    // Used for the last element in the array, or when the next element belongs to
                    // another stream.
                    retSize = decl.GetVertexStrideSize(element.Stream) - element.Offset;
                }
            }

            return retSize;
        }

        /// <summary>
        /// Returns the first match, or -1 when the stream has no such element.
        /// </summary>
        public static int GetVertexElementByteOffset(VertexDeclaration decl, VertexElementUsage usage, byte usageIndex, int stream)
        {
            VertexElement[] elements = decl.GetVertexElements();
            // Scans in declaration order, so a duplicate element returns the earlier offset.
            for (int i = 0; i < elements.Length; i++)
            {
                // Stream, usage and usage index must all match.
                if (elements[i].Stream == stream && elements[i].VertexElementUsage == usage && elements[i].UsageIndex == usageIndex)
                {
                    return elements[i].Offset;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses stream 0 on both sides and replaces the caller's reference with the new buffer; the
        /// old buffer is not disposed here.
        /// </summary>
        public static void ConvertVB(ref VertexBuffer vb, VertexDeclaration fromDecl, VertexDeclaration toDecl)
        {
            vb = ConvertVB(vb, fromDecl, 0, toDecl, 0);
        }

        public static void ConvertVB(ref VertexBuffer vb, VertexDeclaration fromDecl, int fromStreamIndex, VertexDeclaration toDecl, int toStreamIndex)
        {
            // Forwards to the value-returning overload and stores the result in the ref parameter.
            vb = ConvertVB(vb, fromDecl, fromStreamIndex, toDecl, toStreamIndex);
        }

        public static VertexBuffer ConvertVB(VertexBuffer vb, VertexDeclaration fromDecl, VertexDeclaration toDecl)
        {
            // Stream 0 on both sides; the caller gets a new buffer and the input buffer is left as
            // it was.
            return ConvertVB(vb, fromDecl, 0, toDecl, 0);
        }

        /// <summary>
        /// Copies each source element into a destination element with the same usage, index and
        /// format. Source elements with no match are dropped, and destination-only elements stay
        /// zeroed.
        /// </summary>
        public static VertexBuffer ConvertVB(VertexBuffer vb, VertexDeclaration fromDecl, int fromStreamIndex, VertexDeclaration toDecl, int toStreamIndex)
        {
            byte[] vbBytes = new byte[vb.SizeInBytes];
            vb.GetData(vbBytes);
            // The vertex count uses the source stride; any remainder bytes are not copied.
            int numVerts = vb.SizeInBytes / fromDecl.GetVertexStrideSize(fromStreamIndex);

            // Parallel to the source element array: entry i is the matching destination index, or
            // -1 when nothing matches.
            List<int> elementLinks = new List<int>();
            // Only the destination stream is compared, so source elements from every stream are
            // considered for matching.
            for (int i = 0; i < fromDecl.GetVertexElements().Length; i++)
            {
                VertexElement element = fromDecl.GetVertexElements()[i];

                bool foundMatch = false;
                int j = 0;
                // The first matching destination element wins; later duplicates in the destination
                // get nothing.
                for (j = 0; j < toDecl.GetVertexElements().Length; j++)
                {
                    VertexElement destElement = toDecl.GetVertexElements()[j];
                    // Requiring the same format lets the bytes be copied unchanged with no
                    // conversion.
                    if (destElement.Stream == toStreamIndex && element.VertexElementUsage == destElement.VertexElementUsage && element.UsageIndex == destElement.UsageIndex && element.VertexElementFormat == destElement.VertexElementFormat)
                    {
                        foundMatch = true;
                        break;
                    }
                }
                if (foundMatch)
                {
                    elementLinks.Add(j);
                }
                else
                {
                    elementLinks.Add(-1);
                }
            }

            // For example, 100 vertices at a 56-byte destination stride give 5600 bytes, all zero
            // until matching elements are copied in.
            int newBufferSize = (numVerts * toDecl.GetVertexStrideSize(toStreamIndex));
            byte[] buffer = new byte[newBufferSize];

            // These are strides, used to step from one vertex to the next.
            int toStride = toDecl.GetVertexStrideSize(toStreamIndex);
            int fromStride = fromDecl.GetVertexStrideSize(fromStreamIndex);

            for (int i = 0; i < elementLinks.Count; i++)
            {
                int linkIndex = elementLinks[i];
                if (linkIndex != -1)
                {
                    VertexElement srcElem = fromDecl.GetVertexElements()[i];
                    VertexElement destElem = toDecl.GetVertexElements()[linkIndex];

                    // The copied size comes from the source layout, including any padding gap
                    // before the next source element.
                    for (int j = 0; j < numVerts; j++)
                    {
                        // With fromStride 32, toStride 56 and both offsets 0, a 12-byte position
                        // for vertex 2 moves from bytes 64–75 to bytes 112–123.
                        for (int k = 0; k < GetVertexElementSize(fromDecl, i); k++)
                            buffer[j * toStride + destElem.Offset + k] = vbBytes[j * fromStride + srcElem.Offset + k];
                    }
                }
            }

            // Created with BufferUsage.None so the buffer can be read back by GetData later.
            VertexBuffer retVB = new VertexBuffer(vb.GraphicsDevice, toDecl, numVerts, BufferUsage.None);
            // The zero-filled slots for destination-only elements are uploaded with the copied
            // data.
            retVB.SetData(buffer);
            return retVB;
        }
    }
}
