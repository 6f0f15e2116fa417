// Part of the stand-in for Syncfusion.Pdf: the font lookup that the replaced library did through
// Windows. PDFsharp finds no font on Linux until an IFontResolver is set; this one indexes the
// TrueType files in the usual font folders (the Windows fonts folder, /usr/share/fonts, ...) by
// the family name and bold/italic style written inside each file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Fonts;

namespace Syncfusion.Pdf.Graphics
{
    class SystemFontResolver : IFontResolver
    {
        // Used, in this order, when the requested family is not installed (e.g. Arial on Linux).
        static readonly string[] FallbackFamilies = { "Arial", "Liberation Sans", "DejaVu Sans" };
        static readonly object sync = new object();

        // family (lower case) -> style bits (1 bold, 2 italic) -> file path
        readonly Dictionary<string, Dictionary<int, string>> families = new Dictionary<string, Dictionary<int, string>>();

        SystemFontResolver()
        {
            var folders = new List<string>
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                "/usr/share/fonts", "/usr/local/share/fonts",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/fonts")
            };
            foreach (string folder in folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)))
            {
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (!file.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase))
                        continue;
                    string family;
                    int style;
                    if (!ReadFace(file, out family, out style))
                        continue;
                    Dictionary<int, string> faces;
                    if (!families.TryGetValue(family.ToLowerInvariant(), out faces))
                        families[family.ToLowerInvariant()] = faces = new Dictionary<int, string>();
                    if (!faces.ContainsKey(style))
                        faces[style] = file;
                }
            }
        }

        internal static void Install()
        {
            lock (sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new SystemFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            Dictionary<int, string> faces;
            if (!families.TryGetValue(familyName.ToLowerInvariant(), out faces))
            {
                faces = FallbackFamilies.Select(f => f.ToLowerInvariant()).Where(families.ContainsKey).Select(f => families[f]).FirstOrDefault()
                    ?? families.Values.FirstOrDefault();
                if (faces == null)
                    return null;
            }
            int wanted = (bold ? 1 : 0) | (italic ? 2 : 0);
            string path;
            if (faces.TryGetValue(wanted, out path))
                return new FontResolverInfo(path);
            // The style is not installed: take the regular face (or any) and let PDFsharp simulate it.
            int found = faces.ContainsKey(0) ? 0 : faces.Keys.First();
            return new FontResolverInfo(faces[found], bold && (found & 1) == 0, italic && (found & 2) == 0);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }

        /// <summary>Reads the family name (name table, id 1) and macStyle bits (head table) of a TrueType file.</summary>
        static bool ReadFace(string path, out string family, out int style)
        {
            family = null;
            style = 0;
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    byte[] header = Read(stream, 0, 12);
                    if (U32(header, 0) != 0x00010000 && U32(header, 0) != 0x74727565) // TrueType outlines only
                        return false;
                    byte[] directory = Read(stream, 12, 16 * U16(header, 4));
                    byte[] name = null;
                    for (int record = 0; record < directory.Length; record += 16)
                    {
                        string tag = Encoding.ASCII.GetString(directory, record, 4);
                        if (tag == "name")
                            name = Read(stream, U32(directory, record + 8), (int)U32(directory, record + 12));
                        else if (tag == "head")
                            style = U16(Read(stream, U32(directory, record + 8) + 44, 2), 0) & 3;
                    }
                    if (name == null)
                        return false;
                    int count = U16(name, 2), strings = U16(name, 4);
                    for (int i = 0; i < count; i++)
                    {
                        int record = 6 + 12 * i;
                        int platform = U16(name, record), language = U16(name, record + 4), nameId = U16(name, record + 6);
                        int length = U16(name, record + 8), offset = strings + U16(name, record + 10);
                        if (nameId != 1)
                            continue;
                        if (platform == 3 && language == 0x409)
                        {
                            family = Encoding.BigEndianUnicode.GetString(name, offset, length);
                            break;
                        }
                        if (platform == 1 && family == null)
                            family = Encoding.ASCII.GetString(name, offset, length);
                    }
                    return !string.IsNullOrEmpty(family);
                }
            }
            catch (Exception)
            {
                // Unreadable or malformed file: not a usable font.
                return false;
            }
        }

        static byte[] Read(Stream stream, long offset, int count)
        {
            var buffer = new byte[count];
            stream.Position = offset;
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        static int U16(byte[] data, int offset)
        {
            return (data[offset] << 8) | data[offset + 1];
        }

        static uint U32(byte[] data, int offset)
        {
            return ((uint)U16(data, offset) << 16) | (uint)U16(data, offset + 2);
        }
    }
}
