/// <summary>
/// Stores a length, offset and line number, each taken once from a native character buffer through
/// Module.atoi at construction and read-only afterwards.
/// </summary>
public class LocationTable
{
    int length;
    int offset;
    int line;

    unsafe public LocationTable(sbyte* ptr_length, sbyte* ptr_offset, sbyte* ptr_line)
    {
        length = Module.atoi(ptr_length);
        offset = Module.atoi(ptr_offset);
        line = Module.atoi(ptr_line);
    }

    public int Length
    {
        get { return length; }
    }

    public int Offset
    {
        get { return offset; }
    }

    public int LineNo
    {
        get { return line; }
    }

};
