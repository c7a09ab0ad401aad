/*
 * Lists the ways a search can limit its results by date.
 */
namespace PSP_SAVEDATA_BANK
{
    public enum SearchDateType
    {
        All,
        Term,
        Before,
        After,
        Recent
    }
}
