/*
 * Selects how a hidden-name entry tests a name: equality or substring.
 */
namespace PSP_SAVEDATA_BANK
{
    public enum MatchPattern
    {
        FullMatch,
        PartMatch
    }
}
