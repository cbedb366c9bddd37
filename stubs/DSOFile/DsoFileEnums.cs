// Stand-in for the DSOFile COM component (Dsofile.dll): its enumerations, the members that are used.

namespace DSOFile
{
    public enum dsoFileOpenOptions
    {
        dsoOptionUseMBCStringsForNewSets
    }

    public enum dsoFilePropertyType
    {
        dsoPropTypeUndefined,
        dsoPropTypeString,
        dsoPropTypeLong,
        dsoPropTypeDouble,
        dsoPropTypeBool,
        dsoPropTypeDate
    }
}
