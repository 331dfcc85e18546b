// Stands in for DSOFile, the COM server that reads the document properties of OLE files (.doc, .xls,
// .ppt), which no registry serves. It reads the custom properties for real from the file's own
// DocumentSummaryInformation stream (an OLE property set), opened through OpenMcdf. Its failures take
// the forms the COM server gives: a file held by another program is a COMException with
// STG_E_SHAREVIOLATION, and a file that is no compound file is a FileFormatException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using OpenMcdf;

namespace DSOFile;

public class OleDocumentPropertiesClass
{
    private const int HResultSharingViolation = unchecked((int)0x80070020);
    private const int StgShareViolation = unchecked((int)0x80030020);

    // FMTID of the user-defined section of the DocumentSummaryInformation property set.
    private static readonly Guid UserDefinedProperties = new Guid("D5CDD505-2E9C-101B-9397-08002B2CF9AE");

    public CustomProperties CustomProperties { get; private set; }

    public void Open(string fileName, bool readOnly)
    {
        RootStorage root;
        try
        {
            root = RootStorage.OpenRead(fileName, StorageModeFlags.None);
        }
        catch (OpenMcdf.FileFormatException e)
        {
            throw new System.IO.FileFormatException(new Uri(Path.GetFullPath(fileName)), e.Message, e);
        }
        catch (IOException e) when (e.HResult == HResultSharingViolation)
        {
            throw new COMException(e.Message, StgShareViolation);
        }
        using (root)
        {
            List<CustomProperty> properties = new List<CustomProperty>();
            if (root.TryOpenStream("\u0005DocumentSummaryInformation", out CfbStream stream))
                using (stream)
                    properties = ReadUserDefinedProperties(new BinaryReader(stream));
            CustomProperties = new CustomProperties(properties);
        }
    }

    public void Close(bool saveBeforeClose)
    {
        CustomProperties = null;
    }

    private static List<CustomProperty> ReadUserDefinedProperties(BinaryReader r)
    {
        // Header: byte order, version, system id and class id take 24 bytes; then the number of
        // sections, each listed as its FMTID and its offset in the stream.
        r.BaseStream.Position = 24;
        int sections = r.ReadInt32();
        for (int i = 0; i < sections; i++)
        {
            r.BaseStream.Position = 28 + i * 20;
            Guid fmtid = new Guid(r.ReadBytes(16));
            int offset = r.ReadInt32();
            if (fmtid == UserDefinedProperties)
                return ReadSection(r, offset);
        }
        return new List<CustomProperty>();
    }

    private static List<CustomProperty> ReadSection(BinaryReader r, long start)
    {
        // A section: its size, the number of properties, then each property's id and offset.
        r.BaseStream.Position = start + 4;
        int count = r.ReadInt32();
        Dictionary<int, int> offsets = new Dictionary<int, int>();
        for (int i = 0; i < count; i++)
            offsets[r.ReadInt32()] = r.ReadInt32();
        // Property 1 is the code page of the section's strings, property 0 the dictionary of names.
        int codePage = 1252;
        if (offsets.TryGetValue(1, out int codePageOffset))
        {
            r.BaseStream.Position = start + codePageOffset + 4;
            codePage = r.ReadUInt16();
        }
        Encoding encoding = codePage == 1200 ? Encoding.Unicode : Encoding.GetEncoding(codePage);
        Dictionary<int, string> names = new Dictionary<int, string>();
        if (offsets.TryGetValue(0, out int dictionaryOffset))
        {
            r.BaseStream.Position = start + dictionaryOffset;
            int entries = r.ReadInt32();
            for (int i = 0; i < entries; i++)
            {
                int id = r.ReadInt32();
                int length = r.ReadInt32();
                if (codePage == 1200)
                {
                    // Unicode names are counted in characters and padded to 4 bytes.
                    names[id] = Encoding.Unicode.GetString(r.ReadBytes(length * 2)).TrimEnd('\0');
                    if (length % 2 != 0)
                        r.ReadBytes(2);
                }
                else
                {
                    names[id] = encoding.GetString(r.ReadBytes(length)).TrimEnd('\0');
                }
            }
        }
        List<CustomProperty> properties = new List<CustomProperty>();
        foreach (KeyValuePair<int, int> property in offsets)
        {
            if (property.Key > 1 && names.TryGetValue(property.Key, out string name))
            {
                r.BaseStream.Position = start + property.Value;
                properties.Add(new CustomProperty(name, ReadValue(r, encoding)));
            }
        }
        return properties;
    }

    private static object ReadValue(BinaryReader r, Encoding encoding)
    {
        // A typed value: the VARTYPE, two bytes of padding, then the value.
        ushort type = r.ReadUInt16();
        r.ReadUInt16();
        switch (type)
        {
            case 0x02: return (int)r.ReadInt16();
            case 0x03: case 0x16: return r.ReadInt32();
            case 0x13: case 0x17: return r.ReadUInt32();
            case 0x04: return r.ReadSingle();
            case 0x05: return r.ReadDouble();
            case 0x0B: return r.ReadInt16() != 0;
            case 0x1E: return encoding.GetString(r.ReadBytes(r.ReadInt32())).TrimEnd('\0');
            case 0x1F: return Encoding.Unicode.GetString(r.ReadBytes(r.ReadInt32() * 2)).TrimEnd('\0');
            case 0x40: return DateTime.FromFileTimeUtc(r.ReadInt64());
            default: return null;
        }
    }
}

public class CustomProperties : IEnumerable
{
    private readonly List<CustomProperty> properties;

    internal CustomProperties(List<CustomProperty> properties)
    {
        this.properties = properties;
    }

    public IEnumerator GetEnumerator() => properties.GetEnumerator();
}

public class CustomProperty
{
    internal CustomProperty(string name, object value)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; }

    public object Value { get; }
}
