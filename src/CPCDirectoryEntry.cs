/*
 * Holds one directory record as twenty-three plain string fields. Each field is exposed through a
 * public get/set property with no checks or conversions. The constructor sets every field to the
 * empty string, so a fresh entry reads as all blanks rather than null. Numeric-looking values such
 * as street, suite and box numbers stay strings, so callers must parse them themselves. Any
 * comparison of low and high values happens outside this class.
 */
using System;

public class CPCDirectoryEntry
{
    /// <summary>
    /// Each field has an in_ prefix that its matching property drops, and the property is the only
    /// outside access to the field.
    /// </summary>
    String in_Province;
    String in_Municipality;
    String in_DirectoryArea;
    String in_RecordType;
    String in_PostalCode;
    String in_StationName;
    String in_StationType;
    String in_StationQualifier;
    String in_StreetName;
    String in_StreetType;
    String in_StreetDirection;
    String in_StreetNumberLow;
    String in_StreetNumberHigh;
    String in_SuiteNumberLow;
    String in_SuiteNumberHigh;
    String in_SuffixLow;
    String in_SuffixHigh;
    String in_RouteKeyword;
    String in_RouteNumber;
    String in_BoxNumberLow;
    String in_BoxNumberHigh;
    String in_StreetOddEven;
    String in_MultiStations;


    /// <summary>
    /// Because every field starts as the empty string, callers can use string members such as
    /// Length or Trim on any property of an unfilled entry without a null check. A setter can still
    /// store null, and this class does not prevent it.
    /// </summary>
    public CPCDirectoryEntry()

    {
        in_Province = "";
        in_Municipality = "";
        in_DirectoryArea = "";
        in_RecordType = "";
        in_PostalCode = "";
        in_StationName = "";
        in_StationType = "";
        in_StationQualifier = "";
        in_StreetName = "";
        in_StreetType = "";
        in_StreetDirection = "";
        in_StreetNumberLow = "";
        in_StreetNumberHigh = "";
        in_SuiteNumberLow = "";
        in_SuiteNumberHigh = "";
        in_SuffixLow = "";
        in_SuffixHigh = "";
        in_RouteKeyword = "";
        in_RouteNumber = "";
        in_BoxNumberLow = "";
        in_BoxNumberHigh = "";
        in_StreetOddEven = "";
        in_MultiStations = "";
    }

    public String Province
    {
        set { in_Province = value; }
        get { return in_Province; }
    }
    public String Municipality
    {
        set { in_Municipality = value; }
        get { return in_Municipality; }
    }
    public String DirectoryArea
    {
        set { in_DirectoryArea = value; }
        get { return in_DirectoryArea; }
    }
    public String RecordType
    {
        set { in_RecordType = value; }
        get { return in_RecordType; }
    }
    public String PostalCode
    {
        set { in_PostalCode = value; }
        get { return in_PostalCode; }
    }
    public String StationName
    {
        set { in_StationName = value; }
        get { return in_StationName; }
    }
    public String StationType
    {
        set { in_StationType = value; }
        get { return in_StationType; }
    }
    public String StationQualifier
    {
        set { in_StationQualifier = value; }
        get { return in_StationQualifier; }
    }
    public String StreetName
    {
        set { in_StreetName = value; }
        get { return in_StreetName; }
    }
    public String StreetType
    {
        set { in_StreetType = value; }
        get { return in_StreetType; }
    }
    public String StreetDirection
    {
        set { in_StreetDirection = value; }
        get { return in_StreetDirection; }
    }
    /// <summary>
    /// StreetNumberLow and StreetNumberHigh form a range only by name. Both are free text, so a
    /// value like "12A", or a low value above the high one, is kept as given.
    /// </summary>
    public String StreetNumberLow
    {
        set { in_StreetNumberLow = value; }
        get { return in_StreetNumberLow; }
    }
    public String StreetNumberHigh
    {
        set { in_StreetNumberHigh = value; }
        get { return in_StreetNumberHigh; }
    }
    public String SuiteNumberLow
    {
        set { in_SuiteNumberLow = value; }
        get { return in_SuiteNumberLow; }
    }
    public String SuiteNumberHigh
    {
        set { in_SuiteNumberHigh = value; }
        get { return in_SuiteNumberHigh; }
    }
    public String SuffixLow
    {
        set { in_SuffixLow = value; }
        get { return in_SuffixLow; }
    }
    public String SuffixHigh
    {
        set { in_SuffixHigh = value; }
        get { return in_SuffixHigh; }
    }
    public String RouteNumber
    {
        set { in_RouteNumber = value; }
        get { return in_RouteNumber; }
    }

    public String RouteKeyword
    {
        set { in_RouteKeyword = value; }
        get { return in_RouteKeyword; }
    }
    public String BoxNumberLow
    {
        set { in_BoxNumberLow = value; }
        get { return in_BoxNumberLow; }
    }
    public String BoxNumberHigh
    {
        set { in_BoxNumberHigh = value; }
        get { return in_BoxNumberHigh; }
    }
    /// <summary>
    /// StreetOddEven is stored verbatim, and nothing here ties it to the street number pair or
    /// restricts it to particular codes.
    /// </summary>
    public String StreetOddEven
    {
        set { in_StreetOddEven = value; }
        get { return in_StreetOddEven; }
    }
    public String MultiStations
    {
        set { in_MultiStations = value; }
        get { return in_MultiStations; }
    }

    /// <summary>
    /// __dtor does not release or clear anything. It only asks the garbage collector to skip
    /// finalization for this instance.
    /// </summary>
    public void __dtor() { GC.SuppressFinalize(this); }
};
