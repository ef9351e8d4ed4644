/*
 * Pairs a field number with a content code string, using the fixed codes "1" to "7" held in public
 * static fields. InputLineDescriptions wraps an array of these pairs for one-based lookup.
 */
using System;

public class InputLineDescription
{

    public static String inp_address_only = "1";
    public static String inp_city_only = "2";
    public static String inp_province_only = "3";
    public static String inp_city_province = "4";
    public static String inp_city_province_postal_code = "5";
    public static String inp_postal_code = "6";
    public static String inp_all = "7";

    int myField;
    String myContains;





    public InputLineDescription(int fieldNumber, String contains)
    {
        myContains = contains;
        myField = fieldNumber;
    }

    public String contents
    {
        set { myContains = value; }
        get { return myContains; }
    }

    public int fieldno
    {
        set { myField = value; }
        get { return myField; }
    }
};


public class InputLineDescriptions
{

    InputLineDescription[] Contents;

    public InputLineDescriptions(InputLineDescription[] inp)
    {
        Contents = inp;
    }

    public InputLineDescriptions() { }

    public int Count
    {
        get { return Contents.Length; }
    }

    /// <summary>
    /// Positions are one-based: get_contents(1) reads Contents[0], and 0 or any value above Count
    /// throws IndexOutOfRangeException. After the parameterless constructor Contents is null, so
    /// this method and Count throw NullReferenceException.
    /// </summary>
    public String get_contents(int Indx)
    {
        return Contents[Indx - 1].contents;
    }

    [System.Runtime.CompilerServices.IndexerName("fieldno")]
    public int this[int Indx]
    {
        get { return Contents[Indx - 1].fieldno; }
    }




};
