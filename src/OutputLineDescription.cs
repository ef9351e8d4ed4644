/*
 * Wraps a content code string, one of the fixed values "1" to "9" in the static fields.
 * OutputLineDescriptions keeps an array of these for one-based lookup.
 */
using System;

public class OutputLineDescription
{
    public static String out_address_only = "1";
    public static String out_city_only = "2";
    public static String out_province_only = "3";
    public static String out_city_province = "4";
    public static String out_city_province_postal_code = "5";
    public static String out_postal_code = "6";
    public static String out_suite_with_keyword = "7";
    public static String out_suite_without_keyword = "8";
    public static String out_extraneous = "9";

    String myContains;

    public OutputLineDescription(String contains)
    {
        myContains = contains;
    }

    public String contents
    {
        get { return myContains; }
    }



};

public class OutputLineDescriptions
{

    OutputLineDescription[] Contents;

    public OutputLineDescriptions(OutputLineDescription[] output)
    {
        Contents = output;
    }

    public OutputLineDescriptions() { }

    public int Count
    {
        get { return Contents.Length; }
    }

    public String get_contents(int Indx)
    {
        return Contents[Indx - 1].contents;
    }

    [System.Runtime.CompilerServices.IndexerName("fieldno")]
    public int this[int Indx]
    {
        // Unlike the input version, the field number is the position itself: this[3] returns 3
        // without reading Contents. It therefore never throws, even past Count or before an array
        // is supplied.
        get { return Indx; }
    }
};
