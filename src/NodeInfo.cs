namespace PSP_SAVEDATA_BANK
{
    /// <summary>
    /// Int32 tags of the fixed tree nodes, as SetTreeNode sets them.
    /// </summary>
    public enum NodeInfo
    {
        AllBk = 0,
        UnsetCategory = 1,
        SearchResult = 2
    }
}
