/*
 * Serializable wrappers so Unity can store a list of integer lists.
 */
using System.Collections.Generic;

[System.Serializable]
public class ListContainer
{
    public List<int> values = new List<int>();
}

[System.Serializable]
public class MasterList
{
    public List<ListContainer> values = new List<ListContainer>();
}
