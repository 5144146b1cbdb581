/*
 * Parses Wavefront OBJ text into groups whose items are triangular faces and material switches, in
 * file order. parse reads the stream line by line. Vertex, texture and normal lines fill lists
 * local to the call, and each face line resolves its corner indices against those lists at once,
 * so every corner holds its own coordinate arrays. MTL libraries are read through AssetHandler as
 * soon as their mtllib line is met; they fill a case-insensitive name table that later usemtl
 * lines look up. Construct the reader with the stream, call parse, read Groups, then Close.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LORDETRA.ObjReader
{
    /// <summary>
    /// An entry of a group, in file order: a face, or a material that applies to the faces after it.
    /// </summary>
    public interface IObjItem
    {
    }

    /// <summary>
    /// One corner of a face. TexCoord and Normal are null when the face gives none.
    /// </summary>
    public class ObjPoint
    {
        public double[] Normal;
        public double[] TexCoord;
        public double[] Vertex;
    }

    public class ObjFace : IObjItem
    {
        public ObjPoint[] Points;
    }

    /// <summary>
    /// Colours are RGBA, as glMaterialfv takes them.
    /// </summary>
    public class ObjMaterial : IObjItem
    {
        public string Title;
        public float[] Diffuse = { 0.8f, 0.8f, 0.8f, 1f };
        public float[] Ambient = { 0.2f, 0.2f, 0.2f, 1f };
        public float[] Specular = { 0f, 0f, 0f, 1f };
    }

    public class ObjGroup
    {
        public string Name;
        public List<IObjItem> Items = new List<IObjItem>();
    }

    /// <summary>
    /// Reads a Wavefront OBJ model and the MTL libraries it names: vertices, texture coordinates,
    /// normals, faces (polygons are split into triangles), groups and materials. Libraries are
    /// opened through AssetHandler.
    /// </summary>
    public class ObjModelReader
    {
        /// <summary>
        /// Called with each library name from an mtllib line; without a handler no library is read
        /// and every usemtl finds nothing.
        /// </summary>
        public ResourceAssetDelegate AssetHandler;
        public bool DebugMode;
        public List<ObjGroup> Groups = new List<ObjGroup>();

        private StreamReader reader;
        /// <summary>
        /// A later newmtl with the same name, in any case, replaces the earlier entry.
        /// </summary>
        private Dictionary<string, ObjMaterial> materials = new Dictionary<string, ObjMaterial>(StringComparer.OrdinalIgnoreCase);

        public ObjModelReader(Stream stream)
        {
            reader = new StreamReader(stream);
        }

        public void parse()
        {
            // A face can only use entries read above it, because its indices are resolved when the
            // face line is read.
            var vertices = new List<double[]>();
            var texCoords = new List<double[]>();
            var normals = new List<double[]>();
            ObjGroup group = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = Split(line);
                if (parts.Length == 0)
                    continue;
                switch (parts[0])
                {
                    case "v":
                        vertices.Add(Numbers(parts, 3));
                        break;
                    case "vt":
                        texCoords.Add(Numbers(parts, 2));
                        break;
                    case "vn":
                        normals.Add(Numbers(parts, 3));
                        break;
                    case "g":
                    case "o":
                        // Every g or o line opens a new group, even when the name repeats, and
                        // only the first name token is kept; a new group starts with no material
                        // item.
                        group = new ObjGroup { Name = parts.Length > 1 ? parts[1] : "" };
                        Groups.Add(group);
                        break;
                    case "mtllib":
                        // Each token after mtllib is read as its own library, so a file name that
                        // contains a space is split into two names.
                        for (int i = 1; i < parts.Length; i++)
                            ReadMaterials(parts[i]);
                        break;
                    case "usemtl":
                        ObjMaterial material;
                        // An unknown or missing name adds no item.
                        if (parts.Length > 1 && materials.TryGetValue(parts[1], out material))
                            CurrentGroup(ref group).Items.Add(material);
                        break;
                    case "f":
                        // Every corner is resolved first. With n corners the fan gives n - 2
                        // triangles, so a quad a b c d becomes a b c and a c d, and a face with
                        // fewer than three corners adds nothing.
                        var points = new ObjPoint[parts.Length - 1];
                        for (int i = 1; i < parts.Length; i++)
                            points[i - 1] = Point(parts[i], vertices, texCoords, normals);
                        // A polygon becomes a fan of triangles about its first corner.
                        for (int i = 1; i < points.Length - 1; i++)
                            CurrentGroup(ref group).Items.Add(new ObjFace { Points = new[] { points[0], points[i], points[i + 1] } });
                        break;
                }
            }
            if (DebugMode)
                Console.WriteLine("OBJ: {0} vertices, {1} groups, {2} materials", vertices.Count, Groups.Count, materials.Count);
        }

        public void Close()
        {
            reader.Close();
        }

        /// <summary>
        /// Faces or materials that come before any g or o line go into an unnamed group, made when
        /// first needed; the ref writes it back to parse's local variable so later lines reuse it.
        /// </summary>
        private ObjGroup CurrentGroup(ref ObjGroup group)
        {
            if (group == null)
            {
                group = new ObjGroup { Name = "" };
                Groups.Add(group);
            }
            return group;
        }

        private void ReadMaterials(string fileName)
        {
            if (AssetHandler == null)
                return;
            using (var mtl = new StreamReader(AssetHandler(fileName)))
            {
                ObjMaterial material = null;
                string line;
                while ((line = mtl.ReadLine()) != null)
                {
                    string[] parts = Split(line);
                    if (parts.Length == 0)
                        continue;
                    switch (parts[0])
                    {
                        case "newmtl":
                            material = new ObjMaterial { Title = parts.Length > 1 ? parts[1] : "" };
                            materials[material.Title] = material;
                            break;
                        case "Ka":
                            // Colour lines before the first newmtl have no material and are
                            // skipped by the null check in Colour.
                            Colour(parts, material?.Ambient);
                            break;
                        case "Kd":
                            Colour(parts, material?.Diffuse);
                            break;
                        case "Ks":
                            Colour(parts, material?.Specular);
                            break;
                    }
                }
            }
        }

        private static void Colour(string[] parts, float[] colour)
        {
            if (colour == null)
                return;
            // Only red, green and blue are read. Alpha stays 1, and any missing value keeps its
            // default. Numbers take a dot as the decimal separator whatever the user's locale.
            for (int i = 0; i < 3 && i + 1 < parts.Length; i++)
                colour[i] = float.Parse(parts[i + 1], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A corner is "v", "v/t", "v//n" or "v/t/n"; indices count from 1, or back from the end
        /// when negative.
        /// </summary>
        private static ObjPoint Point(string corner, List<double[]> vertices, List<double[]> texCoords, List<double[]> normals)
        {
            // "v//n" splits into v, an empty part and n, so the length checks skip the empty
            // texture part.
            string[] index = corner.Split('/');
            var point = new ObjPoint { Vertex = Pick(vertices, index[0]) };
            if (index.Length > 1 && index[1].Length > 0)
                point.TexCoord = Pick(texCoords, index[1]);
            if (index.Length > 2 && index[2].Length > 0)
                point.Normal = Pick(normals, index[2]);
            return point;
        }

        private static double[] Pick(List<double[]> list, string index)
        {
            int i = int.Parse(index, CultureInfo.InvariantCulture);
            // Example with 8 entries: index 1 gives list[0], and both 8 and -1 give list[7]. An
            // index of 0, any index past either end, and text that is not an integer all throw.
            return list[i < 0 ? list.Count + i : i - 1];
        }

        private static double[] Numbers(string[] parts, int count)
        {
            var values = new double[count];
            // Missing values stay 0 and extra ones are dropped, so "v 1 2" gives z = 0, and a
            // fourth vertex value is ignored.
            for (int i = 0; i < count && i + 1 < parts.Length; i++)
                values[i] = double.Parse(parts[i + 1], CultureInfo.InvariantCulture);
            return values;
        }

        private static string[] Split(string line)
        {
            // Everything from # onward is a comment; blank and comment-only lines give no parts,
            // and the callers skip them.
            int comment = line.IndexOf('#');
            if (comment >= 0)
                line = line.Substring(0, comment);
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
