using System;

public class VBManager
{



    unsafe Directory* myDirectory;
    unsafe sbyte* myExpiryDate;
    unsafe sbyte* Original_Path;

    /// <summary>
    /// Opens the directory file; a missing file raises FileNotFoundException and a malformed one
    /// InvalidDataException.
    /// </summary>
    unsafe public VBManager(String DirectoryFile)
    {
        myDirectory = Module.LoadDirectory(DirectoryFile);
        Original_Path = Module.GetCharfromString(DirectoryFile);
    }

    /// <summary>
    /// Passes the directory, the stored path, the output file name and the expiry date to the
    /// native writer; the expiry date must be set first.
    /// </summary>
    unsafe public void Write(String OutputFile)
    {
        Module.WriteDirectory(myDirectory, Original_Path, Module.GetCharfromString(OutputFile), myExpiryDate);
    }


    /// <summary>
    /// Write-only; the text is converted to a native string when assigned.
    /// </summary>
    unsafe public String ExpiryDate
    {
        set { myExpiryDate = Module.GetCharfromString(value); }
    }

    public void __dtor() { GC.SuppressFinalize(this); }






};
