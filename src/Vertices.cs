/*
 * Builds Direct3D vertex buffers for a flat square and a subdivided cube, and draws them as
 * triangle fans. Each shape keeps its own arrays of positions, normals and texture coordinates.
 * SetVertices combines those arrays into Vertex records and copies the whole record array into a
 * dynamic vertex buffer, which is created on the first upload and reused after that. Texture
 * scaling, morphing and twisting edit the source arrays and then call SetVertices, so Draw renders
 * whatever was last uploaded; Reset edits the arrays without uploading them. Both shapes share one
 * static Device field, which each constructor overwrites and which SetVertices and Draw read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Demo
{
    /// <summary>
    /// Holds the nested shape classes and the shared vertex layout. The outer constructor does
    /// nothing; all geometry work is in Rectangle and Cube.
    /// </summary>
    class Vertices
    {
        public Vertices()
        {
            
        }

        /// <summary>
        /// Static and shared by every Rectangle and Cube, so each constructor replaces it. Buffer
        /// creation and drawing for every shape use whichever device was passed to the most recent
        /// constructor.
        /// </summary>
        private static Device device = null;

        /// <summary>
        /// One GPU vertex as Stream.Write copies it byte for byte. Its field order (position,
        /// normal, first and second texture coordinate) must stay the same as the order implied by
        /// Format, or the device will read the bytes as the wrong attributes.
        /// </summary>
        private struct Vertex
        {
            private Vector3 Position;
            private Vector3 Normal;
            private Vector2 Texture1;
            private Vector2 Texture2;

            /// <summary>
            /// Both texture sets are separate parameters, but every call in these shapes passes the
            /// same coordinate twice, so the two sets are always identical.
            /// </summary>
            public Vertex(Vector3 P, Vector3 N, Vector2 T1, Vector2 T2)
            {
                Position = P;
                Normal = N;
                Texture1 = T1;
                Texture2 = T2;
            }

            /// <summary>
            /// Texture2 declares two sets of 2D texture coordinates, which matches the two Vector2
            /// fields. This value is used both when the buffer is created and when Draw sets the
            /// device's vertex format.
            /// </summary>
            public static readonly VertexFormats Format = VertexFormats.Position |
                                                          VertexFormats.Normal |
                                                          VertexFormats.Texture2;
        }

        //****************************************************

        public class Rectangle
        {
            /// <summary>
            /// Index 0 is the centre of the square and indices 1 to 4 are its corners. They run
            /// top-left, top-right, bottom-right, bottom-left, which is clockwise with X to the
            /// right and Y up.
            /// </summary>
            private Vector3[] P = new Vector3[5];
            /// <summary>
            /// The square lies in the z = 0 plane, so a single normal pointing along +Z is shared
            /// by all of its vertices.
            /// </summary>
            private Vector3[] N = new Vector3[1];
            /// <summary>
            /// Texture coordinates indexed to match P, so T[i] belongs at P[i].
            /// </summary>
            private Vector2[] T = new Vector2[5];
            /// <summary>
            /// Six entries: the fan centre, the four corners, and the first corner again to close
            /// the fan. Four triangles need all six.
            /// </summary>
            private Vertex[] vertex = new Vertex[6];

            /// <summary>
            /// Created on the first SetVertices call with room for exactly six vertices, then
            /// reused for every later upload.
            /// </summary>
            private VertexBuffer vertexbuffer;
            /// <summary>
            /// Valid only between Lock and Unlock inside SetVertices.
            /// </summary>
            private GraphicsStream Stream;

            /// <summary>
            /// The device must be stored before SetVertices runs, because buffer creation reads the
            /// static field. Reset and Textures must fill P, N and T before SetVertices builds
            /// records from them.
            /// </summary>
            public Rectangle(Device dev, float Size, float TextureScale)
            {
                device = dev;
                
                Reset(Size);
                
                Textures(TextureScale);

                SetVertices();
            }

            /// <summary>
            /// Places the corners at plus or minus Size in X and Y around the origin; for example,
            /// Size 2 gives corners at (-2, 2, 0) through (2, -2, 0). Only the constructor follows
            /// this call with SetVertices, so a later Reset reaches the buffer only after
            /// TextureScale re-uploads.
            /// </summary>
            public void Reset(float Size)
            {
                P[0].X = 0;
                P[0].Y = 0;
                P[0].Z = 0;

                P[1].X = -Size;
                P[1].Y =  Size;
                P[1].Z =  0;

                P[2].X =  Size;
                P[2].Y =  Size;
                P[2].Z =  0;

                P[3].X =  Size; 
                P[3].Y = -Size;
                P[3].Z =  0;

                P[4].X = -Size;
                P[4].Y = -Size; 
                P[4].Z =  0;

                // Unit normal along +Z, shared by all six vertices.
                N[0].X = 0;
                N[0].Y = 0;
                N[0].Z = 1;
            }

            /// <summary>
            /// Maps the corners to 0 or Scale and the centre to Scale/2. With Scale 2, for example,
            /// the corners span 0 to 2 and the centre sits at (1, 1), so the image spans the square
            /// twice in each direction when wrap addressing is in effect. Row Y = 0 belongs to the
            /// top corners P1 and P2.
            /// </summary>
            private void Textures(float Scale)
            {
                T[0].X = Scale / 2;
                T[0].Y = Scale / 2;

                T[1].X = 0;
                T[1].Y = 0;

                T[2].X = Scale;
                T[2].Y = 0;

                T[3].X = Scale;
                T[3].Y = Scale;

                T[4].X = 0;
                T[4].Y = Scale; 
            }

            /// <summary>
            /// Rebuilds all six records from the current P, N and T arrays and then copies them
            /// into the GPU buffer. Every change to the square has to end here to become visible.
            /// </summary>
            private void SetVertices()
            {
                // Entry 0 is the fan hub. Entries 1 to 4 walk the corners, and entry 5 repeats P1
                // and T1 so the last triangle shares the first corner's edge.
                vertex[0] = new Vertex(P[0], N[0], T[0], T[0]);
                vertex[1] = new Vertex(P[1], N[0], T[1], T[1]);
                vertex[2] = new Vertex(P[2], N[0], T[2], T[2]);
                vertex[3] = new Vertex(P[3], N[0], T[3], T[3]);
                vertex[4] = new Vertex(P[4], N[0], T[4], T[4]);
                vertex[5] = new Vertex(P[1], N[0], T[1], T[1]);

                // The buffer size is fixed at the record count when the buffer is created. Because
                // the array never changes length, one allocation serves every later upload.
                if (vertexbuffer == null)
                {
                    vertexbuffer = new VertexBuffer(typeof (Vertex), vertex.Length, device, Usage.Dynamic | Usage.WriteOnly, Vertex.Format, Pool.Default); 
                }

                // Lock with offset 0 and size 0 locks the whole buffer. The full record array is
                // written in one call, and Unlock must follow before the device can draw from the
                // buffer.
                Stream = vertexbuffer.Lock(0, 0, LockFlags.None);
                Stream.Write(vertex);
                vertexbuffer.Unlock();
            }

            /// <summary>
            /// Recomputes the texture coordinates for the new scale and re-uploads the buffer.
            /// Positions are re-uploaded as well, so any earlier Reset also takes effect here.
            /// </summary>
            public void TextureScale(float Scale)
            {
                Textures(Scale);
                
                SetVertices();
            }

            /// <summary>
            /// Binds this shape's buffer as stream 0 and sets its vertex format before drawing,
            /// because another shape may have bound its own buffer since the last call.
            /// </summary>
            public void Draw()
            {
                device.SetStreamSource(0, vertexbuffer, 0);
                device.VertexFormat = Vertex.Format;

                // A fan of six vertices starting at entry 0 gives 6 − 2 = 4 triangles.
                device.DrawPrimitives(PrimitiveType.TriangleFan, 0, 4);
            }
        }

 

        //****************************************************

        public class Cube
        {
            // Alpha ************************************************************

            private double[] Alpha = new double[5];

            // R Vertex Center distance

            private double R = Math.Sqrt(2);

            // Level of detail

            private int LOD;

            // Vertex size

            private float Side;

            // Vertices *********************************************************

            private Vector3[] P;

            // Normals **********************************************************

            private Vector3[] N;

            // Textures *********************************************************

            private Vector2[] T;

            // Triangle *********************************************************

            private Vertex[] vertex;
            /// <summary>
            /// Created once on the first upload, sized for 60 records at LOD 1 or 100 at LOD 2.
            /// </summary>
            private VertexBuffer vertexbuffer;
            /// <summary>
            /// Valid only between Lock and Unlock inside SetVertices.
            /// </summary>
            private GraphicsStream Stream;

            /// <summary>
            /// Order matters here. The device is stored for buffer creation, Side is stored before
            /// Reset reads it, and Init sizes the arrays before Reset and Textures fill them.
            /// Textures(1) maps each face, or each LOD 2 half face, to a single copy of the
            /// texture.
            /// </summary>
            public Cube(Device Dev, int Lod, float Value)
            {
                device = Dev;

                // Half the edge length. Reset puts the corners at plus or minus Side on every
                // axis, so Side 1 gives a cube two units across.
                Side = Value;

                // Runs only here, so LOD and the array sizes are fixed for the lifetime of the
                // object.
                Init(Lod);

                Reset();
                Textures(1);

                SetVertices();
            }

            /// <summary>
            /// Picks the array sizes for the level of detail. All arrays are used from index 1, so
            /// each has one more slot than the number of points it holds.
            /// </summary>
            private void Init(int Lod)
            {
                // Any value other than 1 or 2, including 0 or a negative number, falls back to LOD
                // 1.
                if (Lod != 1 && Lod != 2) Lod = 1;

                LOD = Lod;

                // LOD 1 uses 26 points (8 corners, 6 face centres, 12 edge midpoints), 6 normals
                // and a 3×3 texture grid. It has 6 faces of 10 records each.
                if (LOD == 1)
                {
                    P = new Vector3[27];
                    N = new Vector3[7];
                    T = new Vector2[10];

                    vertex = new Vertex[60];
                }
                if (LOD == 2) 
                {
                    // LOD 2 adds 16 points that split the four vertical faces into upper and lower
                    // halves, plus two extra texture rows. It has 10 fans of 10 records each.
                    P = new Vector3[43];
                    N = new Vector3[7];
                    T = new Vector2[16];

                    vertex = new Vertex[100];
                }
            }

            /// <summary>
            /// Restores the base layout: corners at indices 1 to 8, face centres at 9 to 14 (−Z,
            /// +Z, +Y, −Y, −X, +X), and edge midpoints at 15 to 26. This undoes any morph or twist.
            /// It does not upload, so a following TextureScale, morph or twist call is needed
            /// before Draw shows the result.
            /// </summary>
            public void Reset()
            {
                // cube vertices

                P[ 1].X = -Side;
                P[ 1].Y =  Side;
                P[ 1].Z = -Side;
 
                P[ 2].X =  Side;
                P[ 2].Y =  Side;
                P[ 2].Z = -Side;
 
                P[ 3].X = -Side;
                P[ 3].Y = -Side;
                P[ 3].Z = -Side;
 
                P[ 4].X =  Side;
                P[ 4].Y = -Side;
                P[ 4].Z = -Side;
 
                P[ 5].X = -Side;
                P[ 5].Y =  Side;
                P[ 5].Z =  Side;
 
                P[ 6].X = -Side;
                P[ 6].Y = -Side;
                P[ 6].Z =  Side;
 
                P[ 7].X =  Side;
                P[ 7].Y =  Side;
                P[ 7].Z =  Side;
 
                P[ 8].X =  Side;
                P[ 8].Y = -Side;
                P[ 8].Z =  Side;

                // cube sides

                P[ 9].X =  0;
                P[ 9].Y =  0;
                P[ 9].Z = -Side;

                P[10].X =  0;
                P[10].Y =  0;
                P[10].Z =  Side;

                P[11].X =  0;
                P[11].Y =  Side;
                P[11].Z =  0;

                P[12].X =  0;
                P[12].Y = -Side;
                P[12].Z =  0;

                P[13].X = -Side;
                P[13].Y =  0;
                P[13].Z =  0;

                P[14].X =  Side;
                P[14].Y =  0;
                P[14].Z =  0;

                // cube edges

                P[15].X = -Side;
                P[15].Y =  0;
                P[15].Z = -Side;
 
                P[16].X =  0;
                P[16].Y =  Side;
                P[16].Z = -Side;
 
                P[17].X =  Side;
                P[17].Y =  0;
                P[17].Z = -Side;
 
                P[18].X =  0;
                P[18].Y = -Side;
                P[18].Z = -Side;
 
                P[19].X = -Side;
                P[19].Y =  0;
                P[19].Z =  Side;
 
                P[20].X =  0;
                P[20].Y =  Side;
                P[20].Z =  Side;
 
                P[21].X =  Side;
                P[21].Y =  0;
                P[21].Z =  Side;
 
                P[22].X =  0;
                P[22].Y = -Side;
                P[22].Z =  Side;
 
                P[23].X = -Side;
                P[23].Y =  Side;
                P[23].Z =  0;
 
                P[24].X =  Side;
                P[24].Y =  Side;
                P[24].Z =  0;
 
                P[25].X =  Side;
                P[25].Y = -Side;
                P[25].Z =  0;
 
                P[26].X = -Side;
                P[26].Y = -Side; 
                P[26].Z =  0;

                // Additional vertices for LOD 2

                if (LOD == 2)
                {
                    // Points 27 to 30 lie on the four vertical edges of the −Z face at y =
                    // ±Side/2, and 31 to 34 do the same on the +Z face. Points 35 to 42 are the
                    // centres of the upper and lower halves of the −Z, +X, −X and +Z faces, in
                    // that order of pairs.
                    P[27].X =  Side;
                    P[27].Y =  Side / 2;
                    P[27].Z = -Side;

                    P[28].X =  Side;
                    P[28].Y = -Side / 2;
                    P[28].Z = -Side;

                    P[29].X = -Side;
                    P[29].Y = -Side / 2;
                    P[29].Z = -Side;
 
                    P[30].X = -Side;
                    P[30].Y =  Side / 2;
                    P[30].Z = -Side;

                    P[31].X = -Side;
                    P[31].Y =  Side / 2;
                    P[31].Z =  Side;
 
                    P[32].X =  Side;
                    P[32].Y =  Side / 2;
                    P[32].Z =  Side;
 
                    P[33].X =  Side;
                    P[33].Y = -Side / 2;
                    P[33].Z =  Side;
 
                    P[34].X = -Side;
                    P[34].Y = -Side / 2;
                    P[34].Z =  Side;

                    P[35].X =  0;
                    P[35].Y =  Side / 2;
                    P[35].Z = -Side;

                    P[36].X =  0;
                    P[36].Y = -Side / 2;
                    P[36].Z = -Side;

                    P[37].X =  Side;
                    P[37].Y =  Side / 2;
                    P[37].Z =  0;

                    P[38].X =  Side;
                    P[38].Y = -Side / 2;
                    P[38].Z =  0;

                    P[39].X = -Side;
                    P[39].Y =  Side / 2;
                    P[39].Z =  0;

                    P[40].X = -Side;
                    P[40].Y = -Side / 2;
                    P[40].Z =  0;

                    P[41].X =  0;
                    P[41].Y =  Side / 2;
                    P[41].Z =  Side;

                    P[42].X =  0;
                    P[42].Y = -Side / 2;
                    P[42].Z =  Side;
                }

                // normals

                N[1].X = 0;
                N[1].Y = 0;
                N[1].Z = -1;

                N[2].X = 0;
                N[2].Y = 0;
                N[2].Z = 1;

                N[3].X = 0;
                N[3].Y = 1;
                N[3].Z = 0;

                N[4].X = 0;
                N[4].Y = -1;
                N[4].Z = 0;

                N[5].X = -1;
                N[5].Y = 0;
                N[5].Z = 0;

                N[6].X = 1;
                N[6].Y = 0;
                N[6].Z = 0;
            }

            /// <summary>
            /// Fills a 3×3 grid at 0, Scale/2 and Scale. T1 to T3 form the top row, T4 to T6 the
            /// middle row and T7 to T9 the bottom row, so T5 is the centre of the face.
            /// </summary>
            private void Textures(float Scale)
            {
                T[1].X = 0;
                T[1].Y = 0;

                T[2].X = Scale / 2;
                T[2].Y = 0;

                T[3].X = Scale;
                T[3].Y = 0;


                T[4].X = 0;
                T[4].Y = Scale / 2;

                T[5].X = Scale / 2;
                T[5].Y = Scale / 2;

                T[6].X = Scale;
                T[6].Y = Scale / 2;


                T[7].X = 0;
                T[7].Y = Scale;

                T[8].X = Scale / 2;
                T[8].Y = Scale;

                T[9].X = Scale;
                T[9].Y = Scale;


                // Adds rows at 0.75 × Scale (T10 to T12) and 0.25 × Scale (T13 to T15). These are
                // the vertical centres of the lower and upper half faces. With Scale 1, for
                // example, T14 is (0.5, 0.25).
                if (LOD == 2)
                {
                    T[10].X = 0;
                    T[10].Y = Scale * 0.75f;
 
                    T[11].X = Scale / 2;
                    T[11].Y = Scale * 0.75f;
 
                    T[12].X = Scale;
                    T[12].Y = Scale * 0.75f;


                    T[13].X = 0;
                    T[13].Y = Scale * 0.25f;
 
                    T[14].X = Scale / 2;
                    T[14].Y = Scale * 0.25f;
 
                    T[15].X = Scale;
                    T[15].Y = Scale * 0.25f;
                }
            }

            /// <summary>
            /// Builds the fan records for the current LOD from P, N and T, then re-uploads the
            /// whole array. Each block of 10 records is one fan: a hub, eight rim points in order,
            /// and the first rim point repeated to close the fan. Draw depends on this layout of 10
            /// records per fan.
            /// </summary>
            private void SetVertices()
            {
                if (LOD == 1)
                {
                    // The −Z face, starting with hub P9 at texture centre T5. The rim runs corner,
                    // edge midpoint, corner and so on, and record 9 repeats P1 to close the fan.
                    vertex[ 0] = new Vertex(P[ 9], N[1], T[5], T[5]);
                    vertex[ 1] = new Vertex(P[ 1], N[1], T[1], T[1]);
                    vertex[ 2] = new Vertex(P[16], N[1], T[2], T[2]);
                    vertex[ 3] = new Vertex(P[ 2], N[1], T[3], T[3]);
                    vertex[ 4] = new Vertex(P[17], N[1], T[6], T[6]);
                    vertex[ 5] = new Vertex(P[ 4], N[1], T[9], T[9]);
                    vertex[ 6] = new Vertex(P[18], N[1], T[8], T[8]);
                    vertex[ 7] = new Vertex(P[ 3], N[1], T[7], T[7]);

                    vertex[ 8] = new Vertex(P[15], N[1], T[4], T[4]);
                    vertex[ 9] = new Vertex(P[ 1], N[1], T[1], T[1]);

                    // The +Z face starts its rim at T3 instead of T1, so its u coordinate
                    // increases toward −X. That is the reverse of the −Z face.
                    vertex[10] = new Vertex(P[10], N[2], T[5], T[5]);
                    vertex[11] = new Vertex(P[ 5], N[2], T[3], T[3]);
                    vertex[12] = new Vertex(P[19], N[2], T[6], T[6]);
                    vertex[13] = new Vertex(P[ 6], N[2], T[9], T[9]);
                    vertex[14] = new Vertex(P[22], N[2], T[8], T[8]);
                    vertex[15] = new Vertex(P[ 8], N[2], T[7], T[7]);
                    vertex[16] = new Vertex(P[21], N[2], T[4], T[4]);
                    vertex[17] = new Vertex(P[ 7], N[2], T[1], T[1]);
                    vertex[18] = new Vertex(P[20], N[2], T[2], T[2]);
                    vertex[19] = new Vertex(P[ 5], N[2], T[3], T[3]);

                    // The top face: hub P11, rim through the four top corners and the top edge
                    // midpoints.
                    vertex[20] = new Vertex(P[11], N[3], T[5], T[5]);
                    vertex[21] = new Vertex(P[ 5], N[3], T[1], T[1]);
                    vertex[22] = new Vertex(P[20], N[3], T[2], T[2]);
                    vertex[23] = new Vertex(P[ 7], N[3], T[3], T[3]);
                    vertex[24] = new Vertex(P[24], N[3], T[6], T[6]);
                    vertex[25] = new Vertex(P[ 2], N[3], T[9], T[9]);
                    vertex[26] = new Vertex(P[16], N[3], T[8], T[8]);
                    vertex[27] = new Vertex(P[ 1], N[3], T[7], T[7]);
                    vertex[28] = new Vertex(P[23], N[3], T[4], T[4]);
                    vertex[29] = new Vertex(P[ 5], N[3], T[1], T[1]);

                    // The bottom face, with hub P12.
                    vertex[30] = new Vertex(P[12], N[4], T[5], T[5]);
                    vertex[31] = new Vertex(P[ 6], N[4], T[1], T[1]);
                    vertex[32] = new Vertex(P[26], N[4], T[2], T[2]);
                    vertex[33] = new Vertex(P[ 3], N[4], T[3], T[3]);
                    vertex[34] = new Vertex(P[18], N[4], T[6], T[6]);
                    vertex[35] = new Vertex(P[ 4], N[4], T[9], T[9]);
                    vertex[36] = new Vertex(P[25], N[4], T[8], T[8]);
                    vertex[37] = new Vertex(P[ 8], N[4], T[7], T[7]);
                    vertex[38] = new Vertex(P[22], N[4], T[4], T[4]);
                    vertex[39] = new Vertex(P[ 6], N[4], T[1], T[1]);

                    // The −X face, with hub P13.
                    vertex[40] = new Vertex(P[13], N[5], T[5], T[5]);
                    vertex[41] = new Vertex(P[ 1], N[5], T[3], T[3]);
                    vertex[42] = new Vertex(P[15], N[5], T[6], T[6]);
                    vertex[43] = new Vertex(P[ 3], N[5], T[9], T[9]);
                    vertex[44] = new Vertex(P[26], N[5], T[8], T[8]);
                    vertex[45] = new Vertex(P[ 6], N[5], T[7], T[7]);
                    vertex[46] = new Vertex(P[19], N[5], T[4], T[4]);
                    vertex[47] = new Vertex(P[ 5], N[5], T[1], T[1]);
                    vertex[48] = new Vertex(P[23], N[5], T[2], T[2]);
                    vertex[49] = new Vertex(P[ 1], N[5], T[3], T[3]);

                    // The +X face, with hub P14, closed again by P2.
                    vertex[50] = new Vertex(P[14], N[6], T[5], T[5]);
                    vertex[51] = new Vertex(P[ 2], N[6], T[1], T[1]);
                    vertex[52] = new Vertex(P[24], N[6], T[2], T[2]);
                    vertex[53] = new Vertex(P[ 7], N[6], T[3], T[3]);
                    vertex[54] = new Vertex(P[21], N[6], T[6], T[6]);
                    vertex[55] = new Vertex(P[ 8], N[6], T[9], T[9]);
                    vertex[56] = new Vertex(P[25], N[6], T[8], T[8]);
                    vertex[57] = new Vertex(P[ 4], N[6], T[7], T[7]);
                    vertex[58] = new Vertex(P[17], N[6], T[4], T[4]);
                    vertex[59] = new Vertex(P[ 2], N[6], T[1], T[1]);
                }

                if (LOD == 2) 
                {
                    // The upper half of the −Z face. Hub P35 sits at texture (Scale/2, Scale/4).
                    // The rim runs along the top edge, down through P27 to the middle line
                    // P17–P9–P15, and back up through P30.
                    vertex[ 0] = new Vertex(P[35], N[1], T[14], T[14]);
                    vertex[ 1] = new Vertex(P[ 1], N[1], T[ 1], T[ 1]);
                    vertex[ 2] = new Vertex(P[16], N[1], T[ 2], T[ 2]);
                    vertex[ 3] = new Vertex(P[ 2], N[1], T[ 3], T[ 3]);
                    vertex[ 4] = new Vertex(P[27], N[1], T[15], T[15]);
                    vertex[ 5] = new Vertex(P[17], N[1], T[ 6], T[ 6]);
                    vertex[ 6] = new Vertex(P[ 9], N[1], T[ 5], T[ 5]);
                    vertex[ 7] = new Vertex(P[15], N[1], T[ 4], T[ 4]);
                    vertex[ 8] = new Vertex(P[30], N[1], T[13], T[13]);
                    vertex[ 9] = new Vertex(P[ 1], N[1], T[ 1], T[ 1]);

                    // The lower half of the −Z face, with hub P36 at texture row 0.75. It shares
                    // the middle line P15, P9, P17 with the upper fan, so the two halves meet
                    // without a gap.
                    vertex[10] = new Vertex(P[36], N[1], T[11], T[11]);
                    vertex[11] = new Vertex(P[15], N[1], T[ 4], T[ 4]);
                    vertex[12] = new Vertex(P[ 9], N[1], T[ 5], T[ 5]);
                    vertex[13] = new Vertex(P[17], N[1], T[ 6], T[ 6]);
                    vertex[14] = new Vertex(P[28], N[1], T[12], T[12]);
                    vertex[15] = new Vertex(P[ 4], N[1], T[ 9], T[ 9]);
                    vertex[16] = new Vertex(P[18], N[1], T[ 8], T[ 8]);
                    vertex[17] = new Vertex(P[ 3], N[1], T[ 7], T[ 7]);
                    vertex[18] = new Vertex(P[29], N[1], T[10], T[10]);
                    vertex[19] = new Vertex(P[15], N[1], T[ 4], T[ 4]);

                    vertex[20] = new Vertex(P[41], N[2], T[14], T[14]);
                    vertex[21] = new Vertex(P[ 5], N[2], T[ 3], T[ 3]);
                    vertex[22] = new Vertex(P[31], N[2], T[15], T[15]);
                    vertex[23] = new Vertex(P[19], N[2], T[ 6], T[ 6]);
                    vertex[24] = new Vertex(P[10], N[2], T[ 5], T[ 5]);
                    vertex[25] = new Vertex(P[21], N[2], T[ 4], T[ 4]);
                    vertex[26] = new Vertex(P[32], N[2], T[13], T[13]);
                    vertex[27] = new Vertex(P[ 7], N[2], T[ 1], T[ 1]);
                    vertex[28] = new Vertex(P[20], N[2], T[ 2], T[ 2]);
                    vertex[29] = new Vertex(P[ 5], N[2], T[ 3], T[ 3]);

                    vertex[30] = new Vertex(P[42], N[2], T[11], T[11]);
                    vertex[31] = new Vertex(P[19], N[2], T[ 6], T[ 6]);
                    vertex[32] = new Vertex(P[34], N[2], T[12], T[12]);
                    vertex[33] = new Vertex(P[ 6], N[2], T[ 9], T[ 9]);
                    vertex[34] = new Vertex(P[22], N[2], T[ 8], T[ 8]);
                    vertex[35] = new Vertex(P[ 8], N[2], T[ 7], T[ 7]);
                    vertex[36] = new Vertex(P[33], N[2], T[10], T[10]);
                    vertex[37] = new Vertex(P[21], N[2], T[ 4], T[ 4]);
                    vertex[38] = new Vertex(P[10], N[2], T[ 5], T[ 5]);
                    vertex[39] = new Vertex(P[19], N[2], T[ 6], T[ 6]);

                    // The top and bottom faces are not split, so these two fans repeat the LOD 1
                    // records for +Y and −Y.
                    vertex[40] = new Vertex(P[11], N[3], T[ 5], T[ 5]);
                    vertex[41] = new Vertex(P[ 5], N[3], T[ 1], T[ 1]);
                    vertex[42] = new Vertex(P[20], N[3], T[ 2], T[ 2]);
                    vertex[43] = new Vertex(P[ 7], N[3], T[ 3], T[ 3]);
                    vertex[44] = new Vertex(P[24], N[3], T[ 6], T[ 6]);
                    vertex[45] = new Vertex(P[ 2], N[3], T[ 9], T[ 9]);
                    vertex[46] = new Vertex(P[16], N[3], T[ 8], T[ 8]);
                    vertex[47] = new Vertex(P[ 1], N[3], T[ 7], T[ 7]);
                    vertex[48] = new Vertex(P[23], N[3], T[ 4], T[ 4]);
                    vertex[49] = new Vertex(P[ 5], N[3], T[ 1], T[ 1]);

                    vertex[50] = new Vertex(P[12], N[4], T[ 5], T[ 5]);
                    vertex[51] = new Vertex(P[ 6], N[4], T[ 1], T[ 1]);
                    vertex[52] = new Vertex(P[26], N[4], T[ 2], T[ 2]);
                    vertex[53] = new Vertex(P[ 3], N[4], T[ 3], T[ 3]);
                    vertex[54] = new Vertex(P[18], N[4], T[ 6], T[ 6]);
                    vertex[55] = new Vertex(P[ 4], N[4], T[ 9], T[ 9]);
                    vertex[56] = new Vertex(P[25], N[4], T[ 8], T[ 8]);
                    vertex[57] = new Vertex(P[ 8], N[4], T[ 7], T[ 7]);
                    vertex[58] = new Vertex(P[22], N[4], T[ 4], T[ 4]);
                    vertex[59] = new Vertex(P[ 6], N[4], T[ 1], T[ 1]);

                    // The −X face upper half, with hub P39. Its rim follows the LOD 1 texture
                    // direction for this face.
                    vertex[60] = new Vertex(P[39], N[5], T[14], T[14]);
                    vertex[61] = new Vertex(P[ 1], N[5], T[ 3], T[ 3]);
                    vertex[62] = new Vertex(P[30], N[5], T[15], T[15]);
                    vertex[63] = new Vertex(P[15], N[5], T[ 6], T[ 6]);
                    vertex[64] = new Vertex(P[13], N[5], T[ 5], T[ 5]);
                    vertex[65] = new Vertex(P[19], N[5], T[ 4], T[ 4]);
                    vertex[66] = new Vertex(P[31], N[5], T[13], T[13]);
                    vertex[67] = new Vertex(P[ 5], N[5], T[ 1], T[ 1]);
                    vertex[68] = new Vertex(P[23], N[5], T[ 2], T[ 2]);
                    vertex[69] = new Vertex(P[ 1], N[5], T[ 3], T[ 3]);

                    vertex[70] = new Vertex(P[40], N[5], T[11], T[11]);
                    vertex[71] = new Vertex(P[15], N[5], T[ 6], T[ 6]);
                    vertex[72] = new Vertex(P[29], N[5], T[12], T[12]);
                    vertex[73] = new Vertex(P[ 3], N[5], T[ 9], T[ 9]);
                    vertex[74] = new Vertex(P[26], N[5], T[ 8], T[ 8]);
                    vertex[75] = new Vertex(P[ 6], N[5], T[ 7], T[ 7]);
                    vertex[76] = new Vertex(P[34], N[5], T[10], T[10]);
                    vertex[77] = new Vertex(P[19], N[5], T[ 4], T[ 4]);
                    vertex[78] = new Vertex(P[13], N[5], T[ 5], T[ 5]);
                    vertex[79] = new Vertex(P[15], N[5], T[ 6], T[ 6]);

                    // The +X face halves. Points 27, 28, 32 and 33 are shared with the ±Z face
                    // halves on the same vertical edges.
                    vertex[80] = new Vertex(P[37], N[6], T[14], T[14]);
                    vertex[81] = new Vertex(P[ 2], N[6], T[ 1], T[ 1]);
                    vertex[82] = new Vertex(P[24], N[6], T[ 2], T[ 2]);
                    vertex[83] = new Vertex(P[ 7], N[6], T[ 3], T[ 3]);
                    vertex[84] = new Vertex(P[32], N[6], T[15], T[15]);
                    vertex[85] = new Vertex(P[21], N[6], T[ 6], T[ 6]);
                    vertex[86] = new Vertex(P[14], N[6], T[ 5], T[ 5]);
                    vertex[87] = new Vertex(P[17], N[6], T[ 4], T[ 4]);
                    vertex[88] = new Vertex(P[27], N[6], T[13], T[13]);
                    vertex[89] = new Vertex(P[ 2], N[6], T[ 1], T[ 1]);

                    vertex[90] = new Vertex(P[38], N[6], T[11], T[11]);
                    vertex[91] = new Vertex(P[17], N[6], T[ 4], T[ 4]);
                    vertex[92] = new Vertex(P[14], N[6], T[ 5], T[ 5]);
                    vertex[93] = new Vertex(P[21], N[6], T[ 6], T[ 6]);
                    vertex[94] = new Vertex(P[33], N[6], T[12], T[12]);
                    vertex[95] = new Vertex(P[ 8], N[6], T[ 9], T[ 9]);
                    vertex[96] = new Vertex(P[25], N[6], T[ 8], T[ 8]);
                    vertex[97] = new Vertex(P[ 4], N[6], T[ 7], T[ 7]);
                    vertex[98] = new Vertex(P[28], N[6], T[10], T[10]);
                    vertex[99] = new Vertex(P[17], N[6], T[ 4], T[ 4]);
                }

                // Created only once, with vertex.Length records (60 or 100), so the LOD chosen at
                // construction fixes the buffer size.
                if (vertexbuffer == null)
                {
                    vertexbuffer = new VertexBuffer(typeof (Vertex), vertex.Length, device, Usage.Dynamic | Usage.WriteOnly, Vertex.Format, Pool.Default); 
                }

                // Locks the whole buffer, copies every record, and unlocks so Draw can use the
                // buffer.
                Stream = vertexbuffer.Lock(0, 0, LockFlags.None);
                Stream.Write(vertex);
                vertexbuffer.Unlock();
            }

            // MorphCenters *****************************************************

            public void MorphCentersUp(float Value)
            {
                // Moves each of the six face-centre points outward along its own axis by Value; a
                // negative Value moves them inward. Changes add up across calls and last until
                // Reset. At LOD 2, points 9, 10, 13 and 14 are rim points on the middle line of
                // the split faces rather than hubs, and points 35 to 42 do not move.
                P[ 9].Z -= Value;
                P[10].Z += Value;
                P[11].Y += Value;
                P[12].Y -= Value;
                P[13].X -= Value;
                P[14].X += Value;

                SetVertices();
            }

            public void MorphCentersDown(float Value)
            {
                // The exact inverse of MorphCentersUp. Calling Up(v) and then Down(v) returns the
                // points to where they were, up to float rounding.
                P[ 9].Z += Value;
                P[10].Z -= Value;
                P[11].Y -= Value;
                P[12].Y += Value;
                P[13].X += Value;
                P[14].X -= Value;

                SetVertices();
            }

            // MorphCorners *****************************************************

            public void MorphCornersUp(float Value)
            {
                // Pushes every corner point 1 to 8 away from the centre by Value on each axis.
                // With Side 1 and Value 0.5, for example, P1 goes from (−1, 1, −1) to (−1.5, 1.5,
                // −1.5). Edge midpoints do not move, so the faces fold along their fans.
                P[ 1].X -= Value;
                P[ 1].Y += Value;
                P[ 1].Z -= Value;

                P[ 2].X += Value;
                P[ 2].Y += Value;
                P[ 2].Z -= Value;

                P[ 3].X -= Value;
                P[ 3].Y -= Value;
                P[ 3].Z -= Value;

                P[ 4].X += Value;
                P[ 4].Y -= Value;
                P[ 4].Z -= Value;

                P[ 5].X -= Value;
                P[ 5].Y += Value;
                P[ 5].Z += Value;

                P[ 6].X -= Value;
                P[ 6].Y -= Value;
                P[ 6].Z += Value;

                P[ 7].X += Value;
                P[ 7].Y += Value;
                P[ 7].Z += Value;

                P[ 8].X += Value;
                P[ 8].Y -= Value;
                P[ 8].Z += Value;

                SetVertices();
            }

            public void MorphCornersDown(float Value)
            {
                // The exact inverse of MorphCornersUp, moving each corner back toward the centre
                // by Value on each axis.
                P[ 1].X += Value;
                P[ 1].Y -= Value;
                P[ 1].Z += Value;

                P[ 2].X -= Value;
                P[ 2].Y -= Value;
                P[ 2].Z += Value;

                P[ 3].X += Value;
                P[ 3].Y += Value;
                P[ 3].Z += Value;

                P[ 4].X -= Value;
                P[ 4].Y += Value;
                P[ 4].Z += Value;

                P[ 5].X += Value;
                P[ 5].Y -= Value;
                P[ 5].Z -= Value;

                P[ 6].X += Value;
                P[ 6].Y += Value;
                P[ 6].Z -= Value;

                P[ 7].X -= Value;
                P[ 7].Y -= Value;
                P[ 7].Z -= Value;

                P[ 8].X -= Value;
                P[ 8].Y += Value;
                P[ 8].Z -= Value;

                SetVertices();
            }

            // Twist Y **********************************************************

            public void TwistY(double AlphaBase, double Factor)
            {
                // The twist angle grows by AlphaBase at each height level, and Factor × AlphaBase
                // is added to every level. With AlphaBase 0.1 and Factor 2, for example, Alpha is
                // 0.2, 0.3, 0.4, 0.5 and 0.6. Math.Cos and Math.Sin read these sums as radians.
                Alpha[0] = Factor * AlphaBase;
                Alpha[1] = 1 * AlphaBase + Factor * AlphaBase;
                Alpha[2] = 2 * AlphaBase + Factor * AlphaBase;
                Alpha[3] = 3 * AlphaBase + Factor * AlphaBase;
                Alpha[4] = 4 * AlphaBase + Factor * AlphaBase;

                // The bottom ring (y = −Side) turns by Alpha[0]. The eight points are spaced 45
                // degrees apart, measured from +X toward +Z. Corners are placed at radius R (√2)
                // and midpoints at radius 1, which matches the Reset layout when Side is 1. With
                // zero twist, for example, P3 gets X = √2·cos 225° = −1 and Z = −1. Only X and Z
                // are replaced, so Y and any earlier morph offset in Y stay.
                P[ 3].X = (float)(R * Math.Cos(Alpha[0] + Geometry.DegreeToRadian(225)));
                P[ 3].Z = (float)(R * Math.Sin(Alpha[0] + Geometry.DegreeToRadian(225)));
                P[18].X = (float)  (Math.Cos(Alpha[0] + Geometry.DegreeToRadian(270)));
                P[18].Z = (float)  (Math.Sin(Alpha[0] + Geometry.DegreeToRadian(270)));
                P[ 4].X = (float)(R * Math.Cos(Alpha[0] + Geometry.DegreeToRadian(315)));
                P[ 4].Z = (float)(R * Math.Sin(Alpha[0] + Geometry.DegreeToRadian(315)));
                P[25].X = (float)  (Math.Cos(Alpha[0] + Geometry.DegreeToRadian(0)));
                P[25].Z = (float)  (Math.Sin(Alpha[0] + Geometry.DegreeToRadian(0)));
                P[ 8].X = (float)(R * Math.Cos(Alpha[0] + Geometry.DegreeToRadian(45)));
                P[ 8].Z = (float)(R * Math.Sin(Alpha[0] + Geometry.DegreeToRadian(45)));
                P[22].X = (float)  (Math.Cos(Alpha[0] + Geometry.DegreeToRadian(90)));
                P[22].Z = (float)  (Math.Sin(Alpha[0] + Geometry.DegreeToRadian(90)));
                P[ 6].X = (float)(R * Math.Cos(Alpha[0] + Geometry.DegreeToRadian(135)));
                P[ 6].Z = (float)(R * Math.Sin(Alpha[0] + Geometry.DegreeToRadian(135)));
                P[26].X = (float)  (Math.Cos(Alpha[0] + Geometry.DegreeToRadian(180)));
                P[26].Z = (float)  (Math.Sin(Alpha[0] + Geometry.DegreeToRadian(180)));
 
                // The middle ring (y = 0) turns by Alpha[2]. It holds the vertical edge midpoints
                // 15, 17, 19 and 21 and the side face centres 9, 10, 13 and 14.
                P[15].X = (float)(R * Math.Cos(Alpha[2] + Geometry.DegreeToRadian(225)));
                P[15].Z = (float)(R * Math.Sin(Alpha[2] + Geometry.DegreeToRadian(225)));
                P[ 9].X = (float)  (Math.Cos(Alpha[2] + Geometry.DegreeToRadian(270)));
                P[ 9].Z = (float)  (Math.Sin(Alpha[2] + Geometry.DegreeToRadian(270)));
                P[17].X = (float)(R * Math.Cos(Alpha[2] + Geometry.DegreeToRadian(315)));
                P[17].Z = (float)(R * Math.Sin(Alpha[2] + Geometry.DegreeToRadian(315)));
                P[14].X = (float)  (Math.Cos(Alpha[2] + Geometry.DegreeToRadian(0)));
                P[14].Z = (float)  (Math.Sin(Alpha[2] + Geometry.DegreeToRadian(0)));
                P[21].X = (float)(R * Math.Cos(Alpha[2] + Geometry.DegreeToRadian(45)));
                P[21].Z = (float)(R * Math.Sin(Alpha[2] + Geometry.DegreeToRadian(45)));
                P[10].X = (float)  (Math.Cos(Alpha[2] + Geometry.DegreeToRadian(90)));
                P[10].Z = (float)  (Math.Sin(Alpha[2] + Geometry.DegreeToRadian(90)));
                P[19].X = (float)(R * Math.Cos(Alpha[2] + Geometry.DegreeToRadian(135)));
                P[19].Z = (float)(R * Math.Sin(Alpha[2] + Geometry.DegreeToRadian(135)));
                P[13].X = (float)  (Math.Cos(Alpha[2] + Geometry.DegreeToRadian(180)));
                P[13].Z = (float)  (Math.Sin(Alpha[2] + Geometry.DegreeToRadian(180)));
 
                // The top ring (y = +Side) turns by Alpha[4]. Points 11 and 12 lie on the Y axis
                // and are not in any ring, so a twist leaves them where they are.
                P[ 1].X = (float)(R * Math.Cos(Alpha[4] + Geometry.DegreeToRadian(225)));
                P[ 1].Z = (float)(R * Math.Sin(Alpha[4] + Geometry.DegreeToRadian(225)));
                P[16].X = (float)  (Math.Cos(Alpha[4] + Geometry.DegreeToRadian(270)));
                P[16].Z = (float)  (Math.Sin(Alpha[4] + Geometry.DegreeToRadian(270)));
                P[ 2].X = (float)(R * Math.Cos(Alpha[4] + Geometry.DegreeToRadian(315)));
                P[ 2].Z = (float)(R * Math.Sin(Alpha[4] + Geometry.DegreeToRadian(315)));
                P[24].X = (float)  (Math.Cos(Alpha[4] + Geometry.DegreeToRadian(0)));
                P[24].Z = (float)  (Math.Sin(Alpha[4] + Geometry.DegreeToRadian(0)));
                P[ 7].X = (float)(R * Math.Cos(Alpha[4] + Geometry.DegreeToRadian(45)));
                P[ 7].Z = (float)(R * Math.Sin(Alpha[4] + Geometry.DegreeToRadian(45)));
                P[20].X = (float)  (Math.Cos(Alpha[4] + Geometry.DegreeToRadian(90)));
                P[20].Z = (float)  (Math.Sin(Alpha[4] + Geometry.DegreeToRadian(90)));
                P[ 5].X = (float)(R * Math.Cos(Alpha[4] + Geometry.DegreeToRadian(135)));
                P[ 5].Z = (float)(R * Math.Sin(Alpha[4] + Geometry.DegreeToRadian(135)));
                P[23].X = (float)  (Math.Cos(Alpha[4] + Geometry.DegreeToRadian(180)));
                P[23].Z = (float)  (Math.Sin(Alpha[4] + Geometry.DegreeToRadian(180)));

                // Alpha1 and Alpha3
                if (LOD == 2) 
                {
                    // The LOD 2 ring at y = −Side/2 turns by Alpha[1], halfway between the bottom
                    // and middle rings.
                    P[29].X = (float)(R * Math.Cos(Alpha[1] + Geometry.DegreeToRadian(225)));
                    P[29].Z = (float)(R * Math.Sin(Alpha[1] + Geometry.DegreeToRadian(225)));
                    P[36].X = (float)  (Math.Cos(Alpha[1] + Geometry.DegreeToRadian(270)));
                    P[36].Z = (float)  (Math.Sin(Alpha[1] + Geometry.DegreeToRadian(270)));
                    P[28].X = (float)(R * Math.Cos(Alpha[1] + Geometry.DegreeToRadian(315)));
                    P[28].Z = (float)(R * Math.Sin(Alpha[1] + Geometry.DegreeToRadian(315)));
                    P[38].X = (float)  (Math.Cos(Alpha[1] + Geometry.DegreeToRadian(0)));
                    P[38].Z = (float)  (Math.Sin(Alpha[1] + Geometry.DegreeToRadian(0)));
                    P[33].X = (float)(R * Math.Cos(Alpha[1] + Geometry.DegreeToRadian(45)));
                    P[33].Z = (float)(R * Math.Sin(Alpha[1] + Geometry.DegreeToRadian(45)));
                    P[42].X = (float)  (Math.Cos(Alpha[1] + Geometry.DegreeToRadian(90)));
                    P[42].Z = (float)  (Math.Sin(Alpha[1] + Geometry.DegreeToRadian(90)));
                    P[34].X = (float)(R * Math.Cos(Alpha[1] + Geometry.DegreeToRadian(135)));
                    P[34].Z = (float)(R * Math.Sin(Alpha[1] + Geometry.DegreeToRadian(135)));
                    P[40].X = (float)  (Math.Cos(Alpha[1] + Geometry.DegreeToRadian(180)));
                    P[40].Z = (float)  (Math.Sin(Alpha[1] + Geometry.DegreeToRadian(180)));

                    // The LOD 2 ring at y = +Side/2 turns by Alpha[3]. Together with the other
                    // rings this gives five evenly stepped twist levels from bottom to top.
                    P[30].X = (float)(R * Math.Cos(Alpha[3] + Geometry.DegreeToRadian(225)));
                    P[30].Z = (float)(R * Math.Sin(Alpha[3] + Geometry.DegreeToRadian(225)));
                    P[35].X = (float)  (Math.Cos(Alpha[3] + Geometry.DegreeToRadian(270)));
                    P[35].Z = (float)  (Math.Sin(Alpha[3] + Geometry.DegreeToRadian(270)));
                    P[27].X = (float)(R * Math.Cos(Alpha[3] + Geometry.DegreeToRadian(315)));
                    P[27].Z = (float)(R * Math.Sin(Alpha[3] + Geometry.DegreeToRadian(315)));
                    P[37].X = (float)  (Math.Cos(Alpha[3] + Geometry.DegreeToRadian(0)));
                    P[37].Z = (float)  (Math.Sin(Alpha[3] + Geometry.DegreeToRadian(0)));
                    P[32].X = (float)(R * Math.Cos(Alpha[3] + Geometry.DegreeToRadian(45)));
                    P[32].Z = (float)(R * Math.Sin(Alpha[3] + Geometry.DegreeToRadian(45)));
                    P[41].X = (float)  (Math.Cos(Alpha[3] + Geometry.DegreeToRadian(90)));
                    P[41].Z = (float)  (Math.Sin(Alpha[3] + Geometry.DegreeToRadian(90)));
                    P[31].X = (float)(R * Math.Cos(Alpha[3] + Geometry.DegreeToRadian(135)));
                    P[31].Z = (float)(R * Math.Sin(Alpha[3] + Geometry.DegreeToRadian(135)));
                    P[39].X = (float)  (Math.Cos(Alpha[3] + Geometry.DegreeToRadian(180)));
                    P[39].Z = (float)  (Math.Sin(Alpha[3] + Geometry.DegreeToRadian(180)));
                }

                // X and Z were assigned outright rather than offset, so each call sets the twist
                // from scratch instead of adding to the previous one.
                SetVertices();
            }

            // Textures *********************************************************

            public void TextureScale(float Scale)
            {
                // Rebuilds the texture grid for the new scale and re-uploads. The current
                // positions, including any Reset, morph or twist, are uploaded along with it.
                Textures(Scale);

                SetVertices();
            }

            // Draw *************************************************************

            public void Draw()
            {
                // Rebinds this cube's buffer and format, because other shapes share the same
                // device and may have changed the stream source.
                device.SetStreamSource(0, vertexbuffer, 0);
                device.VertexFormat = Vertex.Format;

                if (LOD == 1)
                {
                    // Six fans starting at records 0, 10, 20, 30, 40 and 50. Each uses 10 records,
                    // giving 10 − 2 = 8 triangles, which matches the layout written by
                    // SetVertices.
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 0, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 10, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 20, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 30, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 40, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 50, 8);
                }
                if (LOD == 2)
                {
                    // Ten fans, one per block of 10 records: two for −Z, two for +Z, one for top,
                    // one for bottom, two for −X and two for +X. Each draws 8 triangles.
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 0, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 10, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 20, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 30, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 40, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 50, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 60, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 70, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 80, 8);
                    device.DrawPrimitives(PrimitiveType.TriangleFan, 90, 8);
                }
            }
        }
    }
}
